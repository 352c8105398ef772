/*
 * Tests the sale screen, offline and, where a service is started, online. Each test resets the
 * Transactions database through the sqlite3 program, signs in as ADMIN, and drives the form with
 * keys passed to its KeyDown handler, values set on the input controls, and menu clicks. Results
 * are read from the sale's transaction lines, the form's labels, both databases through sqlite3,
 * and the PDF pages printed into the user's PDF folder, which pdftotext turns into text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using C1.Win.C1List;
using Xunit;

namespace TourClient.Tests
{
	/// <summary>
	/// The point-of-sale jobs of the main window (issue 8): sale, refund, payment, removing a line,
	/// cancel, post with its printed pages, posting invoices, the category summary, closing the
	/// register and the options. Printed pages are read back from the PDF files of the Receipt queue.
	/// </summary>
	public class PosTests
	{
		static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// Printed pages appear here as PDF files, and Printed polls this folder for them.
		/// </summary>
		static readonly string PdfDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

		[Fact]
		public void TaxedSaleWithDepositAndARefusedLine()
		{
			using (FormDriver d = Open())
			{
				// 2 × 2.50 = 5.00 with 0.38 tax, plus a 0.50 deposit line, gives 5.88. The
				// zero-price sale is refused with a message and adds no line.
				Sell(d, "DRINK", 2.50m, 2);
				Sell(d, "DRINK", 0m, 1);

				Assert.Equal(new[] { "Item 5.00 0.38", "Deposit 0.50 0.00" }, Lines(d).Select(r => r["TRANSTYPE"] + " " + Money(r["SUBTOTAL"]) + " " + Money(r["TAXTOTAL"])));
				Assert.Equal("5.88", d.Get<Label>("lblTotal").Text);
				Assert.Contains(d.Dialogs, m => m.Contains("The price must be greater than 0"));
				// Nothing is paid yet, so Post stays off.
				Assert.False(d.Get<Button>("btnPost").Enabled);
			}
		}

		[Fact]
		public void RefundLineGoesInNegativeAndIsPaidOut()
		{
			using (FormDriver d = Open())
			{
				// F12 must reach the focused control, so it is sent as a real key press rather
				// than a call to KeyDown.
				d.Get<C1Combo>("cboCategory").Focus();
				Press(d, "F12");
				Assert.Equal("Refund", d.Get<GroupBox>("grpItem").Text);
				// The refund mode lasts for one line; after it the item group reads Item again.
				Sell(d, "ADULT", 40m, 1);
				Assert.Equal("Item", d.Get<GroupBox>("grpItem").Text);
				// 40 plus 3.00 tax gives 43.00, shown negative because it is paid out.
				Assert.Equal("-43.00", d.Get<Label>("lblTotal").Text);
				Assert.Equal("Refund Due:", d.Get<Label>("lblTotalDueDescr").Text);

				// Paying out 43 in cash settles it: the payment line is −43 and nothing is due.
				Pay(d, "CASH", 43m);

				Assert.Equal(-43m, Convert.ToDecimal(Lines(d).Last()["AMOUNT"]));
				Assert.Equal("0.00", d.Get<Label>("lblTotalDue").Text);
				Assert.True(d.Get<Button>("btnPost").Enabled);

				// The refund is paid out in full: a further payout is refused.
				Pay(d, "CASH", 1m);
				Assert.Contains(d.Dialogs, m => m.Contains("can not be more than the refund amount"));
				// Only the refund line and its payout remain.
				Assert.Equal(2, Lines(d).Count);
			}
		}

		[Fact]
		public void UsDollarsAreConvertedAndGiveChange()
		{
			using (FormDriver d = Open())
			{
				Sell(d, "DRINK", 2.50m, 2);
				// 10 US dollars at 1.35 count as 13.50; less the 5.88 due, the change is 7.62.
				Pay(d, "USD", 10m);

				Assert.Equal(13.50m, Convert.ToDecimal(Lines(d).Last()["AMOUNT"]));
				Assert.Equal("7.62", d.Get<Label>("lblChange").Text);
				Assert.Equal("Change:", d.Get<Label>("lblChangeDescr").Text);
				Assert.True(d.Get<Button>("btnPost").Enabled);
			}
		}

		[Fact]
		public void ACardCannotPayMoreThanTheBalance()
		{
			using (FormDriver d = Open())
			{
				Sell(d, "DRINK", 2.50m, 2);
				// Refused, so the lines stay the item and its deposit, and all 5.88 is still due.
				Pay(d, "CARD", 100m);

				Assert.Contains(d.Dialogs, m => m.Contains("can not be more than the outstanding balance"));
				Assert.Equal(2, Lines(d).Count);
				Assert.Equal("5.88", d.Get<Label>("lblTotalDue").Text);
			}
		}

		[Fact]
		public void AnItemCannotBeRemovedWhilePaymentsRemain()
		{
			using (FormDriver d = Open())
			{
				Sell(d, "DRINK", 2.50m, 2);
				Pay(d, "CASH", 1m);
				// Rows 1, 2 and 3 hold the item, its deposit and the payment.
				C1FlexGrid grid = d.Get<C1FlexGrid>("fgridReceipt");

				// Refused, the item keeps its deposit line too.
				grid.Select(1, 3);
				Delete(grid);
				Assert.Contains(d.Dialogs, m => m.Contains("All payments must be removed first"));
				Assert.Equal(3, Lines(d).Count);

				// The payment goes first, then the item, which takes its deposit line with it.
				grid.Select(3, 3);
				Delete(grid);
				grid.Select(1, 3);
				Delete(grid);
				Assert.Empty(Lines(d));
				Assert.Equal("0.00", d.Get<Label>("lblTotal").Text);
			}
		}

		[Fact]
		public void CancelDeletesTheSoldBookingAndClearsTheSale()
		{
			// The service starts before the form, so Open can connect to it.
			using (IDisposable service = FormDriver.StartService())
			using (FormDriver d = Open(true))
			{
				Sell(d, "DRINK", 2.50m, 1);
				// Booking 3 joins the sale as two tickets.
				AddTicket(d, 3, 2, "Jones");
				// F7 cancels the sale once Yes confirms it.
				d.Answer(DialogResult.Yes);
				Key(d, Keys.F7);

				Assert.Empty(Lines(d));
				Assert.Equal(0m, d.Get<Transaction>("currentTrans").TotalDue);
				Assert.False(d.Get<Button>("btnCancel").Enabled);
				// Cancelling deletes the sold booking on the service.
				Assert.Equal("0", Scalar(ServiceDb(service), "SELECT COUNT(*) FROM TMBOOK WHERE IDBOOK = 3"));
			}
		}

		[Fact]
		public void PostWritesInvoiceAndJournalsAndPrintsReceiptAndTicket()
		{
			using (IDisposable service = FormDriver.StartService())
			using (FormDriver d = Open(true))
			{
				// Only pages printed from now on are read.
				DateTime since = DateTime.Now;
				// 2 × 3.17 = 6.34 of drinks, the figure the receipt shows.
				Sell(d, "DRINK", 3.17m, 2);
				// Four tickets for booking 2 at 45 each: 180.
				AddTicket(d, 2, 4, "Smith");
				Pay(d, "CASH", 300m);
				// F8 posts the paid sale.
				Key(d, Keys.F8);

				Assert.Empty(Lines(d));
				foreach (string table in new[] { "TMINVD", "INVDJ" })
					Assert.Equal("3", Scalar(Trans, "SELECT COUNT(*) FROM " + table));
				foreach (string table in new[] { "TMINVH", "INVHJ", "TMPYMT", "PYMTJ" })
					Assert.Equal("1", Scalar(Trans, "SELECT COUNT(*) FROM " + table));
				// The subtotal is 6.34 + 0.50 + 180 = 186.84; the total and the amount paid
				// include tax.
				Assert.Equal("186.84 200.82 200.82", Scalar(Trans, "SELECT SUBTOTAL || ' ' || TOTAL || ' ' || TOTALPAID FROM TMINVH"));
				Assert.Contains("6.34", Printed(since, "Sales Receipt"));
				Assert.Matches(@"Name: Smith[\s\S]*SUNA\s+4", Printed(since, "TICKET"));
				// Posting updates the booking's status on the service.
				Assert.Equal("2", Scalar(ServiceDb(service), "SELECT STATUS FROM TMBOOK WHERE IDBOOK = 2"));

				// F9 reprints the last receipt.
				Key(d, Keys.F9);
				Assert.Contains("6.34", Printed(since, "Reprint", "Sales Receipt"));
			}
		}

		[Fact]
		public void PostInvoicesSendsEveryLineAndDeletesTheInvoice()
		{
			using (IDisposable service = FormDriver.StartService())
			using (FormDriver d = Open(true))
			{
				Sell(d, "DRINK", 2.50m, 2);
				Pay(d, "CASH", 10m);
				Key(d, Keys.F8);
				// OK is queued for the message box the menu step opens.
				d.Answer(DialogResult.OK);
				d.Get<MenuItem>("menuPostInvoices").PerformClick();

				Assert.Equal(new[] { "1 Soft Drink", "2 Bottle Deposit" }, Column(ServiceDb(service), "SELECT LINENUM || ' ' || DESCR FROM TMPINVD ORDER BY LINENUM"));
				// Invoices sent to the service are deleted from the local table.
				Assert.Equal("0", Scalar(Trans, "SELECT COUNT(*) FROM TMINVH"));
			}
		}

		[Fact]
		public void ARejectedInvoiceStaysCountsItsTryAndWarnsTheServerOnTheLast()
		{
			using (IDisposable service = FormDriver.StartService())
			using (FormDriver d = Open(true))
			{
				Sell(d, "DRINK", 2.50m, 2);
				Pay(d, "CASH", 10m);
				Key(d, Keys.F8);
				// The service already holds an invoice with this key, so it refuses this one.
				Sql(ServiceDb(service), "ATTACH '" + Trans + "' AS T; INSERT INTO TMPINVH (IDREG, TRANSDATE, TRANSTIME) SELECT IDREG, TRANSDATE, TRANSTIME FROM T.TMINVH");
				// Two tries are already counted before this one.
				Sql(Trans, "UPDATE TMINVH SET RETRYCNT = 2");

				d.Call("PostInvoicesToServer");

				// The failed try raises the count from 2 to 3, and the invoice stays local.
				Assert.Equal("3", Scalar(Trans, "SELECT RETRYCNT FROM TMINVH"));
				Assert.Equal("1", Scalar(ServiceDb(service), "SELECT COUNT(*) FROM TMSRVMSG WHERE MESSAGE LIKE 'One or more invoices%'"));
			}
		}

		[Fact]
		public void CategorySummaryPrintsTheSeatsPerCategory()
		{
			using (IDisposable service = FormDriver.StartService())
			using (FormDriver d = Open(true))
			{
				DateTime since = DateTime.Now;
				// The sample trips are on the day the database was made.
				string day = Scalar(ServiceDb(service), "SELECT TRIPDATE FROM TMTRIPH WHERE IDTRIP = 5");
				// A child booked on each of 59 more Cat One trips that day: the summary takes more than one page.
				Sql(ServiceDb(service), "WITH RECURSIVE N(I) AS (SELECT 1 UNION ALL SELECT I + 1 FROM N WHERE I < 59) " +
					"INSERT INTO TMTRIPH (TRIPDATE, TRIPTIME, IDTOUR, IDEQUIP, CAPACITY) SELECT (SELECT TRIPDATE FROM TMTRIPH WHERE IDTRIP = 5), I * 10000, 'SUNSET', 'CAT1', 40 FROM N;" +
					"INSERT INTO TMBOOK (IDTRIP, TRIPTIME, SEATQTY, IDPRCAT) SELECT IDTRIP, '00:00', 1, 'CHILD' FROM TMTRIPH WHERE TRIPTIME < 1000000");
				// The summary's date dialog is given the sample day and then OK.
				d.Answer(f =>
				{
					((DateTimePicker)FormDriver.Field(f, "dtpDate")).Value = DateTime.ParseExact(day, "yyyyMMdd", null);
					((Button)FormDriver.Field(f, "btnOK")).PerformClick();
				});
				d.Get<MenuItem>("menuPrintCatSum").PerformClick();

				string page = Printed(since, "Category Summary");
				// pdftotext reads every page of the file, so the last added trip and the later Sub
				// trip with its 18 adult seats are in one text.
				Assert.Contains("00:59", page);
				Assert.Contains("Sub (SUB1)", page);
				Assert.Matches(@"ADULT\s+18", page);
			}
		}

		[Fact]
		public void CloseRegisterPrintsBacksUpAndEmptiesTheJournals()
		{
			using (FormDriver d = Open())
			{
				// Old backups are removed so that exactly one new one can be counted.
				foreach (string old in Directory.GetFiles(Dir, "TDB *.mdb"))
					File.Delete(old);
				DateTime since = DateTime.Now;
				Sell(d, "DRINK", 2.50m, 2);
				Pay(d, "CASH", 10m);
				Key(d, Keys.F8);
				// The first report did not print right: No prints it again.
				d.Answer(DialogResult.Yes).Answer(DialogResult.No).Answer(DialogResult.Yes).Login("ADMIN", "ADMIN");
				// After closing, the form signs out and asks for a login, which is answered last.
				d.Get<MenuItem>("menuFileCloseRegister").PerformClick();

				// Both prints of the report show the 5.88 sale.
				Assert.Equal(2, Printed(since, 2, "Close Register Report").Count(page => page.Contains("5.88")));
				Assert.Single(Directory.GetFiles(Dir, "TDB *.mdb"));
				foreach (string table in new[] { "INVHJ", "INVDJ", "PYMTJ" })
					Assert.Equal("0", Scalar(Trans, "SELECT COUNT(*) FROM " + table));
				// The invoice, not yet posted to the service, stays for a later post.
				Assert.Equal("1", Scalar(Trans, "SELECT COUNT(*) FROM TMINVH"));
				Assert.StartsWith("Tour Manager Login", d.Dialogs.Last());
				Assert.True(d.Get<MenuItem>("mnuLogout").Enabled);
				// The new backup is removed so later runs start without one.
				File.Delete(Directory.GetFiles(Dir, "TDB *.mdb")[0]);
			}
		}

		[Fact]
		public void OptionsAreSavedAndUsedForTheNextItemAndPayment()
		{
			using (FormDriver d = Open())
			{
				// The combo indexes 2 and 1 are saved as codes 2 and 1, as the OPTIONS row shows.
				d.Answer(f =>
				{
					((TextBox)FormDriver.Field(f, "txtLocation")).Text = "Pier";
					((C1Combo)FormDriver.Field(f, "cboCategory")).SelectedIndex = 2;
					((C1Combo)FormDriver.Field(f, "cboPayType")).SelectedIndex = 1;
					((Button)FormDriver.Field(f, "btnOK")).PerformClick();
				});
				d.Get<MenuItem>("mnuFileOptions").PerformClick();

				Assert.Equal("REG1 Pier 2 1", Column(Trans, "SELECT IDREG || ' ' || LOCATION || ' ' || DEFCATCODE || ' ' || DEFPAYCODE FROM OPTIONS")[0]);
				Assert.Equal("Pier", d.Get<Register>("regSettings").Location);
				// With the new defaults, the next item starts as DRINK with its 0.25 deposit, and
				// payments start as CASH.
				Assert.Equal("DRINK", d.Get<C1Combo>("cboCategory").Text);
				Assert.Equal(0.25m, Convert.ToDecimal(d.Get<C1NumericEdit>("numDeposit").Value));
				Assert.Equal("CASH", d.Get<C1Combo>("cboPayType").Text);
				// Restored so other tests keep the sample settings.
				Sql(Trans, "UPDATE OPTIONS SET LOCATION = 'Harbour Kiosk', DEFCATCODE = 0, DEFPAYCODE = 0");
			}
		}

		// Each test starts from no invoices, empty journals and the sample register settings.
		static FormDriver Open(bool online = false)
		{
			// Written through sqlite3 before the form opens the file, as the comment at Sql
			// explains.
			Sql(Trans, "DELETE FROM TMINVH; DELETE FROM TMINVD; DELETE FROM TMPYMT; DELETE FROM INVHJ; DELETE FROM INVDJ; DELETE FROM PYMTJ;" +
				"UPDATE OPTIONS SET IDREG = 'REG1', LOCATION = 'Harbour Kiosk', DEFCATCODE = 0, DEFPAYCODE = 0");
			FormDriver d = new FormDriver();
			d.Login("ADMIN", "ADMIN").Start();
			if (online)
				d.Get<MenuItem>("mnuFileConnect").PerformClick();
			return d;
		}

		static void Key(FormDriver d, Keys key)
		{
			// Calls the handler directly; the pump lets whatever it started finish.
			d.Call("Form1_KeyDown", d.Form, new KeyEventArgs(key));
			d.Pump(100);
		}

		// A real key press: xdotool sends it to the window, Mono hands it to the focused control.
		static void Press(FormDriver d, string key)
		{
			// Waits for xdotool to exit, then pumps so the form handles the key.
			Process.Start(new ProcessStartInfo("xdotool", "key --window " + d.Form.Handle + " " + key) { UseShellExecute = false }).WaitForExit();
			d.Pump(200);
		}

		static void Choose(FormDriver d, string combo, string code)
		{
			C1Combo c = d.Get<C1Combo>(combo);
			c.SelectedIndex = c.FindStringExact(code);
		}

		static void Sell(FormDriver d, string category, decimal price, int qty)
		{
			Choose(d, "cboCategory", category);
			d.Get<C1NumericEdit>("numPrice").Value = price;
			d.Get<C1NumericEdit>("numQty").Value = qty;
			Key(d, Keys.Enter);
		}

		static void Pay(FormDriver d, string type, decimal amount)
		{
			Key(d, Keys.F3);
			Choose(d, "cboPayType", type);
			d.Get<C1NumericEdit>("numPayAmt").Value = amount;
			Key(d, Keys.Enter);
		}

		// A booking's tickets join the sale as the booking form puts them there.
		static void AddTicket(FormDriver d, long booking, int seats, string name)
		{
			TicketItem t = new TicketItem();
			t.CategoryCode = "ADULT";
			t.Description = "Sunset Cruise Adult";
			t.Price = 45m;
			t.Quantity = seats;
			t.BookingID = booking;
			t.TripID = 2;
			t.TourTime = "17:30";
			t.SeatCount = 1;
			t.TourName = "Sunset Cruise";
			t.PriceCode = "SUNA";
			t.TourID = "SUNSET";
			t.TicketName = name;
			// The tickets go straight into the transaction, so the totals are redrawn by calling
			// DisplayTotals.
			d.Get<Transaction>("currentTrans").AddTicket(t, TransactionType.SALE);
			d.Call("DisplayTotals");
		}

		static void Delete(C1FlexGrid grid)
		{
			// OnKeyDown is protected; it is taken from Control but invoked on the grid, so the
			// grid's own override still runs.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) });
			Application.DoEvents();
		}

		static System.Collections.Generic.List<System.Data.DataRow> Lines(FormDriver d)
		{
			return d.Get<Transaction>("currentTrans").TransactionLines.Cast<System.Data.DataRow>().ToList();
		}

		static string Money(object value)
		{
			return Convert.ToDecimal(value).ToString("0.00");
		}

		/// <summary>The text of the first page printed since then that holds the given texts; waits for it.</summary>
		static string Printed(DateTime since, params string[] texts)
		{
			// Empty when no matching page turns up within the wait.
			return Printed(since, 1, texts).FirstOrDefault() ?? "";
		}

		/// <summary>The texts of the pages printed since then that hold the given texts; waits for that many.</summary>
		static string[] Printed(DateTime since, int count, params string[] texts)
		{
			Stopwatch clock = Stopwatch.StartNew();
			var pages = new System.Collections.Generic.List<string>();
			while (pages.Count < count && clock.ElapsedMilliseconds < 30000)
			{
				pages.Clear();
				if (Directory.Exists(PdfDir))
					foreach (string pdf in Directory.GetFiles(PdfDir, "*.pdf").Where(f => File.GetLastWriteTime(f) >= since.AddSeconds(-1)))
					{
						// -layout keeps columns aligned, so patterns such as a code, spaces, then
						// a count can match.
						Process p = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
						string page = p.StandardOutput.ReadToEnd();
						p.WaitForExit();
						// A file is kept only when it holds every given text.
						if (texts.All(page.Contains))
							pages.Add(page);
					}
				if (pages.Count < count)
					System.Threading.Thread.Sleep(500);
			}
			return pages.ToArray();
		}

		static string Trans
		{
			get { return Path.Combine(Dir, "Transactions.mdb"); }
		}

		static string ServiceDb(IDisposable service)
		{
			return (string)FormDriver.Field(service, "Database");
		}

		// The databases are read and written by the sqlite3 program: the client copies
		// Transactions.mdb, which drops every lock this process holds on it.
		static void Sql(string db, string sql)
		{
			Column(db, sql);
		}

		static string Scalar(string db, string sql)
		{
			return Column(db, sql)[0];
		}

		static string[] Column(string db, string sql)
		{
			// .timeout makes sqlite3 wait up to 10 seconds for a busy database instead of failing
			// at once.
			Process p = Process.Start(new ProcessStartInfo("sqlite3", "-cmd \".timeout 10000\" \"" + db + "\" \"" + sql + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			// Each output row becomes one entry. Empty output gives none, so Scalar then fails
			// with an index error.
			return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
