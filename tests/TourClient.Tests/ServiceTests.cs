using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Web.Services.Protocols;
using GlobalDefines;
using Mono.Data.Sqlite;
using TourClient;
using TourClient.TService;
using TourData;
using Xunit;

namespace TourClient.Tests
{
	/// <summary>
	/// The web service calls through the client's own proxy, against the stand-in started on a free
	/// port of 127.0.0.1 over a database of its own, built from src/Data/Tours.sql. Sample trips
	/// today: CAT1 09:00 (Brown 3 paid) and 17:30 (Smith 4, Jones 2 tentative; 40 seats), CAT2
	/// 09:30 and 13:30, SUB1 10:00 (White 18) and 14:00; tomorrow's SUB1 14:00 is private, the
	/// CAT2 13:30 of the day after is locked.
	/// </summary>
	public class ServiceTests : IDisposable
	{
		readonly string db = Path.Combine(Path.GetTempPath(), "ServiceTests-" + Guid.NewGuid().ToString("N") + ".mdb");
		readonly HttpListener listener;
		readonly TORBERIATourManagerWebServices ws = new TORBERIATourManagerWebServices();
		string[] messages;

		public ServiceTests()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "src/Data/Tours.sql")))
				dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			// Built as the build builds Tours.mdb.
			ProcessStartInfo sqlite3 = new ProcessStartInfo("sqlite3", db);
			sqlite3.UseShellExecute = false;
			sqlite3.RedirectStandardInput = true;
			using (Process p = Process.Start(sqlite3))
			{
				p.StandardInput.Write(File.ReadAllText(Path.Combine(dir, "src/Data/Tours.sql")));
				p.StandardInput.Close();
				p.WaitForExit();
			}
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			listener = TourService.Program.Start("http://127.0.0.1:" + port + "/Tours/", db);
			ws.Url = "http://127.0.0.1:" + port + "/Tours/Tours.asmx";
			ws.Timeout = 30000;
		}

		public void Dispose()
		{
			listener.Close();
			ws.Dispose();
			File.Delete(db);
		}

		object Sql(string sql)
		{
			using (SqliteConnection c = new SqliteConnection("Data Source=" + db + ";Journal Mode=WAL"))
			{
				c.Open();
				return new SqliteCommand(sql, c).ExecuteScalar();
			}
		}

		long BookingOf(string lastName)
		{
			return (long)Sql("SELECT IDBOOK FROM TMBOOK WHERE LASTNAME = '" + lastName + "'");
		}

		// The trip as the schedule grid holds it, in the cell beside the equipment's.
		TripInformation Trip(int day, string equip, string time)
		{
			DataTable trips = ws.GetSchedule2(DateTime.Today.AddDays(day), "TMTRIPH.IDEQUIP = '" + equip + "'", out messages).Tables["TRIPS"];
			TripInformation info = new TripInformation();
			Defines.DeserializeTripInformation(ref info, trips.Select("TRIPTIME = '" + time + "'")[0][equip + "_INFO"].ToString());
			return info;
		}

		static string Columns(DataTable t)
		{
			return string.Join(" ", t.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
		}

		Booking NewBooking(long tripID, int seats)
		{
			Booking b = new Booking();
			b.TripID = tripID;
			b.FirstName = "Carl";
			b.LastName = "Green";
			b.SeatQty = seats;
			b.Status = 1;
			b.PriceCategory = "ADULT";
			return b;
		}

		[Fact]
		public void CheckConnection_Answers()
		{
			Assert.True(ws.CheckConnection());
		}

		[Fact]
		public void GetSchedule2_GivesTheFilteredEquipmentsTripsByTime()
		{
			DataSet ds = ws.GetSchedule2(DateTime.Today, "TMTRIPH.IDEQUIP = 'CAT1' OR TMTRIPH.IDEQUIP = 'SUB1'", out messages);

			DataTable trips = ds.Tables["TRIPS"];
			Assert.Equal("TRIPTIME CAT1 CAT1_INFO SUB1 SUB1_INFO", Columns(trips));
			Assert.Equal("Cat One", ds.Tables[1].Select("IDEQUIP = 'CAT1'")[0]["SHORTD"]);
			DataRow sunset = trips.Select("TRIPTIME = '17:30'")[0];
			Assert.Equal("34", sunset["CAT1"]);
			Assert.Equal("", sunset["SUB1"]);
			TripInformation info = new TripInformation();
			Defines.DeserializeTripInformation(ref info, sunset["CAT1_INFO"].ToString());
			Assert.Equal(new[] { 40, 6, 34, 2 }, new[] { info.Capacity, info.Booked, info.SeatsAvailable, info.TentativeSeats });
			Assert.True(info.HasFoodTicket);
		}

		[Fact]
		public void GetBookings_GivesTheTripsBookingsAndNotesAsTheGridCutsThem()
		{
			TripInformation trip = Trip(0, "CAT1", "17:30");
			string tourNotes, tripNotes;

			DataTable book = ws.GetBookings(trip.TripID, "17:30", out messages, out tourNotes, out tripNotes).Tables["TMBOOK"];

			Assert.Equal("IDBOOK IDTRIP TRIPTIME NAME PHONE SEATQTY STATUS NOTES", Columns(book));
			Assert.Equal(new[] { "John Smith", "Mary Jones" }, new[] { book.Rows[0]["NAME"], book.Rows[1]["NAME"] });
			Assert.Equal("Sunset Cruise", tourNotes.Substring(0, 60).Trim());
			Assert.Equal(Convert.ToInt64(Sql("SELECT DURATION FROM TMTOURS WHERE IDTOUR = 'SUNSET'")), long.Parse(tripNotes.Substring(0, 10)));
		}

		[Fact]
		public void GetBookingDetail_GivesEveryBookingOfTheTripWithItsFields()
		{
			DataTable detail = ws.GetBookingDetail(Trip(0, "CAT1", "17:30").TripID, out messages).Tables[0];

			DataRow mary = detail.Select("LastName = 'Jones'")[0];
			Assert.Equal(2, detail.Rows.Count);
			Assert.Equal("Harbour Hotel", mary["Company"]);
			Assert.Equal("ADULT", mary["PriceCategory"]);
			Assert.Equal(2L, mary["SeatQty"]);
		}

		[Fact]
		public void GetTripDetail_FillsTheTour()
		{
			Tour tour = new Tour();

			Assert.True(ws.GetTripDetail(Trip(0, "CAT1", "17:30").TripID, "17:30", ref tour, out messages));

			Assert.Equal("CAT1 SUNSET 17:30", tour.EquipmentID + " " + tour.TourID + " " + tour.TourTime);
			Assert.Equal(DateTime.Today, tour.TourDate);
		}

		[Fact]
		public void AddBooking_StoresItAndCountsItsSeats()
		{
			long id;

			Assert.True(ws.AddBooking(NewBooking(Trip(0, "CAT2", "09:30").TripID, 5), out messages, out id));

			Assert.Equal(5, Trip(0, "CAT2", "09:30").Booked);
			Assert.Equal("Green", Sql("SELECT LASTNAME FROM TMBOOK WHERE IDBOOK = " + id));
		}

		[Fact]
		public void AddBooking_RefusesMoreSeatsThanAreFree()
		{
			long id;

			Assert.False(ws.AddBooking(NewBooking(Trip(0, "CAT1", "17:30").TripID, 35), out messages, out id));

			Assert.Contains("Not enough seats", messages[0]);
			Assert.Equal(6, Trip(0, "CAT1", "17:30").Booked);
		}

		[Fact]
		public void AddBooking_RefusesALockedTrip()
		{
			long id;

			Assert.False(ws.AddBooking(NewBooking(Trip(2, "CAT2", "13:30").TripID, 1), out messages, out id));

			Assert.Contains("locked", messages[0]);
		}

		[Fact]
		public void UpdateBooking_SavesTheFieldsAndTheSeats()
		{
			DataRow john = ws.GetBookingDetail(Trip(0, "CAT1", "17:30").TripID, out messages).Tables[0].Select("LastName = 'Smith'")[0];
			Booking b = NewBooking((long)john["TripID"], 7);
			b.BookingID = (long)john["BookingID"];

			Assert.True(ws.UpdateBooking(b, out messages));

			Assert.Equal(9, Trip(0, "CAT1", "17:30").Booked);
			Assert.Equal("Carl", Sql("SELECT FIRSTNAME FROM TMBOOK WHERE IDBOOK = " + b.BookingID));
		}

		[Fact]
		public void DeleteBooking_FreesItsSeats()
		{
			Assert.True(ws.DeleteBooking(BookingOf("Smith"), out messages));

			Assert.Equal(2, Trip(0, "CAT1", "17:30").Booked);
		}

		[Fact]
		public void DeleteBookingsAndTickets_DeletesEachListedBooking()
		{
			Assert.True(ws.DeleteBookingsAndTickets(new object[] { (int)BookingOf("Brown"), (int)BookingOf("White") }, out messages));

			Assert.Equal(0, Trip(0, "CAT1", "09:00").Booked);
			Assert.Equal(0, Trip(0, "SUB1", "10:00").Booked);
		}

		[Fact]
		public void MoveBooking_MovesItsSeatsToTheOtherTrip()
		{
			string error;

			Assert.True(ws.MoveBooking(BookingOf("Jones").ToString(), Trip(0, "CAT1", "09:00").TripID.ToString(), "09:00", out error));

			Assert.Equal(4, Trip(0, "CAT1", "17:30").Booked);
			Assert.Equal(5, Trip(0, "CAT1", "09:00").Booked);
		}

		[Fact]
		public void MoveBooking_RefusesAPrivateTrip()
		{
			string error;

			Assert.False(ws.MoveBooking(BookingOf("Jones").ToString(), Trip(1, "SUB1", "14:00").TripID.ToString(), "14:00", out error));

			Assert.Contains("Private", error);
			Assert.Equal(6, Trip(0, "CAT1", "17:30").Booked);
		}

		[Fact]
		public void ChangeTripStatus2_LocksTheTripWithItsNotes()
		{
			TripInformation trip = Trip(0, "CAT1", "17:30");
			string tourNotes, tripNotes;

			Assert.True(ws.ChangeTripStatus2(trip.TripID, "17:30", (int)TripStatus.LOCKED, "Weather", out messages));

			Assert.True(Trip(0, "CAT1", "17:30").Locked);
			ws.GetBookings(trip.TripID, "17:30", out messages, out tourNotes, out tripNotes);
			Assert.Equal("Weather", tripNotes.Substring(10, tripNotes.Length - 11).Trim());
		}

		[Fact]
		public void ChangePrivateFlag_MarksTheTripPrivate()
		{
			Assert.True(ws.ChangePrivateFlag(Trip(0, "CAT2", "09:30").TripID, "09:30", true, out messages));

			Assert.True(Trip(0, "CAT2", "09:30").Private);
		}

		[Fact]
		public void RecalculateSeatsBooked_CountsTheSeatsAgainFromTheBookings()
		{
			long trip = Trip(0, "CAT1", "17:30").TripID;
			Sql("UPDATE TMTRIPH SET BOOKED = 99 WHERE IDTRIP = " + trip);

			Assert.True(ws.RecalculateSeatsBooked(trip, "17:30"));

			Assert.Equal(6, Trip(0, "CAT1", "17:30").Booked);
		}

		[Fact]
		public void UpdateBookingPrintStatus_MarksTheBookingsPaid()
		{
			Assert.True(ws.UpdateBookingPrintStatus(new object[] { (int)BookingOf("Jones") }, true, out messages));

			Assert.Equal(2L, Sql("SELECT STATUS FROM TMBOOK WHERE LASTNAME = 'Jones'"));
		}

		[Fact]
		public void Search_FindsBookingsByNameInTheDateRange()
		{
			SearchParameters p = new SearchParameters();
			p.FromDate = DateTime.Today;
			p.ToDate = DateTime.Today.AddDays(3);
			p.LastName = "jones";

			DataTable found = ws.Search(p, out messages).Tables["BOOKINGS"];

			Assert.Single(found.Rows);
			Assert.Equal(DateTime.Today, found.Rows[0]["BOOKDATE"]);
			Assert.Equal("17:30 2", found.Rows[0]["TRIPTIME"] + " " + found.Rows[0]["TICKETS"]);
		}

		[Fact]
		public void GetPriceCategorySummary_CountsTheDaysSeatsPerCategory()
		{
			CatSumParameters p = new CatSumParameters();
			p.Date = DateTime.Today;
			p.FromEquipment = "CAT1";
			p.ToEquipment = "CAT1";

			DataTable summary = ws.GetPriceCategorySummary(p, out messages).Tables["SUMMARY"];

			Assert.Equal("CAT1 9000000 CHILD 3|CAT1 17300000 ADULT 6", string.Join("|",
				summary.Rows.Cast<DataRow>().Select(r => r["IDEQUIP"] + " " + r["TRIPTIME"] + " " + r["IDPRCAT"] + " " + r["QTY"])));
		}

		[Fact]
		public void PostInvoice_StoresItOnceOnly()
		{
			Invoice invoice = new Invoice();
			invoice.RegisterID = "T01";
			invoice.TransactionDate = Defines.FormatDateToAccpacDate(DateTime.Today);
			invoice.TransactionTime = 12000000;
			invoice.Details.Add(new InvoiceDetail());
			invoice.Payments.Add(new InvoicePayment());

			Assert.True(ws.PostInvoice(invoice, out messages));
			Assert.False(ws.PostInvoice(invoice, out messages));

			Assert.Contains("already posted", messages[0]);
			Assert.Equal(1L, Sql("SELECT COUNT(*) FROM TMPINVD WHERE IDREG = 'T01'"));
		}

		[Fact]
		public void LogServerMessage_StoresIt()
		{
			TourUtil.ServerMessage msg = new TourUtil.ServerMessage();
			msg.Register = "T01";
			msg.Message = "One or more invoices can not be posted to the server";
			msg.Type = TourUtil.MessageType.FatalError;

			ws.LogServerMessage(msg);

			Assert.Equal("FatalError", Sql("SELECT MSGTYPE FROM TMSRVMSG WHERE REGISTER = 'T01'"));
		}

		[Fact]
		public void AnError_ReachesTheClientAsSoapException()
		{
			SoapException e = Assert.Throws<SoapException>(() => ws.GetSchedule2(DateTime.Today, "TMTRIPH.NOSUCHCOLUMN = 1", out messages));

			Assert.Contains("NOSUCHCOLUMN", e.Message);
		}
	}
}
