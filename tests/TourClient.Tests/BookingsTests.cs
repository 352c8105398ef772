/*
 * Drives the bookings tab of the main form end to end. Each test gets its own service process over
 * a temporary copy of the sample database, and a signed-in form that shows the earliest trip day.
 * The tests then act as the user would, calling the form's private handlers by reflection. Trips
 * are found by equipment caption and time in fgridTrips, and bookings by name in fgridBookings.
 * Seat counts are read back from the serialized trip data in the hidden column beside each visible
 * trip cell. Dialog answers are queued with the driver before the step that opens them, and most
 * tests end by checking that none went unanswered.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Mono.Data.Sqlite;
using TourData;
using Xunit;

namespace TourClient.Tests
{
	/// <summary>
	/// The bookings tab (issue 7) through Form1, frmBooking and frmSearch against the service
	/// stand-in. Sample trips on the day the database was built: CAT1 09:00 (Brown 3 paid) and
	/// 17:30 (Smith 4, Jones 2 tentative; 40 seats), CAT2 09:30 and 13:30, SUB1 10:00 (White 18 of
	/// 20) and 14:00; the next day's SUB1 14:00 is private.
	/// </summary>
	public class BookingsTests : IDisposable
	{
		/// <summary>
		/// Covers public and private instance members of grids and the form; unlike the driver's
		/// own flags, static members are left out.
		/// </summary>
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		/// <summary>
		/// Field initializers run before the constructor body, so the service is already listening
		/// when the form signs in during Start.
		/// </summary>
		readonly IDisposable service = FormDriver.StartService();
		readonly FormDriver d = new FormDriver();
		/// <summary>
		/// The earliest trip date in the sample database, the day every sample trip in the class
		/// summary falls on.
		/// </summary>
		readonly DateTime day;
		readonly C1FlexGrid trips, bookings;

		public BookingsTests()
		{
			// Reads the database beside the tests, the file the service's temporary copy is made
			// from, so both hold the same trip dates.
			using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tours.mdb") + ";Journal Mode=WAL"))
			{
				c.Open();
				// TRIPDATE is stored as an eight-digit yyyyMMdd value. On an empty table MIN gives
				// NULL, whose text is empty, and ParseExact throws a FormatException.
				day = DateTime.ParseExact(new SqliteCommand("SELECT MIN(TRIPDATE) FROM TMTRIPH", c).ExecuteScalar().ToString(), "yyyyMMdd", null);
			}
			try
			{
				// The login answer must be queued before Start, because showing the form runs its
				// load, which opens the login dialog.
				d.Login("ADMIN", "ADMIN").Start();
				// Index 1 is the bookings tab.
				d.Get<TabControl>("tabControl1").SelectedIndex = 1;
				trips = d.Get<C1FlexGrid>("fgridTrips");
				bookings = d.Get<C1FlexGrid>("fgridBookings");
				// Loads the sample day's schedule as a calendar pick would.
				Pick(day);
			}
			catch
			{
				// xUnit does not call Dispose when the constructor throws, so the service process
				// and the form are released here before rethrowing.
				Dispose();
				throw;
			}
		}

		public void Dispose()
		{
			// The form goes first, logging out if still signed in, and then the service process is
			// stopped.
			d.Dispose();
			service.Dispose();
		}

		static object Invoke(object target, string method, params object[] args)
		{
			// Looks the method up by name only, so an overloaded name throws
			// AmbiguousMatchException and a missing one throws NullReferenceException.
			return target.GetType().GetMethod(method, Any).Invoke(target, args);
		}

		static T Field<T>(object target, string name)
		{
			return (T)FormDriver.Field(target, name);
		}

		// The user picks a date on the calendar.
		void Pick(DateTime date)
		{
			MonthCalendar cal = d.Get<MonthCalendar>("monthCalendar1");
			cal.SetDate(date);
			// The form loads the schedule in its DateSelected handler, which is called directly
			// with a one-day range after SetDate moves the selection.
			d.Call("monthCalendar1_DateSelected", cal, new DateRangeEventArgs(date, date));
		}

		Point Cell(string equipment, string time)
		{
			// Column 0 holds the time and row 0 the header, so both searches start at 1. Only
			// visible columns count, because each trip's data sits in a hidden column beside it.
			// First throws if the equipment or time is absent.
			int col = Enumerable.Range(1, trips.Cols.Count - 1).First(c => trips.Cols[c].Visible && trips.Cols[c].Caption == equipment);
			int row = Enumerable.Range(1, trips.Rows.Count - 1).First(r => trips.GetData(r, 0).ToString() == time);
			// X is the column and Y the row, the reverse of the grid's (row, column) argument
			// order.
			return new Point(col, row);
		}

		Point Centre(C1FlexGrid grid, int row, int col)
		{
			// CellRect gives the rectangle in the grid's client coordinates; Over later converts
			// this point to screen coordinates.
			Rectangle rc = (Rectangle)Invoke(grid, "CellRect", row, col);
			return new Point(rc.X + rc.Width / 2, rc.Y + rc.Height / 2);
		}

		// A mouse click on a cell: BeforeMouseDown, the cell made current, then Click.
		void Click(C1FlexGrid grid, int row, int col, MouseButtons button = MouseButtons.Left)
		{
			Point p = Centre(grid, row, col);
			// The grid picks the cell under the point, so the cell's centre is used rather than an
			// edge it shares with a neighbour.
			Invoke(grid, "OnMouseDown", new MouseEventArgs(button, 1, p.X, p.Y, 0));
			Invoke(grid, "OnClick", EventArgs.Empty);
		}

		Point ClickTrip(string equipment, string time, MouseButtons button = MouseButtons.Left)
		{
			Point cell = Cell(equipment, time);
			Click(trips, cell.Y, cell.X, button);
			return cell;
		}

		int BookingRow(string name)
		{
			// Names are trimmed before comparing. FirstOrDefault yields 0 when nothing matches,
			// and since row 0 is the header, tests read 0 as the booking being gone.
			return Enumerable.Range(1, bookings.Rows.Count - 1).FirstOrDefault(r => bookings.GetData(r, "NAME").ToString().Trim() == name);
		}

		void OpenBooking(string name)
		{
			// Column 4 only needs to lie inside the row: the click makes that row current, so the
			// double-click opens its booking.
			Click(bookings, BookingRow(name), 4);
			Invoke(bookings, "OnDoubleClick", EventArgs.Empty);
		}

		// Answers the next frmBooking: sets its fields, then clicks a button once the answer is back
		// in the dialog's own loop (a message box the button opens is answered next).
		FormDriver AnswerBooking(Action<frmBooking> edit, string button)
		{
			// The driver runs the action from its timer as soon as the dialog is seen. The button
			// click is therefore posted with BeginInvoke, so it runs later in the dialog's own
			// loop, and any message box it opens takes the next queued answer.
			return d.Answer(f =>
			{
				edit((frmBooking)f);
				f.BeginInvoke((MethodInvoker)(() => Field<Button>(f, button).PerformClick()));
			});
		}

		TripInformation Trip(Point cell)
		{
			TripInformation info = new TripInformation();
			// The trip's details are serialized into the column right of its visible cell, hence X
			// + 1.
			GlobalDefines.Defines.DeserializeTripInformation(ref info, trips.GetData(cell.Y, cell.X + 1).ToString());
			return info;
		}

		void NoUnansweredDialogs()
		{
			// The driver marks a dialog UNANSWERED and cancels it when no answer was queued or the
			// answer threw.
			Assert.DoesNotContain(d.Dialogs, x => x.StartsWith("UNANSWERED"));
		}

		[Fact]
		public void TheScheduleOfADayAndOfTheCheckedEquipment()
		{
			// Only the Time column and the three sample equipments are visible; the rest hold trip
			// data.
			Assert.Equal(new[] { "Time", "Cat One", "Cat Two", "Sub" }, Enumerable.Range(0, trips.Cols.Count).Where(c => trips.Cols[c].Visible).Select(c => trips.Cols[c].Caption));
			// Rows are the day's distinct trip times in order, shared by all equipment.
			Assert.Equal(new[] { "09:00", "09:30", "10:00", "13:30", "14:00", "17:30" }, Enumerable.Range(1, trips.Rows.Count - 1).Select(r => trips.GetData(r, 0).ToString()));
			// Each style follows from the sample data: the booked 17:30 Cat One trip, the 10:00
			// Sub trip with 18 of 20 seats taken, and Sub having no 09:00 trip.
			Assert.Equal("BlueCell", trips.GetCellStyle(Cell("Cat One", "17:30").Y, Cell("Cat One", "17:30").X).Name);
			Assert.Equal("GreenCell", trips.GetCellStyle(Cell("Sub", "10:00").Y, Cell("Sub", "10:00").X).Name);
			Assert.Equal("GrayCell", trips.GetCellStyle(Cell("Sub", "09:00").Y, Cell("Sub", "09:00").X).Name);

			// Unchecking (All) unchecks every equipment; then only CAT2 is checked.
			CheckedListBox filter = d.Get<CheckedListBox>("listFilter");
			// Item 0 is (All), and unchecking it clears every box, as the empty CheckedIndices
			// shows.
			filter.SetItemChecked(0, false);
			Assert.Empty(filter.CheckedIndices);
			// Index 2 is Cat Two in the list order.
			filter.SetItemChecked(2, true);
			// The columns are rebuilt only when a day is loaded, so a day is picked after the
			// filter changes.
			Pick(day.AddDays(1));
			Assert.Equal(new[] { "Time", "Cat Two" }, Enumerable.Range(0, trips.Cols.Count).Where(c => trips.Cols[c].Visible).Select(c => trips.Cols[c].Caption));

			filter.SetItemChecked(0, true);
			Pick(day.AddDays(1));
			// With all equipment checked again, the next day's private Sub 14:00 trip shows its
			// own style.
			Assert.Equal("YellowCell", trips.GetCellStyle(Cell("Sub", "14:00").Y, Cell("Sub", "14:00").X).Name);
			NoUnansweredDialogs();
		}

		[Fact]
		public void ATripShowsItsBookingsAndTheTimeColumnClearsThem()
		{
			// A right click also selects the trip, so its bookings load, as the counts below show.
			// The context menu then offers private and locked, but not fetching bookings.
			ClickTrip("Cat One", "17:30", MouseButtons.Right);
			Assert.True(d.Get<MenuItem>("cMenuPrivate").Enabled && d.Get<MenuItem>("cMenuLocked").Enabled);
			Assert.False(d.Get<MenuItem>("cMenuGetBookings").Enabled);

			// The header row plus the 17:30 trip's two bookings.
			Assert.Equal(3, bookings.Rows.Count);
			Assert.Equal("Confirmed", bookings.GetData(BookingRow("John Smith"), "STATUSLONG"));
			Assert.Equal("Tentative", bookings.GetData(BookingRow("Mary Jones"), "STATUSLONG"));
			// 6 / 40 is the two bookings' 4 + 2 seats over the trip's 40 seats.
			Assert.Equal("Additional Info: Sunset Cruise    ( Duration: 2 hours  -  Seats Booked: 6 / 40 )", d.Get<GroupBox>("groupBox1").Text);
			Assert.Equal("Board 15 minutes early.", d.Get<Label>("lblTourNotes").Text);
			Assert.Equal("Bookings for Cat One on " + day.ToLongDateString() + "    17:30", d.Get<Label>("lblBookings").Text);
			Assert.True(d.Get<Button>("btnBookingsNew").Enabled);

			// A click in column 0, the time column, empties the bookings grid down to its header
			// and resets the label.
			Click(trips, Cell("Cat One", "17:30").Y, 0);
			Assert.Equal("Bookings", d.Get<Label>("lblBookings").Text);
			Assert.Equal(1, bookings.Rows.Count);
			NoUnansweredDialogs();
		}

		[Fact]
		public void ANewBookingPutsItsTicketsIntoTheSale()
		{
			// The answer is queued before the New button opens frmBooking: three seats at the
			// first price in the list.
			Point cell = ClickTrip("Cat One", "17:30");
			AnswerBooking(b =>
			{
				Field<TextBox>(b, "txtFirstName").Text = "Lisa";
				Field<TextBox>(b, "txtLastName").Text = "Green";
				Field<NumericUpDown>(b, "numSeats").Value = 3;
				Field<ComboBox>(b, "cboPrice").SelectedIndex = 0;
			}, "btnSave");
			d.Get<Button>("btnBookingsNew").PerformClick();

			Transaction sale = d.Get<Transaction>("currentTrans");
			Assert.Equal(1, sale.TransactionLines.Count);
			var line = sale.TransactionLines[0];
			Assert.Equal("Ticket", line["TRANSTYPE"]);
			Assert.Equal("Sunset Cruise Adult", line["DESCR"]);
			Assert.Equal(3, line["QTY"]);
			// 3 seats at 45 each give 135.
			Assert.Equal(135m, line["SUBTOTAL"]);
			// The sale line is tied to the new booking by the id the grid shows.
			Assert.Equal(bookings.GetData(BookingRow("Lisa Green"), "IDBOOK").ToString(), line["IDBOOK"]);
			// 40 seats less the 4 + 2 already booked and these 3 leave 31.
			Assert.Equal(31, Trip(cell).SeatsAvailable);
			NoUnansweredDialogs();
		}

		[Fact]
		public void AnUpdatedBookingIsSaved()
		{
			Point cell = ClickTrip("Cat One", "17:30");
			AnswerBooking(b => Field<NumericUpDown>(b, "numSeats").Value = 6, "btnSave");
			OpenBooking("John Smith");

			// The seat count is read back after the dialog has saved.
			Assert.Equal("6", bookings.GetData(BookingRow("John Smith"), "SEATQTY").ToString());
			// The 6 seats now booked plus the other booking's 2 leave 40 − 8 = 32.
			Assert.Equal(32, Trip(cell).SeatsAvailable);
			NoUnansweredDialogs();
		}

		[Fact]
		public void DeletingAPaidBookingRefundsItInTheSaleAndAnUnpaidOneGoesAtOnce()
		{
			ClickTrip("Cat One", "09:00");
			// Delete asks for confirmation, so Yes is queued right after the frmBooking answer, in
			// the order the two dialogs open.
			AnswerBooking(b => { }, "btnDelete").Answer(DialogResult.Yes);
			OpenBooking("Peter Brown");

			var refund = d.Get<Transaction>("currentTrans").TransactionLines.Cast<System.Data.DataRow>().Single();
			// The refund line holds the per-seat amount negated, and its subtotal is 3 seats × −35
			// = −105.
			Assert.Equal(-35m, refund["AMOUNT"]);
			Assert.Equal(-105m, refund["SUBTOTAL"]);
			// The paid booking is still in the grid after the delete, and its id ties it to the
			// refund line.
			Assert.Equal(bookings.GetData(BookingRow("Peter Brown"), "IDBOOK").ToString(), refund["IDBOOK"]);

			ClickTrip("Cat One", "17:30");
			AnswerBooking(b => { }, "btnDelete").Answer(DialogResult.Yes);
			OpenBooking("Mary Jones");

			// The unpaid booking is removed at once: no row is found, the grid is down to the
			// header and one booking, and the sale gains no line.
			Assert.Equal(0, BookingRow("Mary Jones"));
			Assert.Equal(2, bookings.Rows.Count);
			Assert.Equal(1, d.Get<Transaction>("currentTrans").TransactionLines.Count);
			NoUnansweredDialogs();
		}

		[Fact]
		public void LockingATripAsksForNotes()
		{
			Point cell = ClickTrip("Cat One", "17:30");
			// The lock dialog is answered by filling in its notes and setting OK directly, which
			// closes it without a button click.
			d.Answer(f =>
			{
				Field<TextBox>(f, "txtNotes").Text = "Crew short";
				f.DialogResult = DialogResult.OK;
			});
			d.Get<Button>("btnLock").PerformClick();

			Assert.Equal(TripStatus.LOCKED, Trip(cell).Status);
			Assert.Equal(3, d.Get<Button>("btnLock").ImageIndex);
			// Reopening the context menu on the trip shows the lock as checked, and the notes
			// label shows the saved text.
			ClickTrip("Cat One", "17:30", MouseButtons.Right);
			Assert.True(d.Get<MenuItem>("cMenuLocked").Checked);
			Assert.Equal("Crew short", d.Get<Label>("lblTripNotes").Text);
			NoUnansweredDialogs();
		}

		[Fact]
		public void APrivateTripTurnsYellowAndBack()
		{
			// On the sample day this trip is not private; the menu item turns it private.
			Point cell = ClickTrip("Sub", "14:00", MouseButtons.Right);
			d.Get<MenuItem>("cMenuPrivate").PerformClick();
			Assert.Equal("YellowCell", trips.GetCellStyle(cell.Y, cell.X).Name);
			Assert.True(Trip(cell).Private);

			// Reloading the day shows the private flag was stored, not only drawn; a second click
			// clears it.
			Pick(day);
			ClickTrip("Sub", "14:00", MouseButtons.Right);
			Assert.True(d.Get<MenuItem>("cMenuPrivate").Checked);
			d.Get<MenuItem>("cMenuPrivate").PerformClick();
			Assert.Equal("GreenCell", trips.GetCellStyle(cell.Y, cell.X).Name);
			NoUnansweredDialogs();
		}

		[Fact]
		public void RecalculateTripTotalCountsTheSeatsAgain()
		{
			Point cell = ClickTrip("Cat One", "17:30");
			// Writes straight to the service's own database copy to make the stored booked count
			// wrong.
			using (SqliteConnection c = new SqliteConnection("Data Source=" + Field<string>(service, "Database") + ";Journal Mode=WAL"))
			{
				c.Open();
				SqliteCommand wrong = new SqliteCommand("UPDATE TMTRIPH SET BOOKED = 0 WHERE IDTRIP = @trip", c);
				wrong.Parameters.AddWithValue("@trip", Trip(cell).TripID);
				wrong.ExecuteNonQuery();
			}
			// After reloading, the wrong count shows all 40 seats free.
			Pick(day);
			Assert.Equal(40, Trip(cell).SeatsAvailable);

			ClickTrip("Cat One", "17:30");
			d.Get<MenuItem>("menuRecalculate").PerformClick();

			// Recalculating counts the bookings again: 40 − (4 + 2) = 34.
			Assert.Equal(34, Trip(cell).SeatsAvailable);
			NoUnansweredDialogs();
		}

		// What dragging a booking's row header carries, as fgridBookings_BeforeMouseDown starts it.
		DataObject Dragged(string name)
		{
			int row = BookingRow(name);
			// The form's drag source is set as the handler that starts the drag would set it; the
			// drop handlers read it.
			d.Form.GetType().GetField("dragSource", Any).SetValue(d.Form, bookings);
			// The data is the seat count and the booking id, each followed by a tab.
			return new DataObject(bookings.GetData(row, "SEATQTY") + "\t" + bookings.GetData(row, "IDBOOK") + "\t");
		}

		DragEventArgs Over(Control target, Point client, DataObject data, int keyState = 0)
		{
			Point p = target.PointToScreen(client);
			// DragEventArgs take screen coordinates, hence the conversion. Move is the only
			// allowed effect, and the effect starts at None.
			return new DragEventArgs(data, keyState, p.X, p.Y, DragDropEffects.Move, DragDropEffects.None);
		}

		DragEventArgs OverTrip(Point cell, DataObject data)
		{
			return Over(trips, Centre(trips, cell.Y, cell.X), data);
		}

		[Fact]
		public void ABookingMovesToATripWhereItFitsAndNotWhereItDoesNot()
		{
			ClickTrip("Cat One", "17:30");
			// Four seats dropped on the Sub 10:00 trip, with 18 of 20 seats taken, do not fit.
			DragEventArgs refused = OverTrip(Cell("Sub", "10:00"), Dragged("John Smith"));
			d.Call("fgridTrips_DragOver", trips, refused);
			Assert.Equal(DragDropEffects.None, refused.Effect);
			// The drop is still tried, so OK is queued for its refusal message.
			d.Answer(DialogResult.OK);
			d.Call("fgridTrips_DragDrop", trips, refused);
			Assert.Contains("Not enough seats", d.Dialogs.Last());

			// With Ctrl held over the next day on the calendar, the schedule turns to that day.
			DataObject jones = Dragged("Mary Jones");
			MonthCalendar cal = d.Get<MonthCalendar>("monthCalendar1");
			// Scans the calendar's pixels row by row for the first point whose hit test is the
			// next day's date.
			Point date = Enumerable.Range(0, cal.Width * cal.Height).Select(i => new Point(i % cal.Width, i / cal.Width))
				.First(p => cal.HitTest(p).HitArea == MonthCalendar.HitArea.Date && cal.HitTest(p).Time.Date == day.AddDays(1));
			// Key state 8 means Ctrl is held.
			DragEventArgs overDate = Over(cal, date, jones, 8);
			d.Call("monthCalendar1_DragOver", cal, overDate);
			Assert.Equal(DragDropEffects.Move, overDate.Effect);
			Assert.Equal(day.AddDays(1), cal.SelectionStart);

			DragEventArgs fits = OverTrip(Cell("Cat Two", "09:30"), jones);
			d.Call("fgridTrips_DragOver", trips, fits);
			Assert.Equal(DragDropEffects.Move, fits.Effect);
			d.Call("fgridTrips_DragDrop", trips, fits);

			Assert.Equal("Bookings for Cat Two on " + day.AddDays(1).ToLongDateString() + "    09:30", d.Get<Label>("lblBookings").Text);
			Assert.NotEqual(0, BookingRow("Mary Jones"));
			// The two moved seats are now taken on the Cat Two 09:30 trip.
			Assert.Equal(28, Trip(Cell("Cat Two", "09:30")).SeatsAvailable);
			Pick(day);
			// The old trip gets its two seats back: 40 − 4 = 36.
			Assert.Equal(36, Trip(Cell("Cat One", "17:30")).SeatsAvailable);
			ClickTrip("Cat One", "17:30");
			// The booking that was not dragged stays on the old trip.
			Assert.NotEqual(0, BookingRow("John Smith"));
		}

		[Fact]
		public void SearchFindsABookingAndOpensIt()
		{
			// Set inside the search dialog and read after it closes.
			int found = 0;
			// Posted to run in the search dialog's own loop. The double-click opens frmBooking,
			// which takes the next queued answer, before Close runs.
			d.Answer(f => f.BeginInvoke((MethodInvoker)(() =>
			{
				Field<DateTimePicker>(f, "dateFrom").Value = day;
				Field<DateTimePicker>(f, "dateTo").Value = day;
				Field<TextBox>(f, "txtLastName").Text = "Smith";
				Field<Button>(f, "btnSearch").PerformClick();
				ListView list = Field<ListView>(f, "listBookings");
				found = list.Items.Count;
				list.Items[0].Focused = true;
				Invoke(list, "OnDoubleClick", EventArgs.Empty);
				Field<Button>(f, "btnClose").PerformClick();
			})));
			// Queued second, because the search dialog opens before the booking it finds.
			AnswerBooking(b => Field<TextBox>(b, "txtNotes").Text = "Anniversary cake", "btnSave");
			d.Get<MenuItem>("mnuSearch").PerformClick();

			Assert.Equal(1, found);
			ClickTrip("Cat One", "17:30");
			Assert.Equal("Anniversary cake", bookings.GetData(BookingRow("John Smith"), "NOTES"));
			NoUnansweredDialogs();
		}
	}
}
