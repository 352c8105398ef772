/*
 * Drives the trip and booking grids on the main form, moves bookings between trips by drag and
 * drop, and writes a finished sale to the database as invoice and journal rows. A right-click hit
 * test stores its result in the shared HitInfo field, which the context-menu handlers later read.
 * A booking drag starts in the bookings grid, sets dragSource for the length of the drag, and is
 * accepted only by trip cells with enough free seats. With Ctrl held over a calendar date, the
 * drag reloads the trip grid for that day. AddInvoiceHeader, AddInvoiceDetails and
 * AddInvoicePayments each copy rows from currentTrans into an invoice table and an identical
 * journal table, then push both through their data adapters.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;
using System.Web;
using Microsoft.ApplicationBlocks.Updater;
using C1.Win.C1FlexGrid;
using C1.Win.C1List;
using C1.Win.C1Input;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using GlobalDefines;
using TourData;

namespace TourClient
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private void Form1_Resize(object sender, System.EventArgs e)
        {
            // Skips the layout when the status bar is 10 pixels wide or narrower, so a collapsed
            // window leaves the panel sizes alone.
            if(statusBar1.Width > 10)
            {
                statusBar1.Panels[PANEL_STATUS].Width = 150;
                statusBar1.Panels[PANEL_PROGRESS].Width = 300;
                // POSITIONING OF PROGRESSBAR ON MAIN FRAME
                progressBar1.Top   = statusBar1.Top + 5;
                // The bar sits a fixed offset past the status panel, so with the 150-pixel panel
                // its left edge lands at 150 + 147 = 297.
                progressBar1.Left  = statusBar1.Panels[PANEL_STATUS].Width + 147;
            }
        }

        private void fgridTrips_BeforeMouseDown(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
        {
            //context menu will only appear when on a row, not when on column headings or row headings
            Point p = new Point(e.X, e.Y);
            // HitInfo is kept in a form field rather than a local, because cMenuGetBookings_Click
            // reads the same row and column after the menu opens.
            HitInfo = fgridTrips.HitTest(p);

            if(HitInfo.Type == HitTestTypeEnum.Cell)
            {
                // Row 0 and column 0 are the grid's header row and column, so only real data cells
                // can enable the menu.
                if(HitInfo.Column > 0 && HitInfo.Row > 0)
                {
                    // An empty trip cell has nothing to act on, so the trip menu items are
                    // disabled for blank slots as well.
                    if(fgridTrips.GetData(HitInfo.Row, HitInfo.Column).ToString().Trim() != "")
                    {
                        // Whether the private and locked items can be used depends on the user's
                        // security setting, not on the cell itself.
                        if(secSettings.AllowTripStatusChange)
                        {
                            cMenuPrivate.Enabled   = true;
                            cMenuLocked.Enabled    = true;
                        }
                        else
                        {
                            cMenuPrivate.Enabled = false;
                            cMenuLocked.Enabled = false;
                        }
                        cMenuGetBookings.Enabled = false;
                        // Loads the private flag of the clicked trip so the menu can reflect its
                        // current state.
                        GetPrivateTripFlag(HitInfo.Row, HitInfo.Column);
                    }
                    else
                    {
                        cMenuPrivate.Enabled = false;
                        cMenuGetBookings.Enabled = false;
                        cMenuLocked.Enabled = false;
                    }
                }
                else
                {
                    cMenuPrivate.Enabled = false;
                    cMenuGetBookings.Enabled = false;
                    cMenuLocked.Enabled = false;
                }
            } 
            else
            {
                cMenuPrivate.Enabled = false;
                cMenuGetBookings.Enabled = false;
                cMenuLocked.Enabled = false;
            }
        }

        private void lblTourNotes_MouseHover(object sender, System.EventArgs e)
        {
        }

        private void cMenuGetBookings_Click(object sender, System.EventArgs e)
        {
            //if a trip has been selected, and it is not empty, get the trip/tour info so that the bookings
            // can be got for the selected trip
            tripInfo.GetTripProperties(HitInfo.Row, HitInfo.Column);
            // Depends on GetTripProperties having just filled tripInfo from the cell stored by the
            // last BeforeMouseDown.
            FillBookingsGrid();
            // Reselects the clicked cell so the trip whose bookings are shown stays highlighted.
            fgridTrips.Select(HitInfo.Row, HitInfo.Column);            
        }

        private void btnBookingsNew_Click(object sender, System.EventArgs e)
        {
            // A booking can be added only after a trip has been loaded into tripInfo, meaning a
            // nonzero TripID and a non-empty time.
            if((tripInfo.TripID != 0) && (tripInfo.Time != ""))
            {
                try
                {
                    // Column 0 of the current trips-grid row is passed along with the trip ID;
                    // DragDrop reads the same column as the trip grid's row ID.
                    AddBooking(tripInfo.TripID, fgridTrips.GetData(fgridTrips.Row, 0).ToString());
                    // Reloads the bookings grid so the new booking appears; any failure in either
                    // call is shown to the user and nothing is reloaded.
                    FillBookingsGrid();
                }
                catch(Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void btnBookingsDelete_Click(object sender, System.EventArgs e)
        {
            // Row 0 is the header, so a delete needs a real booking row to be selected.
            if(fgridBookings.Row > 0)
            {
                // Column 0 of the bookings grid holds the booking ID; the parsed Int32 is widened
                // to a long for DeleteBooking.
                long BookID = Convert.ToInt32(fgridBookings.GetData(fgridBookings.Row, 0));
                DeleteBooking(BookID, true);
            }
        }

        private void monthCalendar1_DateChanged(object sender, DateRangeEventArgs e)
        {

        }

        /// <summary>
        /// Starts a drag when the user presses on a booking's row header; presses on ordinary cells
        /// fall through untouched.
        /// </summary>
        private void fgridBookings_BeforeMouseDown(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
        {
            //cast the sender object to C1FlexGrid
            C1FlexGrid fg = sender as C1FlexGrid;
            HitTestInfo hi;

            //get the info object with mouse coordinates
            hi = fg.HitTest(e.X, e.Y);

            //if it's a row header drag...
            if (hi.Type == HitTestTypeEnum.RowHeader)
            {
                //select the whole row
                int index = hi.Row;
                // Highlights the whole row from column 0 to the last column so the user can see
                // which booking is being dragged.
                fg.Select(index, 0, index, (fg.Cols.Count - 1), false);

                //get the data to drop (concatenate cells)
                string IDBOOK        = dsBookings.Tables[0].Rows[index-1]["IDBOOK"].ToString();
                // Grid rows are offset by one from dataset rows because of the header row, so grid
                // row 3 reads dsBookings row 2.
                string PAX           = dsBookings.Tables[0].Rows[index-1]["SEATQTY"].ToString();
                // The trips grid's current Clip text is carried as the third field of the payload.
                string AvailableSeats = fgridTrips.Clip;

                //sets reference to source grid
                dragSource = fg;

                //start drag/drop operation
                string s = PAX + "\t" + IDBOOK + "\t" + AvailableSeats;
                // The payload is tab-separated as seat count, booking ID and clip, e.g.
                // "3\t1045\t...". DoDragDrop returns only when the drag ends, so dragSource stays
                // set for exactly the duration of this drag.
                fg.DoDragDrop(s, DragDropEffects.Move);
                // Clearing dragSource makes the DragOver and DragDrop handlers reject any later
                // drag that did not start here.
                dragSource = null;
            }
        }

        /// <summary>
        /// Decides, while a booking is dragged over the trips grid, whether the cell under the
        /// pointer may receive it.
        /// </summary>
        private void fgridTrips_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // make sure they're not dragging off and back on
            if(dragSource != null && ! dragSource.Equals(sender))
            {
                //if the dragged data have a format we can accept...
                if (e.Data.GetDataPresent(typeof(string)))
                {
                    //get the text from data object
                    string strData  = (string)e.Data.GetData(typeof(string));
                    string strDel   = "\t";
                    char[] cDel     = strDel.ToCharArray();
                    string[] arrStr = strData.Split(cDel);
                    // Field 0 of the payload is the booking's seat count (PAX).
                    int pax         = Int32.Parse(arrStr[0]);

                    //cast the sender object to C1FlexGrid
                    C1FlexGrid fg = sender as C1FlexGrid;

                    //get the info object with mouse coordinates
                    //convert to control coordinates
                    Point pt = fg.PointToClient(new Point(e.X, e.Y));
                    // DragEventArgs gives screen coordinates, so they are converted to client
                    // coordinates before the grid hit test.
                    HitTestInfo hi = fg.HitTest(pt.X, pt.Y);

                    if (hi.Type == HitTestTypeEnum.Cell)
                    {
                       TripInformation trip = new TripInformation();
                       // The serialized trip details are read from the column to the right of the
                       // hit cell, not from the cell itself.
                       Defines.DeserializeTripInformation(ref trip, fg.GetData(hi.Row, hi.Column + 1).ToString());

                        // A move is offered only to a public trip with room for the whole booking;
                        // with 4 seats free, a 3-seat booking shows Move and a 5-seat booking
                        // shows None.
                        if((trip.SeatsAvailable >= pax) && (!trip.Private))
                            e.Effect = DragDropEffects.Move;
                        else
                            e.Effect = DragDropEffects.None;
                    }
                    else
                        e.Effect = DragDropEffects.None;
                }
                else
                    e.Effect = DragDropEffects.None;
            } 
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Performs the move when a booking is dropped on a trip cell, asking the web service to
        /// reassign it and then refreshing both grids.
        /// </summary>
        private void fgridTrips_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Create instance of Web service
            TourClient.TService.TORBERIATourManagerWebServices objTourService = new TourClient.TService.TORBERIATourManagerWebServices();
            // Reusing the form's shared cookie container lets the call run in the same web session
            // as the others.
            objTourService.CookieContainer = cookies;
            // The service endpoint is read from the TourServiceURL application setting, not fixed
            // in code.
            objTourService.Url             = ConfigurationSettings.AppSettings["TourServiceURL"];
            statusBar1.Panels[PANEL_PROGRESS].Text      = "Moving Booking to new trip...";

            try
            {
                // make sure they didn't drop on the original source
                if(dragSource != null && ! dragSource.Equals(sender) && e.Data.GetDataPresent(typeof(string)))
                {
                    // Filled by MoveBooking as an out parameter whenever the call returns false.
                    string ErrorMessage;
                    //cast the sender object to C1FlexGrid
                    C1FlexGrid fg = sender as C1FlexGrid;

                    //get the info object with mouse coordinates
                    Point pt = fg.PointToClient(new Point(e.X, e.Y));
                    // Uses the same screen-to-client conversion as DragOver, so the drop lands on
                    // the cell that was approved there.
                    HitTestInfo hi = fg.HitTest(pt.X, pt.Y);

                    if (hi.Type == HitTestTypeEnum.Cell)
                    {
                        //create outputstring
                        string strData  = (string)e.Data.GetData(typeof(string));
                        string strDel   = "\t";
                        char[] cDel     = strDel.ToCharArray();
                        string[] arrStr = strData.Split(cDel);
                        // Field 1 of the payload is the booking ID that was put there by
                        // fgridBookings_BeforeMouseDown.
                        string bookid   = arrStr[1];

                        TripInformation trip = new TripInformation();
                        Defines.DeserializeTripInformation(ref trip, fg.GetData(hi.Row, hi.Column + 1).ToString());
                        // Column 0 of the target row holds the trip grid's row ID, which is sent
                        // alongside the trip ID taken from the serialized cell data.
                        string tripid    = (string)fg.GetData(hi.Row, 0);
                        // MoveBooking receives the booking ID, the target trip ID and the row ID,
                        // all as strings.
                        if(!objTourService.MoveBooking(bookid, trip.TripID.ToString(), tripid, out ErrorMessage))
                        {
                            // A failed move with a blank message gives no feedback; only non-empty
                            // service messages are shown.
                            if(ErrorMessage.Trim() != "")
                                MessageBox.Show(ErrorMessage);
                        }
                        else
                        {
                            //refresh TripGrid so that SeatsAvailable is updated
                            FillTripGrid(monthCalendar1.SelectionStart, true);
                            //get the trip details and fill in the Bookings Grid
                            tripInfo.GetTripProperties(hi.Row, hi.Column);
                            //colour the cell with the booking, over the selection highlight
                            fgridTrips.SelectionMode = SelectionModeEnum.Cell;
                            // Switching to cell selection lets the target cell be highlighted on
                            // its own rather than as part of a row or range.
                            fgridTrips.Select(tripInfo.TripRow, tripInfo.TripColumn);
                            // FillTripGrid reloads the day first so seat counts are current;
                            // GetTripProperties then loads the drop target, and the bookings grid
                            // is refilled for it.
                            FillBookingsGrid();
                       }

                    } //if mousemove over another grid cell
                } //if DragSource != this
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                MessageBox.Show(ex.Message);
                // SOAP faults from the service are shown and logged separately from other
                // exceptions.
                logFile.LogMessage(ex, "frmMain: UpdatePrivateFlag");
            }
            catch (Exception ex)
            {
                // Any other failure, including payload parsing, is shown in an error box titled
                // for the move.
                MessageBox.Show(ex.Message, "Move Booking", MessageBoxButtons.OK, MessageBoxIcon.Error);
                logFile.LogMessage(ex, "frmMain: DragDropBooking");
            }
            finally
            {
                // The service proxy is disposed and the progress text cleared whether or not the
                // move succeeded.
                if (objTourService != null)
                    objTourService.Dispose();
                
                statusBar1.Panels[PANEL_PROGRESS].Text = "";
            }
        }

        /// <summary>
        /// Lets a booking being dragged move across days: with Ctrl held over a calendar date, that
        /// date is selected and its trips are loaded into the trip grid.
        /// </summary>
        private void monthCalendar1_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // make sure they're not dragging off and back on
            if(dragSource != null && ! dragSource.Equals(sender))
            {
                //if the dragged data have a format we can accept...
                if (e.Data.GetDataPresent(typeof(string)))
                {
                    //cast the sender object to MonthCalendar
                    MonthCalendar mc = sender as MonthCalendar;

                    //get the info object with mouse coordinates
                    //convert to control coordinates
                    Point pt = mc.PointToClient(new Point(e.X, e.Y));
                    System.Windows.Forms.MonthCalendar.HitTestInfo hi = mc.HitTest(pt.X, pt.Y);
                    // Only the date cells count; month titles, arrows and other calendar areas
                    // refuse the drag.
                    if (hi.HitArea == System.Windows.Forms.MonthCalendar.HitArea.Date)
                    {
                        // Bit 8 of KeyState is the Ctrl key, so a plain drag over the calendar
                        // shows None and changes nothing.
                        if((e.KeyState & 8) != 0)
                        {
                            e.Effect = DragDropEffects.Move;
                            // DragOver fires repeatedly while the pointer rests on a date, so the
                            // grid is reloaded only when the hovered date differs from the one
                            // already selected.
                            if(mc.SelectionStart != hi.Time)
                            {
                                mc.SetDate(hi.Time);
                                FillTripGrid(hi.Time, true);
                            }
                        }
                        else
                            e.Effect = DragDropEffects.None;
                    } 
                    else
                        e.Effect = DragDropEffects.None;
                }
                else
                    e.Effect = DragDropEffects.None;
            } 
            else
                e.Effect = DragDropEffects.None;
       }

        /// <summary>
        /// Looks up a tour ID by its description, returning "" when no tour matches or the lookup
        /// fails.
        /// </summary>
        private string GetTourIDFromDescr(string Description)
        {
            OleDbConnection lookupConn     = new OleDbConnection(dbConnStrings.LookupConnection);
            // Reads every tour row and matches in code rather than filtering in SQL.
            OleDbCommand lookupCmd         = new OleDbCommand("SELECT IDTOUR, DESCR FROM TMTOURS", lookupConn);
            String TourID                  = "";

            try
            {    
                lookupConn.Open();
                OleDbDataReader lookupReader = lookupCmd.ExecuteReader();
                while(lookupReader.Read())
                {
                    // Comparison is on trimmed strings and is case-sensitive, so "City Tour "
                    // matches "City Tour" but "city tour" does not; the first match wins.
                    if(lookupReader["DESCR"].ToString().Trim() == Description.Trim())
                    {
                        TourID = lookupReader["IDTOUR"].ToString().Trim();
                        break;
                    }
                }
                // The reader is closed inside the try, and the connection is closed in finally
                // even when the query throws.
                lookupReader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                logFile.LogMessage(ex, "frmMain: FillPaymentTypes");
            }
            finally
            {
                lookupConn.Close();
            }
            return TourID;
        }

        /// <summary>
        /// Sets captions, widths and number formats on the receipt grid's fixed column layout,
        /// which assumes at least nine columns.
        /// </summary>
        private void FormatReceiptGrid()
        {
            try
            {
                // Turning Redraw off stops the grid repainting after every column change; it is
                // turned back on at the end.
                fgridReceipt.Redraw = false;
                fgridReceipt.Cols[0].Visible = false;           // hidded Booking ID
                fgridReceipt.Cols[2].Visible = false;           // hidden Catergory ID
                fgridReceipt.Cols[6].Visible = false;           // hidden Percentage discount
                fgridReceipt.Cols[1].Caption = "Type";
                fgridReceipt.Cols[2].Caption = "Category";
                fgridReceipt.Cols[3].Caption = "Description";
                fgridReceipt.Cols[4].Caption = "Qty";
                fgridReceipt.Cols[5].Caption = "Price";
                fgridReceipt.Cols[6].Caption = "Disc. Percnt";
                fgridReceipt.Cols[7].Caption = "Disc. Amt";
                fgridReceipt.Cols[8].Caption = "SubTotal";

                fgridReceipt.Cols[3].Width   = 200;
                fgridReceipt.Cols[5].Width   = 100;

                fgridReceipt.Cols[5].Format  = "0.00";
                // "P" shows the stored fraction as a percentage, so 0.1 displays as 10%.
                fgridReceipt.Cols[6].Format  = "P";
                fgridReceipt.Cols[7].Format  = "0.00";
                fgridReceipt.Cols[8].Format  = "0.00";

                fgridReceipt.Redraw = true;
            }
            catch (Exception ex)
            {
                // Rethrows with the method name prefixed, so InitializeApplication's message box
                // shows where setup failed.
                throw new Exception("FormatReceiptGrid: " + ex.Message);
            }
        }

        

        /// <summary>
        /// Sets up the status bar, security, icons, grids, lookups and a fresh transaction,
        /// advancing the progress bar as each stage finishes; returns false after showing the error
        /// if any stage throws.
        /// </summary>
        Boolean InitializeApplication()
        {
            try
            {        
                //*** INITIALIZE APPLICATION ***
                this.Cursor = Cursors.AppStarting;
                // STATUS BAR INITIALIZATION
                statusBar1.Panels[PANEL_STATUS].Icon  = iconOnline;
                statusBar1.Panels[PANEL_STATUS].Width = 150;
                statusBar1.Panels[PANEL_PROGRESS].Width = 300;
                // The status, progress and version panels take 150 + 300 + 150 = 600 pixels, so
                // the messages panel gets the rest; a 1000-pixel bar leaves it 400.
                statusBar1.Panels[PANEL_MESSAGES].Width = statusBar1.Width - 600;
                statusBar1.Panels[PANEL_VERSION].Text  = "Version " + Application.ProductVersion;
                statusBar1.Panels[PANEL_VERSION].Alignment = HorizontalAlignment.Left;
                statusBar1.Panels[PANEL_VERSION].Width = 150;

                // POSITIONING OF PROGRESSBAR ON MAIN FRAME
                progressBar1.Top   = statusBar1.Top + 5;
                progressBar1.Left  = statusBar1.Panels[PANEL_STATUS].Width + 147;
                // The steps below call PerformStep ten times, which matches this maximum, so the
                // bar is full just before it is reset and hidden.
                progressBar1.Maximum = 10;
                progressBar1.Step    = 1;

                statusBar1.Panels[PANEL_PROGRESS].Text = "Initializing Application:";
                progressBar1.Visible = true;
                progressBar1.PerformStep();
                
                // SECURITY AND LOGON CONTROL
                logFile = new LogFile(Application.StartupPath);
                // The ExtendedCaption setting is appended to the window title here; the title is
                // replaced further down.
                this.Text = this.Text + " " + ConfigurationSettings.AppSettings["ExtendedCaption"];
                
                tourSecurity = new Security(Application.StartupPath);

                // STATUS ICONS FOR APPLICATION
                iconOnline  = new Icon(Application.StartupPath + "\\online.ico");
                // Both icons are loaded from files in the application's startup folder, so a
                // missing file fails the whole start-up.
                iconOffline = new Icon(Application.StartupPath + "\\offline.ico");
                picBookLegend.Image = imageList1.Images[3];
                progressBar1.PerformStep();

                this.Text             = "Tour Manager [Online]";
                // The connection status starts at None even though the title says Online.
                appSettings.AppStatus = Defines.ConnectionStatus.None;

                // Defaulted to today
                dsTrips = new DataSet();
                // The calendar's today marker is set to the current date, which is used as the
                // default day.
                monthCalendar1.TodayDate = System.DateTime.Now;

                cMenuPrivate.Enabled = false;
                progressBar1.PerformStep();
            
                InitTripsGrid();
                progressBar1.PerformStep();

                regSettings             = new Register();
                progressBar1.PerformStep();
                
                FormatReceiptGrid();
                progressBar1.PerformStep();
                
                // The category and payment-type combo boxes are filled by reference from lookup
                // data.
                Lookups.FillCategoryCodes(ref cboCategory);
                progressBar1.PerformStep();
                
                Lookups.FillPaymentTypes(ref cboPayType);
                progressBar1.PerformStep();

                ClearItem();
                ClearPayment();
                // Clears the item and payment entry fields so the first sale starts empty.
                progressBar1.PerformStep();
               
                // Creates the starting transaction that the invoice methods and DisplayTotals read
                // through currentTrans.
                InitTransaction();
                progressBar1.PerformStep();

                statusBar1.Panels[PANEL_PROGRESS].Text = "";
                progressBar1.Value = 0;
                progressBar1.Visible = false;
            }
            catch(Exception e1)
            {
                MessageBox.Show(e1.Message);
                return false;
            }
            finally
            {
                // The app-starting cursor is restored whether initialization succeeds or fails.
                this.Cursor = Cursors.Default;
            }
            return true;
        }

        /// <summary>
        /// Builds one invoice header row and an identical journal header row from currentTrans,
        /// saves both, and returns false if the database rejects them.
        /// </summary>
        bool AddInvoiceHeader()
        {
            DataRow invh             = dsInvoice1.Tables["TMINVH"].NewRow();
            DataRow invhj            = dsJournal1.Tables["INVHJ"].NewRow();
            // Index 0 to 4 holds the totals for tax columns 1 to 5.
            decimal[] basetax        = {0, 0, 0, 0, 0};
            decimal[] amttax         = {0, 0, 0, 0, 0};
            decimal subtot           = 0;
            decimal taxtot           = 0;
            int ticketCount          = 0;
            Taxes tax                = new Taxes();

            // count creates the sub totals
            foreach (DataRow r in currentTrans.TransactionLines)
            {
                // Sums each line's per-authority tax base and tax amount, so two lines with
                // BASETAX1 of 10 and 15 give a header BASETAX1 of 25.
                basetax[0] += Convert.ToDecimal(r["BASETAX1"]);
                basetax[1] += Convert.ToDecimal(r["BASETAX2"]);
                basetax[2] += Convert.ToDecimal(r["BASETAX3"]);
                basetax[3] += Convert.ToDecimal(r["BASETAX4"]);
                basetax[4] += Convert.ToDecimal(r["BASETAX5"]);

                amttax[0]  += Convert.ToDecimal(r["AMTTAX1"]);
                amttax[1]  += Convert.ToDecimal(r["AMTTAX2"]);
                amttax[2]  += Convert.ToDecimal(r["AMTTAX3"]);
                amttax[3]  += Convert.ToDecimal(r["AMTTAX4"]);
                amttax[4]  += Convert.ToDecimal(r["AMTTAX5"]);

                subtot     += Convert.ToDecimal(r["SUBTOTAL"]);
                taxtot     += Convert.ToDecimal(r["TAXTOTAL"]);
            }

            try
            {
                invh["IDREG"]      = regSettings.Name;
                invh["TRANSDATE"]  = currentTrans.TransactionDate;
                invh["TRANSTIME"]  = currentTrans.TransactionTime;
                // The tax group, authorities and classes come from a new Taxes object, not from
                // the transaction lines.
                invh["CODETAXGRP"] = tax.TaxGroup;
                invh["CODETAX1"]   = tax.TaxAuthorities[0];
                invh["CODETAX2"]   = tax.TaxAuthorities[1];
                invh["CODETAX3"]   = tax.TaxAuthorities[2];
                invh["CODETAX4"]   = tax.TaxAuthorities[3];
                invh["CODETAX5"]   = tax.TaxAuthorities[4];
                invh["TAXSTTS1"]   = tax.TaxClasses[0];
                invh["TAXSTTS2"]   = tax.TaxClasses[1];
                invh["TAXSTTS3"]   = tax.TaxClasses[2];
                invh["TAXSTTS4"]   = tax.TaxClasses[3];
                invh["TAXSTTS5"]   = tax.TaxClasses[4];
                invh["BASETAX1"]   = basetax[0];
                invh["BASETAX2"]   = basetax[1];
                invh["BASETAX3"]   = basetax[2];
                invh["BASETAX4"]   = basetax[3];
                invh["BASETAX5"]   = basetax[4];
                invh["AMTTAX1"]    = amttax[0];
                invh["AMTTAX2"]    = amttax[1];
                invh["AMTTAX3"]    = amttax[2];
                invh["AMTTAX4"]    = amttax[3];
                invh["AMTTAX5"]    = amttax[4];
                // The header carries the sale's subtotal, total and the amount paid against it
                // (payments less change, or the amount paid out on a refund).
                invh["SUBTOTAL"]   = currentTrans.SubTotal;
                invh["TOTAL"]      = currentTrans.Total;
                // Paid is what remains after subtracting the amount still due, so a total of 50
                // with nothing due records 50 paid.
                invh["TOTALPAID"]  = currentTrans.Total - currentTrans.TotalDue;
                invh["USERNAME"]   = appSettings.UserName;
                invh["LOCATION"]   = regSettings.Location;

                foreach (DataRow rows in currentTrans.Lines.Tables[0].Rows)
                {
                    // Ticket lines count toward TICKCNT by quantity, so two ticket lines with QTY
                    // 2 and 3 give 5; the type is trimmed before comparing.
                    if (rows["TRANSTYPE"].ToString().Trim() == "Ticket")
                        ticketCount += Convert.ToInt32(rows["QTY"]);
                }
                invh["TICKCNT"]   = ticketCount;

                // Copies by column index, so the journal table must start with the same columns in
                // the same order as TMINVH.
                for(int i=0; i<dsInvoice1.TMINVH.Columns.Count; i++)
                {
                    // Add the same data from the INVH table to the INVH journal
                    invhj[i] = invh[i];
                }
                dsInvoice1.Tables["TMINVH"].Rows.Add(invh);
                dsJournal1.Tables["INVHJ"].Rows.Add(invhj);
                // Both rows are added before the updates, which insert the invoice row first and
                // then the journal row.
                daINVH.Update(dsInvoice1);
                daINVHJ.Update(dsJournal1);

                return true;
            }
            catch (OleDbException ie)
            {
                MessageBox.Show(ie.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes one detail row and one matching journal row for every non-payment line, numbering
        /// them in order, then saves both tables.
        /// </summary>
        bool AddInvoiceDetails()
        {
            // The first line is not always trans line one (due to cascading discounts)
            // so use a counter to number the lines
            int invd_linecount   = 1;

            // Loop through each line in DS and add to the invoice.
            foreach (DataRow r in currentTrans.Lines.Tables[0].Rows)
            {
                try
                {
                    // Payment lines are left out here and written by AddInvoicePayments instead.
                    if (r["TRANSTYPE"].ToString() != "Payment")
                    {
                        DataRow invd = dsInvoice1.Tables["TMINVD"].NewRow();
                        DataRow invdj = dsJournal1.Tables["INVDJ"].NewRow();
                    
                        invd["IDREG"]       = currentTrans.RegisterID;
                        invd["TRANSDATE"]   = currentTrans.TransactionDate;
                        invd["TRANSTIME"]   = currentTrans.TransactionTime;
                        invd["LINENO"]      = invd_linecount;
                        invd["IDPRCAT"]     = r["IDCAT"];
                        invd["DESCR"]       = r["DESCR"];
                        invd["PRICE"]       = r["AMOUNT"];
                        invd["QTY"]         = r["QTY"];
                        // The deposit value currently entered on the form is stamped on every
                        // detail line of the sale.
                        invd["BDEPAMT"]     = numDeposit.Value;
                        invd["DISCPER"]     = r["DISCPER"];
                        invd["DISCAMT"]     = r["DISCAMT"];
                        invd["TOTAL"]       = r["SUBTOTAL"];
                        invd["TOTTAX"]      = r["TAXTOTAL"];
                        // Per-line tax bases are stored as zero; the summed bases are kept on the
                        // header.
                        invd["BASETAX1"]    = 0;
                        invd["BASETAX2"]    = 0;
                        invd["BASETAX3"]    = 0;
                        invd["BASETAX4"]    = 0;
                        invd["BASETAX5"]    = 0;
                        invd["TAXSTTS1"]    = r["TAXSTTS1"];
                        invd["TAXSTTS2"]    = r["TAXSTTS2"];
                        invd["TAXSTTS3"]    = r["TAXSTTS3"];
                        invd["TAXSTTS4"]    = r["TAXSTTS4"];
                        invd["TAXSTTS5"]    = r["TAXSTTS5"];
                        invd["SWTAXINCL1"]  = r["SWTAXINCL1"];
                        invd["SWTAXINCL2"]  = r["SWTAXINCL2"];
                        invd["SWTAXINCL3"]  = r["SWTAXINCL3"];
                        invd["SWTAXINCL4"]  = r["SWTAXINCL4"];
                        invd["SWTAXINCL5"]  = r["SWTAXINCL5"];
                        invd["RATETAX1"]    = r["RATETAX1"];
                        invd["RATETAX2"]    = r["RATETAX2"];
                        invd["RATETAX3"]    = r["RATETAX3"];
                        invd["RATETAX4"]    = r["RATETAX4"];
                        invd["RATETAX5"]    = r["RATETAX5"];
                        invd["AMTTAX1"]     = r["AMTTAX1"];
                        invd["AMTTAX2"]     = r["AMTTAX2"];
                        invd["AMTTAX3"]     = r["AMTTAX3"];
                        invd["AMTTAX4"]     = r["AMTTAX4"];
                        invd["AMTTAX5"]     = r["AMTTAX5"];
                        invd["IDBOOK"]      = r["IDBOOK"];
                        invd["TYPE"]        = r["TRANSTYPE"];

                        // Index-based copy, so INVDJ must match TMINVD's column order.
                        for(int i=0; i<dsInvoice1.TMINVD.Columns.Count; i++)
                        {
                            invdj[i] = invd[i];
                        }
                    
                        dsInvoice1.Tables["TMINVD"].Rows.Add(invd);
                        dsJournal1.Tables["INVDJ"].Rows.Add(invdj);

                        invd_linecount++;
                    }
                }
                catch (OleDbException ie)
                {
                    MessageBox.Show(ie.Message);
                    return false;
                }
            }

            // Update the invoices
            daINVD.Update(dsInvoice1);
            daINVDJ.Update(dsJournal1);
            return true;
        }

        /// <summary>
        /// Writes every payment line as an invoice payment and a journal payment; a
        /// foreign-currency payment also gets two extra journal-only rows. Returns false on any
        /// error.
        /// </summary>
        bool AddInvoicePayments()
        {
            // The first line is not always trans line one (due to cascading discounts)
            // so use a counter to number the lines
            int invp_linecount    = 1;

            try
            {
                // Loop through each line in DS and add to the invoice.
                foreach (DataRow r in currentTrans.TransactionLines)
                {
                    if (r["TRANSTYPE"].ToString() == "Payment")
                    {
                        DataRow invp = dsInvoice1.Tables["TMPYMT"].NewRow();
                        DataRow invpj = dsJournal1.Tables["PYMTJ"].NewRow();
                    
                        invp["IDREG"]     = currentTrans.RegisterID;
                        invp["TRANSDATE"] = currentTrans.TransactionDate;
                        invp["TRANSTIME"] = currentTrans.TransactionTime;

                        // PYMTNUM advances for the extra foreign rows too, so a foreign payment
                        // takes numbers 1 to 3 and the next payment gets 4.
                        invp["PYMTNUM"]   = invp_linecount;
                        invp["PYMTDATE"]  = currentTrans.TransactionDate;
                        invp["IDPYMT"]    = r["IDCAT"];
                        // The invoice records the line's SUBTOTAL as the amount, with the foreign
                        // amount in USAMOUNT.
                        invp["AMOUNT"]    = r["SUBTOTAL"];
                        invp["USERNAME"]   = appSettings.UserName;
                        invp["USAMOUNT"]  = r["FCURAMT"];

                        for(int i=0; i<dsInvoice1.TMPYMT.Columns.Count; i++)
                        {
                            invpj[i] = invp[i];
                        }

                        dsInvoice1.Tables["TMPYMT"].Rows.Add(invp);
                        dsJournal1.Tables["PYMTJ"].Rows.Add(invpj);

                        invp_linecount++;

                        // See if the payment is foreign and add the exchange rates
                        if ((r["FCUR"] != System.DBNull.Value) && Convert.ToBoolean(r["FCUR"]))
                        {
                            // Journal ENTRY FOR CASH AMOUNT
                            DataRow invpj_1       = dsJournal1.Tables["PYMTJ"].NewRow();
                            invpj_1["IDREG"]      = currentTrans.RegisterID;
                            invpj_1["TRANSDATE"]  = currentTrans.TransactionDate;
                            invpj_1["TRANSTIME"]  = currentTrans.TransactionTime;
                            invpj_1["PYMTNUM"]    = invp_linecount;
                            invpj_1["PYMTDATE"]   = currentTrans.TransactionDate;
                            invpj_1["IDPYMT"]     = "CASH";
                            // Records the difference between AMOUNT and SUBTOTAL as a negative
                            // cash entry; with AMOUNT 100 and SUBTOTAL 80 it is -20.
                            invpj_1["AMOUNT"]     = -(Convert.ToDecimal(r["AMOUNT"]) - Convert.ToDecimal(r["SUBTOTAL"]));
                            invpj_1["USERNAME"]   = appSettings.UserName;
                            // These extra rows go only into the journal, not into TMPYMT.
                            dsJournal1.Tables["PYMTJ"].Rows.Add(invpj_1);

                            invp_linecount++;

                            // Journal entry for exchange rate amount
                            DataRow invpj_2      = dsJournal1.Tables["PYMTJ"].NewRow();
                            invpj_2["IDREG"]     = currentTrans.RegisterID;
                            invpj_2["TRANSDATE"] = currentTrans.TransactionDate;
                            invpj_2["TRANSTIME"] = currentTrans.TransactionTime;
                            invpj_2["PYMTNUM"]   = invp_linecount;
                            invpj_2["PYMTDATE"]  = currentTrans.TransactionDate;
                            invpj_2["IDPYMT"]    = "USEXCH";
                            // Records AMOUNT less the foreign amount as the exchange entry; with
                            // AMOUNT 100 and FCURAMT 95 it is 5.
                            invpj_2["AMOUNT"]    = Convert.ToDecimal(r["AMOUNT"]) - Convert.ToDecimal(r["FCURAMT"]);
                            invpj_2["USERNAME"]  = appSettings.UserName;
                            dsJournal1.Tables["PYMTJ"].Rows.Add(invpj_2);

                            invp_linecount++;
                        } // if foreign 
                    } // if Payment
                } //forach trans row

                // Update the invoices
                daPYMT.Update(dsInvoice1);
                // Both payment tables are saved once, after every line has been added.
                daPYMTJ.Update(dsJournal1);
                return true;
            }
            catch(Exception e1)
            {
                MessageBox.Show(e1.Message);
                return false;
            }
        }

        /// <summary>
        /// Refreshes the totals labels and enables or disables Cancel and Post from the current
        /// transaction's amounts.
        /// </summary>
        void DisplayTotals()
        {
            lblSubTotal.Text     = currentTrans.SubTotal.ToString("0.00");
            lblTaxTotal.Text     = currentTrans.Tax.ToString("0.00");
            lblTotal.Text        = currentTrans.Total.ToString("0.00");
            lblTotalDue.Text     = currentTrans.TotalDue.ToString("0.00");
            lblChange.Text       = currentTrans.Change.ToString("0.00");

            // Cancel is available only while the transaction has lines.
            if(currentTrans.TransactionLines.Count > 0)
                btnCancel.Enabled = true;
            else
                btnCancel.Enabled = false;

            // A sale can be posted once it is fully paid and its total is not zero; the change
            // panel is shown at the same point.
            if(((currentTrans.TotalDue == 0) && (currentTrans.Total != 0)))
            {
                panelChange.Visible  = true;
                btnPost.Enabled      = true;
            }
            else
            {
                panelChange.Visible = false;
                btnPost.Enabled     = false;
            }

            if(currentTrans.Total < 0)
            {
                // For a refund, the label reads Refund Due while money is still owed back and
                // returns to Total Due once that reaches zero, e.g. total -20 with -20 due shows
                // Refund Due.
                if(currentTrans.TotalDue == 0)
                    lblTotalDueDescr.Text = "Total Due:";
                else
                    lblTotalDueDescr.Text = "Refund Due:";
                lblChangeDescr.Text = "Refund:";
            }
            else
            {
                lblTotalDueDescr.Text = "Total Due:";
                // For a zero or positive total, the labels show the normal sale wording.
                lblChangeDescr.Text = "Change:";
            }

            // If total is zero, that means there is a payi-out or the trans has a zero total
            // Need to enable post
            if(currentTrans.Total == 0 && currentTrans.TransactionLines.Count > 0 )
                btnPost.Enabled = true;
        }

	}
}
