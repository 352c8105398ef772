/*
 * Runs the main form's trip, booking, payment and update behaviour. Two endless loops poll the
 * connection and the updater on whichever thread calls them. The trips grid shows one trip per
 * cell, with that trip's serialized details in the next column. SetCellColor, GetPrivateTripFlag
 * and UpdateTripStatus read that column, and UpdateTripStatus writes it back after the web service
 * accepts a change. FillFilter pads each equipment code to 12 characters because BuildTourFilter
 * cuts that prefix back out. The logout menu item's enabled state, set by EnableForm and
 * DisableForm, is what the closing handler uses to tell whether a user is logged in.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.Services; 
using System.Net;
using System.Threading;
using System.Data.OleDb;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Drawing.Imaging;
using System.Web.Security;
using System.Configuration;

using GlobalDefines;
using TourData;
using TourUtil;
using Microsoft.ApplicationBlocks.Updater;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine ;

namespace TourClient
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		#region Update Check And message section
		//This function is where the application continuosly checks for connection at
		//predefined interval
		private void CheckConnectionStatus()
		{
			TourClient.TService.TORBERIATourManagerWebServices client=null;
			// The setting is read as whole minutes because it is the middle argument of
			// TimeSpan(hours, minutes, seconds); a value of 5 gives a five-minute pause between
			// checks.
			TimeSpan checkInterval=new TimeSpan(0,Convert.ToInt32(ConfigurationSettings.AppSettings["CheckConnectionInterval"]),0) ;
			
			try
			{
				// This loop never exits on its own and sleeps between passes, so it blocks its
				// caller until the thread is aborted or an unexpected error escapes the inner try.
				while(true)
				{
					//Check connections
                    try
                    {
                        // Each pass builds a fresh proxy but shares the form's cookie container,
                        // so the check travels with the same session cookies as the other service
                        // calls.
                        client = new TourClient.TService.TORBERIATourManagerWebServices();
                        client.Url = ConfigurationSettings.AppSettings["TourServiceURL"];
                        client.CookieContainer = cookies;
                        // HttpWebClientProtocol.Timeout is in milliseconds, so WebCallTimeout must
                        // be given in milliseconds.
                        client.Timeout=Convert.ToInt32(ConfigurationSettings.AppSettings["WebCallTimeout"]);
                        client.CheckConnection();
                        ApplyConnectionStatus(GlobalDefines.Defines.ConnectionStatus.Online);
                    }
                    catch (Exception)
                    {
                        // Any failure of the probe, including a timeout or a bad URL, is treated
                        // the same way: the status flips to Offline and the loop carries on.
                        ApplyConnectionStatus(GlobalDefines.Defines.ConnectionStatus.Offline);
                    }
					Thread.Sleep(checkInterval);
				}
			}
			catch(ThreadAbortException)
			{
				//ignore
			}
			catch(Exception e1)
			{
				// Only errors outside the per-pass try reach here, such as the sleep failing;
				// after the message the loop has ended and no further status checks run.
				MessageBox.Show(e1.Message);
			}
		}
		private void CheckForActivity()
		{
		}
		#endregion

		#region Common functions

		/// <summary>
		/// Paired with DisableForm: the two set opposite states. Elsewhere, mnuLogout.Enabled
		/// serves as the logged-in flag, so these menu lines must stay in step with the login
		/// state.
		/// </summary>
		private void EnableForm()
		{
            tabControl1.Enabled = true;
            monthCalendar1.Enabled = true;
            listFilter.Enabled = true;
            fgridTrips.Enabled = true;
            fgridBookings.Enabled = true;
            //Manage Menu properties
            mnuLogin.Enabled = false;
            mnuLogout.Enabled = true;
		}
		private void DisableForm()
		{
            tabControl1.Enabled = false;
            monthCalendar1.Enabled = false;
            listFilter.Enabled = false;
            fgridTrips.Enabled = false;
            fgridBookings.Enabled = false;

			//Manage Menu properties
            mnuLogin.Enabled = true;
            mnuLogout.Enabled = false;

		}

		/// <summary>
		/// Builds a SQL OR-clause of equipment codes from the checked filter items. Index 0 is the
		/// "(All)" entry and is skipped. Each real item starts with a code padded to 12 characters
		/// by FillFilter, so Substring(0,12).Trim() recovers the code. Example: with BUS1 and VAN2
		/// checked, the loop builds " OR TMTRIPH.IDEQUIP = 'BUS1' OR TMTRIPH.IDEQUIP = 'VAN2'";
		/// Trim removes the leading space, and Substring(3) drops the first "OR ".
		/// </summary>
		private string BuildTourFilter()
		{   
			string result="";
			for(int i=1; i < listFilter.Items.Count ; i++)
				if (listFilter.GetItemChecked(i))
					result=result + " OR " 
						+ "TMTRIPH.IDEQUIP = '" 
						+ listFilter.Items[i].ToString().Substring(0,12).Trim() + "'";
			
			if (result.Trim().Length > 0)
			{
				result=result.Trim();
                result = result.Substring(3, result.Length - 3);
			}		
			
			// When nothing is checked, an equality against an empty code is returned instead, so a
			// caller that embeds the clause still gets a well-formed expression.
			if (result=="") 
				result="TMTRIPH.IDEQUIP = ''";
			
			return result.Trim();
		}

		private void monthCalendar1_DateSelected(object sender, System.Windows.Forms.DateRangeEventArgs e)
		{
			FillTripGrid(monthCalendar1.SelectionStart, true);
		}
		/// <summary>
		/// Cell styles are looked up by name elsewhere: UpdatePrivateFlag uses "BlueCell",
		/// "YellowCell", "RedCell" and "GreenCell". These names must therefore match in both
		/// places.
		/// </summary>
		private void InitTripsGrid()
		{
			styleAvail = fgridTrips.Styles.Add("GreenCell");
			styleFull = fgridTrips.Styles.Add("RedCell");
			styleNA = fgridTrips.Styles.Add("GrayCell");
            stylePriv = fgridTrips.Styles.Add("YellowCell");
            styleTent = fgridTrips.Styles.Add("BlueCell");
            
			styleTent.BackColor=Color.LightSteelBlue;
			styleTent.TextAlign=C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			styleTent.Display=C1.Win.C1FlexGrid.DisplayEnum.Overlay;
			
			stylePriv.BackColor=Color.Khaki;
			stylePriv.TextAlign=C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			stylePriv.Display=C1.Win.C1FlexGrid.DisplayEnum.Overlay;

			styleFull.BackColor=Color.LightCoral;
			styleFull.TextAlign=C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			styleFull.Display=C1.Win.C1FlexGrid.DisplayEnum.Overlay;

			styleAvail.BackColor=Color.White;
			styleAvail.TextAlign=C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			styleAvail.Display=C1.Win.C1FlexGrid.DisplayEnum.Overlay;

			styleNA.BackColor=SystemColors.Control;
		}
		
		/// <summary>
		/// Colours one trip cell from the serialized details in column iCol+1. A blank visible cell
		/// means no trip and gets the gray style.
		/// </summary>
		private void SetCellColor(int iRow, int iCol)
		{

            string data = fgridTrips.GetData(iRow, iCol).ToString();
            if (data.Trim().Length > 0)
            {
                TourData.TripInformation tripInformation = new TripInformation();
                GlobalDefines.Defines.DeserializeTripInformation(ref tripInformation, fgridTrips.GetData(iRow, iCol + 1).ToString());

                // Order sets precedence: tentative seats win over private, private over full, and
                // full over available. A private trip with tentative seats therefore shows blue.
                if (tripInformation.TentativeSeats > 0)
                    fgridTrips.SetCellStyle(iRow, iCol, styleTent);
                else if (tripInformation.Private)
                    fgridTrips.SetCellStyle(iRow, iCol, stylePriv);
                else if (tripInformation.SeatsAvailable == 0)
                    fgridTrips.SetCellStyle(iRow, iCol, styleFull);
                else
                    fgridTrips.SetCellStyle(iRow, iCol, styleAvail);

                // Icon rule: locked with a food ticket uses imageList2[0]; otherwise locked uses
                // imageList1[3] and food ticket alone uses imageList1[6]. UpdateTripStatus repeats
                // this rule.
                if (tripInformation.Status == TripStatus.LOCKED && tripInformation.HasFoodTicket)
                    fgridTrips.SetCellImage(iRow, iCol, imageList2.Images[0]);
                else
                {
                    if (tripInformation.Status == TripStatus.LOCKED)
                        fgridTrips.SetCellImage(iRow, iCol, imageList1.Images[3]);
                    else
                        fgridTrips.SetCellImage(iRow, iCol, null);
                    if (tripInformation.HasFoodTicket)
                        fgridTrips.SetCellImage(iRow, iCol, imageList1.Images[6]);
                }
            }
            else
                fgridTrips.SetCellStyle(iRow, iCol, styleNA);
		}
		#endregion

		#region Update Trips grid and all logic about trips grid
		private void fgridTrips_DoubleClick(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Resets the trip-detail area to its no-trip state and disables the actions that need a
		/// selected trip.
		/// </summary>
		private void ClearTripInfo()
		{
			lblBookings.Text="Bookings";
			lblTourNotes.Text="";
			lblTripNotes.Text="";
			btnBookingsNew.Enabled=false;
			btnLock.Enabled=false;
			menuRecalculate.Enabled=false;
			tripInfo.Clear();
			groupBox1.Text="Additional Info:";
			cMenuPrivate.Enabled=false;
			// Redraw is off while the bookings grid is unbound, so it repaints once, empty,
			// instead of after each binding change.
			fgridBookings.Redraw=false;
			fgridBookings.DataMember="";
			fgridBookings.DataSource=null;
			fgridBookings.Refresh();
			fgridBookings.Redraw=true;
		}
		#endregion

		#region Load and show bookings grid functions
		private void fgridBookings_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{

		}
		#endregion

		#region Private Facility section
		
		/// <summary>
		/// The private menu item is usable only on a cell that holds trip data, and its check
		/// mirrors the stored Private flag, as the Locked item's check mirrors the trip status.
		/// </summary>
		private void GetPrivateTripFlag(int row, int col)
		{
			//Get the trip information
			string data=fgridTrips.GetData(row,col+1).ToString();
			
			// For a cell without trip data only the private item is disabled; the Locked item
			// keeps its previous check.
			if (data.Trim().Length > 0)
			{
				//get Trip Information from Internal cell of the trip grid
				TourData.TripInformation tempTripInfo=new TripInformation();
				GlobalDefines.Defines.DeserializeTripInformation(ref tempTripInfo, fgridTrips.GetData(row,col+1).ToString());
				cMenuPrivate.Enabled=true;
				if (tempTripInfo.Private)
					cMenuPrivate.Checked=true;
				else
					cMenuPrivate.Checked=false;
				cMenuLocked.Checked = tempTripInfo.Status == TripStatus.LOCKED;
			}
			else
				cMenuPrivate.Enabled=false;
		}
		#endregion
		
		#region Locking  and Unlocking trip status section

        /// <summary>
        /// Three cases. A non-empty cell outside the header row and column is a trip: load its
        /// details and bookings. A click in column 0 of a data row switches to whole-row selection.
        /// Anything else clears the trip details.
        /// </summary>
        private void fgridTrips_Click(object sender, System.EventArgs e)
        {
            //Columns represents the Tour dat ethat exists to identify a particular 
            //trip on a particular date
            if (fgridTrips.Col > 0 && fgridTrips.Row > 0 && fgridTrips.GetData(fgridTrips.Row, fgridTrips.Col).ToString().Trim() != "")
            {
                // tripInfo is the form-wide selected trip. FillBookingsGrid, the Insert key
                // handler and the bookings double-click all read its TripID and Time afterwards,
                // so it must be loaded first.
                tripInfo.GetTripProperties(fgridTrips.Row, fgridTrips.Col);
                FillBookingsGrid();
                fgridTrips.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
                fgridTrips.Select(tripInfo.TripRow, tripInfo.TripColumn);
                // Image indexes 3 (locked) and 5 (open) are the same ones UpdateTripStatus sets,
                // so the button stays consistent after a status change.
                if (tripInfo.Locked)
                    btnLock.ImageIndex = 3;
                else
                    btnLock.ImageIndex = 5;
                
                btnBookingsNew.Enabled = true;

                // The lock button is enabled only for users with AllowLock; the other trip actions
                // are enabled for any user.
                if (secSettings.AllowLock)
                    btnLock.Enabled = true;
                menuRecalculate.Enabled = true;
            }

            else if (fgridTrips.Col == 0 && fgridTrips.Row > 0)
            {
                ClearTripInfo();

                fgridTrips.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
                fgridTrips.Select(fgridTrips.Row, fgridTrips.Col);
            }
            else
            {
                ClearTripInfo();
            }
        }
		
		#endregion
		#region Installer section
		/// <summary>
		/// Polls for updates until the user accepts one, then stops. Handlers are attached on every
		/// call, so calling this twice would attach each handler twice.
		/// </summary>
		private void CheckAndUpdate()
		{
			try
			{
				ApplicationUpdaterManager updater = ApplicationUpdaterManager.GetUpdater();
				updater.DownloadStarted+=new Microsoft.ApplicationBlocks.Updater.DownloadStartedEventHandler(updater_DownloadStarted);
				updater.DownloadProgress+=new Microsoft.ApplicationBlocks.Updater.DownloadProgressEventHandler(updater_DownloadProgress);
				updater.DownloadCompleted+=new Microsoft.ApplicationBlocks.Updater.DownloadCompletedEventHandler(updater_DownloadCompleted);
				updater.DownloadError+=new Microsoft.ApplicationBlocks.Updater.DownloadErrorEventHandler(updater_DownloadError);
				updater.ActivationInitializing+=new Microsoft.ApplicationBlocks.Updater.ActivationInitializingEventHandler(updater_ActivationInitializing);
				updater.ActivationStarted+=new Microsoft.ApplicationBlocks.Updater.ActivationStartedEventHandler(updater_ActivationStarted);
				updater.ActivationInitializationAborted+=new Microsoft.ApplicationBlocks.Updater.ActivationInitializationAbortedEventHandler(updater_ActivationInitializationAborted);
				updater.ActivationError+=new Microsoft.ApplicationBlocks.Updater.ActivationErrorEventHandler(updater_ActivationError);
				updater.ActivationCompleted+=new Microsoft.ApplicationBlocks.Updater.ActivationCompletedEventHandler(updater_ActivationCompleted);
				
				Manifest[]	manifests=null;
				while (true)
				{
					manifests = updater.CheckForUpdates();
					// A declined update is offered again on the next pass, after one
					// UpdateInterval sleep (milliseconds, passed to Thread.Sleep).
					if (manifests.Length > 0)
					{
						if (MessageBox.Show(this,"An update for the Tour Manager Application is available, do you want to apply the update?","Update",
							MessageBoxButtons.YesNo)==DialogResult.Yes)
						{
							foreach(Manifest manifest in manifests)
								manifest.Apply = true;
							// manifestDownloaded is counted up by updater_DownloadCompleted. It is
							// compared right after Download returns, so activation runs only when
							// the completed handler has counted every manifest. The counter is
							// then reset for any later run.
							updater.Download(manifests, System.TimeSpan.MaxValue);
							if (manifestDownloaded == manifests.Length)
							{
								updater.Activate(manifests);
								manifestDownloaded=0;
							}

							// Once the user says yes, the loop ends whether or not activation ran.
							break;
						}
						else
						{
							Thread.Sleep(Convert.ToInt32(ConfigurationSettings.AppSettings["UpdateInterval"]));
						}
					}
					else
						Thread.Sleep(Convert.ToInt32(ConfigurationSettings.AppSettings["UpdateInterval"]));
				}
			}
			catch(ThreadAbortException)
			{
				//We ignore it
			}
			catch(Exception e)
			{
				MessageBox.Show(this,e.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				logFile.LogMessage(e,"frmMain: CheckAndUpdate");
			}
		}

		private void updater_DownloadStarted(object sender, Microsoft.ApplicationBlocks.Updater.DownloadStartedEventArgs e)
		{
		}
		private void updater_DownloadProgress(object sender,Microsoft.ApplicationBlocks.Updater.DownloadProgressEventArgs e)
		{			
		}
		/// <summary>
		/// Shared with CheckAndUpdate, which compares this count with the number of manifests and
		/// resets it after activating.
		/// </summary>
		private void updater_DownloadCompleted(object sender, Microsoft.ApplicationBlocks.Updater.ManifestEventArgs e)
		{
			manifestDownloaded++;
		}
		private void updater_DownloadError(object sender, Microsoft.ApplicationBlocks.Updater.ManifestErrorEventArgs e)
		{
		}
		private void updater_ActivationInitializing(object sender, Microsoft.ApplicationBlocks.Updater.ManifestEventArgs e)
		{
		}

		private void updater_ActivationStarted(object sender, Microsoft.ApplicationBlocks.Updater.ManifestEventArgs e)
		{
		}
		private void updater_ActivationInitializationAborted(object sender, Microsoft.ApplicationBlocks.Updater.ManifestEventArgs e)
		{
			MessageBox.Show(this,"The Application needs to restart for applying the updates, please restart the application.", "Auto Inproc Updates", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void updater_ActivationError(object sender, Microsoft.ApplicationBlocks.Updater.ManifestErrorEventArgs e)
		{
		}
private void updater_ActivationCompleted(object sender, Microsoft.ApplicationBlocks.Updater.ActivationCompleteEventArgs e)
{
}
		#endregion

		#region Main menu section

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region Payment Section

		/// <summary>
		/// Payment mode is entered only when the current transaction already has lines; with an
		/// empty transaction F3 does nothing.
		/// </summary>
		private void EnablePayment()
		{
			// Item entry and payment entry are never enabled together; EnableItem does the reverse
			// switch.
			if (currentTrans.TransactionLines.Count > 0)
			{
				grpPayment.Enabled=true;
				grpItem.Enabled=false;
				ClearPayment();
				cboPayType.Focus();

			}
		}
		private void EnableItem()
		{
			grpItem.Enabled=true;
			grpPayment.Enabled=false;
			ClearItem();
			cboCategory.Focus();
		}
		#endregion

		#region Other events
		/// <summary>
		/// Entry 0 is "(All)". Each other entry is the equipment code padded to 12 characters,
		/// followed by its description in brackets. BuildTourFilter relies on that layout. Every
		/// entry starts checked, so the default filter covers all equipment.
		/// </summary>
		private void FillFilter()
		{
            OleDbConnection con = new OleDbConnection(dbConnStrings.LookupConnection);
			OleDbCommand cmdEquip=new OleDbCommand("SELECT IDEQUIP, DESCR FROM TMEQUIP",con);
			try
			{
				con.Open();
				OleDbDataReader reader=cmdEquip.ExecuteReader();
				listFilter.Items.Add("(All)", CheckState.Checked);
				while(reader.Read())				
					listFilter.Items.Add(reader["IDEQUIP"].ToString().Trim().PadRight(12,' ') + "(" + reader["DESCR"].ToString().Trim() + ")", CheckState.Checked);	
				reader.Close();
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
				logFile.LogMessage(e,"frmMain: FillFilter");
			}
			// Runs after the try/catch, so the connection is closed even when the query fails.
			con.Close();
		}
		private void mnuLogin_Click(object sender, System.EventArgs e)
		{
			Login();
		}

		private void mnuLogout_Click(object sender, System.EventArgs e)
		{
			Logout(true);
		}

		/// <summary>
		/// If a transaction has lines, the user must confirm. Answering No sets e.Cancel and keeps
		/// the form open. Answering Yes cancels the transaction, then logs out if logged in. With
		/// no transaction, the form only logs out.
		/// </summary>
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//Logout and cancel any activity in progress
			if (currentTrans.TransactionLines.Count != 0)
				if (MessageBox.Show("Closing the screen will cancel the current transaction, continue?","Close",
					MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes)
				{
					CancelTransaction(false);
					if (mnuLogout.Enabled)
						Logout(false);
				}
				else
					e.Cancel=true;
			else
			{
				if (mnuLogout.Enabled)
					Logout(false);
			}

		}

		/// <summary>
		/// The about box is shown modally and disposed once it is closed.
		/// </summary>
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			frmAbout objAbout=new frmAbout();
			objAbout.ShowDialog();
			objAbout.Dispose();
		}

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// The F-key bindings run first. The Insert check after the switch is separate, so it also
		/// sees keys the switch ignored.
		/// </summary>
		private void Form1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{

			switch(e.KeyCode)
			{
				case Keys.F1:
					//Panel for showing the keyboard shortcuts
					grpLegend.Visible=true;
					panelBookLegend.Visible=true;
					break;
				case Keys.F2:					
					EnableItem();
					break;
				case Keys.F3:					
					EnablePayment();
					break;
				case Keys.F5:
					tabControl1.SelectedIndex=0;
					break;
				case Keys.F6:
					tabControl1.SelectedIndex=1;
					break;
				case Keys.F7:
					if (btnCancel.Enabled)
						CancelTransaction(true);
					break;
				case Keys.F8:
					if (btnPost.Enabled)
						PostTransaction();
					break;
				case Keys.F9:
					ReprintLastTransaction();
					break;
				// F12 toggles the item group's title between "Item" and "Refund". Enter reads that
				// title to choose REFUND or SALE, so the title doubles as the refund-mode flag.
				case Keys.F12:	
					if (secSettings.AllowRefund)
					{
						if (grpItem.Enabled)
							if (grpItem.Text=="Refund")
								grpItem.Text="Item";	
							else
								grpItem.Text="Refund";
					}
					else
						MessageBox.Show("You do not have sufficient privileges to access this function","Insufficient privileges",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
				// When both groups could apply, item entry takes priority over payment entry.
				case Keys.Enter:
					if (grpItem.Enabled)
					{
						if (grpItem.Text=="Refund")
							AddItemToTransaction(TransactionType.REFUND);
						else
							AddItemToTransaction(TransactionType.SALE);
						// The title is reset after every added item, so refund mode covers only
						// one item.
						grpItem.Text="Item";
						cboCategory.Focus();
					}
					else
						if (grpPayment.Enabled)
					{
						AddPaymentToTransaction();
						cboPayType.Focus();
					}
					break;
				case Keys.F10:
					break;
				case Keys.F4:
					break;
				case Keys.F11:
					break;
				default:
					break;
			}
            // Insert adds a booking only on the bookings tab and only when a trip is loaded
            // (non-zero TripID and a time). The value passed comes from column 0 of the current
            // trips-grid row.
            if (tabControl1.SelectedTab.Name == "tabBookings" && e.KeyCode == Keys.Insert && tripInfo.TripID != 0 && tripInfo.Time != "")
            {
                try
                {
                    AddBooking(tripInfo.TripID, fgridTrips.GetData(fgridTrips.Row, 0).ToString());
                    FillBookingsGrid();
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
		}

		private void Temp()
		{
			Microsoft.ApplicationBlocks.Updater.Xsd.Manifest x=new  Microsoft.ApplicationBlocks.Updater.Xsd.Manifest();
		}

		/// <summary>
		/// Row 0 is the header. Column 1 of a booking row holds the booking number, which is
		/// converted to int for UpdateBooking.
		/// </summary>
		private void fgridBookings_DoubleClick(object sender, System.EventArgs e)
		{
            if (fgridBookings.Rows.Count > 0 && fgridBookings.Row != 0)
				UpdateBooking(Convert.ToInt32(fgridBookings.GetData(fgridBookings.Row,1)), tripInfo.TripID , tripInfo.Time);

		}

		/// <summary>
		/// Checking or unchecking "(All)" applies the same state to every other entry. Unchecking a
		/// single entry while "(All)" is checked also unchecks "(All)". SkipCheck is set first, so
		/// the ItemCheck raised for index 0 does not spread to every entry; that nested event
		/// resets SkipCheck to false.
		/// </summary>
		private void listFilter_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (!SkipCheck)
            {
				if (e.Index == 0)
				{
					for(int i=1; i< listFilter.Items.Count; i++)
						listFilter.SetItemCheckState(i, e.NewValue);	
				}
				else
                {
					// With "(All)" already unchecked no nested event comes to reset SkipCheck.
					if (e.NewValue == CheckState.Unchecked && listFilter.GetItemChecked(0))
					{
						SkipCheck = true;
						listFilter.SetItemCheckState(0,CheckState.Unchecked);
					}
					
				}
			}
			else
				SkipCheck = false;

			
		}
		#endregion

        #region Update Trip Functionality

        /// <summary>
        /// Returns false when offline or on any error. The local tripInformation, not the form's
        /// tripInfo, is read from the hidden column before any server call.
        /// </summary>
        private bool UpdateTripStatus(int tripStatus)
        {
            TourClient.TService.TORBERIATourManagerWebServices client = null;
            string[] msgListFromServer = null;
            // tInfo reads the trip at the grid's current cell. The form-wide tripInfo is left
            // unchanged here.
            TripInfo tInfo = new TripInfo(ref fgridTrips);
            TourData.TripInformation tripInformation = new TripInformation();
            GlobalDefines.Defines.DeserializeTripInformation(ref tripInformation, fgridTrips.GetData(fgridTrips.Row, fgridTrips.Col + 1).ToString());
            frmNotes notes = null;
            string tripNotes;

            if (AppIsOffline(true))
                return false;

            

            statusBar1.Panels[PANEL_PROGRESS].Text = "Updating Trip Status";
            try
            {
                client = new TourClient.TService.TORBERIATourManagerWebServices();
                client.CookieContainer = cookies;
                client.Timeout = Convert.ToInt32(ConfigurationSettings.AppSettings["WebCallTimeout"]);
                client.Url = ConfigurationSettings.AppSettings["TourServiceURL"];

                tInfo.GetTripProperties(fgridTrips.Row, fgridTrips.Col);
                tripNotes = lblTripNotes.Text.Trim();

                // Locking prompts for notes, prefilled with the current trip notes. Cancelling the
                // dialog sends the existing notes unchanged.
                if (tripStatus == (int)TripStatus.LOCKED)
                {
                    notes = new frmNotes(tripNotes);
                    notes.ShowDialog(this);
                    if (notes.DialogResult == DialogResult.OK)
                        tripNotes = notes.Notes;
                    notes.Dispose();
                }

                // The grid changes only when the server accepts. Its messages are shown either
                // way; a refusal without an exception still returns true.
                if (client.ChangeTripStatus2(tInfo.TripID, tInfo.Time, tripStatus, tripNotes, out msgListFromServer))
                {
                    if (tripStatus == (int)TripStatus.LOCKED)
                    {
                        // Same icon rule as SetCellColor: locked with a food ticket uses
                        // imageList2[0], otherwise imageList1[3]. Unlocking leaves only the food
                        // icon, or no icon.
                        if (tripInformation.HasFoodTicket)
                            fgridTrips.SetCellImage(HitInfo.Row, HitInfo.Column, imageList2.Images[0]);
                        else
                            fgridTrips.SetCellImage(HitInfo.Row, HitInfo.Column, imageList1.Images[3]);

                        tripInformation.Locked = true;
                        tripInformation.Status = TripStatus.LOCKED;
                        tInfo.Locked = true;
                        btnLock.ImageIndex = 3;
                        cMenuLocked.Checked = true;
                    }
                    else
                    {
                        if (tripInformation.HasFoodTicket)
                            fgridTrips.SetCellImage(HitInfo.Row, HitInfo.Column, imageList1.Images[6]);
                        else
                            fgridTrips.SetCellImage(HitInfo.Row, HitInfo.Column, null);

                        tripInformation.Locked = false;
                        tripInformation.Status = TripStatus.OPEN;
                        tInfo.Locked = false;
                        btnLock.ImageIndex = 5;
                        cMenuLocked.Checked = false;
                    }

                    //Set the TripInformation in the grid
                    fgridTrips.SetData(tInfo.TripRow, tInfo.TripColumn + 1, GlobalDefines.Defines.SerializeTripInformation(ref tripInformation));
                }

                //Show messages generated from server
                if (msgListFromServer != null && msgListFromServer.Length > 0)
                    AppMessages.ShowMessages(msgListFromServer);
            }
            catch (WebException exp)
            {
                AppMessages.ShowMessages(exp);
                logFile.LogMessage(exp, "frmMain: UpdateTripStatus");
                return false;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Update Trip Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                logFile.LogMessage(exp, "frmMain: UpdateTripStatus");
                return false;
            }
            finally
            {

                if (client != null)
                    client.Dispose();
                statusBar1.Panels[PANEL_PROGRESS].Text = "";
                // The finally block reselects the trip cell after success or failure, so the
                // selection survives any redraws above.
                fgridTrips.Select(tInfo.TripRow, tInfo.TripColumn);
            }
            return true;
        }
        /// <summary>
        /// Flips the private flag of the trip under HitInfo. The menu check is toggled before the
        /// call, so the new value is what gets sent to the service.
        /// </summary>
        private void UpdatePrivateFlag()
        {
            TourClient.TService.TORBERIATourManagerWebServices client = null;
            string[] msgListFromServer;
            TripInfo tInfo = new TripInfo(ref fgridTrips);

            if (AppIsOffline(true))
                return;

            statusBar1.Panels[PANEL_PROGRESS].Text = "Updating Private Status";

            if (cMenuPrivate.Checked)
                cMenuPrivate.Checked = false;
            else
                cMenuPrivate.Checked = true;

            
            try
            {
                client = new TourClient.TService.TORBERIATourManagerWebServices();
                client.CookieContainer = cookies;
                client.Timeout = Convert.ToInt32(ConfigurationSettings.AppSettings["WebCallTimeout"]);
                client.Url = ConfigurationSettings.AppSettings["TourServiceURL"];

                tInfo.GetTripProperties(HitInfo.Row, HitInfo.Column);

                if (client.ChangePrivateFlag(tInfo.TripID, tInfo.Time, cMenuPrivate.Checked, out msgListFromServer))
                {
                    // A cell already in BlueCell keeps its style because tentative seats take
                    // precedence, as in SetCellColor. Other cells become yellow when private, or
                    // red/green by seats available.
                    C1.Win.C1FlexGrid.CellStyle cellStyle = fgridTrips.GetCellStyle(HitInfo.Row, HitInfo.Column);
                    tInfo.SetTripInfo(HitInfo.Row, HitInfo.Column, cMenuPrivate.Checked);
                    if (cellStyle.Name !="BlueCell")
                        if (cMenuPrivate.Checked)
                            fgridTrips.SetCellStyle(HitInfo.Row, HitInfo.Column, fgridTrips.Styles["YellowCell"]);
                        else
                        {
                            if (tInfo.SeatsAvailable == 0)
                                fgridTrips.SetCellStyle(HitInfo.Row, HitInfo.Column, fgridTrips.Styles["RedCell"]);
                            else
                                fgridTrips.SetCellStyle(HitInfo.Row, HitInfo.Column, fgridTrips.Styles["GreenCell"]);

                        }
                }

                //Show messages generated from server
                if (msgListFromServer != null && msgListFromServer.Length > 0)
                    AppMessages.ShowMessages(msgListFromServer);



            }
            catch (WebException exp)
            {
                AppMessages.ShowMessages(exp);
                logFile.LogMessage(exp, "frmMain: UpdatePrivateFlag");
            }
            catch (System.Web.Services.Protocols.SoapException exp)
            {
                MessageBox.Show(exp.Message);
                logFile.LogMessage(exp, "frmMain: UpdatePrivateFlag");
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Update Private Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                logFile.LogMessage(exp, "frmMain: UpdatePrivateFlag");
            }

            finally
            {

                if (client != null)
                    client.Dispose();

                statusBar1.Panels[PANEL_PROGRESS].Text = "";
                // Unlike UpdateTripStatus, this reselects the form-wide tripInfo cell rather than
                // tInfo's.
                fgridTrips.Select(tripInfo.TripRow, tripInfo.TripColumn);
            }
        }

        private void cMenuPrivate_Click(object sender, System.EventArgs e)
        {
            // Changing the private flag needs the AllowTripStatusChange permission; users without
            // it get an error box.
            if (secSettings.AllowTripStatusChange)
                UpdatePrivateFlag();
            else
                MessageBox.Show("You do not have sufficient privileges to access this function",
                    "Insufficient Privileges", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

	}
		
}
