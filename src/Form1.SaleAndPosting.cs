/*
 * Builds, posts, reprints and forwards the point-of-sale transactions that the form collects in
 * its item and payment controls. Items and payments are added to currentTrans, and PostTransaction
 * writes the header, detail and payment rows through connTrans inside one OleDb transaction,
 * prints the receipt and vouchers, and keeps a copy in lastTrans for reprinting.
 * PostInvoicesManually reads the stored invoices back by register ID, date and time. It sends each
 * one to the tour web service and deletes the local rows of every invoice the service accepts.
 * These steps share form-level state: currentTrans, lastTrans, connTrans, the settings objects and
 * the cookie container.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Printing;
using System.Resources;
using System.Threading;
using System.Security.Cryptography;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Security;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using TourClient.TService;
using TourData;
using TourUtil;
using C1.Win.C1List;

namespace TourClient
{
	public partial class Form1 : System.Windows.Forms.Form
	{
        // -------------------------------------------------------------------
		// Public Methods
		// -------------------------------------------------------------------
		private void ClearInvoiceDetailFields() 
		{
			// Resets only the category, description, price and quantity; unlike ClearItem it
			// leaves deposit and discount values and the discount controls' enabled state as they
			// are.
			cboCategory.Text = "";
			lblDescr.Text = "";
			numPrice.Value = 0;
			numQty.Value = 1;
		}

		private void AddPaymentToTransaction() 
		{   // payment add under payment button click
			try 
			{
				// Builds a payment line from the payment controls; quantity, discount and deposit
				// are fixed at zero, so only Price carries the amount.
				PaymentItem Payment = new PaymentItem();

				Payment.ItemType = "Payment";
				Payment.CategoryCode = cboPayType.Text;
				Payment.Description = lblPayDescr.Text;
				Payment.Quantity = 0;
				Payment.Discount = 0;
				Payment.Price = Convert.ToDecimal(numPayAmt.Value);
				Payment.Deposit = 0;
				Payment.USCurrency = chkUSD.Checked;

				// Bookmark is negative when no list row is selected, and then AllowChange is not
				// set here and keeps the value PaymentItem starts with. Otherwise column 2 of the
				// selected row must read exactly Yes after trimming for change to be allowed.
				if (cboPayType.Bookmark >= 0)
					if (cboPayType.GetItemText(cboPayType.Bookmark, 2).Trim() == "Yes")
						Payment.AllowChange = true;
					else
						Payment.AllowChange = false;
				
				// If AddPayment throws, ClearPayment and DisplayTotals are skipped, the message
				// box shows the error and the payment controls keep their values for another try.
				currentTrans.AddPayment(Payment);
				ClearPayment();

				DisplayTotals();
			}
			catch(Exception ex) 
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void AddItemToTransaction(TransactionType transType) 
		{   // item add under item button click
            // The discount amount is derived from unit price times numDiscPer before the item is
            // built, e.g. price 20.00 and numDiscPer 0.15 give 3.00; quantity plays no part. When
            // either value is zero, numDiscAmt keeps whatever was typed into it.
            decimal price = Convert.ToDecimal(numPrice.Value);
            decimal discPer = Convert.ToDecimal(numDiscPer.Value);

            if (price > 0 && discPer > 0)
                numDiscAmt.Value = decimal.Round(price * discPer, 2);

			try 
			{
				Item newItem = new Item();
				newItem.ItemType = "Item";
				newItem.CategoryCode = cboCategory.Text;
				newItem.Description = lblDescr.Text;
				newItem.Quantity = Convert.ToInt32(numQty.Value);
				// Rounded again because numDiscAmt may hold a typed value that never passed
				// through the rounding above.
				newItem.Discount = decimal.Round(Convert.ToDecimal(numDiscAmt.Value), 2);
				newItem.Price = Convert.ToDecimal(numPrice.Value);
				newItem.Deposit = Convert.ToDecimal(numDeposit.Value);
				newItem.BookingID = 0;

				// The item group's caption decides the line type: only the exact text Refund adds
				// the line as a refund, and any other caption adds it as a sale.
				if (grpItem.Text == "Refund")
					currentTrans.AddItem(newItem, TransactionType.REFUND);
				else
					currentTrans.AddItem(newItem, TransactionType.SALE);

				ClearItem();
				DisplayTotals();
			}
			catch(Exception ex) 
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void ClearPayment() 
		{
			try 
			{
				// The default payment type is applied by list position, not by code, so it depends
				// on the order of the list rows.
				cboPayType.SelectedIndex = regSettings.DefaultPaymentType;
				numPayAmt.Value = 0M;
				chkUSD.Checked = false;
			}
			catch(Exception ex) 
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void ClearItem() 
		{
			try 
			{
				numDeposit.Value = 0;
				// The default category is likewise applied by list position.
				cboCategory.SelectedIndex = regSettings.DefaultCategoryCode;
				numPrice.Value = 0M;
				numQty.Value = 1;
				numDiscPer.Value = 0M;
				numDiscAmt.Value = 0M;
				
                // Discount entry is enabled only when the user's security settings allow
                // discounts, so a user without that right keeps the zeros just set.
                if (secSettings.AllowDiscount)
				{
					numDiscPer.Enabled = true;
					numDiscAmt.Enabled = true;
				} 
				else 
				{
					numDiscPer.Enabled = false;
					numDiscAmt.Enabled = false;
				}
			}
			catch(Exception ex) 
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void InitTransaction() 
		{
			decimal am = 0.0M;
			try 
			{
				// The labels are zeroed before a new Transaction is created for this register and
				// user; Init runs after InitGrid, so the receipt grid is bound first.
				lblTotal.Text = am.ToString("0.00");
				lblSubTotal.Text = am.ToString("0.00");
				lblTaxTotal.Text = am.ToString("0.00");
				
				currentTrans = new Transaction(regSettings.Name, appSettings.UserName);
				currentTrans.InitGrid(ref fgridReceipt);
				currentTrans.Init();
			}
			catch(Exception ex) 
			{
				// Unlike the other helpers, failures are rethrown with the method name prefixed,
				// leaving the caller to decide how to report them.
				throw new Exception("InitTransaction: " + ex.Message);
			}
		}

		private void ClearTransaction() 
		{
			// Empties and re-initialises currentTrans, zeroes every total label, hides the change
			// panel and returns the form to item entry, with the item group enabled, the payment
			// group disabled and the post and cancel buttons off.
			currentTrans.Clear();
			
			decimal am = 0.0M;
			lblTotal.Text = am.ToString("0.00");
			lblTotalDue.Text = am.ToString("0.00");
			lblSubTotal.Text = am.ToString("0.00");
			lblTaxTotal.Text = am.ToString("0.00");
			lblChange.Text = am.ToString("0.00");
			panelChange.Visible = false;
			lblTotalDueDescr.Text = "Total Due:";

			btnPost.Enabled = false;
			btnCancel.Enabled = false;
			
			currentTrans.Init();
			ClearItem();
			ClearPayment();

			grpItem.Enabled = true;
			grpPayment.Enabled = false;
			cboCategory.Focus();
		}

		/// <summary>
		/// Asks for confirmation only when DisplayWarning is true, and answering No leaves the
		/// transaction untouched. Each Ticket line with a positive SUBTOTAL has its booking removed
		/// through DeleteBooking, while ticket lines with a zero or negative subtotal keep theirs.
		/// The lines are then cleared and ClearTransaction resets the form.
		/// </summary>
		private void CancelTransaction(bool DisplayWarning) 
		{
			// remove booking attempt if invoice canceled
			if (DisplayWarning)
				if (MessageBox.Show("Cancel the current transaction?",
					"Cancel Transaction",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning) == DialogResult.No)
					return;

			// mark any tickets as canceled
			for (int iRow = 0; iRow < currentTrans.TransactionLines.Count; iRow++)
				if (currentTrans.TransactionLines[iRow]["TRANSTYPE"].ToString().Trim() == "Ticket")
					if (Convert.ToDecimal(currentTrans.TransactionLines[iRow]["SUBTOTAL"]) > 0)
						DeleteBooking(Convert.ToInt32(currentTrans.TransactionLines[iRow]["IDBOOK"]), false);

			// clear out the transaction
			currentTrans.TransactionLines.Clear();
			ClearTransaction();
			btnCancel.Enabled = false;
		}

		private void ReprintLastTransaction() 
		{
			Receipt rcpTransactionReceipt = new Receipt();
            try
            {
                if (secSettings.AllowRefund)  // if the person has authority to reprint a sale, they can also reprint a refund.
                {
                    // lastTrans is assigned in PostTransaction; while it is null or has no lines,
                    // the warning below is shown instead.
                    if (lastTrans != null && lastTrans.TransactionLines.Count > 0)
                    {
                        string printerName = ConfigurationSettings.AppSettings["ReceiptPrinterName"];

                        // A blank configured printer name skips both the receipt and the vouchers
                        // without any message, unlike PrintCategorySummary, which warns.
                        if (printerName.Trim() != "")
                        {
                            rcpTransactionReceipt.Password = "YOUR_DB_PASSWORD";
                            rcpTransactionReceipt.Database = System.Windows.Forms.Application.StartupPath + "\\Transactions.mdb"; 

                            // Same call as in PostTransaction except for the last argument, which
                            // is true here and false there.
                            rcpTransactionReceipt.Print(panelMessages, printerName,
                                    ConfigurationSettings.AppSettings["CompanyName"],
                                    ConfigurationSettings.AppSettings["CompanyAddress"],
                                    ConfigurationSettings.AppSettings["TaxNumber"], lastTrans, true);  // Calls up the receipt printing function

                            PrintVouchers(lastTrans);										// Calls the PrintVouchers procedure 
                        }
                    } // (last transaction != null)
                    else
                        MessageBox.Show("There is no transaction to reprint",
                            "Reprint",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                } // allow refund
                else
                    MessageBox.Show("You do not have sufficient privileges to access this function",
                        "Insufficient Privileges",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Stop);
            }

            catch (Exception ex)
			{
				// Any failure while printing lands here, including the NullReferenceException from
				// Trim when the ReceiptPrinterName key is missing, since AppSettings returns null
				// for an absent key.
				MessageBox.Show(ex.Message,
					"Reprint",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}

		private void PrintCategorySummary() 
		{
			// Trim is applied straight away, so a missing ReceiptPrinterName or CompanyName key
			// throws before the offline check.
			string printerName = ConfigurationSettings.AppSettings["ReceiptPrinterName"].Trim();
			string companyName = ConfigurationSettings.AppSettings["CompanyName"].Trim();

			// AppIsOffline is called with true, and when it returns true nothing is printed.
			if (AppIsOffline(true))
				return;

			// else, print the report
			if (printerName.Length > 0) 
			{
				frmCatSumReport rptForm = new frmCatSumReport();
				rptForm.ShowDialog();

                // The report is built only if the parameter dialog was not cancelled; the dialog's
                // parameters, the shared cookie container and the status bar message panel go to
                // CatSumReport.
                if (!rptForm.Cancelled)
                {
                    CatSumReport catSumReport = new CatSumReport(cookies, printerName, companyName, rptForm.Parameters);
                    catSumReport.Print(statusBar1.Panels[PANEL_MESSAGES]);
                }
			}
			else 
				MessageBox.Show("The printer name is blank",
					"Print Report",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
		}

		private void PostTransaction() 
		{
			Receipt rcpTransactionReceipt = new Receipt();

			bool tourUpdateRequired = false;

			// clear any existing data from the dataset tables
			// to ensure only the new transaction data will be
			// contained within them
			dsInvoice1.Tables["TMINVH"].Rows.Clear();
			dsInvoice1.Tables["TMINVD"].Rows.Clear();
			dsInvoice1.Tables["TMPYMT"].Rows.Clear();

			// Declared outside the inner try so both rollback handlers can reach it.
			OleDbTransaction trans = null;
			try 
			{
				// open the DB and create the transaction
				connTrans.Open();
				
				try 
				{
					trans = connTrans.BeginTransaction();

					// Every insert and update command of the six data adapters is enlisted in the
					// same transaction. OleDb refuses to run a command on a connection with a
					// pending transaction unless the command's Transaction is set to it, and
					// sharing it makes all the writes commit or roll back together.
					daINVH.UpdateCommand.Transaction = trans;
					daINVH.InsertCommand.Transaction = trans;
					daINVD.InsertCommand.Transaction = trans;
					daINVD.UpdateCommand.Transaction = trans;
					daPYMT.InsertCommand.Transaction = trans;
					daPYMT.UpdateCommand.Transaction = trans;

					daINVHJ.InsertCommand.Transaction = trans;
					daINVHJ.UpdateCommand.Transaction = trans;
					daINVDJ.InsertCommand.Transaction = trans;
					daINVDJ.UpdateCommand.Transaction = trans;
					daPYMTJ.InsertCommand.Transaction = trans;
					daPYMTJ.UpdateCommand.Transaction = trans;

					// hit the DBs with the transaction info
					if (AddInvoiceHeader() && 
						AddInvoiceDetails() &&
						AddInvoicePayments()) 
					{
						// Runs only after all three writes return true, because && stops at the
						// first false and later tables are not written once one fails. Its result
						// decides whether the trip and booking grids are reloaded at the end.
						tourUpdateRequired = DeleteRefundedBookings();

						string printerName = ConfigurationSettings.AppSettings["ReceiptPrinterName"];

                        // Printing happens before Commit, so an exception while printing the
                        // receipt or vouchers reaches the catch below and rolls back the invoice
                        // rows.
                        if (printerName.Trim() != "")
                        {
                            rcpTransactionReceipt.Password = "YOUR_DB_PASSWORD";
                            rcpTransactionReceipt.Database = System.Windows.Forms.Application.StartupPath + "\\Transactions.mdb"; 

                            rcpTransactionReceipt.Print(panelMessages, printerName,
                                ConfigurationSettings.AppSettings["CompanyName"],
                                ConfigurationSettings.AppSettings["CompanyAddress"],
                                ConfigurationSettings.AppSettings["TaxNumber"], currentTrans, false);

                            PrintVouchers(currentTrans);
                        }

						trans.Commit();
					}
					else
						trans.Rollback();
				} 
				catch (OleDbException ex)
				{
					// Both handlers roll back and rethrow only the message text, which the outer
					// Exception handler shows in a message box; the original exception type and
					// stack trace are not kept.
					trans.Rollback();
					throw new Exception(ex.Message);
				}
				catch (Exception ex)
				{
                    trans.Rollback();
					throw new Exception(ex.Message);
				}

				// Reached after a commit and also after a rollback caused by a false write result;
				// only an exception skips this and the resets below. A new Transaction built from
				// currentTrans is kept for ReprintLastTransaction before ClearTransaction empties
				// the current one.
				lastTrans = null;
				lastTrans = new Transaction(currentTrans);

				// Reads currentTrans lines, so it has to run before ClearTransaction.
				SetBookingPrintStatus(true, currentTrans.TransactionLines);

				// clear out the transaction
				ClearTransaction();
				fgridReceipt.Refresh();

				// refresh trip information grid & shading
				if (tourUpdateRequired) 
				{
					// Reloads only when DeleteRefundedBookings reported a change, using the
					// calendar's currently selected date.
					FillTripGrid(monthCalendar1.SelectionStart, false);
					FillBookingsGrid();
				}
			} 
			catch (OleDbException ex)
			{
				MessageBox.Show(ex.Message);
			}
            catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			} 
			finally 
			{
				// The connection is closed whatever happened, but only if Open succeeded.
				if (connTrans.State == ConnectionState.Open)
					connTrans.Close();
			}
		}

		private void PrintVouchers(Transaction Trans) 
		{
			string printerName = ConfigurationSettings.AppSettings["ReceiptPrinterName"];
			// i is the position of the row in TransactionLines and goes up for every row, printed
			// or not, so the value passed to Voucher.Print matches the row being examined.
			int i = 0;

			Voucher Voucher = new Voucher();

			Voucher.Password = "YOUR_DB_PASSWORD";
			Voucher.Database = System.Windows.Forms.Application.StartupPath + "\\Transactions.mdb"; 

			foreach (DataRow row in Trans.TransactionLines) 
			{
				// A voucher is printed for a line only when a printer is configured, the line is a
				// Ticket and Lookups reports its price code for that tour as a voucher.
				if (printerName.Trim() != "")
					if (row["TRANSTYPE"].ToString() == "Ticket")
						if (Lookups.PriceCodeIsVoucher(row["PRICECODE"].ToString(), row["TOURID"].ToString()))
						{
							// One voucher per unit: a ticket line with QTY 3 gives three Print
							// calls with the same row index.
							int j = Convert.ToInt32(row["QTY"]);
							for (int k = 0; k < j; k++)
							{
								Voucher.Print(panelMessages, printerName,
									ConfigurationSettings.AppSettings["CompanyName"],
									ConfigurationSettings.AppSettings["CompanyAddress"],
									ConfigurationSettings.AppSettings["TaxNumber"], Trans, i, false);
							}
						}

				i += 1;
			}
		}

		private void PostInvoicesManually() 
		{
			string[] errorList = null;
			TORBERIATourManagerWebServices tourService = null;			// web service object

			OleDbDataReader drHeader = null;
			OleDbDataReader drDetail = null;
			OleDbDataReader drPayment = null;

			// Three connections are opened because the header reader stays open on the first while
			// detail and payment readers run for each header, and an ADO.NET connection with an
			// open reader cannot run another command.
			OleDbConnection tpConnection = 
				new OleDbConnection(dbConnStrings.TransConnection);

            OleDbConnection tpConnection2 =
                new OleDbConnection(dbConnStrings.TransConnection);

            OleDbConnection tpConnection3 =
                new OleDbConnection(dbConnStrings.TransConnection);

            OleDbCommand cmdReadInvoices = new OleDbCommand();

			TimeSpan tsPostFrequency = 
				new TimeSpan(0, Convert.ToInt32(ConfigurationSettings.AppSettings["PostInvoicesDelay"]), 0);

			try 
			{
				tpConnection.Open();
                tpConnection2.Open();
                tpConnection3.Open();

				// open the DB
				cmdReadInvoices.Connection = tpConnection;

				// create the web service object
				tourService = new TORBERIATourManagerWebServices();
				// Timeout is in milliseconds, so 600000 allows each web service call ten minutes.
				tourService.Timeout = 600000;
				tourService.Url =  ConfigurationSettings.AppSettings["TourServiceURL"];
                // Shares the form's cookie container, so these calls carry the same cookies as the
                // other service calls that use it.
                tourService.CookieContainer = cookies;

                string strComm = "SELECT COUNT(IDREG) FROM TMINVH";
                cmdReadInvoices.CommandText = strComm;

                // The header count sets the progress bar maximum, and the bar then steps once for
                // each header read below.
                int intInvoicesToPost = (int)cmdReadInvoices.ExecuteScalar();

                progressBar1.Visible = true;
                progressBar1.Step = 1;
                progressBar1.Maximum = intInvoicesToPost;
                statusBar1.Panels[PANEL_PROGRESS].Text = "Posting Invoices...";

                // read all invoices from the transaction DB
                // and send them to the Tour Data DB
				strComm = "SELECT AMTTAX1, AMTTAX2, AMTTAX3, AMTTAX4, AMTTAX5, " + 
					"BASETAX1, BASETAX2, BASETAX3, BASETAX4, BASETAX5, CODETAX1, CODETAX2, " + 
					"CODETAX3, CODETAX4, CODETAX5, CODETAXGRP, IDREG, LOCATION, POSTED, SUBTOTAL, " + 
					"TAXSTTS1, TAXSTTS2, TAXSTTS3, TAXSTTS4, TAXSTTS5, TICKCNT, TOTAL, TOTALPAID, " + 
					"TRANSDATE, TRANSTIME, USERNAME " +
					"FROM TMINVH";
				cmdReadInvoices.CommandText = strComm;

				// An invoice is keyed by IDREG, TRANSDATE and TRANSTIME together, and the same
				// three values select its detail and payment rows.
				drHeader = cmdReadInvoices.ExecuteReader();
				while (drHeader.Read()) 
				{
                    progressBar1.PerformStep();

					// get information for each invoice and send it off
					Invoice newInvoice = new Invoice();

					// get the invoice header info
					FillInvoice(ref newInvoice, ref drHeader);

					// add the invoice's detail records
					drDetail = ReadDetails(drHeader["IDREG"], drHeader["TRANSDATE"], drHeader["TRANSTIME"], ref tpConnection2);
					while (drDetail.Read()) 
					{
						// A new object per line, so every line arrives with its own values.
						InvoiceDetail newDetail = new InvoiceDetail();
						FillDetail(ref newDetail, ref drDetail);
						newInvoice.Details.Add(newDetail);
					}
					// Each detail and payment reader is closed before the next header, so its
					// connection is free for the next query.
					drDetail.Close();

					// add the invoice's payment records
					drPayment = ReadPayments(drHeader["IDREG"], drHeader["TRANSDATE"], drHeader["TRANSTIME"], ref tpConnection3);
					while (drPayment.Read()) 
					{
						InvoicePayment newPayment = new InvoicePayment();
						FillPayment(ref newPayment, ref drPayment);
						newInvoice.Payments.Add(newPayment);
					}
					drPayment.Close();

					// send the invoice to the Tour Data DB
					if (tourService.PostInvoice(newInvoice, out errorList)) 
						DeleteInvoiceFromTransDB(newInvoice.RegisterID,
							newInvoice.TransactionDate,
							newInvoice.TransactionTime);
					else 
						logFile.LogMessage(errorList, "PostInvoicesToServer");
				}
				// Shown once the loop ends, even when some invoices were rejected and only logged;
				// rejected invoices stay in the local tables for a later run.
				MessageBox.Show("Process Complete", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);            
			} 
			catch(WebException ex) 
			{
				// Each failure is logged under this method's tag and shown. The loop stops at the
				// first exception, so invoices not yet read stay in the local tables.
				logFile.LogMessage(ex, "PostInvoiceToServer(WebEx)");
				AppMessages.ShowMessages(ex);
			}
			catch(OleDbException ex) 
			{
				logFile.LogMessage(ex, "PostInvoicesToServer");
				AppMessages.ShowMessages(ex);
			}
			catch(Exception ex) 
			{
				logFile.LogMessage(ex, "PostInvoicesToServer");
				AppMessages.ShowMessages(ex);
			}
			finally 
			{
				// All three connections and the service proxy are released and the progress
				// display is hidden whether posting finished or failed.
				if ((tpConnection != null) && (tpConnection.State == ConnectionState.Open))
                    tpConnection.Close();
                if (tpConnection != null)
                    tpConnection.Dispose();

                if ((tpConnection2 != null) && (tpConnection2.State == ConnectionState.Open))
                    tpConnection2.Close();
                if (tpConnection2 != null)
                    tpConnection2.Dispose();

                if ((tpConnection3 != null) && (tpConnection3.State == ConnectionState.Open))
                    tpConnection3.Close();
                if (tpConnection3 != null)
                    tpConnection3.Dispose();

                if (tourService != null)
                    tourService.Dispose();

                progressBar1.Visible = false;
                statusBar1.Panels[PANEL_PROGRESS].Text = "";
			}
		}

		private OleDbDataReader ReadDetails(object RegisterID, object TransDate, object TransTime, ref OleDbConnection conn) 
		{
            // Returns an open reader that the caller must close before running anything else on
            // conn. OleDb binds placeholders by position, so the parameters are added in the order
            // IDREG, TRANSDATE, TRANSTIME, as they appear in the WHERE clause.
            string strComm =
                @"SELECT AMTTAX1, AMTTAX2, AMTTAX3, AMTTAX4, AMTTAX5, " +
                @"BASETAX1, BASETAX2, BASETAX3, BASETAX4, BASETAX5, BDEPAMT, DESCR, " + 
                @"DISCAMT, DISCPER, IDBOOK, IDPRCAT, IDREG, LINENO, POSTED, PRICE, " + 
                @"QTY, RATETAX1, RATETAX2, RATETAX3, RATETAX4, RATETAX5, " +
                @"SWTAXINCL1, SWTAXINCL2, SWTAXINCL3, SWTAXINCL4, SWTAXINCL5, " + 
                @"TAXSTTS1, TAXSTTS2, TAXSTTS3, TAXSTTS4, TAXSTTS5, TOTAL, TOTTAX, " + 
                @"TRANSDATE, TRANSTIME, TYPE FROM TMINVD " +
                @"WHERE IDREG = @IDREG AND TRANSDATE = @TRANSDATE AND TRANSTIME = @TRANSTIME";

			OleDbCommand cmd = new OleDbCommand(strComm, conn);
			cmd.Parameters.Add("@IDREG", OleDbType.Char);
			cmd.Parameters.Add("@TRANSDATE", OleDbType.Decimal);
			cmd.Parameters.Add("@TRANSTIME", OleDbType.Decimal);
			// IDREG is compared after trimming, while date and time are converted to decimal to
			// match the declared parameter types.
			cmd.Parameters["@IDREG"].Value = RegisterID.ToString().Trim();
			cmd.Parameters["@TRANSDATE"].Value = Convert.ToDecimal(TransDate);
			cmd.Parameters["@TRANSTIME"].Value = Convert.ToDecimal(TransTime);
			return cmd.ExecuteReader();
		}

		private OleDbDataReader ReadPayments(object RegisterID, object TransDate, object TransTime, 
			ref OleDbConnection conn) 
		{
			// Uses the same key and binding order as ReadDetails, against the payment table.
			const string strComm = "SELECT IDREG, TRANSDATE, TRANSTIME, PYMTNUM, " +
				"AMOUNT, IDPYMT, POSTED, PYMTDATE, USAMOUNT, USERNAME " +
				"FROM TMPYMT " +
				"WHERE IDREG = @IDREG AND TRANSDATE = @TRANSDATE AND TRANSTIME = @TRANSTIME";
			OleDbCommand cmd = new OleDbCommand(strComm, conn);
			cmd.Parameters.Add("@IDREG", OleDbType.Char);
			cmd.Parameters.Add("@TRANSDATE", OleDbType.Decimal);
			cmd.Parameters.Add("@TRANSTIME", OleDbType.Decimal);
			cmd.Parameters["@IDREG"].Value = RegisterID.ToString().Trim();
			cmd.Parameters["@TRANSDATE"].Value = Convert.ToDecimal(TransDate);
			cmd.Parameters["@TRANSTIME"].Value = Convert.ToDecimal(TransTime);
			return cmd.ExecuteReader();
		}

		private void FillInvoice(ref Invoice invoice, ref OleDbDataReader drHeader) 
		{
			// Copies one header row into the invoice. Convert.ToDecimal and Convert.ToInt16 throw
			// on a DBNull column, which ends the whole posting run through the caller's handlers.
			invoice.RegisterID = drHeader["IDREG"].ToString();
			invoice.TransactionDate = Convert.ToDecimal(drHeader["TRANSDATE"]);
			invoice.TransactionTime = Convert.ToDecimal(drHeader["TRANSTIME"]);
			invoice.UserName = drHeader["USERNAME"].ToString();
			invoice.TaxCodeGroup = drHeader["CODETAXGRP"].ToString();
			invoice.SubTotal = Convert.ToDecimal(drHeader["SUBTOTAL"]);
			invoice.Total = Convert.ToDecimal(drHeader["TOTAL"]);
			invoice.PaymentTotal = Convert.ToDecimal(drHeader["TOTALPAID"]);
			// This value comes from an application setting rather than from the row.
			invoice.AudtOrg = ConfigurationSettings.AppSettings["AccpacData"];

			// The five tax slots map index i to column suffix i+1, so i = 0 reads BASETAX1,
			// AMTTAX1, CODETAX1 and TAXSTTS1.
			for (int i = 0; i < 5; i++) 
			{
				int j = i+1;
				
				invoice.BaseTax[i] = Convert.ToDecimal(drHeader["BASETAX" + j.ToString()]);
				invoice.TaxAmount[i] = Convert.ToDecimal(drHeader["AMTTAX" + j.ToString()]);
				invoice.TaxCode[i] = drHeader["CODETAX" + j.ToString()].ToString();
				invoice.TaxClass[i] = Convert.ToInt16(drHeader["TAXSTTS" + j.ToString()]);
			}
		}

		private void FillDetail(ref InvoiceDetail detail, 
			ref OleDbDataReader drDetail) 
		{
			detail.LineNumber = Convert.ToInt32(drDetail["LINENO"]);
			detail.PriceCategory = drDetail["IDPRCAT"].ToString();
			detail.Price = Convert.ToDecimal(drDetail["PRICE"]);
			detail.Discount = Convert.ToDecimal(drDetail["DISCAMT"]);
			detail.DiscountPercent = Convert.ToDecimal(drDetail["DISCPER"]);
			// QTY is narrowed to Int16, so a stored quantity above 32767 throws an
			// OverflowException and ends the run.
			detail.Quantity = Convert.ToInt16(drDetail["QTY"]);
			detail.BottleDeposit = Convert.ToDecimal(drDetail["BDEPAMT"]); 
			detail.Description = drDetail["DESCR"].ToString();
			detail.BookingID = Convert.ToInt32(drDetail["IDBOOK"]);
			detail.TaxTotal = Convert.ToDecimal(drDetail["TOTTAX"]);
			detail.Total = Convert.ToDecimal(drDetail["TOTAL"]);

			// Uses the same 0-based to 1-based slot mapping as FillInvoice, adding the tax rate
			// and tax-included flag for each slot.
			for (int i = 0; i < 5; i++) 
			{
				int j = i+1;

				detail.BaseTax[i] = Convert.ToDecimal(drDetail["BASETAX" + j.ToString()]);
				detail.TaxAmount[i] = Convert.ToDecimal(drDetail["AMTTAX" + j.ToString()]);
				detail.TaxRate[i] = Convert.ToDecimal(drDetail["RATETAX" + j.ToString()]);
				detail.TaxClass[i] = Convert.ToInt16(drDetail["TAXSTTS" + j.ToString()]);
				detail.TaxIncluded[i] = Convert.ToInt16(drDetail["SWTAXINCL" + j.ToString()]);
			}
		}

		private void FillPayment(ref InvoicePayment payment, 
			ref OleDbDataReader drPayment) 
		{
			// PYMTNUM is narrowed to Int16 and both amounts are converted to decimal; a DBNull in
			// any of these columns throws.
			payment.PaymentNumber = Convert.ToInt16(drPayment["PYMTNUM"]);
			payment.PaymentCode = drPayment["IDPYMT"].ToString();
			payment.Amount = Convert.ToDecimal(drPayment["AMOUNT"]);
			payment.USAmount = Convert.ToDecimal(drPayment["USAMOUNT"]);
		}

		private void DeleteInvoiceFromTransDB(string RegID, decimal TransDate, decimal TransTime) 
		{
			// Opens its own connection, separate from the ones the posting loop keeps open for
			// reading.
			OleDbConnection tpConnection =
				new OleDbConnection(dbConnStrings.TransConnection);

			OleDbCommand cmd = new OleDbCommand();

            try 
			{
                // open the Transaction DB
				tpConnection.Open();

				cmd.Connection = tpConnection;

				// build parameter list
				cmd.Parameters.Add("@IDREG", OleDbType.Char);
				// The parameters are set once and reused for all three deletes, since each
				// statement uses the same placeholders in the same order.
				cmd.Parameters.Add("@TRANSDATE", OleDbType.Decimal);
				cmd.Parameters.Add("@TRANSTIME", OleDbType.Decimal);
				cmd.Parameters["@IDREG"].Value = RegID;
				cmd.Parameters["@TRANSDATE"].Value = TransDate;
				cmd.Parameters["@TRANSTIME"].Value = TransTime;

				// remove invoice header
				cmd.CommandText = "DELETE * FROM TMINVH " +
					"WHERE IDREG = @IDREG AND TRANSDATE = @TRANSDATE AND TRANSTIME = @TRANSTIME";
				cmd.ExecuteNonQuery();

				// remove invoice detail
				cmd.CommandText = "DELETE * FROM TMINVD " +
					"WHERE IDREG = @IDREG AND TRANSDATE = @TRANSDATE AND TRANSTIME = @TRANSTIME";
				cmd.ExecuteNonQuery();

				// remove payment records
				cmd.CommandText = "DELETE * FROM TMPYMT " +
					"WHERE IDREG = @IDREG AND TRANSDATE = @TRANSDATE AND TRANSTIME = @TRANSTIME";
				cmd.ExecuteNonQuery();
			} 
			catch (OleDbException ex)
			{
				throw new Exception(ex.Message);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally 
			{
                if (cmd != null)
                    cmd.Dispose();

                if (tpConnection != null && tpConnection.State == ConnectionState.Open)
                    tpConnection.Close();
                if (tpConnection != null)
                    tpConnection.Dispose();
			}
		}

        // This function increments the number of times an invoice is sent to the master tour database.
        private void IncrementRetryCount(string RegID, decimal TransDate, decimal TransTime, int CurrentCnt)
        {
            OleDbConnection tpConnection = null;
            OleDbCommand cmd = null;

            // The count is incremented locally and the new value is written over the stored one,
            // so passing 2 stores 3. CurrentCnt therefore has to be the value currently on the
            // row.
            CurrentCnt++;

            try
            {		// open the Transaction DB

                tpConnection = new OleDbConnection(dbConnStrings.TransConnection);
                cmd = new OleDbCommand("UPDATE TMINVH SET RETRYCNT = @RETRYCNT " +
                    "WHERE IDREG = @IDREG AND TRANSDATE = @TRANSDATE AND TRANSTIME = @TRANSTIME", tpConnection);

                tpConnection.Open();
				// build parameter list
                cmd.Parameters.Add("@RETRYCNT", OleDbType.Integer);
				cmd.Parameters.Add("@IDREG", OleDbType.Char);
				cmd.Parameters.Add("@TRANSDATE", OleDbType.Integer);
				cmd.Parameters.Add("@TRANSTIME", OleDbType.Decimal);
				cmd.Parameters["@IDREG"].Value = RegID;
				cmd.Parameters["@TRANSDATE"].Value = TransDate;
				cmd.Parameters["@TRANSTIME"].Value = TransTime;
                cmd.Parameters["@RETRYCNT"].Value = CurrentCnt;

				cmd.ExecuteNonQuery();
			}
			catch (OleDbException ex)
			{
				throw new Exception(ex.Message);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally 
			{
                if (tpConnection != null && tpConnection.State == ConnectionState.Open)
                    tpConnection.Close();
                cmd.Dispose();
                tpConnection.Dispose();
			}
		
            return;
        }

    }
}
