/*
 * Edits one trip booking through the tour web service and, when a Transaction is given, keeps that
 * sale's ticket lines in step. Load fetches the trip, fills the price list from the local TMPRICE
 * table, then prepares a new booking or finds the existing one among the trip's bookings. Save
 * sends an add or update and, where a sale is involved, puts a fresh ticket line in it; Delete
 * either adds a refund line for a paid booking or deletes on the server at once. The caller reads
 * Result and ConnectionError after the form closes.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Net;
using System.Windows.Forms;
using GlobalDefines;
using TourData;
using TourClient.TService;

namespace TourClient
{
	/// <summary>
	/// Adds, updates, deletes and prints one booking of a trip. An added booking's tickets go into
	/// the open sale; a paid booking deleted with an open sale leaves a refund line in it.
	/// </summary>
	public class frmBooking : System.Windows.Forms.Form
	{
		public enum BookingType { Insert, Update, DisconnectedUpdate }
		public enum BookingResult { Cancel, Updated, Deleted, DeleteNoDelay }

		/// <summary>
		/// Status is stored as the cboStatus index, so Tentative is 0, Confirmed 1 and Paid 2.
		/// </summary>
		private const int STATUS_PAID = 2;

		/// <summary>
		/// After an insert this is replaced by the ID the service returns, so the ticket line added
		/// right afterwards carries the new ID.
		/// </summary>
		private long bookingID;
		private long tripID;
		private string tripTime;
		private CookieContainer cookies;
		private BookingType bookingType;
		/// <summary>
		/// Null when the form was built without a sale, which makes RemoveTickets return false and
		/// sends every delete straight to the service.
		/// </summary>
		private Transaction trans;
		private Security tourSecurity;
		/// <summary>
		/// Filled by GetTripDetail in Load; FillPrices and GetTicket read its TourID, description,
		/// date and duration, so both depend on Load having succeeded.
		/// </summary>
		private Tour tour;
		// One string[] {IDITEM, IDPRCAT, PRICE, DESCR} per entry of cboPrice, in the same order.
		private ArrayList prices;
		/// <summary>
		/// Stays Cancel unless a save or delete succeeds.
		/// </summary>
		private BookingResult result;
		private bool connectionError;
		/// <summary>
		/// Set from the server row in LoadBooking and never from later combo changes, so Delete
		/// takes the refund path for a booking loaded as Paid even if its status was changed on
		/// screen; a new booking leaves it at 0.
		/// </summary>
		private int bookingStatus;

		private System.Windows.Forms.GroupBox grpTrip;
		private System.Windows.Forms.Label lblTour;
		private System.Windows.Forms.Label lblEquipment;
		private System.Windows.Forms.Label lblDateTime;
		private System.Windows.Forms.Label lblTripNotes;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtFirstName;
		private System.Windows.Forms.TextBox txtLastName;
		private System.Windows.Forms.TextBox txtCompany;
		private System.Windows.Forms.TextBox txtPhone;
		private System.Windows.Forms.ComboBox cboPhoneType;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.NumericUpDown numSeats;
		private System.Windows.Forms.ComboBox cboStatus;
		private System.Windows.Forms.ComboBox cboPrice;
		private System.Windows.Forms.TextBox txtNotes;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The chained constructor runs first and sets trans to null, so the sale has to be stored
		/// here, after it.
		/// </summary>
		public frmBooking(long BookID, long TripID, string TripTime, CookieContainer Cookies, BookingType Type, ref Transaction Trans, ref Security TourSecurity)
			: this(BookID, TripID, TripTime, Cookies, Type, ref TourSecurity)
		{
			trans = Trans;
		}

		/// <summary>
		/// Without a Transaction there is no sale: a delete always happens at once.
		/// </summary>
		public frmBooking(long BookID, long TripID, string TripTime, CookieContainer Cookies, BookingType Type, ref Security TourSecurity)
		{
			InitializeComponent();
			bookingID = BookID;
			tripID = TripID;
			tripTime = TripTime;
			cookies = Cookies;
			bookingType = Type;
			tourSecurity = TourSecurity;
			trans = null;
			tour = new Tour();
			prices = new ArrayList();
			result = BookingResult.Cancel;
			connectionError = false;
		}

		public BookingResult Result
		{
			get { return result; }
		}

		/// <summary>
		/// True once a call to the service failed with a WebException.
		/// </summary>
		public bool ConnectionError
		{
			get { return connectionError; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Each call gets a new proxy with the timeout and URL from app settings and the caller's
		/// cookie container, so cookies from earlier calls are sent again; the caller disposes the
		/// proxy.
		/// </summary>
		private TORBERIATourManagerWebServices CreateService()
		{
			TORBERIATourManagerWebServices ws = new TORBERIATourManagerWebServices();
			ws.Timeout = Convert.ToInt32(ConfigurationSettings.AppSettings["WebCallTimeout"]);
			ws.Url = ConfigurationSettings.AppSettings["TourServiceURL"];
			ws.CookieContainer = cookies;
			return ws;
		}

		private void frmBooking_Load(object sender, System.EventArgs e)
		{
			TORBERIATourManagerWebServices ws = null;
			string[] wsMessages = null;
			try
			{
				ws = CreateService();
				if (!ws.GetTripDetail(tripID, tripTime, ref tour, out wsMessages))
				{
					// On a refusal the service's messages are shown and the form closes before any
					// field is filled.
					AppMessages.ShowMessages(wsMessages);
					Close();
					return;
				}
				lblTour.Text = "Tour: " + tour.TourID.Trim() + "  " + tour.TourDescription.Trim();
				lblEquipment.Text = "Equipment: " + tour.EquipmentID.Trim() + "  " + tour.EquipmentDescr.Trim();
				lblDateTime.Text = "Date: " + tour.TourDate.ToLongDateString() + "    Time: " + tour.TourTime.Trim()
					+ "    Duration: " + Defines.FormatAccpacTimeToDisplayTime(tour.Duration.Trim());
				lblTripNotes.Text = tour.Notes;
				// Prices must be listed before LoadBooking runs, because it picks the combo entry
				// by matching IDITEM and IDPRCAT.
				FillPrices();

				if (bookingType == BookingType.Insert)
				{
					this.Text = "New Booking";
					// A new booking starts as Confirmed (index 1), and Delete and Print stay off
					// until a booking exists.
					cboStatus.SelectedIndex = 1;
					btnDelete.Enabled = false;
					btnPrint.Enabled = false;
				}
				else
				{
					this.Text = "Booking " + bookingID.ToString();
					LoadBooking(ws);
				}
			}
			catch (WebException webEx)
			{
				// Only a WebException marks a connection failure for the caller; any failure
				// during load closes the form.
				connectionError = true;
				AppMessages.ShowMessages(webEx);
				Close();
			}
			catch (Exception ex)
			{
				AppMessages.ShowMessages(ex);
				Close();
			}
			finally
			{
				if (ws != null)
					ws.Dispose();
			}
		}

		/// <summary>
		/// Lists the tour's prices from TMPRICE as "IDITEM  DESCR  price".
		/// </summary>
		private void FillPrices()
		{
			OleDbConnection conn = new OleDbConnection(Defines.GetConnectionStrings().LookupConnection);
			OleDbCommand cmd = new OleDbCommand("SELECT IDITEM, IDPRCAT, PRICE, DESCR FROM TMPRICE WHERE IDTOUR = ? ORDER BY IDITEM", conn);
			cmd.Parameters.Add("@IDTOUR", OleDbType.VarChar).Value = tour.TourID.Trim();
			try
			{
				conn.Open();
				OleDbDataReader dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					// The price is stored as text with two decimals and parsed back by
					// Convert.ToDecimal in GetBooking; both steps use the current culture, so for
					// example 45.5 becomes "45.50" and reads back as 45.50.
					string[] price = new string[] { dr["IDITEM"].ToString().Trim(), dr["IDPRCAT"].ToString().Trim(), Convert.ToDecimal(dr["PRICE"]).ToString("0.00"), dr["DESCR"].ToString().Trim() };
					prices.Add(price);
					// Fixed widths of 8, 32 and 8 line up in the Courier New combo; for example,
					// item T1 priced 45.50 shows T1 plus six spaces, the padded description, then
					// three spaces and 45.50. Longer text is not cut.
					cboPrice.Items.Add(price[0].PadRight(8) + price[3].PadRight(32) + price[2].PadLeft(8));
				}
				dr.Close();
			}
			finally
			{
				conn.Close();
			}
		}

		private void LoadBooking(TORBERIATourManagerWebServices ws)
		{
			string[] wsMessages = null;
			// The service returns every booking on the trip, and the loop keeps only the row whose
			// BookingID matches.
			DataSet ds = ws.GetBookingDetail(tripID, out wsMessages);
			if (wsMessages != null && wsMessages.Length > 0)
				AppMessages.ShowMessages(wsMessages);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				if (Convert.ToInt64(row["BookingID"]) != bookingID)
					continue;
				txtFirstName.Text = row["FirstName"].ToString().Trim();
				txtLastName.Text = row["LastName"].ToString().Trim();
				txtCompany.Text = row["Company"].ToString().Trim();
				txtPhone.Text = row["Phone"].ToString().Trim();
				// PhoneTypeEnum starts at 1; 0 selects neither entry.
				cboPhoneType.SelectedIndex = Convert.ToInt32(row["PhoneType"]) - 1;
				txtEmail.Text = row["Email"].ToString().Trim();
				numSeats.Value = Convert.ToInt32(row["SeatQty"]);
				bookingStatus = Convert.ToInt32(row["Status"]);
				cboStatus.SelectedIndex = bookingStatus;
				txtNotes.Text = row["Notes"].ToString().Trim();
				// The loop does not break, so if several prices share IDITEM and IDPRCAT the last
				// one wins; with no match the combo stays unselected and Save will refuse.
				for (int i = 0; i < prices.Count; i++)
				{
					string[] price = (string[])prices[i];
					if (price[0] == row["PriceCode"].ToString().Trim() && price[1] == row["PriceCategory"].ToString().Trim())
						cboPrice.SelectedIndex = i;
				}
				return;
			}
			// Reached only when no row matched; the general catch in Load shows this message and
			// closes the form.
			throw new Exception("The booking " + bookingID.ToString() + " was not found");
		}

		private Booking GetBooking()
		{
			Booking b = new Booking();
			// Callers check that cboPrice.SelectedIndex is not negative first, because an index of
			// -1 throws here.
			string[] price = (string[])prices[cboPrice.SelectedIndex];
			b.BookingID = bookingID;
			b.TripID = tripID;
			b.TripTime = tripTime;
			b.FirstName = txtFirstName.Text.Trim();
			b.LastName = txtLastName.Text.Trim();
			b.Company = txtCompany.Text.Trim();
			b.Phone = txtPhone.Text.Trim();
			// The reverse of LoadBooking's mapping: combo index 0 sends PhoneType 1, and with
			// nothing selected, -1 + 1 sends 0.
			b.PhoneType = cboPhoneType.SelectedIndex + 1;
			b.Email = txtEmail.Text.Trim();
			b.SeatQty = Convert.ToInt32(numSeats.Value);
			b.Status = cboStatus.SelectedIndex;
			b.Notes = txtNotes.Text.Trim();
			b.PriceCode = price[0];
			b.PriceCategory = price[1];
			b.Price = Convert.ToDecimal(price[2]);
			return b;
		}

		/// <summary>
		/// The sale line of a booking: one ticket per seat at the booking's price.
		/// </summary>
		private TicketItem GetTicket(Booking b)
		{
			TicketItem ticket = new TicketItem();
			ticket.ItemType = "Ticket";
			ticket.CategoryCode = b.PriceCategory;
			ticket.Description = ((string[])prices[cboPrice.SelectedIndex])[3];
			ticket.Price = b.Price;
			// The seat count becomes the line quantity while SeatCount stays 1, so 3 seats make
			// one line of quantity 3 at the booking price.
			ticket.Quantity = b.SeatQty;
			ticket.SeatCount = 1;
			ticket.BookingID = b.BookingID;
			ticket.TripID = b.TripID;
			ticket.TourTime = b.TripTime;
			ticket.TourDate = tour.TourDate.ToShortDateString();
			ticket.TourName = tour.TourDescription.Trim();
			ticket.TourID = tour.TourID.Trim();
			ticket.Equipment = tour.EquipmentDescr.Trim();
			ticket.Duration = Defines.FormatAccpacTimeToDisplayTime(tour.Duration.Trim()).ToString();
			ticket.PriceCode = b.PriceCode;
			ticket.TicketName = b.FirstName + " " + b.LastName;
			return ticket;
		}

		/// <summary>
		/// Drops the booking's ticket lines from the open sale; true when there were any.
		/// </summary>
		private bool RemoveTickets()
		{
			bool found = false;
			if (trans == null)
				return false;
			// Walks backward so that removing a row does not shift rows that are still to be
			// checked.
			for (int i = trans.TransactionLines.Count - 1; i >= 0; i--)
			{
				DataRow row = trans.TransactionLines[i];
				// Only ticket rows of this booking with SUBTOTAL of zero or more match, so rows
				// with a negative SUBTOTAL stay in the sale.
				if (row["TRANSTYPE"].ToString() == "Ticket" && row["IDBOOK"].ToString() == bookingID.ToString()
					&& Convert.ToDecimal(row["SUBTOTAL"]) >= 0)
				{
					trans.TransactionLines.Remove(row);
					found = true;
				}
			}
			return found;
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			TORBERIATourManagerWebServices ws = null;
			string[] wsMessages = null;
			bool ok;

			// Checked first because GetBooking and GetTicket both index the price list by this
			// selection.
			if (cboPrice.SelectedIndex < 0)
			{
				MessageBox.Show("A price must be selected", "Booking", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			try
			{
				Cursor = Cursors.WaitCursor;
				Booking b = GetBooking();
				ws = CreateService();
				if (bookingType == BookingType.Insert)
				{
					long newID;
					ok = ws.AddBooking(b, out wsMessages, out newID);
					if (ok)
					{
						b.BookingID = newID;
						bookingID = newID;
						// The ticket is added only after the service has assigned the new ID, so
						// the sale line carries that ID.
						if (trans != null)
						{
							if (trans.TransactionID == "")
								trans.Init();
							trans.AddTicket(GetTicket(b), TransactionType.SALE);
						}
					}
				}
				else
				{
					ok = ws.UpdateBooking(b, out wsMessages);
					// A booking sold in this sale keeps its ticket line in step with it.
					if (ok && RemoveTickets())
						trans.AddTicket(GetTicket(b), TransactionType.SALE);
				}

				// Messages are shown whether or not the call succeeded; on failure the form stays
				// open so the entry can be tried again.
				if (wsMessages != null && wsMessages.Length > 0)
					AppMessages.ShowMessages(wsMessages);
				if (ok)
				{
					result = BookingResult.Updated;
					Close();
				}
			}
			catch (WebException webEx)
			{
				// Connection failures close the form; other errors leave it open with the entered
				// data.
				connectionError = true;
				AppMessages.ShowMessages(webEx);
				Close();
			}
			catch (Exception ex)
			{
				AppMessages.ShowMessages(ex);
			}
			finally
			{
				Cursor = Cursors.Default;
				if (ws != null)
					ws.Dispose();
			}
		}

		/// <summary>
		/// A paid booking with an open sale is refunded there and deleted when the sale is posted
		/// (Deleted); any other booking is deleted at once (DeleteNoDelay).
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			TORBERIATourManagerWebServices ws = null;
			string[] wsMessages = null;

			if (MessageBox.Show("Delete this booking?", "Delete Booking", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			try
			{
				// Uses the status loaded from the server. A refund needs the TMREFUND resource and
				// a selected price, and it makes no service call.
				if (trans != null && bookingStatus == STATUS_PAID)
				{
					if (!tourSecurity.CheckSecurityResource("TMREFUND"))
					{
						MessageBox.Show("You do not have sufficient privileges to access this function", "Insufficient Privileges", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}
					if (cboPrice.SelectedIndex < 0)
					{
						MessageBox.Show("A price must be selected", "Booking", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					// GetBooking reads the form as currently edited, so a changed seat count or
					// price also changes the refund line.
					trans.AddTicketRefund(GetTicket(GetBooking()));
					result = BookingResult.Deleted;
					Close();
					return;
				}

				ws = CreateService();
				bool ok = ws.DeleteBooking(bookingID, out wsMessages);
				if (wsMessages != null && wsMessages.Length > 0)
					AppMessages.ShowMessages(wsMessages);
				if (ok)
				{
					// After the server delete, any ticket lines of this booking still in the open
					// sale are dropped.
					RemoveTickets();
					result = BookingResult.DeleteNoDelay;
					Close();
				}
			}
			catch (WebException webEx)
			{
				connectionError = true;
				AppMessages.ShowMessages(webEx);
				Close();
			}
			catch (Exception ex)
			{
				AppMessages.ShowMessages(ex);
			}
			finally
			{
				if (ws != null)
					ws.Dispose();
			}
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			// Prints by the saved booking ID and the email as currently typed, even if other edits
			// have not been saved.
			frmPrint print = new frmPrint(bookingID, txtEmail.Text.Trim());
			print.ShowDialog(this);
			print.Dispose();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpTrip = new System.Windows.Forms.GroupBox();
			this.lblTour = new System.Windows.Forms.Label();
			this.lblEquipment = new System.Windows.Forms.Label();
			this.lblDateTime = new System.Windows.Forms.Label();
			this.lblTripNotes = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.txtFirstName = new System.Windows.Forms.TextBox();
			this.txtLastName = new System.Windows.Forms.TextBox();
			this.txtCompany = new System.Windows.Forms.TextBox();
			this.txtPhone = new System.Windows.Forms.TextBox();
			this.cboPhoneType = new System.Windows.Forms.ComboBox();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.numSeats = new System.Windows.Forms.NumericUpDown();
			this.cboStatus = new System.Windows.Forms.ComboBox();
			this.cboPrice = new System.Windows.Forms.ComboBox();
			this.txtNotes = new System.Windows.Forms.TextBox();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpTrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSeats)).BeginInit();
			this.SuspendLayout();
			// 
			// grpTrip
			// 
			this.grpTrip.Controls.Add(this.lblTour);
			this.grpTrip.Controls.Add(this.lblEquipment);
			this.grpTrip.Controls.Add(this.lblDateTime);
			this.grpTrip.Controls.Add(this.lblTripNotes);
			this.grpTrip.Location = new System.Drawing.Point(8, 8);
			this.grpTrip.Name = "grpTrip";
			this.grpTrip.Size = new System.Drawing.Size(464, 94);
			this.grpTrip.TabIndex = 0;
			this.grpTrip.TabStop = false;
			this.grpTrip.Text = "Trip";
			// 
			// lblTour
			// 
			this.lblTour.Location = new System.Drawing.Point(8, 16);
			this.lblTour.Name = "lblTour";
			this.lblTour.Size = new System.Drawing.Size(448, 16);
			// 
			// lblEquipment
			// 
			this.lblEquipment.Location = new System.Drawing.Point(8, 34);
			this.lblEquipment.Name = "lblEquipment";
			this.lblEquipment.Size = new System.Drawing.Size(448, 16);
			// 
			// lblDateTime
			// 
			this.lblDateTime.Location = new System.Drawing.Point(8, 52);
			this.lblDateTime.Name = "lblDateTime";
			this.lblDateTime.Size = new System.Drawing.Size(448, 16);
			// 
			// lblTripNotes
			// 
			this.lblTripNotes.Location = new System.Drawing.Point(8, 70);
			this.lblTripNotes.Name = "lblTripNotes";
			this.lblTripNotes.Size = new System.Drawing.Size(448, 16);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 112);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 20);
			this.label1.Text = "First Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtFirstName
			// 
			this.txtFirstName.Location = new System.Drawing.Point(96, 112);
			this.txtFirstName.MaxLength = 30;
			this.txtFirstName.Name = "txtFirstName";
			this.txtFirstName.Size = new System.Drawing.Size(140, 20);
			this.txtFirstName.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(240, 112);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(76, 20);
			this.label2.Text = "Last Name";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtLastName
			// 
			this.txtLastName.Location = new System.Drawing.Point(320, 112);
			this.txtLastName.MaxLength = 30;
			this.txtLastName.Name = "txtLastName";
			this.txtLastName.Size = new System.Drawing.Size(152, 20);
			this.txtLastName.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 140);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 20);
			this.label3.Text = "Company";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtCompany
			// 
			this.txtCompany.Location = new System.Drawing.Point(96, 140);
			this.txtCompany.MaxLength = 60;
			this.txtCompany.Name = "txtCompany";
			this.txtCompany.Size = new System.Drawing.Size(376, 20);
			this.txtCompany.TabIndex = 3;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 168);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 20);
			this.label4.Text = "Phone";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtPhone
			// 
			this.txtPhone.Location = new System.Drawing.Point(96, 168);
			this.txtPhone.MaxLength = 30;
			this.txtPhone.Name = "txtPhone";
			this.txtPhone.Size = new System.Drawing.Size(140, 20);
			this.txtPhone.TabIndex = 4;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(240, 168);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(76, 20);
			this.label5.Text = "Phone Type";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboPhoneType
			// 
			this.cboPhoneType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPhoneType.Items.AddRange(new object[] { PhoneTypeEnum.Hotel.ToString(), PhoneTypeEnum.Agency.ToString() });
			this.cboPhoneType.Location = new System.Drawing.Point(320, 168);
			this.cboPhoneType.Name = "cboPhoneType";
			this.cboPhoneType.Size = new System.Drawing.Size(152, 21);
			this.cboPhoneType.TabIndex = 5;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 196);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(84, 20);
			this.label6.Text = "Email";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtEmail
			// 
			this.txtEmail.Location = new System.Drawing.Point(96, 196);
			this.txtEmail.MaxLength = 60;
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(376, 20);
			this.txtEmail.TabIndex = 6;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 224);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(84, 20);
			this.label7.Text = "Seats";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numSeats
			// 
			this.numSeats.Location = new System.Drawing.Point(96, 224);
			this.numSeats.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
			this.numSeats.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numSeats.Name = "numSeats";
			this.numSeats.Size = new System.Drawing.Size(60, 20);
			this.numSeats.TabIndex = 7;
			this.numSeats.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(240, 224);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(76, 20);
			this.label8.Text = "Status";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboStatus
			// 
			this.cboStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboStatus.Items.AddRange(new object[] { "Tentative", "Confirmed", "Paid" });
			this.cboStatus.Location = new System.Drawing.Point(320, 224);
			this.cboStatus.Name = "cboStatus";
			this.cboStatus.Size = new System.Drawing.Size(152, 21);
			this.cboStatus.TabIndex = 8;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 252);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(84, 20);
			this.label9.Text = "Price";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboPrice
			// 
			this.cboPrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPrice.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.cboPrice.Location = new System.Drawing.Point(96, 252);
			this.cboPrice.Name = "cboPrice";
			this.cboPrice.Size = new System.Drawing.Size(376, 21);
			this.cboPrice.TabIndex = 9;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 280);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(84, 20);
			this.label10.Text = "Notes";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtNotes
			// 
			this.txtNotes.Location = new System.Drawing.Point(96, 280);
			this.txtNotes.MaxLength = 250;
			this.txtNotes.Multiline = true;
			this.txtNotes.Name = "txtNotes";
			this.txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtNotes.Size = new System.Drawing.Size(376, 64);
			this.txtNotes.TabIndex = 10;
			// 
			// btnPrint
			// 
			this.btnPrint.Location = new System.Drawing.Point(8, 356);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(75, 24);
			this.btnPrint.TabIndex = 13;
			this.btnPrint.Text = "&Print";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(88, 356);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(75, 24);
			this.btnDelete.TabIndex = 14;
			this.btnDelete.Text = "&Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(316, 356);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 24);
			this.btnSave.TabIndex = 11;
			this.btnSave.Text = "&Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(397, 356);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmBooking
			// 
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(480, 388);
			this.Controls.Add(this.grpTrip);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtFirstName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtLastName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtCompany);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtPhone);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.cboPhoneType);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.numSeats);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.cboStatus);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.cboPrice);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.txtNotes);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBooking";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Booking";
			this.Load += new System.EventHandler(this.frmBooking_Load);
			this.grpTrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numSeats)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
