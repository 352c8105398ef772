/*
 * Tests drive the client's forms through FormDriver and check three report paths and the updater:
 * the function sheet for a trip picked on the bookings tab, the charter preview and email sent
 * from frmPrint, and an update applied after the user answers yes. Report contents are read as the
 * text of the viewer's first child control, split into lines. The email test runs a one-session
 * SMTP listener on loopback port 25 in a background thread (Converse) that records every line the
 * client sends. The update test builds an Updates folder with a v2 manifest and removes it, and
 * the files it produces, afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CrystalDecisions.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

namespace TourClient.Tests
{
	/// <summary>The function sheet, the charter and invoice dialog, and the updater (issue 9).</summary>
	public class ReportTests
	{
		/// <summary>The page the report window shows, line by line.</summary>
		static string[] Page(Form report)
		{
			Control viewer = report.Controls.OfType<CrystalReportViewer>().Single();
			// StringSplitOptions.None keeps empty lines, so a blank trailing line would make the
			// whole-array assertions fail.
			return viewer.Controls[0].Text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
		}

		static T Field<T>(object form, string name)
		{
			// Casts whatever FormDriver.Field returns, so a wrong T throws InvalidCastException.
			return (T)FormDriver.Field(form, name);
		}

		[Fact]
		public void FunctionSheetShowsTheSelectedTrip()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			object tripId;
			using (var db = new SqliteConnection("Data Source=" + Path.Combine(dir, "Tours.mdb") + ";Journal Mode=WAL"))
			{
				db.Open();
				// The expected trip id is read from the same database rather than hard-coded.
				// ExecuteScalar gives null when no row matches, and the expected line then becomes
				// "TRIPID = ".
				tripId = new SqliteCommand("SELECT IDTRIP FROM TMTRIPH WHERE IDEQUIP = 'CAT1' AND TRIPTIME = 9000000 AND TRIPDATE = "
					+ DateTime.Today.ToString("yyyyMMdd"), db).ExecuteScalar();
			}
			using (FormDriver.StartService())
			using (var d = new FormDriver())
			{
				d.Login("ADMIN", "ADMIN").Start();
				d.Get<TabControl>("tabControl1").SelectedTab = d.Get<TabPage>("tabBookings");
				// Without a trip there is only the message.
				d.Answer(DialogResult.OK);
				d.Get<Button>("btnPrint").PerformClick();
				// The user picks today, then CAT1's 09:00 trip.
				MonthCalendar calendar = d.Get<MonthCalendar>("monthCalendar1");
				calendar.SetDate(DateTime.Today);
				d.Call("monthCalendar1_DateSelected", calendar, new DateRangeEventArgs(DateTime.Today, DateTime.Today));
				C1FlexGrid trips = d.Get<C1FlexGrid>("fgridTrips");
				// The search starts at 1 to skip header row 0. First throws if no row shows 09:00.
				int row = Enumerable.Range(1, trips.Rows.Count - 1).First(r => trips.GetData(r, 0).ToString() == "09:00");
				int col = Enumerable.Range(1, trips.Cols.Count - 1).First(c => trips.Cols[c].Name == "CAT1");
				trips.Select(row, col);
				d.Call("fgridTrips_Click", trips, EventArgs.Empty);
				string[] page = null;
				// The handler captures the page while the report form is open, then closes it by
				// setting its DialogResult.
				d.Answer(f => { page = Page(f); f.DialogResult = DialogResult.OK; });
				d.Get<Button>("btnPrint").PerformClick();

				Assert.Equal(": A trip must be selected.", d.Dialogs[1]);
				Assert.Equal(new[] { "Report: FunctionSheet", "TRIPID = " + tripId, "TRIPTIME = 9000000" }, page);
			}
		}

		[Fact]
		public void CharterPreviewGetsTheBookingAndTheTermsBoxes()
		{
			using (var d = new FormDriver())
			using (var print = new frmPrint(12, "guest@localhost"))
			{
				print.Show();
				// Only the catering terms box is cleared, so the expected page has CHARTTERMS = 1
				// and CATTERMS = 0.
				Field<CheckBox>(print, "checkPrevCatTerms").Checked = false;
				string[] page = null;
				d.Answer(f => { page = Page(f); f.DialogResult = DialogResult.OK; });
				Field<Button>(print, "buttonPrint").PerformClick();

				Assert.Equal(new[] { "Report: Charter", "BOOKINGID = 12", "CHARTTERMS = 1", "CATTERMS = 0" }, page);
			}
		}

		[Fact]
		public void EmailSendsBothReportsToTheSmtpServer()
		{
			var listener = new TcpListener(IPAddress.Loopback, 25);
			listener.Start();
			var mail = new StringBuilder();
			var server = new Thread(() => Converse(listener, mail)) { IsBackground = true };
			server.Start();
			using (var d = new FormDriver())
			using (var print = new frmPrint(12, "guest@localhost"))
			{
				print.Show();
				// Index 2 of comboDest is the choice that makes buttonPrint send email instead of
				// previewing.
				Field<ComboBox>(print, "comboDest").SelectedIndex = 2;
				Field<Button>(print, "buttonPrint").PerformClick();
				// The 5000 ms bound keeps a stalled SMTP session from hanging the test. Stopping
				// the listener afterwards frees port 25.
				server.Join(5000);
				listener.Stop();

				string text = mail.ToString();
				Assert.Contains("MAIL FROM: <bookings@localhost>", text);
				Assert.Contains("RCPT TO: <guest@localhost>", text);
				Assert.Contains("filename=\"Charter.pdf\"", text);
				Assert.Contains("filename=\"Invoice.pdf\"", text);
				// Success shows only in the status panel, and no message box may appear.
				Assert.Equal("Email successfully sent", Field<StatusBarPanel>(print, "statusPanel1").Text);
				Assert.Empty(d.Dialogs);
			}
		}

		[Fact]
		public void AnUpdateFoundIsAppliedOnceTheUserSaysYes()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			string updates = Path.Combine(dir, "Updates");
			string notes = Path.Combine(dir, "ReleaseNotes.txt");
			Directory.CreateDirectory(Path.Combine(updates, "v2"));
			File.WriteAllText(Path.Combine(updates, "v2", "ReleaseNotes.txt"), "Tour Manager 2");
			// The manifest points at base folder v2 and its one file, which the updater copies to
			// the application folder.
			File.WriteAllText(Path.Combine(updates, "v2.xml"),
				"<manifest manifestId='test-v2'><files base='v2'><file source='ReleaseNotes.txt' /></files></manifest>");
			try
			{
				using (var d = new FormDriver())
				{
					// The update thread starts at sign-in and asks at once.
					d.Login("ADMIN", "ADMIN").Answer(DialogResult.Yes).Start();

					// Until polls, because the update runs on its own thread started at sign-in.
					Assert.True(d.Until(() => File.Exists(notes)));
					Assert.StartsWith("Update: An update for the Tour Manager Application is available", d.Dialogs[1]);
					Assert.Equal("Tour Manager 2", File.ReadAllText(notes));
				}
			}
			finally
			{
				// The cleanup runs in finally, so a failed assertion does not leave the Updates
				// folder, the notes file or AppliedManifests.txt behind for later runs.
				Directory.Delete(updates, true);
				File.Delete(notes);
				File.Delete(Path.Combine(dir, "AppliedManifests.txt"));
			}
		}

		/// <summary>One SMTP session: every line the client sends goes into mail.</summary>
		static void Converse(TcpListener listener, StringBuilder mail)
		{
			using (TcpClient client = listener.AcceptTcpClient())
			using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
			using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
			{
				// The greeting goes out first because the client waits for the 220 reply before
				// sending commands.
				writer.WriteLine("220 localhost");
				bool data = false;
				for (string line; (line = reader.ReadLine()) != null; )
				{
					// Every line is recorded, message body included, which is how the attachment
					// filenames reach the assertions.
					mail.AppendLine(line);
					// Inside DATA, lines get no reply until a lone "." ends the message. Outside
					// it, every command except DATA and QUIT gets 250.
					if (data)
					{
						if (line == ".")
						{
							data = false;
							writer.WriteLine("250 queued");
						}
					}
					else if (line.StartsWith("DATA"))
					{
						data = true;
						writer.WriteLine("354 go on");
					}
					else if (line.StartsWith("QUIT"))
					{
						writer.WriteLine("221 bye");
						break;
					}
					else
						writer.WriteLine("250 ok");
				}
			}
		}
	}
}
