/*
 * Sends invoices stored in the local transaction database to the tour web service, and handles the
 * main form's menu, grid and button events. PostInvoices is a polling loop that calls
 * PostInvoicesToServer on each cycle while the app is online. Each pass reads the pending invoice
 * headers, builds every invoice from its detail and payment rows, posts it, and deletes it locally
 * once the service accepts it. All web service proxies here share the form's cookie container.
 * Most event handlers pass straight to other Form1 methods, and the report preview points a
 * Crystal report's tables at the configured database.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Configuration;
using Microsoft.ApplicationBlocks.Updater;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using TourClient.TService;

namespace TourClient
{
	/// <summary>
	/// Main form of the Tour Operations Client application.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{

		#region Declarations
		/// <summary>
		/// Permission flags, one per guarded action; the trip lock button and lock menu item check
		/// AllowTripStatusChange before changing a trip's status.
		/// </summary>
		struct MainSecuritySettings 
		{
			public bool AllowRefund;
			public bool AllowTripStatusChange;
			public bool AllowDiscount;
			public bool AllowLock;
			public bool AllowCloseRegister;
		}  
		#endregion

		/// <summary>
		/// Runs one posting pass over every stored invoice header whose retry count is below the
		/// configured limit, and sleeps for the configured delay after each invoice.
		/// </summary>
		private void PostInvoicesToServer()
		{  
			#region PostInvoicesToServerHandler
			TORBERIATourManagerWebServices postService = null;
			OleDbConnection drConn = new OleDbConnection(dbConnStrings.TransConnection);
			OleDbConnection drConn1 = new OleDbConnection(dbConnStrings.TransConnection);
			OleDbConnection drConn2 = new OleDbConnection(dbConnStrings.TransConnection);
			OleDbDataReader reader = null;
			OleDbDataReader detailReader = null;
			OleDbDataReader paymentsReader = null;
			OleDbCommand dataComm = new OleDbCommand();
			// TimeSpan(hours, minutes, seconds), so the PostInvoicesDelay setting is read as
			// seconds.
			TimeSpan timeDelay = new TimeSpan(0,0, Convert.ToInt32(ConfigurationSettings.AppSettings["PostInvoicesDelay"]));
			string selectFormat;
			string[] result;
			// Invoices whose RETRYCNT has reached this limit are no longer selected, so they stop
			// being sent.
			int maxRetries = Convert.ToInt32(ConfigurationSettings.AppSettings["PostInvoicesRetry"]);

			try
			{
				if(AppIsOffline(false))  return;

				// The header reader stays open on drConn while the detail and payment readers run,
				// and an OleDb connection allows one open reader at a time, so each reader gets
				// its own connection.
				drConn.Open();
				drConn1.Open();
				drConn2.Open();
				dataComm.Connection = drConn;
			
				postService = new TORBERIATourManagerWebServices();
				// The proxy timeout is in milliseconds, so 600000 is ten minutes.
				postService.Timeout = 600000; 
				postService.Url = ConfigurationSettings.AppSettings["TourServiceURL"];
				postService.CookieContainer = cookies;

				selectFormat = "SELECT AMTTAX1, AMTTAX2, AMTTAX3, AMTTAX4, AMTTAX5, BASETAX1, BASETAX2, BASETAX3, BASETAX4, BASETAX5, CODETAX1, CODETAX2, CODETAX3, CODETAX4, CODETAX5, CODETAXGRP, IDREG, LOCATION, POSTED, SUBTOTAL, TAXSTTS1, TAXSTTS2, TAXSTTS3, TAXSTTS4, TAXSTTS5, TICKCNT, TOTAL, TOTALPAID, TRANSDATE, TRANSTIME, USERNAME, RETRYCNT FROM TMINVH WHERE RETRYCNT < @RETRYCNT";
				dataComm.CommandText =  selectFormat;
				dataComm.Parameters.Add("@RETRYCNT", OleDbType.Integer);
				dataComm.Parameters["@RETRYCNT"].Value = maxRetries;
				reader = dataComm.ExecuteReader();

				while(reader.Read())
				{
					TourData.Invoice tmpInvoice = new TourData.Invoice();

					FillInvoice(ref tmpInvoice, ref reader);
					// Example: limit 3 and RETRYCNT 2 gives 2 + 1 >= 3, so the fatal message is
					// shown; the count then rises to 3, and the next pass skips the invoice
					// because 3 < 3 is false.
					if(Convert.ToInt32(reader["RETRYCNT"]) + 1 >= maxRetries)
						PostServerMessage("One or more invoices can not be posted to the server", TourUtil.MessageType.FatalError);
					// The count goes up before the post, so an attempt is counted even when the
					// later reads or the post fail.
					IncrementRetryCount(tmpInvoice.RegisterID, tmpInvoice.TransactionDate, tmpInvoice.TransactionTime, Convert.ToInt32(reader["RETRYCNT"]));
					detailReader = ReadDetails(reader["IDREG"], reader["TRANSDATE"], reader["TRANSTIME"], ref drConn1);
					while(detailReader.Read())
					{
						// A new object per line, so every line arrives with its own values.
						TourData.InvoiceDetail tmpInvDetail = new TourData.InvoiceDetail();
						FillDetail(ref tmpInvDetail, ref detailReader);
						tmpInvoice.Details.Add(tmpInvDetail);
					}
					detailReader.Close();

					paymentsReader = ReadPayments(reader["IDREG"], reader["TRANSDATE"], reader["TRANSTIME"], ref drConn2);
					while(paymentsReader.Read())
					{
						TourData.InvoicePayment tmpInvPayment = new TourData.InvoicePayment();
						FillPayment(ref tmpInvPayment, ref paymentsReader);
						tmpInvoice.Payments.Add(tmpInvPayment);
					}
					paymentsReader.Close();

					// An accepted invoice is removed locally so it is not sent again; on a refusal
					// the service's result messages are logged and the row stays for the next
					// pass.
					if(postService.PostInvoice(tmpInvoice, out result))
						DeleteInvoiceFromTransDB(tmpInvoice.RegisterID, tmpInvoice.TransactionDate, tmpInvoice.TransactionTime);
					else
						logFile.LogMessage(result, "PostInvoicesToServer");
							
					Thread.Sleep(timeDelay);
				}
			}
			catch(System.Net.WebException webEx)
			{
				// Any exception ends the whole pass, and the remaining invoices wait for the next
				// call.
				logFile.LogMessage(webEx, "PostInvoiceToServer(WebEx)");
			}
			catch(OleDbException oleEx)
			{
				logFile.LogMessage(oleEx, "PostInvoicesToServer");
			}
			catch(Exception ex)
			{
				logFile.LogMessage(ex, "PostInvoicesToServer");
			}
			finally
			{
				// The connections are closed and disposed whether or not the pass finished.
				if(drConn != null && drConn.State == ConnectionState.Open) drConn.Close();
				if(drConn != null) drConn.Dispose();
				if(drConn1 != null && drConn1.State == ConnectionState.Open) drConn1.Close();
				if(drConn1 != null) drConn1.Dispose();
				if(drConn2 != null && drConn2.State == ConnectionState.Open) drConn2.Close();
				if(drConn2 != null) drConn2.Dispose();
                if (postService != null) postService.Dispose(); //CleanUp
			}
			#endregion
		}  //PostInvoicesToServer

		/// <summary>
		/// Loops until its thread is aborted, and that abort is swallowed so the loop ends quietly.
		/// </summary>
		private void PostInvoices()
		{
			#region InvoiceDBHandler
			// TimeSpan(days, hours, minutes, seconds), so PostInvoicesInterval is also in seconds.
			TimeSpan timeDelay = new TimeSpan(0,0,0, Convert.ToInt32(ConfigurationSettings.AppSettings["PostInvoicesInterval"]));
			
			try
			{
				while(true)
				{
					// The status is checked on every cycle, so the loop keeps running while
					// offline but skips the passes.
					if(appSettings.AppStatus == GlobalDefines.Defines.ConnectionStatus.Online)
						PostInvoicesToServer();
					Thread.Sleep(timeDelay);
				}
			}
			catch (ThreadAbortException)
			{}
			catch(Exception ex)
			{
				// Any other exception shows its message and ends the loop for good.
				MessageBox.Show(ex.Message);
			}
			#endregion
		}  //PostInvoices

		private void DeleteItem(int RowIndex)
		{
		}  //DeleteItem

		/// <summary>
		/// A true CheckConnection sets the status to online, and false leaves it unchanged; any
		/// exception shows the error and sets it to offline.
		/// </summary>
		private void Connect()
		{
			TORBERIATourManagerWebServices connSvc = null;
			bool connected;

			try
			{
				connSvc = new TORBERIATourManagerWebServices();
				connSvc.Url = ConfigurationSettings.AppSettings["TourServiceURL"];
				connSvc.CookieContainer = cookies;
				// Unlike the fixed ten-minute posting timeout, this one comes from WebCallTimeout.
				connSvc.Timeout = Convert.ToInt32(ConfigurationSettings.AppSettings["WebCallTimeout"]);

				connected = connSvc.CheckConnection();
			
				if(connected)
					ApplyConnectionStatus(GlobalDefines.Defines.ConnectionStatus.Online);
			}
			catch(System.Net.WebException webEx)
			{
				AppMessages.ShowMessages(webEx);
				ApplyConnectionStatus(GlobalDefines.Defines.ConnectionStatus.Offline);
			}
			catch(Exception ex)
			{
                AppMessages.ShowMessages(ex);
				ApplyConnectionStatus(GlobalDefines.Defines.ConnectionStatus.Offline);
			}
            finally
            {
                if (connSvc != null) connSvc.Dispose();
            } //CleanUp
		}  //Connect

		
		private void cboCategory_RowChange(object sender, System.EventArgs e)
		{
			// A negative Bookmark means no row is selected.
			if(cboCategory.Bookmark >= 0)
			{

				// Column 1 holds the description and column 3 the deposit amount.
				lblDescr.Text = cboCategory.GetItemText(cboCategory.Bookmark,1);
				numDeposit.Value = Convert.ToDecimal(cboCategory.GetItemText(cboCategory.Bookmark,3));
			}
		}  //cboCategory_RowChange

		private void fgridReceipt_BeforeDeleteRow(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				// While any payment is on the receipt, only Payment lines may be removed.
				if(currentTrans.PaymentTotal > 0  && fgridReceipt.GetData(e.Row,2).ToString() != "Payment")
				{
					MessageBox.Show("All payments must be removed first","Remove Transaction Line",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					e.Cancel = true;
				}
				// Ticket and Deposit lines are never removed directly; removing any other line
				// also removes a Deposit line directly below it, unless the removal was refused.
				if(fgridReceipt.GetData(e.Row,2).ToString() == "Deposit")
					e.Cancel = true;
				else if(fgridReceipt.GetData(e.Row,2).ToString() == "Ticket")
					e.Cancel = true;
				else if(!e.Cancel && fgridReceipt.GetData(e.Row + 1,2).ToString() == "Deposit")
					fgridReceipt.Rows.Remove(e.Row + 1);
			}
			catch(Exception)
			{
			}
		}  //fgridReceipt_BeforeDeleteRow

		private void PreviewFunctionSheet()
		{
			// A blank or all-space TourID counts as no trip selected.
			if(tripInfo.TourID.Trim().Length == 0)
				MessageBox.Show("A trip must be selected.");
			else
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;

					ReportDocument fSheet = new ReportDocument();
                        
					fSheet.Load(_reportPath + "FunctionSheet.rpt", OpenReportMethod.OpenReportByDefault);
					// The tables are pointed at the configured database before Refresh fetches the
					// data.
					SetDatabaseInfo(ref fSheet);
					fSheet.Refresh();
					fSheet.SetParameterValue("TRIPID",tripInfo.TripID.ToString());
					// The short trip time is converted to the format the report's TRIPTIME
					// parameter expects.
					fSheet.SetParameterValue("TRIPTIME",GlobalDefines.Defines.FormatShortTimeToAccpacTime(tripInfo.Time).ToString());
					formReport fReport = new formReport(ref fSheet);
					fReport.ShowDialog(this);
                    fReport.Dispose();  //CleanUp
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
                finally
                {
                    // The cursor is reset even when loading or showing the report fails.
                    Cursor.Current = Cursors.Default;
                }
			}
		}  //PreviewFunctionSheet

		/// <summary>
		/// Gives every table in the report the configured server, database and credentials, then
		/// rewrites its location to the configured database.
		/// </summary>
		private void SetDatabaseInfo(ref ReportDocument Report)
		{
			ConnectionInfo cInfo = new CrystalDecisions.Shared.ConnectionInfo();
			cInfo.ServerName = _dbServer;
			cInfo.DatabaseName = _dbName;
			cInfo.UserID = _dbUser;
			cInfo.Password = _dbPassword;

			Tables db_Tables = Report.Database.Tables;
			string location;

			foreach(Table db_Table in db_Tables)
			{
				TableLogOnInfo logonInfo = db_Table.LogOnInfo;
				logonInfo.ConnectionInfo = cInfo;
				try
				{
					db_Table.ApplyLogOnInfo(logonInfo);
				}
				catch(Exception ex)
				{
					// A logon failure is shown, and the loop still rewrites this table's location
					// and goes on to the next table.
					MessageBox.Show(ex.Message);
				}
				// Only the part after the last dot is kept: "OLDDB.dbo.TRIPS" becomes _dbName +
				// ".dbo.TRIPS", and a name with no dot gives -1 + 1 = 0, so the whole name is
				// kept.
				location = _dbName + ".dbo." + db_Table.Location.Substring(db_Table.Location.LastIndexOf(".") + 1);
				db_Table.Location = location;
			}

		}  //SetDatabaseInfo

		private void SetParameters(ref ReportDocument Report)
		{
		}  //SetParameters


		private void fgridReceipt_AfterDeleteRow(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			DisplayTotals();
		}  //fgridReceipt_AfterDeleteRow

		private void cboPayType_RowChange(object sender, System.EventArgs e)
		{
			if(cboPayType.Bookmark >= 0)
			{
				lblPayDescr.Text = cboPayType.GetItemText(cboPayType.Bookmark,1);
				// A "Yes" in column 3 of the payment type ticks the USD box, and any other value
				// clears it.
				if(cboPayType.GetItemText(cboPayType.Bookmark,3) == "Yes")
					chkUSD.Checked = true;
				else 
					chkUSD.Checked = false;
			}
		}  //cboPayType_RowChange

		private void numDiscPer_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				decimal regPrice = Convert.ToDecimal(numPrice.Value);
				decimal tmpDiscPer = Convert.ToDecimal(numDiscPer.Value);

				// The percentage is applied as a fraction: price 45.00 and 0.15 give 6.75. If
				// either value is zero, the amount is left as it was. Decimal.Round rounds halves
				// to even by default, so 12.345 becomes 12.34.
				if(regPrice > 0  && tmpDiscPer > 0)
					numDiscAmt.Value = Decimal.Round(regPrice * tmpDiscPer,2);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}  //numDiscPer_ValueChanged

		private void btnPost_Click(object sender, System.EventArgs e)
		{
			PostTransaction();
		}  //btnPost_Click

		private void button1_Click(object sender, System.EventArgs e)
		{
			currentTrans.Init();
		}  //button1_Click

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Tab 0 hides the new-booking button and focuses the category list, tab 1 shows it,
			// and any other tab leaves it as it is.
			if(tabControl1.SelectedIndex == 0)
			{	
				btnBookingsNew.Visible = false;
				cboCategory.Focus();
			}
			else if(tabControl1.SelectedIndex == 1)
				btnBookingsNew.Visible = true;
		}  //tabControl1_SelectedIndexChanged

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			CancelTransaction(true);
		}  //btnCancel_Click

		private void fgridReceipt_DoubleClick(object sender, System.EventArgs e)
		{
			int currentRow = fgridReceipt.Row;
			// Only Ticket lines open their booking, using the hidden IDBOOK, IDTRIP and TRIPTIME
			// columns of that row.
			if(fgridReceipt.GetData(currentRow,2).ToString() == "Ticket")
				UpdateBooking(Convert.ToInt32(fgridReceipt.GetData(currentRow,"IDBOOK")),Convert.ToInt32(fgridReceipt.GetData(currentRow,"IDTRIP")),fgridReceipt.GetData(currentRow,"TRIPTIME").ToString());
		}  //fgridReceipt_DoubleClick


		private void menuFileOptions_Click(object sender, System.EventArgs e)
		{
			frmOptions frmOptions = new frmOptions();
			frmOptions.ShowDialog(this);
            frmOptions.Dispose();  // CleanUp
			// The register settings are read again after the dialog closes, and the item and
			// payment entries are cleared so they take up any changed options.
			regSettings.ReadRegisterSettings();
			ClearItem();
			ClearPayment();
		}  //menuFileOptions_Click

		private void mnuFileConnect_Click(object sender, System.EventArgs e)
		{
			Connect();
		}  //mnuFileConnect_Click

		private void menuFileCloseRegister_Click(object sender, System.EventArgs e)
		{
			DialogResult result = MessageBox.Show("Are you sure you wish to close the register?","Close Register", MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
			{
				// Logs out only when closing the register reports success.
				if(regSettings.CloseRegister(panelMessages))
					Logout(true);
			}
		}  //menuFileCloseRegister_Click

		private void Form1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				// Releasing F1 hides both legends.
				case Keys.F1:
					grpLegend.Visible = false;
					panelBookLegend.Visible = false;
					break;
			}
		}  //Form1_KeyUp

		private void btnLock_Click(object sender, System.EventArgs e)
		{
			if(secSettings.AllowTripStatusChange)
			{
				// Image index 3 is treated as the locked look, so a click reopens the trip; any
				// other image closes it.
				if(btnLock.ImageIndex == 3)
					UpdateTripStatus((int)TourData.TripStatus.Open);
				else
					UpdateTripStatus((int)TourData.TripStatus.Closed);
			}
			else
				MessageBox.Show("You do not have sufficient privileges to access this function", "Insufficient Privileges", MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}  //btnLock_Click

		private void cboPayType_SelectedValueChanged(object sender, System.EventArgs e)
		{}
		private void cMenuLocked_Click(object sender, System.EventArgs e)
		{
			if(secSettings.AllowTripStatusChange)
			{
				// A checked menu item means the trip is locked, so a click reopens it.
				if(cMenuLocked.Checked == true)
					UpdateTripStatus((int)TourData.TripStatus.Open);
				else
					UpdateTripStatus((int)TourData.TripStatus.Closed);
			}
			else
				MessageBox.Show("You do not have sufficient privileges to access this function", "Insufficient Privileges", MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}  //cMenuLocked_Click

		private void mnuReprint_Click(object sender, System.EventArgs e)
		{
			ReprintLastTransaction();
		}  //mnuReprint_Click

		private void menuPostInvoices_Click(object sender, System.EventArgs e)
		{
			PostInvoicesManually();
		}  //menuPostInvoices_Click

		private void menuPrintCatSum_Click(object sender, System.EventArgs e)
		{
			PrintCategorySummary();
		}  //menuPrintCatSum_Click

		private void statusBar1_DrawItem(object sender, System.Windows.Forms.StatusBarDrawItemEventArgs sbdevent)
		{
		
		}  //statusBar1_DrawItem

		private void numDiscPer_TextChanged(object sender, System.EventArgs e)
		{
		
		}  //numDiscPer_TextChanged

		private void Search()
		{
			// The search form gets the same cookie container as the other service calls.
			frmSearch searchForm = new frmSearch(cookies,ref tourSecurity);
			searchForm.ShowDialog();
            searchForm.Dispose();  //CleanUp
		}  //Search
		private void RecalculateTripTotal()
		{
			TORBERIATourManagerWebServices recalcSvc = null;
			// Reads from the trips grid.
			TripInfo recalcTrip = new TripInfo(ref fgridTrips);

			// The offline check comes before the status text is set, so an early return leaves the
			// status bar as it was.
			if(AppIsOffline(true))  return;
			statusBar1.Panels[PANEL_MESSAGES].Text = "Recalculating trip total...";
			
			try
			{
				recalcSvc = new TORBERIATourManagerWebServices();
				recalcSvc.CookieContainer = cookies;
				recalcSvc.Timeout = Convert.ToInt32(ConfigurationSettings.AppSettings["WebCallTimeout"]);
				recalcSvc.Url = ConfigurationSettings.AppSettings["TourServiceURL"];
				// Takes the trip from the grid's current cell; a header cell leaves TripID at 0.
				recalcTrip.GetTripProperties(fgridTrips.Row,fgridTrips.Col);
				// The trip grid is reloaded for the selected calendar date only when the service
				// reports success.
				if(recalcSvc.RecalculateSeatsBooked(recalcTrip.TripID,recalcTrip.Time))
					FillTripGrid(monthCalendar1.SelectionStart,false);
			}
			catch(System.Net.WebException webEx)
			{
				AppMessages.ShowMessages(webEx);
				logFile.LogMessage(webEx,"frmMain: RecalculateTripTotal");
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"Update Private Status",MessageBoxButtons.OK,MessageBoxIcon.Stop);
				logFile.LogMessage(ex,"frmMain: RecalculateTripTotal");
			}
            finally
            {
                if (recalcSvc != null) recalcSvc.Dispose(); //CleanUp
                // The progress text is cleared whether the call succeeded or not.
                statusBar1.Panels[PANEL_MESSAGES].Text = "";
            }
		}  //RecalculateTripTotal

		private void menuRecalculate_Click(object sender, System.EventArgs e)
		{
			RecalculateTripTotal();
		}  //menuRecalculate_Click

		private void mnuSearch_Click(object sender, System.EventArgs e)
		{
			Search();
		}  //mnuSearch_Click

		private void numDiscAmt_TextChanged(object sender, System.EventArgs e)
		{
		
		}  //numDiscAmt_TextChanged

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			PreviewFunctionSheet();
		}  //btnPrint_Click

		private void menuReportsFSheet_Click(object sender, System.EventArgs e)
		{
			PreviewFunctionSheet();
		}  //menuReportsFSheet_Click
	}  //class Form1
}  //namespace TourClient
