/*
 * Prints a one-page register close-out report for a single sales date, drawn from journal tables
 * in an OleDb database. Print copies the company name, date and closing number into fields, opens
 * a transaction connection and a lookup connection, and starts the print job. OnPrintPage then
 * runs three queries on the open transaction connection, for the sales, discount and refund
 * totals, the per-tax-group sums and the totals by payment type, and draws each section below the
 * one before it. PaymentTypeIsAmericanCurrency uses the lookup connection to decide which amount
 * column each payment row shows. Both connections must already be open when the page is drawn,
 * because nothing in OnPrintPage opens them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Forms;
using System.Data.OleDb;
using GlobalDefines;

using TourClient.TService;


namespace TourClient
{
	/// <summary>
	/// A simple report class that prints the register close out report.
	/// The report lists sales, discounts, refunds, taxes and payment totals for a sales date.
	/// </summary>
	public class ClosingReport
	{
        /// <summary>
        /// Read once in the constructor; Print uses its TransConnection for the report queries and
        /// its LookupConnection for the payment currency lookups.
        /// </summary>
        private GlobalDefines.Defines.DBConnectionStrings dbstr;
        /// <summary>
        /// OleDb errors raised while printing are written to this log under the application startup
        /// folder instead of being shown to the user.
        /// </summary>
        private LogFile _logFile;

        /// <summary>
        /// The company name, sales date and closing number are stored here by Print just before
        /// printing, because the PrintPage event hands OnPrintPage nothing but the page arguments.
        /// </summary>
        private string sCompanyName;
        private string _registerName;
        private int iPageNumber;
        /// <summary>
        /// The sales date is kept as a decimal in the form that FormatAccpacDateToDate accepts, and
        /// it is passed unchanged as the TRANSDATE value in every query.
        /// </summary>
        private decimal salesDate;
        private int closeID;

		/// <summary>
		/// Fonts needed to write the report. You might want to add some more fonts.
		/// </summary>
		private Font fontHeader = new Font("Arial", 16, FontStyle.Bold);
		private Font fontAddress = new Font("Arial", 8, FontStyle.Regular);
		private Font fontBody = new Font("Arial", 10, FontStyle.Regular);

        /// <summary>
        /// Both connections are created in Print and are open while doc.Print runs; conn serves all
        /// three report queries and connLookups serves only the payment currency lookup.
        /// </summary>
        private System.Data.OleDb.OleDbConnection conn;
        private System.Data.OleDb.OleDbConnection connLookups;

        /// <summary>
        /// Only the register name, which is printed in the report header, is fixed here; the
        /// printer, company, date and closing number are given to each Print call.
        /// </summary>
        public ClosingReport(string RegisterName)
		{
			dbstr = GlobalDefines.Defines.GetConnectionStrings();
            _registerName = RegisterName;
            _logFile = new LogFile(Application.StartupPath);

		}


		/// <summary>
		/// Prints the complete close out report for the given sales date.
		/// </summary>
		public void Print(StatusBarPanel sbarPanel, 
                          string sPrinterName, 
                          string CompanyName, 
                          decimal date, 
                          int CloseID)
		{
            sCompanyName = CompanyName;
            salesDate = date;
            closeID = CloseID;

			// The PrintPage handler and the status bar controller must be attached before
			// doc.Print, so that the page is drawn by OnPrintPage and progress shows in sbarPanel.
			PrintDocument doc = new PrintDocument();
            
			doc.PrinterSettings.PrinterName = sPrinterName;
			doc.DocumentName = "Tour Manager Close Out Report";

			doc.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
			doc.PrintController = new StatusBarPrintController(sbarPanel);


            iPageNumber = 1;

            // New connection objects are created on every call, replacing any left from an earlier
            // Print.
            conn = new OleDbConnection(dbstr.TransConnection);
            connLookups = new OleDbConnection(dbstr.LookupConnection);
            try
            {
                // Both connections are opened before doc.Print because OnPrintPage, and the
                // currency lookup it calls, run synchronously inside doc.Print and query the
                // connections without opening them.
                conn.Open();
                connLookups.Open();

                // This raises PrintPage once; the handler sets HasMorePages to false, so the
                // report is a single page however many rows the queries return.
                doc.Print();

                conn.Close();
                connLookups.Close();
            }
            catch(OleDbException e1)
            {
                // Only OleDbException is caught and logged; any other exception goes back to the
                // caller after the finally block has closed both connections.
                _logFile.LogMessage(e1, "ClosingReport.Print");
            }
            finally
            {
                // Closing in finally covers the error path, and closing an OleDbConnection that is
                // already closed has no effect, so repeating the close after the normal path
                // changes nothing.
                conn.Close();
                connLookups.Close();
            }
		}

		/// <summary>
		/// Called by the PrintDocument object as signal to print another page. The whole report is printed
		/// on a single page, so no more pages are requested afterwards.
		/// </summary>
		/// <param name="sender">
		/// The PrintDocument that prints the report.
		/// </param>
		/// <param name="ppea">
		/// Printer settings provided by the page. Things like the printer context and page margins.
		/// </param>
		private void OnPrintPage(object sender, PrintPageEventArgs ppea) 
		{
			// The whole report is drawn top to bottom in a fixed order, with posy holding the next
			// y position; each drawn line moves posy down by the measured height of its text.
			Graphics gph = ppea.Graphics;
			// Top and left at print-related dpi equal to 1/100 inch. The font size is in 1/72 inch.
			float posy = 0;
			SizeF sizeString, sizePage;

			// Measure if the printed page is narrow enough to print to screen. Normally the preview has no measurement units,
			// compared to hundredth of an inch on the printer.
			sizePage = new SizeF();
			SizeF sizeSample = gph.MeasureString("99,999.00", fontBody);
			sizePage.Width = gph.VisibleClipBounds.Width;
			sizePage.Height = gph.VisibleClipBounds.Height;

			// Decide a shorter width if the page is printed to preview.
			if (ppea.PageBounds.Width > 800)
				sizePage.Width = 280;

            // print the company name
            sizeString = gph.MeasureString(sCompanyName, fontHeader);
            // The header is centred at x = (page width − text width) / 2; for example, a 280-wide
            // page and a 180-wide name give x = 50.
            gph.DrawString(sCompanyName, fontHeader, Brushes.Black, 
                (sizePage.Width - sizeString.Width) / 2, 0);
            posy += sizeString.Height;

            // print "Close Register Report"
            string BannerString = "* * * Close Register Report * * *";
            sizeString = gph.MeasureString(BannerString, fontBody);
            gph.DrawString(BannerString, fontBody, Brushes.Black, 
                (sizePage.Width - sizeString.Width) / 2, posy);
            
            posy += sizeString.Height * 2;


            // The stored decimal date is turned into a DateTime and printed as a short date in the
            // current culture; the Report Date below is the moment of printing.
            string dateString = "Sales Date: " + TourUtil.Utility.FormatAccpacDateToDate(salesDate).ToShortDateString();
            sizeString = gph.MeasureString(dateString, fontBody);
            gph.DrawString(dateString, fontBody, Brushes.Black, 0, posy);
            posy += sizeString.Height;


            dateString = "Report Date: " + DateTime.Now.ToString("g");
            sizeString = gph.MeasureString(dateString, fontBody);
            gph.DrawString(dateString, fontBody, Brushes.Black, 0, posy);
            posy += sizeString.Height;

            // With no GROUP BY this gives a single row covering every INVDJ line with the sales
            // date. DISC sums discount times quantity, CATTOTAL sums only the positive line totals
            // and REFTOTAL only the negative ones, so refunds stay separate and come out negative.
            OleDbCommand comm = new OleDbCommand("SELECT FIRST(IDREG) AS IDREGNAME, SUM(DISCAMT * QTY) as DISC, SUM(IIF(TOTAL>0, TOTAL,0)) AS CATTOTAL, SUM(IIF(TOTAL<0, TOTAL,0)) AS REFTOTAL FROM INVDJ WHERE TRANSDATE = @TRANSDATE", conn);
            // OleDb binds parameters by position, so this single parameter fills the single
            // @TRANSDATE placeholder.
            comm.Parameters.Add("@TRANSDATE", OleDbType.Decimal);
            comm.Parameters["@TRANSDATE"].Value = salesDate;
            OleDbDataReader reader = comm.ExecuteReader();

            bool firstrow = true;
            // Measuring this sample string fixes linerspot, the x position where the subtotal and
            // total labels and the tax names start, leaving room for a label plus a wide amount;
            // for example, a 280-wide page and a 150-wide sample give linerspot = 130.
            string sliner = "SubTotal: $999,999.00";

            SizeF linermeasure = gph.MeasureString(sliner, fontBody);
            float linerspot = (sizePage.Width - linermeasure.Width);
            // saletotal first holds the sales subtotal, then has each printed tax added to become
            // the Total, and is later reset to add up the payments.
            Decimal saletotal = 0;

            string regstring = "Register: " + _registerName;
            gph.DrawString(regstring, fontBody, Brushes.Black, 0, posy);
            posy += linermeasure.Height; 

            string cnumstring = "Closing Number: " + closeID.ToString();
            gph.DrawString(cnumstring, fontBody, Brushes.Black, 0, posy);
            posy += linermeasure.Height * 2;

            string s = @"Description";
            gph.DrawString(s, fontBody, Brushes.Black, 0, posy);
            s = @"Amount";
            sizeString = gph.MeasureString(s, fontBody);
            gph.DrawString(s, fontBody, Brushes.Black, sizePage.Width - sizeString.Width, posy);
            posy += sizeString.Height;
            gph.DrawLine(Pens.Black, 0, posy, sizePage.Width, posy);

            firstrow = false;

            while (reader.Read())
            {
                decimal subt = 0;
                // A date with no sales lines gives null sums, which print as zero.
                decimal sales = reader["CATTOTAL"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["CATTOTAL"]);
                decimal discs = reader["DISC"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["DISC"]);
                decimal refs = reader["REFTOTAL"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["REFTOTAL"]);
                
                // Sales is shown with discounts added back, and discounts are shown as a negative
                // amount. For example, CATTOTAL 900, DISC 100 and REFTOTAL -50 print Sales
                // 1,000.00, Discounts -100.00 and Refunds -50.00.
                sales = sales + discs;
                discs = discs * -1;

                gph.DrawString("Sales:", fontBody, Brushes.Black, 0, posy);
                // The format gives thousands separators, at least one integer digit and two
                // decimals, and negative values get a leading minus, so -100 prints as "-100.00".
                s = string.Format("{0:###,##0.00}", sales);
                sizeString = gph.MeasureString(s, fontBody);
                gph.DrawString(s, fontBody, Brushes.Black, sizePage.Width - sizeString.Width, posy);
                posy += sizeString.Height;

                gph.DrawString("Discounts:", fontBody, Brushes.Black, 0, posy);
                s = string.Format("{0:###,##0.00}", discs);
                sizeString = gph.MeasureString(s, fontBody);
                gph.DrawString(s, fontBody, Brushes.Black, sizePage.Width - sizeString.Width, posy);
                posy += sizeString.Height;

                gph.DrawString("Refunds:", fontBody, Brushes.Black, 0, posy);
                s = string.Format("{0:###,##0.00}", refs);
                sizeString = gph.MeasureString(s, fontBody);
                gph.DrawString(s, fontBody, Brushes.Black, sizePage.Width - sizeString.Width, posy);
                posy += sizeString.Height;

                // The subtotal adds sales, the negated discounts and the refunds, which comes back
                // to CATTOTAL + REFTOTAL; with the example above that is 850.00.
                subt = subt + sales;
                subt = subt + discs;
                subt = subt + refs;

                // This extra advance leaves a blank line between Refunds and the subtotal rule.
                posy += sizeString.Height;

                saletotal = saletotal + subt;

            }

            reader.Close();
            comm.Dispose();

            // The rule spans only the right-hand column from linerspot to the page edge, and posy
            // then moves down a fifth of a line so the subtotal sits just under it.
            gph.DrawLine(Pens.Black, linerspot, posy, sizePage.Width, posy);
            posy += linermeasure.Height / 5;


            sliner = "SubTotal: ";
            linermeasure = gph.MeasureString(sliner, fontBody);
            gph.DrawString(sliner, fontBody, Brushes.Black, linerspot, posy);

            
            sliner = string.Format("{0:###,##0.00}", saletotal);
            linermeasure = gph.MeasureString(sliner, fontBody);
            gph.DrawString(sliner, fontBody, Brushes.Black, sizePage.Width - linermeasure.Width, posy);

            posy += linermeasure.Height * 2;


            // Invoice headers are joined to their detail lines on register, date and time and then
            // grouped by tax group. Each group returns its first value for each of the five tax
            // code columns and the sum of each of the five tax amount columns over its detail
            // lines.
            comm = new OleDbCommand("SELECT INVHJ.CODETAXGRP, First(INVHJ.CODETAX1) AS FirstOfCODETAX1, First(INVHJ.CODETAX2) AS FirstOfCODETAX2, First(INVHJ.CODETAX3) AS FirstOfCODETAX3, First(INVHJ.CODETAX4) AS FirstOfCODETAX4, First(INVHJ.CODETAX5) AS FirstOfCODETAX5, Sum(INVDJ.AMTTAX1) AS SumOfAMTTAX1, Sum(INVDJ.AMTTAX2) AS SumOfAMTTAX2, Sum(INVDJ.AMTTAX3) AS SumOfAMTTAX3, Sum(INVDJ.AMTTAX4) AS SumOfAMTTAX4, Sum(INVDJ.AMTTAX5) AS SumOfAMTTAX5 FROM INVHJ INNER JOIN INVDJ ON (INVHJ.TRANSTIME = INVDJ.TRANSTIME) AND (INVHJ.TRANSDATE = INVDJ.TRANSDATE) AND (INVHJ.IDREG = INVDJ.IDREG) WHERE INVDJ.TRANSDATE = @TRANSDATE GROUP BY INVHJ.CODETAXGRP", conn);
            comm.Parameters.Add("@TRANSDATE", OleDbType.Decimal);
            comm.Parameters["@TRANSDATE"].Value = salesDate;
            reader = comm.ExecuteReader();

            string staxstr = "Taxes:";
            sizeString = gph.MeasureString(staxstr, fontBody);
            gph.DrawString(staxstr, fontBody, Brushes.Black, 0, posy);
            posy += sizeString.Height;

            // For each tax group, every one of the five slots whose tax code is not blank prints
            // the code and its summed amount and adds that amount to saletotal; a slot with a
            // blank code prints nothing and adds nothing.
            while (reader.Read())
            {

                string taxname;

                if(reader["FirstOfCODETAX1"].ToString().Trim() != "")
                {
                    saletotal = saletotal + (decimal)reader["SumOfAMTTAX1"];

                    taxname = reader["FirstOfCODETAX1"].ToString();
                    sizeString = gph.MeasureString(taxname, fontBody);
                    gph.DrawString(taxname, fontBody, Brushes.Black, linerspot, posy);

                    taxname = string.Format("{0:###,##0.00}", reader["SumOfAMTTAX1"]);
                    sizeString = gph.MeasureString(taxname, fontBody);
                    gph.DrawString(taxname, fontBody, Brushes.Black, sizePage.Width - sizeString.Width, posy);
                    posy += sizeString.Height;
                }


                if(reader["FirstOfCODETAX2"].ToString().Trim() != "")
                {
                    saletotal = saletotal + (decimal)reader["SumOfAMTTAX2"];

                    taxname = reader["FirstOfCODETAX2"].ToString();
                    sizeString = gph.MeasureString(taxname, fontBody);
                    gph.DrawString(taxname, fontBody, Brushes.Black, linerspot, posy);

                    taxname = string.Format("{0:###,##0.00}", reader["SumOfAMTTAX2"]);
                    sizeString = gph.MeasureString(taxname, fontBody);
                    gph.DrawString(taxname, fontBody, Brushes.Black, sizePage.Width - sizeString.Width, posy);
                    posy += sizeString.Height;
                }

                if(reader["FirstOfCODETAX3"].ToString().Trim() != "")
                {
                    saletotal = saletotal + (decimal)reader["SumOfAMTTAX3"];

                    taxname = reader["FirstOfCODETAX3"].ToString();
                    sizeString = gph.MeasureString(taxname, fontBody);
                    gph.DrawString(taxname, fontBody, Brushes.Black, linerspot, posy);

                    taxname = string.Format("{0:###,##0.00}", reader["SumOfAMTTAX3"]);
                    sizeString = gph.MeasureString(taxname, fontBody);
                    gph.DrawString(taxname, fontBody, Brushes.Black, sizePage.Width - sizeString.Width, posy);
                    posy += sizeString.Height;
                }

                if(reader["FirstOfCODETAX4"].ToString().Trim() != "")
                {
                    saletotal = saletotal + (decimal)reader["SumOfAMTTAX4"];

                    taxname = reader["FirstOfCODETAX4"].ToString();
                    sizeString = gph.MeasureString(taxname, fontBody);
                    gph.DrawString(taxname, fontBody, Brushes.Black, linerspot, posy);

                    taxname = string.Format("{0:###,##0.00}", reader["SumOfAMTTAX4"]);
                    sizeString = gph.MeasureString(taxname, fontBody);
                    gph.DrawString(taxname, fontBody, Brushes.Black, sizePage.Width - sizeString.Width, posy);
                    posy += sizeString.Height;
                }

                if(reader["FirstOfCODETAX5"].ToString().Trim() != "")
                {
                    saletotal = saletotal + (decimal)reader["SumOfAMTTAX5"];

                    taxname = reader["FirstOfCODETAX5"].ToString();
                    sizeString = gph.MeasureString(taxname, fontBody);
                    gph.DrawString(taxname, fontBody, Brushes.Black, linerspot, posy);

                    taxname = string.Format("{0:###,##0.00}", reader["SumOfAMTTAX5"]);
                    sizeString = gph.MeasureString(taxname, fontBody);
                    gph.DrawString(taxname, fontBody, Brushes.Black, sizePage.Width - sizeString.Width, posy);
                    posy += sizeString.Height;
                }

            }


            // The Total below is the sales subtotal plus every tax amount printed in the loop
            // above.
            gph.DrawLine(Pens.Black, linerspot, posy, sizePage.Width, posy);
            posy += linermeasure.Height; 

            sliner = "Total: ";
            linermeasure = gph.MeasureString(sliner, fontBody);
            gph.DrawString(sliner, fontBody, Brushes.Black, linerspot, posy);


            sliner = string.Format("{0:###,##0.00}", saletotal);
            linermeasure = gph.MeasureString(sliner, fontBody);
            gph.DrawString(sliner, fontBody, Brushes.Black, sizePage.Width - linermeasure.Width, posy);
            // Two advances leave a blank line before the payment section.
            posy += linermeasure.Height ;
            posy += linermeasure.Height;

            reader.Close();
            comm.Dispose();

            string pymntstring = "Payment Type";
            gph.DrawString(pymntstring, fontBody, Brushes.Black, 0, posy);
            pymntstring = "Amount";
            sizeString = gph.MeasureString(pymntstring, fontBody);
            gph.DrawString(pymntstring, fontBody, Brushes.Black, sizePage.Width - sizeString.Width, posy);
            posy += sizeString.Height;
            gph.DrawLine(Pens.Black, 0, posy, sizePage.Width, posy);

            // saletotal is reset so that the payment Total counts payments only and can be read
            // against the sales Total above it.
            saletotal = 0;

            // This gives one row per payment type for the sales date, with both the AMOUNT sum and
            // the USAMOUNT sum.
            comm = new OleDbCommand("SELECT IDPYMT, Sum(AMOUNT) as AMTTOTAL, Sum(USAMOUNT) AS USTOTAL FROM PYMTJ WHERE TRANSDATE = @TRANSDATE GROUP BY IDPYMT", conn);
            comm.Parameters.Add("@TRANSDATE", OleDbType.Decimal);
            comm.Parameters["@TRANSDATE"].Value = salesDate;
            reader = comm.ExecuteReader();

            Decimal pymttot = 0;

            while (reader.Read())
            {
                // Each row runs one lookup on connLookups; a type flagged for US currency shows
                // and adds its USTOTAL, and any other type uses AMTTOTAL.
                if (PaymentTypeIsAmericanCurrency(reader["IDPYMT"].ToString().Trim()))
                {
                    saletotal += Decimal.Parse(reader["USTOTAL"].ToString());
                    // pymttot is overwritten for each row, so each line shows only its own type's
                    // amount while saletotal builds the running total.
                    pymttot = Decimal.Parse(reader["USTOTAL"].ToString());
                }
                else
                {
                    saletotal += Decimal.Parse(reader["AMTTOTAL"].ToString());
                    pymttot = Decimal.Parse(reader["AMTTOTAL"].ToString());
                }

                pymntstring = reader["IDPYMT"].ToString();
                sizeString = gph.MeasureString(pymntstring, fontBody);
                gph.DrawString(pymntstring, fontBody, Brushes.Black, 0, posy);


                pymntstring = string.Format("{0:###,##0.00}", pymttot);
                sizeString = gph.MeasureString(pymntstring, fontBody);
                gph.DrawString(pymntstring, fontBody, Brushes.Black, sizePage.Width - sizeString.Width, posy);

                posy += sizeString.Height;
            }

            // This rule and Total close the payment section, again placed a fifth of a line below
            // the last payment row.
            gph.DrawLine(Pens.Black, linerspot, posy, sizePage.Width, posy);
            posy += linermeasure.Height / 5;


            sliner = "Total: ";
            linermeasure = gph.MeasureString(sliner, fontBody);
            gph.DrawString(sliner, fontBody, Brushes.Black, linerspot, posy);


            sliner = string.Format("{0:###,##0.00}", saletotal);
            linermeasure = gph.MeasureString(sliner, fontBody);
            gph.DrawString(sliner, fontBody, Brushes.Black, sizePage.Width - linermeasure.Width, posy);
            posy += linermeasure.Height * 3;

            gph.DrawString(".", fontBody, Brushes.Black, 0, posy);

            reader.Close();
            comm.Dispose();


            // Do not recall this method until a new data set is loaded.
            ppea.HasMorePages = false;
		}

        /// <summary>
        /// The type's FCURN value is read from the lookup database and converted to bool. No
        /// matching row gives null, which converts to false, and any exception, such as a DBNull
        /// value that cannot convert, also gives false, so the caller then uses AMTTOTAL.
        /// </summary>
        private bool PaymentTypeIsAmericanCurrency(string PaymentType)
        {
            bool bRet = false;

            OleDbCommand cmd = null;

            try
            {
                // The payment type arrives already trimmed by the caller and is bound as a VarChar
                // to the single positional placeholder.
                cmd = new OleDbCommand("SELECT FCURN FROM TMPTYPES WHERE IDPYMT = @IDPYMT", connLookups);
                cmd.Parameters.Add("@IDPYMT", OleDbType.VarChar);
                cmd.Parameters["@IDPYMT"].Value = PaymentType;

                bRet = Convert.ToBoolean(cmd.ExecuteScalar());
            }

            catch
            {
                bRet = false;
            }

            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return bRet;
        }

	}

}
