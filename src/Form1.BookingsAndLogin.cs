/*
 * Drives the main tour form's network work: it loads the day's schedule and a trip's bookings into
 * two grids, runs add, edit and delete of bookings, and handles login, logout and the background
 * threads. Each method that calls the tour service builds a new proxy, sets its timeout and URL
 * from app settings, gives it the form's shared cookie container and disposes it in finally. The
 * shared appSettings.AppStatus gates most calls through AppIsOffline, and a WebException in most
 * callers moves it to Offline through ApplyConnectionStatus. Booking dialogs finish by reloading
 * the trip grid, then the bookings grid, then totals, in that order. Login starts the threads once
 * a user is authenticated, and Logout stops them.
 */
using System;
using System.Configuration;
using System.Net;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.Updater;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using TourUtil;
using GlobalDefines;
using TourData;

namespace TourClient
{
	/// <summary>
	/// Group Tour Manager
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread. Run blocks until Form1
		/// closes, and Exit then runs afterwards.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
			Application.Exit();
		}

		#region Server Status / Error handling functions

		/// <summary>
		/// Reads the shared status that ApplyConnectionStatus and StopConnectionThread write. The
		/// message is optional so that silent callers such as PostServerMessage can skip the call
		/// without a popup.
		/// </summary>
		private bool AppIsOffline(bool DisplayMessage)
		{
			if(appSettings.AppStatus == Defines.ConnectionStatus.Offline)
			{
				if(DisplayMessage)
					System.Windows.Forms.MessageBox.Show("The application is currently offline","Offline",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return true;
			}
			else
				return false;
		}
		#endregion

		/// <summary>
		/// Sends a log line to the server on a best-effort basis. It returns quietly when offline
		/// and swallows every exception, so a failed post never interrupts the caller or changes
		/// the connection status.
		/// </summary>
		private void PostServerMessage(string Message, TourUtil.MessageType msgType)
		{
			TourClient.TService.TORBERIATourManagerWebServices ws = null;
			ServerMessage msg = new ServerMessage();
			if(AppIsOffline(false))
				return;
			try
			{
				ws = new TourClient.TService.TORBERIATourManagerWebServices();
				ws.Timeout = Convert.ToInt32(ConfigurationSettings.AppSettings["WebCallTimeout"]);
				ws.Url = ConfigurationSettings.AppSettings["TourServiceURL"];
				// Passing the same cookie container to every proxy makes each call send the
				// cookies gathered by earlier calls.
				ws.CookieContainer = cookies;

				msg.Register = regSettings.Name;
				msg.Message = Message;
				msg.Type = msgType;
				msg.UserName = appSettings.UserName;

				ws.LogServerMessage(msg);
			}
			catch(Exception)
			{
			}			
			finally
			{
				if(ws != null)
					ws.Dispose();
			}
		}

		/// <summary>
		/// Replaces dsTrips with the schedule for the given date, filtered by BuildTourFilter, and
		/// rebinds its TRIPS table. After a booking change, callers pass ClearTrip false so the
		/// stored trip selection survives the reload. A WebException marks the app offline; other
		/// errors are only logged and shown.
		/// </summary>
		private void FillTripGrid(DateTime dateScheduleDate, bool ClearTrip)
		{
			TourClient.TService.TORBERIATourManagerWebServices ws = null;
			string[] wsMessages = null;
			
			if(AppIsOffline(true))
				return;

			try
			{
				ws = new TourClient.TService.TORBERIATourManagerWebServices();
				string filter = BuildTourFilter();
				statusBar1.Panels[PANEL_PROGRESS].Text = "Loading Schedule";

				ws.Timeout = Convert.ToInt32(ConfigurationSettings.AppSettings["WebCallTimeout"]);
				ws.Url = ConfigurationSettings.AppSettings["TourServiceURL"];

				ws.CookieContainer = cookies;

				if(ClearTrip)
					ClearTripInfo();

				// Server messages are warnings only; the grid is still rebound after they are
				// shown.
				dsTrips = ws.GetSchedule2(dateScheduleDate,filter,out wsMessages);
				// Puts the date in the window title. ApplyConnectionStatus overwrites the title
				// only when the status actually changes.
				this.Text = dateScheduleDate.ToShortDateString();

				if(wsMessages != null && wsMessages.Length > 0)
					AppMessages.ShowMessages(wsMessages);
			
				// Painting stays off during rebinding, sorting and formatting to avoid a repaint
				// per change. The finally block turns it back on even when an exception interrupts
				// these steps.
				fgridTrips.Redraw = false;
				fgridTrips.DataSource = dsTrips;
				fgridTrips.DataMember = "TRIPS";
				fgridTrips.Refresh();
				// Sorting on column 0 orders the rows by departure time.
				fgridTrips.Sort(C1.Win.C1FlexGrid.SortFlags.Ascending, 0);

				FormatScheduleGrid();
				
				fgridTrips.Redraw = true;
				// Restores the cell held in tripInfo, so the selection moves back to the same row
				// and column position after a reload.
				fgridTrips.Select(tripInfo.TripRow,tripInfo.TripColumn);
			}
			catch(WebException wex)
			{
				logFile.LogMessage(wex);
				ApplyConnectionStatus(Defines.ConnectionStatus.Offline);
				AppMessages.ShowMessages(wex);
			}
			catch(Exception ex)
			{
				logFile.LogMessage(ex);
				AppMessages.ShowMessages(ex);
			}
			finally
			{
				fgridTrips.Redraw = true;
				if(ws != null)
					ws.Dispose();
				statusBar1.Panels[PANEL_PROGRESS].Text = "";
			}
		}

		/// <summary>
		/// Lays out the trip grid. SetColumnHeaders swaps equipment IDs for short names, column 0
		/// becomes the time column, companion columns are hidden, and each visible cell below the
		/// header row gets its colour. Errors go to a message box instead of propagating, so
		/// FillTripGrid still goes on to restore painting.
		/// </summary>
		private void FormatScheduleGrid()
		{
			try
			{
				SetColumnHeaders(ref dsTrips);
				
				fgridTrips.Cols[0].Width = 45;
				fgridTrips.Cols[0].Caption = "Time";

				// Hides every even column from 2 onward. With 7 columns, j takes 2, 4 and 6,
				// leaving 1, 3 and 5 visible next to the time column.
				for(int j=2;j < fgridTrips.Cols.Count; j+=2)
					fgridTrips.Cols[j].Visible = false;

				// Starts at row 1 because row 0 is the header row.
				for(int i=1; i < fgridTrips.Rows.Count; i++)
				{
					for(int j=1; j < fgridTrips.Cols.Count; j++)
						if(fgridTrips.Cols[j].Visible)
							SetCellColor(i,j);
				}
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Loads the bookings of the trip held in tripInfo and parses the two fixed-width notes
		/// strings into the info box. It adds a readable status column, binds the TMBOOK table,
		/// lays out the columns by position and flags rows that have notes. A WebException marks
		/// the app offline, while a SoapException leaves the status unchanged because the server
		/// did answer.
		/// </summary>
		private void FillBookingsGrid()
		{
			TourClient.TService.TORBERIATourManagerWebServices ws = null;
			string[] wsMessages = null;
			if(AppIsOffline(true))
				return;

			try
			{
				statusBar1.Panels[PANEL_PROGRESS].Text = "Loading Bookings";

				ws = new TourClient.TService.TORBERIATourManagerWebServices();
				ws.Timeout = Convert.ToInt32(ConfigurationSettings.AppSettings["WebCallTimeout"]);
				ws.CookieContainer = cookies;
				ws.Url = ConfigurationSettings.AppSettings["TourServiceURL"];
				
				string tourNotes;
				string tripNotes;
				this.dsBookings = ws.GetBookings(tripInfo.TripID,tripInfo.Time,out wsMessages, out tourNotes, out tripNotes);
				
				// tourNotes holds a 60-character tour description followed by notes, and tripNotes
				// holds a 10-character duration followed by notes. tourNotes needs at least 61
				// characters and tripNotes at least 11, or Substring throws and the generic
				// handler reports it. The Substring(start, Length-start-1) calls leave out the
				// last character of each string.
				if(tourNotes.Trim().Length > 0)
				{
					tripInfo.TourID = this.GetTourIDFromDescr(tourNotes.Substring(0,60).Trim());
					tripInfo.Duration = FormatToLongTime(tripNotes.Substring(0, 10).Trim());
					groupBox1.Text = "Additional Info: " 
						+ tourNotes.Substring(0,60).Trim()
						+ "    (" + " Duration: " + FormatToLongTime(tripNotes.Substring(0,10).Trim()) 
						+ "  -  Seats Booked: " + tripInfo.SeatsBooked + " / " + tripInfo.Capacity 
						+ " )";
					this.lblTourNotes.Text = tourNotes.Substring(60,tourNotes.Length-61).Trim();
					this.lblTripNotes.Text = tripNotes.Substring(10,tripNotes.Length-11).Trim();
				}
				else
				{
					this.groupBox1.Text = "Additional Info:";
					this.lblTourNotes.Text = "";
					this.lblTripNotes.Text = "";
				}

				if(wsMessages != null && wsMessages.Length > 0)
					AppMessages.ShowMessages(wsMessages);

				// Adds STATUSLONG as the last column of the table. Codes 0, 1 and 2 get text; any
				// other code leaves the cell empty.
				this.dsBookings.Tables[0].Columns.Add("STATUSLONG");
				foreach(DataRow row in this.dsBookings.Tables[0].Rows)
				{
					if(row["STATUS"].ToString().Trim() == "0")
						row["STATUSLONG"] = "Tentative";
					else if(row["STATUS"].ToString().Trim() == "1")
						row["STATUSLONG"] = "Confirmed";
					else if(row["STATUS"].ToString().Trim() == "2")
						row["STATUSLONG"] = "Paid";
				}

				fgridBookings.Redraw = false;
				fgridBookings.DataSource = this.dsBookings;
				fgridBookings.DataMember = "TMBOOK";
				// Column 0 is a fixed row-header column, so data column k appears at grid column
				// k+1. This is why iAdjust is 1.
				fgridBookings.Cols.Fixed = 1;
				
				int iAdjust = 1;
				fgridBookings.Cols[iAdjust].Visible = false;
				fgridBookings.Cols[iAdjust + 1].Visible = false;
				fgridBookings.Cols[iAdjust + 2].Visible = false;
				
				// Captions are applied by position, so they depend on the column order that
				// GetBookings returns. The Status caption at iAdjust+8 is meant to land on the
				// added STATUSLONG column.
				fgridBookings.Cols[iAdjust + 3].Caption = "Name";
				fgridBookings.Cols[iAdjust + 4].Caption = "Phone";
				fgridBookings.Cols[iAdjust + 5].Caption = "Seat Qty";
				fgridBookings.Cols[iAdjust + 8].Caption = "Status";

				fgridBookings.Cols[0].Width = 30;
				fgridBookings.Cols[iAdjust + 3].Width = 210;
				fgridBookings.Cols[iAdjust + 3].ImageAlign = C1.Win.C1FlexGrid.ImageAlignEnum.LeftCenter;
				fgridBookings.Cols[iAdjust + 3].ImageAndText = true;
				
				fgridBookings.Cols[iAdjust + 4].Width = 100;
				fgridBookings.Cols[iAdjust + 5].Width = 90;
				fgridBookings.Cols[iAdjust + 5].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
				fgridBookings.Cols[iAdjust + 6].Visible = false;
				fgridBookings.Cols[iAdjust + 7].Visible = false;
				fgridBookings.Cols[iAdjust + 8].Width = 100;

				// Data row i is shown at grid row i+1 because row 0 is the header. This assumes
				// the grid keeps the table's row order, and no sort is applied here.
				for(int i=0; i < this.dsBookings.Tables[0].Rows.Count; i++)
				{
					if(this.dsBookings.Tables[0].Rows[i]["NOTES"].ToString().Trim().Length > 0)
						fgridBookings.SetCellImage(i+1,iAdjust + 3,imageList1.Images[4]);
				}
				
				fgridBookings.Refresh();
				fgridBookings.Redraw = true;

				// The time comes from column 0 of the row currently selected in the trip grid.
				this.lblBookings.Text = "Bookings for " + tripInfo.Equipment.Trim() + " on " 
					+ monthCalendar1.SelectionStart.ToLongDateString() + "    " + this.fgridTrips.GetData(this.fgridTrips.Row,0);

			}
			catch(WebException webEx)
			{
				AppMessages.ShowMessages(webEx);
				logFile.LogMessage(webEx, "frmMain: FillBookingsGrid");
				this.ApplyConnectionStatus(Defines.ConnectionStatus.Offline);
			}
			catch(SoapException soapEx)
			{
				AppMessages.ShowMessages(soapEx);
				logFile.LogMessage(soapEx,"frmMain: FillBookingsGrid");
			}
			catch(Exception e)
			{
				AppMessages.ShowMessages(e);
				logFile.LogMessage(e, "frmMain: FillBookingsGrid");
			}
			finally
			{
				if(ws != null)
					ws.Dispose();
				statusBar1.Panels[PANEL_PROGRESS].Text = "";
			}
		}
		
		/// <summary>
		/// Private or locked trips raise an exception, which reaches the generic catch, is shown
		/// and logged, and returns false. The Columns.Count &gt; 1 check requires at least one trip
		/// column besides Time. currentTrans and tourSecurity go to the Insert dialog by ref. The
		/// method returns true whenever the dialog closes without a connection error, after
		/// reloading both grids and the totals.
		/// </summary>
		private bool AddBooking(long TripID, string TourTime)
		{
			DataSet dsResult = new DataSet();
			frmBooking frmBook = null;

			if(AppIsOffline(true))
				return false;
			
			try
			{
				if(tripInfo.Private)
				{
					throw new Exception("Private trips can not accept new bookings");
				}
				else if(tripInfo.Locked)
				{
					throw new Exception("This trip is currently locked");
				}
				else if(dsTrips.Tables[0].Columns.Count > 1)
				{
					frmBook = new frmBooking(0,TripID,tripInfo.Time.Trim(),this.cookies,frmBooking.BookingType.Insert, ref this.currentTrans, ref this.tourSecurity);
					
					frmBook.ShowDialog();

					// When the dialog reports a lost connection, the app goes offline and no
					// reload is attempted, since the reloads would fail the offline check anyway.
					if(frmBook.ConnectionError)
					{
						this.ApplyConnectionStatus(Defines.ConnectionStatus.Offline);
						frmBook.Dispose();
						return false;
					}
					else
					{
						frmBook.Dispose();
						this.FillTripGrid(monthCalendar1.SelectionStart,false);
						this.FillBookingsGrid();											
						this.DisplayTotals();

						return true;
					}
				}
				else
					return false;
			}
			catch(System.Net.WebException webEx)
			{
				AppMessages.ShowMessages(webEx);
				this.ApplyConnectionStatus(Defines.ConnectionStatus.Offline);
				return false;
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
				logFile.LogMessage(e, "frmMain: AddBooking");
				if(frmBook != null)
				{
					if(frmBook.ConnectionError)
						this.ApplyConnectionStatus(Defines.ConnectionStatus.Offline);
				}
				return false;
			}			
		}

		/// <summary>
		/// Collects each distinct IDBOOK from Ticket rows with a positive SUBTOTAL and sends them
		/// in one call. For example, rows (5, 10), (5, 4) and (7, 0) send only [5]. With no
		/// qualifying rows it makes no call and returns true. Failures are logged only and return
		/// false, and the connection status is not changed.
		/// </summary>
		private bool SetBookingPrintStatus(bool Status, DataRowCollection Rows)
		{
			System.Collections.ArrayList bookIDs = new System.Collections.ArrayList();
			TourClient.TService.TORBERIATourManagerWebServices ws = null;
			string[] wsMessages = null;
			bool ok;
			bool result = true;
			object[] bookArray = null;
			
			try
			{
				foreach(DataRow row in Rows)
				{
					ok = false;
					if(row["TRANSTYPE"].ToString() == "Ticket")
					{
						if(System.Convert.ToDecimal(row["SUBTOTAL"]) > 0)
						{
							// A linear scan removes duplicates by comparing the IDs as integers,
							// so IDs of different boxed types still match.
							for(int i=0;i<bookIDs.Count;i++)
							{
								if(System.Convert.ToInt32(bookIDs[i]) == System.Convert.ToInt32(row["IDBOOK"]))
								{
									ok = true;
									break;
								}
							}
							if(!ok)
								bookIDs.Add(row["IDBOOK"]);
						}
					}
				}

				if(bookIDs.Count > 0)
				{
					ws = new TourClient.TService.TORBERIATourManagerWebServices();
					ws.Timeout = Convert.ToInt32(ConfigurationSettings.AppSettings["WebCallTimeout"]);
					ws.CookieContainer = cookies;
					ws.Url = ConfigurationSettings.AppSettings["TourServiceURL"];

					bookArray = bookIDs.ToArray();

					result = ws.UpdateBookingPrintStatus(bookArray,Status,out wsMessages);
					if(!result)
						AppMessages.ShowMessages(wsMessages);
				}

				return result;
			}
			catch(System.Net.WebException webEx)
			{
				logFile.LogMessage(webEx, "frmMain: SetBookingPrintStatus");
				return false;
			}
			catch(Exception e)
			{
				logFile.LogMessage(e, "frmMain: SetBookingPrintStatus");
				return false;
			}
			finally
			{
				if(ws != null)
					ws.Dispose();
				bookIDs.Clear();
			}
		}

		/// <summary>
		/// Opens the booking dialog in Update mode and reads Result before disposing it. Updated
		/// and DeleteNoDelay reload both grids and the totals. Deleted refreshes only the totals
		/// and leaves the grids as they are. Any other result returns false with no refresh.
		/// </summary>
		private bool UpdateBooking(long BookID, long TripID, string TripTime)
		{
			if(AppIsOffline(true))
				return false;

			try
			{
				if(dsTrips.Tables[0].Columns.Count > 1)
				{
					frmBooking.BookingResult result; 
					frmBooking frmBook = new frmBooking(BookID,TripID,TripTime,this.cookies,frmBooking.BookingType.Update, 
						ref currentTrans,
						ref tourSecurity);

					frmBook.ShowDialog();
					result = frmBook.Result;
					frmBook.Dispose();

					if(result == frmBooking.BookingResult.Updated)
					{
						this.FillTripGrid(monthCalendar1.SelectionStart,false);
						this.FillBookingsGrid();
						this.DisplayTotals();
						return true;
					}
					else if(result == frmBooking.BookingResult.Deleted)
					{
						this.DisplayTotals();
						return true;
					}
					else if(result == frmBooking.BookingResult.DeleteNoDelay)
					{
						this.FillTripGrid(monthCalendar1.SelectionStart,false);
						this.FillBookingsGrid();
						this.DisplayTotals();
						return true;
					}

					return false;

				}
				else
					return false;
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
				logFile.LogMessage(e, "frmMain: UpdateBooking");
				return false;
			}
		}

		/// <summary>
		/// Finds refund lines in the current transaction, meaning Ticket lines with a negative
		/// AMOUNT, and deletes their bookings in one call. Unlike SetBookingPrintStatus, duplicates
		/// are not removed. The return value says whether refund lines were found, and it is set
		/// before the call, so it stays true even if the call throws. Errors are shown but not
		/// logged, and they do not switch the app offline.
		/// </summary>
		private bool DeleteRefundedBookings()
		{
			System.Collections.ArrayList delIDs = new System.Collections.ArrayList();
			TourClient.TService.TORBERIATourManagerWebServices ws = null;
			string[] wsMessages = null;
			object[] oDelRows = null;
			bool bRefunds = false;
			
			if(AppIsOffline(true))
				return false;

			try
			{
				ws = new TourClient.TService.TORBERIATourManagerWebServices();
				ws.Timeout = Convert.ToInt32(ConfigurationSettings.AppSettings["WebCallTimeout"]);
				ws.CookieContainer = cookies;
				ws.Url = ConfigurationSettings.AppSettings["TourServiceURL"];

				foreach(DataRow row in currentTrans.TransactionLines)
				{
					if(row["TRANSTYPE"].ToString() == "Ticket")
					{
						if(System.Convert.ToDecimal(row["AMOUNT"]) < 0)
						{
							delIDs.Add(row["IDBOOK"]);
						}
					}
				}

				if(delIDs.Count > 0)
				{
					bRefunds = true;
					oDelRows = delIDs.ToArray();
					ws.DeleteBookingsAndTickets(oDelRows,out wsMessages);

					if(wsMessages != null && wsMessages.Length > 0)
						AppMessages.ShowMessages(wsMessages);
				}
			}
			catch(System.Net.WebException webEx)
			{
				AppMessages.ShowMessages(webEx);
			}
			catch(Exception e)
			{
				AppMessages.ShowMessages(e);
			}
			finally
			{
				if(ws != null)
					ws.Dispose();
			}

			return bRefunds;
		}

		/// <summary>
		/// The early returns for BookingID 0 or an empty grid happen after the proxy is built, and
		/// finally still disposes it and clears the status text. If the user answers No to the
		/// warning, nothing is deleted, but both grids are still reloaded. A WebException marks the
		/// app offline.
		/// </summary>
		private void DeleteBooking(long BookingID, bool DisplayWarning)
		{
			TourClient.TService.TORBERIATourManagerWebServices ws = null;

			if(AppIsOffline(true))
				return;

			try
			{
				statusBar1.Panels[PANEL_PROGRESS].Text = "Deleting Booking";

				ws = new TourClient.TService.TORBERIATourManagerWebServices();
				ws.CookieContainer = cookies;
				ws.Timeout = Convert.ToInt32(ConfigurationSettings.AppSettings["WebCallTimeout"]);
				ws.Url = ConfigurationSettings.AppSettings["TourServiceURL"];

				if(BookingID == 0)
					return;
				if(this.fgridBookings.Rows.Count == 0)
					return;

				string[] wsMessages;
				if(DisplayWarning)
				{
					if(System.Windows.Forms.MessageBox.Show("Delete the selected booking?","Delete Booking",MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
					{
						ws.DeleteBooking(BookingID,out wsMessages);

						if(wsMessages != null && wsMessages.Length > 0)
							AppMessages.ShowMessages(wsMessages);
					}
				}
				else
				{
					ws.DeleteBooking(BookingID,out wsMessages);
					if(wsMessages != null && wsMessages.Length > 0)
						AppMessages.ShowMessages(wsMessages);
				}
					
				this.FillTripGrid(monthCalendar1.SelectionStart,false);
				this.FillBookingsGrid();
			}
			catch(WebException webEx)
			{
				AppMessages.ShowMessages(webEx);
				logFile.LogMessage(webEx, "frmMain: DeleteBooking2(WebEx)");
				this.ApplyConnectionStatus(Defines.ConnectionStatus.Offline);
			}
			catch(Exception e)
			{
				AppMessages.ShowMessages(e);
				logFile.LogMessage(e, "frmMain: DeleteBooking2(Ex)");
			}
			finally
			{
				if(ws != null)
					ws.Dispose();
				statusBar1.Panels[PANEL_PROGRESS].Text = "";
			}
		}

		/// <summary>
		/// Turns a padded hhmm… string into words. For example, "02050000" gives "2 hours and 5
		/// minutes", and zero parts are left out, so "00000000" gives "". The singular is used for
		/// exactly 1. Input longer than 8 characters is not cut, and non-digit characters in the
		/// first four make ToInt32 throw FormatException.
		/// </summary>
		private string FormatToLongTime(string Time)
		{
			// Pads to 8 digits so the hours always sit in the first two characters and the minutes
			// in the next two. Example: "1300000" becomes "01300000", giving 1 hour and 30 minutes,
			// so the result is "1 hour and 30 minutes". Characters after the first four are never
			// read.
			string t = Time.PadLeft(8,'0');
			string sh = "";
			string sm = "";
			int ih;
			int im;

			ih = System.Convert.ToInt32(t.Substring(0,2));
			im = System.Convert.ToInt32(t.Substring(2,2));

			if(ih > 1)
				sh = "hours";
			else
				sh = "hour";

			if(im > 1)
				sm = "minutes";
			else
				sm = "minute";

			if(ih > 0 && im > 0)
				return ih.ToString() + " "  + sh + " and " + im.ToString() + " " + sm;
			else if(ih > 0)
				return ih.ToString() + " "  + sh;
			else if(im > 0)
				return im.ToString() + " "  + sm;
			else
				return "";

		}

		/// <summary>
		/// On the bound grid, the headers of the trip columns hold equipment IDs. Tables[1] maps
		/// each IDEQUIP to a short description SHORTD. Matched columns get that name, a width of 75
		/// and a centred header, and columns with no match keep their captions.
		/// </summary>
		private void SetColumnHeaders(ref System.Data.DataSet dsTrips)
		{
			for(int i=1; i < this.fgridTrips.Cols.Count; i++)
			{
				foreach(DataRow row in dsTrips.Tables[1].Rows)
				{
					if(row["IDEQUIP"].ToString().Trim() == this.fgridTrips.Cols[i].Caption.Trim())
					{
						this.fgridTrips.Cols[i].Caption = row["SHORTD"].ToString();
						this.fgridTrips.Cols[i].Width = 75;
						this.fgridTrips.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Each security resource sets its flag in secSettings and its related controls in both
		/// directions. A later call for a different user therefore also removes rights granted
		/// earlier. TMREFUND controls the reprint menu, and TMCLIENT shows the maintenance menu.
		/// </summary>
		private void ApplySecurityRights()
		{
			if(tourSecurity.CheckSecurityResource("TMPRVFLG"))
				secSettings.AllowTripStatusChange = true;
			else
				secSettings.AllowTripStatusChange = false;

			if(tourSecurity.CheckSecurityResource("TMDISCNT"))
			{
				secSettings.AllowDiscount = true;
				numDiscPer.Enabled = true;
				numDiscAmt.Enabled = true;
			}
			else
			{
				secSettings.AllowDiscount = false;
				numDiscPer.Enabled = false;
				numDiscAmt.Enabled = false;
			}
			
			if(tourSecurity.CheckSecurityResource("TMREFUND"))
			{
				secSettings.AllowRefund = true;
				mnuReprint.Enabled = true;
			}
			else
			{
				secSettings.AllowRefund = false;
				mnuReprint.Enabled = false;
			}

			if(tourSecurity.CheckSecurityResource("TMCLIENT"))
				this.menuMaintenance.Visible = true;
			else
				this.menuMaintenance.Visible = false;
			
			if(tourSecurity.CheckSecurityResource("TMLOCK"))
				secSettings.AllowLock = true;
			else
				secSettings.AllowLock = false;
             
			if(tourSecurity.CheckSecurityResource("TMCLOSE"))
			{
				secSettings.AllowCloseRegister = true;
				menuFileCloseRegister.Enabled = true;
			}
			else
			{
				secSettings.AllowCloseRegister = false;
				menuFileCloseRegister.Enabled = false;
			}
		}
		#region login/logout
		
		/// <summary>
		/// Shows the same login dialog repeatedly until authentication succeeds or the dialog
		/// returns something other than OK. On success it stores the credentials in appSettings and
		/// currentTrans, enables the form, starts the connection, update and invoice threads, and
		/// only then applies security rights. An exception ends the loop, and the form may stay
		/// disabled.
		/// </summary>
		private void Login()
		{
			bool loggedIn = false;
			frmLogin f = null;
			try
			{
				f = new frmLogin();
				while(!loggedIn)
				{
					f.ShowDialog();

					if(f.DialogResult == System.Windows.Forms.DialogResult.OK)
					{
						if (tourSecurity.Authenticate("",f.UserName,f.Password))
						{
							appSettings.UserName = f.UserName;
							appSettings.Password = f.Password;
							
							currentTrans.UserName = f.UserName;

							logFile.LogMessage("User Authenticated","Login");
							EnableForm();

							logFile.LogMessage("Form Enabled","Login");

							StartConnectionThread();
							StartUpdateThread();
							StartInvoiceThread();

							logFile.LogMessage("Services Started","Login");
							ApplySecurityRights();
							loggedIn = true;

							// PostInvoicesMethod "0" means invoices are posted by hand from the
							// menu. "1" makes StartInvoiceThread post them in the background
							// instead.
							if(ConfigurationSettings.AppSettings["PostInvoicesMethod"].Trim() == "0")
								menuPostInvoices.Enabled = true;
							else
								menuPostInvoices.Enabled = false;
						}
						else
						{
							System.Windows.Forms.MessageBox.Show("Login failed, make sure your username and password are correct","Login Failed",MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
					}
					else
					{
						// Closed from the message loop: Mono shows the main window after Form1_Load
						// even when the form was closed there.
						this.BeginInvoke(new MethodInvoker(this.Close));
						break;
					}
				}
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
				logFile.LogMessage(e, "frmMain: Login");
			}
			finally
			{
				if(f != null)
					f.Dispose();
			}
		}

		/// <summary>
		/// Clears the trip, aborts the threads, unbinds the trip grid and disables the form.
		/// Exceptions are only logged, so the login dialog can still follow.
		/// </summary>
		private void Logout(bool DisplayLogin)
		{
			try
			{
				ClearTripInfo();
				StopUpdateThread();
				StopInvoiceThread();
				StopConnectionThread();
				
				fgridTrips.DataMember = "";
				fgridTrips.DataSource = null;

				DisableForm();
			}
			catch(Exception e)
			{
				logFile.LogMessage(e, "frmMain: Logout");
			}

			if(DisplayLogin)
				Login();
		}

		#endregion
		
		/// <summary>
		/// Initialises first and shows the login only if that succeeds. Otherwise it warns,
		/// disables the form and asks the application to exit.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			if(InitializeApplication())
			{
				Login();
			}
			else		
			{
				System.Windows.Forms.MessageBox.Show("The application failed to initialize. The program must exit","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				DisableForm();
				Application.Exit();
				return;
			}
		}

		#region app threads
		/// <summary>
		/// Each Start method creates a new thread and stores it in its field, replacing any earlier
		/// reference. Each Stop method calls Thread.Abort, which raises ThreadAbortException in the
		/// target method. These threads are not marked as background, so they keep the process
		/// alive until they are aborted.
		/// </summary>
		private void StartUpdateThread()
		{
			ThreadStart updateThreadStarter = new ThreadStart(CheckAndUpdate);
			pollThread = new Thread(updateThreadStarter);
			pollThread.Start();
		}
		
		private void StopUpdateThread()
		{
			if(pollThread != null)
				pollThread.Abort();
		}

		private void StartActivityThread()
		{
			ThreadStart activityThreadStarter = new ThreadStart(CheckForActivity);
			activityThread = new Thread(activityThreadStarter);
			activityThread.Start();
		}
		
		private void StopActivityThread()
		{
			if(activityThread != null)
				activityThread.Abort();
		}

		/// <summary>
		/// The invoice thread runs only when PostInvoicesMethod is "1", and StopInvoiceThread
		/// checks the same setting. The setting must be present, because Trim on a missing value
		/// throws.
		/// </summary>
		private void StartInvoiceThread()
		{
			if(ConfigurationSettings.AppSettings["PostInvoicesMethod"].Trim() == "1")
			{
				ThreadStart invoiceThreadStarter = new ThreadStart(PostInvoices);
				invoiceThread = new Thread(invoiceThreadStarter);
				invoiceThread.Start();
			}
		}
		
		private void StopInvoiceThread()
		{
			if(ConfigurationSettings.AppSettings["PostInvoicesMethod"].Trim() == "1" &&
				invoiceThread != null)
				invoiceThread.Abort();
		}

		private void StartConnectionThread()
		{
			ThreadStart connThreadStarter = new ThreadStart(CheckConnectionStatus);
			connStatusThread = new Thread(connThreadStarter);
			connStatusThread.Start();
		}
		
		/// <summary>
		/// Sets the status to Offline directly, without touching the status bar. A later
		/// ApplyConnectionStatus(Online) therefore sees a change and refreshes the icon, title and
		/// Connect menu.
		/// </summary>
		private void StopConnectionThread()
		{
			if(connStatusThread != null)
				connStatusThread.Abort();
			appSettings.AppStatus = Defines.ConnectionStatus.Offline;
		}

		/// <summary>
		/// Does nothing when the status is unchanged, so the icon, text and title are updated only
		/// on transitions. Online disables the Connect menu and Offline enables it. The new title
		/// replaces the date caption set by FillTripGrid.
		/// </summary>
		private void ApplyConnectionStatus(Defines.ConnectionStatus connStatus)
		{
			if(connStatus != appSettings.AppStatus)
			{

				if(connStatus == Defines.ConnectionStatus.Online)
				{
					statusBar1.Panels[PANEL_STATUS].Icon = this.iconOnline;
					statusBar1.Panels[PANEL_STATUS].Text = "Online";
					this.Text = "Tour Manager [Online] " + ConfigurationSettings.AppSettings["ExtendedCaption"];
					appSettings.AppStatus = Defines.ConnectionStatus.Online;
					this.mnuFileConnect.Enabled = false;

				}
				else
				{
					statusBar1.Panels[PANEL_STATUS].Icon = iconOffline;
					statusBar1.Panels[PANEL_STATUS].Text = "Offline";
					this.Text = "Tour Manager [Offline] " + ConfigurationSettings.AppSettings["ExtendedCaption"];
					appSettings.AppStatus = Defines.ConnectionStatus.Offline;
					this.mnuFileConnect.Enabled = true;
				}
			}
		}
		#endregion
	}
}
