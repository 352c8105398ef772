// Stand-in for the Tour Manager web service: the web methods the client calls, each working on the
// trips, bookings, posted invoices and server messages kept in Tours.mdb (SQLite, through
// Mono.Data.Sqlite). Refusals are false plus a message; errors become SOAP faults (TourService.cs).
// GetBookingDetail answers table BOOKING whose columns are named as the fields of TourData.Booking.
using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;
using TourClient;
using TourClient.TService;
using TourData;
using TourUtil;

namespace TourService
{
	public class Service
	{
		readonly string connString;

		public Service(string dbPath)
		{
			connString = "Data Source=" + dbPath + ";Default Timeout=10;Journal Mode=WAL";
		}

		#region data helpers
		DataTable Query(string name, string sql, params object[] args)
		{
			DataTable t = new DataTable(name);
			using (SqliteConnection c = new SqliteConnection(connString))
			{
				c.Open();
				using (SqliteDataReader r = Command(c, sql, args).ExecuteReader())
					t.Load(r);
			}
			return t;
		}

		DataRow Row(string sql, params object[] args)
		{
			DataTable t = Query("ROW", sql, args);
			return t.Rows.Count > 0 ? t.Rows[0] : null;
		}

		int Execute(string sql, params object[] args)
		{
			using (SqliteConnection c = new SqliteConnection(connString))
			{
				c.Open();
				return Command(c, sql, args).ExecuteNonQuery();
			}
		}

		static SqliteCommand Command(SqliteConnection c, string sql, object[] args)
		{
			SqliteCommand cmd = new SqliteCommand(sql, c);
			for (int i = 0; i < args.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i, args[i] ?? "");
			return cmd;
		}

		static DataSet Answer(params DataTable[] tables)
		{
			DataSet ds = new DataSet("TourService");
			foreach (DataTable t in tables)
			{
				// The keys and read-only flags DataTable.Load takes from the database do not travel.
				t.PrimaryKey = null;
				t.Constraints.Clear();
				foreach (DataColumn c in t.Columns)
				{
					c.AllowDBNull = true;
					c.ReadOnly = false;
					c.AutoIncrement = false;
				}
				ds.Tables.Add(t);
			}
			ds.AcceptChanges();
			return ds;
		}

		static long AccpacDate(DateTime d)
		{
			return d.Year * 10000 + d.Month * 100 + d.Day;
		}

		static string DisplayTime(object accpacTime)
		{
			return GlobalDefines.Defines.FormatAccpacTimeToDisplayTime(accpacTime).ToString();
		}

		// A trip with its equipment and tour, its free and tentative seats.
		const string TripSql = "SELECT TMTRIPH.*, E.DESCR AS EQUIPDESCR, E.SHORTD, R.DESCR AS TOURDESCR, R.DURATION, R.NOTES AS TOURNOTES, "
			+ "TMTRIPH.CAPACITY - TMTRIPH.BOOKED AS FREESEATS, "
			+ "(SELECT COALESCE(SUM(SEATQTY), 0) FROM TMBOOK B WHERE B.IDTRIP = TMTRIPH.IDTRIP AND B.STATUS = 0) AS TENTATIVE "
			+ "FROM TMTRIPH LEFT JOIN TMEQUIP E ON E.IDEQUIP = TMTRIPH.IDEQUIP LEFT JOIN TMTOURS R ON R.IDTOUR = TMTRIPH.IDTOUR ";

		DataRow Trip(long tripID)
		{
			return Row(TripSql + "WHERE TMTRIPH.IDTRIP = @p0", tripID);
		}

		// Booked seats are always counted again from the bookings.
		void Recount(object tripID)
		{
			Execute("UPDATE TMTRIPH SET BOOKED = (SELECT COALESCE(SUM(SEATQTY), 0) FROM TMBOOK WHERE TMBOOK.IDTRIP = TMTRIPH.IDTRIP) WHERE IDTRIP = @p0", tripID);
		}

		// Why a trip cannot take more seats, or null when it can.
		static string Refusal(DataRow trip, int seats)
		{
			if (trip == null)
				return "The trip does not exist";
			if (Convert.ToInt32(trip["PRIVATE"]) != 0)
				return "Private trips can not accept new bookings";
			if (Convert.ToInt32(trip["STATUS"]) == (int)TripStatus.LOCKED)
				return "This trip is currently locked";
			if (seats > Convert.ToInt32(trip["FREESEATS"]))
				return "Not enough seats: " + trip["FREESEATS"] + " of " + trip["CAPACITY"] + " left";
			return null;
		}
		#endregion

		public bool CheckConnection()
		{
			return true;
		}

		/// <summary>
		/// TRIPS: the time, then per equipment with trips that day its cell text (the free seats)
		/// and beside it the serialized TripInformation; EQUIPMENT: IDEQUIP and SHORTD of those.
		/// </summary>
		public DataSet GetSchedule2(DateTime TripDate, string Filter, out string[] Messages)
		{
			Messages = new string[0];
			DataTable trips = Query("T", TripSql + "WHERE TMTRIPH.TRIPDATE = @p0 AND (" + Filter + ") ORDER BY TMTRIPH.IDEQUIP, TMTRIPH.TRIPTIME", AccpacDate(TripDate));
			DataTable schedule = new DataTable("TRIPS");
			DataTable equipment = new DataTable("EQUIPMENT");
			schedule.Columns.Add("TRIPTIME");
			equipment.Columns.Add("IDEQUIP");
			equipment.Columns.Add("SHORTD");
			SortedDictionary<string, DataRow> times = new SortedDictionary<string, DataRow>();
			foreach (DataRow t in trips.Rows)
			{
				string eq = t["IDEQUIP"].ToString();
				if (!schedule.Columns.Contains(eq))
				{
					schedule.Columns.Add(eq).DefaultValue = "";
					schedule.Columns.Add(eq + "_INFO").DefaultValue = "";
					equipment.Rows.Add(eq, t["SHORTD"]);
				}
				times[DisplayTime(t["TRIPTIME"])] = null;
			}
			foreach (string time in new List<string>(times.Keys))
			{
				times[time] = schedule.NewRow();
				times[time]["TRIPTIME"] = time;
				schedule.Rows.Add(times[time]);
			}
			foreach (DataRow t in trips.Rows)
			{
				TripInformation info = new TripInformation();
				info.TripID = Convert.ToInt64(t["IDTRIP"]);
				info.Capacity = Convert.ToInt32(t["CAPACITY"]);
				info.Booked = Convert.ToInt32(t["BOOKED"]);
				info.SeatsAvailable = Math.Max(0, info.Capacity - info.Booked);
				info.TentativeSeats = Convert.ToInt32(t["TENTATIVE"]);
				info.Private = Convert.ToInt32(t["PRIVATE"]) != 0;
				info.Status = (TripStatus)Convert.ToInt32(t["STATUS"]);
				info.Locked = info.Status == TripStatus.LOCKED;
				info.HasFoodTicket = Convert.ToInt32(t["FOODTICKET"]) != 0;
				DataRow row = times[DisplayTime(t["TRIPTIME"])];
				row[t["IDEQUIP"].ToString()] = info.SeatsAvailable.ToString();
				row[t["IDEQUIP"] + "_INFO"] = GlobalDefines.Defines.SerializeTripInformation(ref info);
			}
			return Answer(schedule, equipment);
		}

		/// <summary>
		/// TMBOOK: the trip's bookings. TourNotes: the tour description padded to 60, the tour
		/// notes and a closing "."; TripNotes: the duration (Accpac time) padded to 10, the trip
		/// notes and a closing ".".
		/// </summary>
		public DataSet GetBookings(long lTripID, string sTourTime, out string[] Messages, out string TourNotes, out string TripNotes)
		{
			Messages = new string[0];
			TourNotes = "";
			TripNotes = "";
			DataRow trip = Trip(lTripID);
			if (trip == null)
				Messages = new string[] { "Trip " + lTripID + " does not exist" };
			else
			{
				string descr = trip["TOURDESCR"].ToString();
				TourNotes = (descr.Length > 60 ? descr.Substring(0, 60) : descr.PadRight(60)) + trip["TOURNOTES"] + ".";
				TripNotes = Convert.ToInt64(trip["DURATION"] is DBNull ? 0 : trip["DURATION"]).ToString().PadLeft(8, '0').PadRight(10) + trip["NOTES"] + ".";
			}
			return Answer(Query("TMBOOK", "SELECT IDBOOK, IDTRIP, TRIPTIME, TRIM(FIRSTNAME || ' ' || LASTNAME) AS NAME, PHONE, SEATQTY, STATUS, NOTES "
				+ "FROM TMBOOK WHERE IDTRIP = @p0 ORDER BY IDBOOK", lTripID));
		}

		/// <summary>
		/// BOOKING: every booking of the trip, its columns named as the fields of TourData.Booking.
		/// </summary>
		public DataSet GetBookingDetail(long lTripID, out string[] Messages)
		{
			Messages = new string[0];
			return Answer(Query("BOOKING", "SELECT IDBOOK AS BookingID, IDTRIP AS TripID, TRIPTIME AS TripTime, FIRSTNAME AS FirstName, "
				+ "LASTNAME AS LastName, COMPANY AS Company, PHONE AS Phone, PHONETYPE AS PhoneType, EMAIL AS Email, SEATQTY AS SeatQty, "
				+ "STATUS AS Status, NOTES AS Notes, IDITEM AS PriceCode, IDPRCAT AS PriceCategory, PRICE AS Price "
				+ "FROM TMBOOK WHERE IDTRIP = @p0 ORDER BY IDBOOK", lTripID));
		}

		public bool GetTripDetail(long lTripID, string sTourTime, ref Tour tourInfo, out string[] Messages)
		{
			DataRow trip = Trip(lTripID);
			if (trip == null)
			{
				Messages = new string[] { "Trip " + lTripID + " does not exist" };
				return false;
			}
			Messages = new string[0];
			if (tourInfo == null)
				tourInfo = new Tour();
			tourInfo.EquipmentID = trip["IDEQUIP"].ToString();
			tourInfo.EquipmentDescr = trip["EQUIPDESCR"].ToString();
			tourInfo.EquipmentShortDescr = trip["SHORTD"].ToString();
			tourInfo.TourID = trip["IDTOUR"].ToString();
			tourInfo.TourDescription = trip["TOURDESCR"].ToString();
			tourInfo.TourTime = DisplayTime(trip["TRIPTIME"]);
			tourInfo.TourDate = Utility.FormatAccpacDateToDate(Convert.ToDecimal(trip["TRIPDATE"]));
			tourInfo.Duration = Convert.ToInt64(trip["DURATION"] is DBNull ? 0 : trip["DURATION"]).ToString().PadLeft(8, '0');
			tourInfo.Notes = trip["NOTES"].ToString();
			return true;
		}

		const string BookingFields = "FIRSTNAME = @p1, LASTNAME = @p2, COMPANY = @p3, PHONE = @p4, PHONETYPE = @p5, EMAIL = @p6, SEATQTY = @p7, "
			+ "STATUS = @p8, NOTES = @p9, IDITEM = @p10, IDPRCAT = @p11, PRICE = @p12";

		object[] BookingValues(object id, Booking b)
		{
			return new object[] { id, b.FirstName, b.LastName, b.Company, b.Phone, b.PhoneType, b.Email, b.SeatQty,
				b.Status, b.Notes, b.PriceCode, b.PriceCategory, b.Price };
		}

		public bool AddBooking(Booking newBooking, out string[] Messages, out long BookingID)
		{
			BookingID = 0;
			DataRow trip = Trip(newBooking.TripID);
			string refusal = Refusal(trip, newBooking.SeatQty);
			if (refusal != null)
			{
				Messages = new string[] { refusal };
				return false;
			}
			Messages = new string[0];
			List<object> values = new List<object>(BookingValues(newBooking.TripID, newBooking));
			values.Add(DisplayTime(trip["TRIPTIME"]));
			using (SqliteConnection c = new SqliteConnection(connString))
			{
				c.Open();
				Command(c, "INSERT INTO TMBOOK (IDTRIP, TRIPTIME, FIRSTNAME, LASTNAME, COMPANY, PHONE, PHONETYPE, EMAIL, SEATQTY, STATUS, NOTES, IDITEM, IDPRCAT, PRICE) "
					+ "VALUES (@p0, @p13, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)", values.ToArray()).ExecuteNonQuery();
				BookingID = Convert.ToInt64(Command(c, "SELECT last_insert_rowid()", new object[0]).ExecuteScalar());
			}
			Recount(newBooking.TripID);
			return true;
		}

		public bool UpdateBooking(Booking bookingUpdate, out string[] Messages)
		{
			DataRow old = Row("SELECT * FROM TMBOOK WHERE IDBOOK = @p0", bookingUpdate.BookingID);
			if (old == null)
			{
				Messages = new string[] { "Booking " + bookingUpdate.BookingID + " does not exist" };
				return false;
			}
			DataRow trip = Trip(Convert.ToInt64(old["IDTRIP"]));
			int more = bookingUpdate.SeatQty - Convert.ToInt32(old["SEATQTY"]);
			if (more > Convert.ToInt32(trip["FREESEATS"]))
			{
				Messages = new string[] { "Not enough seats: " + trip["FREESEATS"] + " of " + trip["CAPACITY"] + " left" };
				return false;
			}
			Messages = new string[0];
			Execute("UPDATE TMBOOK SET " + BookingFields + " WHERE IDBOOK = @p0", BookingValues(bookingUpdate.BookingID, bookingUpdate));
			Recount(old["IDTRIP"]);
			return true;
		}

		public bool DeleteBooking(long BookingID, out string[] Messages)
		{
			return DeleteBookingsAndTickets(new object[] { BookingID }, out Messages);
		}

		/// <summary>
		/// Deletes the bookings, their tickets (the price line each carries) with them.
		/// </summary>
		public bool DeleteBookingsAndTickets(object[] listBookings, out string[] Messages)
		{
			List<string> messages = new List<string>();
			foreach (object id in listBookings)
			{
				DataRow booking = Row("SELECT IDTRIP FROM TMBOOK WHERE IDBOOK = @p0", Convert.ToInt64(id));
				if (booking == null)
					messages.Add("Booking " + id + " does not exist");
				else
				{
					Execute("DELETE FROM TMBOOK WHERE IDBOOK = @p0", Convert.ToInt64(id));
					Recount(booking["IDTRIP"]);
				}
			}
			Messages = messages.ToArray();
			return messages.Count == 0;
		}

		public bool MoveBooking(string sSourceBookingID, string sDestID, string sDestTime, out string errMessage)
		{
			DataRow booking = Row("SELECT IDTRIP, SEATQTY FROM TMBOOK WHERE IDBOOK = @p0", Convert.ToInt64(sSourceBookingID));
			DataRow trip = Trip(Convert.ToInt64(sDestID));
			errMessage = booking == null ? "Booking " + sSourceBookingID + " does not exist"
				: Convert.ToInt64(booking["IDTRIP"]) == Convert.ToInt64(sDestID) ? "The booking is already on this trip"
				: Refusal(trip, Convert.ToInt32(booking["SEATQTY"]));
			if (errMessage != null)
				return false;
			errMessage = "";
			Execute("UPDATE TMBOOK SET IDTRIP = @p1, TRIPTIME = @p2 WHERE IDBOOK = @p0", Convert.ToInt64(sSourceBookingID), trip["IDTRIP"], DisplayTime(trip["TRIPTIME"]));
			Recount(booking["IDTRIP"]);
			Recount(trip["IDTRIP"]);
			return true;
		}

		bool ChangeTrip(string set, long tripID, object value, object notes, out string[] Messages)
		{
			bool found = Execute("UPDATE TMTRIPH SET " + set + " WHERE IDTRIP = @p0", tripID, value, notes) == 1;
			Messages = found ? new string[0] : new string[] { "Trip " + tripID + " does not exist" };
			return found;
		}

		public bool ChangeTripStatus2(long TripID, string sTourTime, int Status, string Notes, out string[] Messages)
		{
			return ChangeTrip("STATUS = @p1, NOTES = @p2", TripID, Status, Notes, out Messages);
		}

		public bool ChangePrivateFlag(long lTripID, string sTourTime, bool PrivFlag, out string[] Messages)
		{
			return ChangeTrip("PRIVATE = @p1", lTripID, PrivFlag ? 1 : 0, null, out Messages);
		}

		public bool RecalculateSeatsBooked(long lTripID, string sTourTime)
		{
			Recount(lTripID);
			return Trip(lTripID) != null;
		}

		/// <summary>
		/// Marks the bookings printed (and so paid) or not printed.
		/// </summary>
		public bool UpdateBookingPrintStatus(object[] BookingIDs, bool PrintStatus, out string[] Messages)
		{
			List<string> messages = new List<string>();
			foreach (object id in BookingIDs)
				if (Execute("UPDATE TMBOOK SET PRINTED = @p1, STATUS = CASE WHEN @p1 = 1 THEN 2 ELSE STATUS END WHERE IDBOOK = @p0",
					Convert.ToInt64(id), PrintStatus ? 1 : 0) == 0)
					messages.Add("Booking " + id + " does not exist");
			Messages = messages.ToArray();
			return messages.Count == 0;
		}

		/// <summary>
		/// BOOKINGS: the first 100 bookings on trips in the date range whose name, company and phone
		/// contain the given texts.
		/// </summary>
		public DataSet Search(SearchParameters Params, out string[] Messages)
		{
			Messages = new string[0];
			DataTable found = Query("BOOKINGS", "SELECT T.TRIPDATE, B.TRIPTIME, COALESCE(E.DESCR, T.IDEQUIP) AS EQUIPMENT, B.FIRSTNAME, B.LASTNAME, "
				+ "B.COMPANY, B.PHONE, B.SEATQTY AS TICKETS, B.IDBOOK, B.IDTRIP FROM TMBOOK B JOIN TMTRIPH T ON T.IDTRIP = B.IDTRIP "
				+ "LEFT JOIN TMEQUIP E ON E.IDEQUIP = T.IDEQUIP WHERE T.TRIPDATE BETWEEN @p0 AND @p1 AND B.FIRSTNAME LIKE @p2 "
				+ "AND B.LASTNAME LIKE @p3 AND B.COMPANY LIKE @p4 AND B.PHONE LIKE @p5 ORDER BY T.TRIPDATE, T.TRIPTIME, B.IDBOOK LIMIT 100",
				AccpacDate(Params.FromDate), AccpacDate(Params.ToDate), "%" + Params.FirstName + "%", "%" + Params.LastName + "%",
				"%" + Params.Company + "%", "%" + Params.Phone + "%");
			found.Columns.Add("BOOKDATE", typeof(DateTime)).SetOrdinal(0);
			foreach (DataRow f in found.Rows)
				f["BOOKDATE"] = Utility.FormatAccpacDateToDate(Convert.ToDecimal(f["TRIPDATE"]));
			found.Columns.Remove("TRIPDATE");
			return Answer(found);
		}

		/// <summary>
		/// SUMMARY: seats booked on the date per equipment, trip time (Accpac time) and price
		/// category, within the category and equipment ranges (an empty bound is open).
		/// </summary>
		public DataSet GetPriceCategorySummary(CatSumParameters Params, out string[] Messages)
		{
			Messages = new string[0];
			return Answer(Query("SUMMARY", "SELECT T.IDEQUIP, T.TRIPTIME, B.IDPRCAT, SUM(B.SEATQTY) AS QTY FROM TMBOOK B JOIN TMTRIPH T ON T.IDTRIP = B.IDTRIP "
				+ "WHERE T.TRIPDATE = @p0 AND (@p1 = '' OR B.IDPRCAT >= @p1) AND (@p2 = '' OR B.IDPRCAT <= @p2) "
				+ "AND (@p3 = '' OR T.IDEQUIP >= @p3) AND (@p4 = '' OR T.IDEQUIP <= @p4) "
				+ "GROUP BY T.IDEQUIP, T.TRIPTIME, B.IDPRCAT ORDER BY T.IDEQUIP, T.TRIPTIME, B.IDPRCAT",
				AccpacDate(Params.Date), Params.FromCategory, Params.ToCategory, Params.FromEquipment, Params.ToEquipment));
		}

		/// <summary>
		/// Stores the invoice's header, details and payments; an invoice of a register already
		/// posted at the same date and time is refused.
		/// </summary>
		public bool PostInvoice(Invoice invoice, out string[] Messages)
		{
			object[] key = { invoice.RegisterID, invoice.TransactionDate, invoice.TransactionTime };
			if (Row("SELECT 1 FROM TMPINVH WHERE IDREG = @p0 AND TRANSDATE = @p1 AND TRANSTIME = @p2", key) != null)
			{
				Messages = new string[] { "Invoice " + invoice.RegisterID + " " + invoice.TransactionDate + " " + invoice.TransactionTime + " is already posted" };
				return false;
			}
			Messages = new string[0];
			List<object> h = new List<object>(key);
			h.AddRange(new object[] { invoice.UserName, invoice.TaxCodeGroup, invoice.SubTotal, invoice.Total, invoice.PaymentTotal, invoice.AudtOrg });
			for (int i = 0; i < 5; i++)
				h.AddRange(new object[] { invoice.TaxCode[i], invoice.BaseTax[i], invoice.TaxAmount[i], invoice.TaxClass[i] });
			using (SqliteConnection c = new SqliteConnection(connString))
			{
				c.Open();
				using (SqliteTransaction tx = c.BeginTransaction())
				{
					string[] p = new string[h.Count];
					for (int i = 0; i < p.Length; i++)
						p[i] = "@p" + i;
					Command(c, "INSERT INTO TMPINVH VALUES (" + string.Join(", ", p) + ")", h.ToArray()).ExecuteNonQuery();
					foreach (InvoiceDetail d in invoice.Details)
						Command(c, "INSERT INTO TMPINVD VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13)",
							new object[] { key[0], key[1], key[2], d.LineNumber, d.PriceCategory, d.Price, d.Discount, d.DiscountPercent,
								d.Quantity, d.BottleDeposit, d.Description, d.BookingID, d.TaxTotal, d.Total }).ExecuteNonQuery();
					foreach (InvoicePayment y in invoice.Payments)
						Command(c, "INSERT INTO TMPPYMT VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
							new object[] { key[0], key[1], key[2], y.PaymentNumber, y.PaymentCode, y.Amount, y.USAmount }).ExecuteNonQuery();
					tx.Commit();
				}
			}
			return true;
		}

		public void LogServerMessage(ServerMessage newMessage)
		{
			Execute("INSERT INTO TMSRVMSG (LOGGED, REGISTER, USERNAME, MSGTYPE, MESSAGE) VALUES (datetime('now', 'localtime'), @p0, @p1, @p2, @p3)",
				newMessage.Register, newMessage.UserName, newMessage.Type.ToString(), newMessage.Message);
		}
	}
}
