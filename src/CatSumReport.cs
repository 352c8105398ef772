using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Net;
using GlobalDefines;

using TourClient.TService;

namespace TourClient
{
	/// <summary>
	/// A simple report class that prints the price category summary.
	/// The report lists the quantity per price category, grouped by equipment and trip time.
	/// </summary>
	public class CatSumReport
	{
        /// <summary>
        /// Connection strings are read once at construction.
        /// </summary>
        private GlobalDefines.Defines.DBConnectionStrings dbstr;
        private CookieContainer cookies;
        private CatSumParameters _params;

		/// <summary>
		/// Fonts needed to write the report. You might want to add some more fonts.
		/// </summary>
		private Font fontHeader = new Font("Arial", 16, FontStyle.Bold);
		private Font fontAddress = new Font("Arial", 8, FontStyle.Regular);
		private Font fontBody = new Font("Arial", 10, FontStyle.Regular);
        private string companyName;
        private string printerName;
        private int pageNumber;
        private int nextRow;
        private System.Data.OleDb.OleDbConnection conn;

		/// <summary>
		/// Everything the report needs is captured here, so Print can be called without further
		/// setup.
		/// </summary>
		public CatSumReport(CookieContainer cookiesContainer, string PrinterName, string CompanyName, CatSumParameters Params)
		{
			dbstr = GlobalDefines.Defines.GetConnectionStrings();
            cookies = cookiesContainer;
            printerName = PrinterName;
            companyName = CompanyName;
            _params = Params;
		}

        private DataSet dsSummary = null;

		/// <summary>
		/// Prints the complete category summary report.
		/// </summary>
		public void Print(StatusBarPanel sbarPanel)
		{
            TORBERIATourManagerWebServices svc = null;

			PrintDocument doc = null;

			string[] ResultErrors;

			try
			{
				svc = new TORBERIATourManagerWebServices();
				// A missing WebCallTimeout setting converts to 0.
				svc.Timeout = Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["WebCallTimeout"]);
				svc.Url = System.Configuration.ConfigurationSettings.AppSettings["TourServiceURL"];
				svc.CookieContainer = cookies;

				// The request carries the caller's cookie container, so it runs under the caller's
				// web session.
				dsSummary = svc.GetPriceCategorySummary(_params, out ResultErrors);
				if (ResultErrors != null && ResultErrors.Length > 0)
				{
					AppMessages.ShowMessages(ResultErrors);
					return;
				}

				doc = new PrintDocument();
				doc.PrinterSettings.PrinterName = printerName;
				doc.DocumentName = "Tour Manager Category Summary";

				doc.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
				// Progress is reported on the given status bar panel instead of a print dialog.
				doc.PrintController = new StatusBarPrintController(sbarPanel);

				nextRow = 0;
				// With no SUMMARY rows, nothing is printed.
				if (dsSummary.Tables["SUMMARY"].Rows.Count > 0)
					doc.Print();
			}
			catch (System.Net.WebException exw)
			{
				AppMessages.ShowMessages(exw);
			}
			catch (Exception exg)
			{
				AppMessages.ShowMessages(exg);
			}
			finally
			{
				// dsSummary is disposed only here, after Print has returned. OnPrintPage runs
				// inside doc.Print and still needs the data until then.
				if (svc != null)
					svc.Dispose();

				if (dsSummary != null)
					dsSummary.Dispose();

				if (doc != null)
					doc.Dispose();
			}
		}

		/// <summary>
		/// Called by the PrintDocument object as signal to print another page. Each page goes on
		/// from the row where the page before stopped, and asks for another while rows remain.
		/// </summary>
		/// <param name="sender">
		/// The PrintDocument that prints the report.
		/// </param>
		/// <param name="ppea">
		/// Printer settings provided by the page. Things like the printer context and page margins.
		/// </param>
		private void OnPrintPage(object sender, PrintPageEventArgs ppea) 
		{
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
			// Mono gives no clip bounds when printing, and draws in points there.
			if (sizePage.Height == 0)
				sizePage.Height = ppea.PageBounds.Height * 72 / 100;

			// Decide a shorter width if the page is printed to preview.
			if (ppea.PageBounds.Width > 800)
				sizePage.Width = 280;

			// print the companyName in the center of the page.
			sizeString = gph.MeasureString(companyName, fontHeader);
			gph.DrawString(companyName, fontHeader, Brushes.Black, (sizePage.Width-sizeString.Width)/2, 0);
			posy += sizeString.Height ;

            // print the Category Summary Report Banner in the center of the page.
            string BannerString = "* * * Category Summary Report * * *";
            sizeString = gph.MeasureString(BannerString, fontBody);
            gph.DrawString(BannerString, fontBody, Brushes.Black, (sizePage.Width - sizeString.Width) / 2, posy);
            posy += sizeString.Height * 2;

			// print the DATE the report was created at the top-left of the page.
			string dateString = "Date: " + DateTime.Now.ToString("g");
			sizeString = gph.MeasureString(dateString, fontBody);
			gph.DrawString(dateString, fontBody, Brushes.Black, 0, posy);
			posy += sizeString.Height * 2;

            // print the headings in the table
            string s = @"Price Category";
            gph.DrawString(s, fontBody, Brushes.Black, 0, posy);
            s = @"Quantity";
            sizeString = gph.MeasureString(s, fontBody);
            gph.DrawString(s, fontBody, Brushes.Black, sizePage.Width - sizeString.Width, posy);
            posy += sizeString.Height;
            gph.DrawLine(Pens.Black, 0, posy, sizePage.Width, posy);

            // The last vessel and time seen are tracked so that headings print only when they
            // change. This assumes rows arrive ordered by IDEQUIP, then TRIPTIME.
            string lasteq = "";
            string lasttime = "";
            string eq = "";
            string time="";
            string eqDescription="";
            string lineText="";
            string timedisplay="";
			// print a line for each summary row that fits on the page: a new vessel takes up to
			// four lines.
			for (; nextRow < dsSummary.Tables["SUMMARY"].Rows.Count; nextRow++)
			{
				DataRow drow = dsSummary.Tables["SUMMARY"].Rows[nextRow];
				if (posy + sizeSample.Height * 4 > sizePage.Height)
				{
					ppea.HasMorePages = true;
					return;
				}
                time = drow["TRIPTIME"].ToString().Trim();
                timedisplay = GlobalDefines.Defines.FormatAccpacTimeToDisplayTime(time).ToString().Trim();
                eq = drow["IDEQUIP"].ToString().Trim();
                eqDescription = Lookups.GetEquipmentDescription(eq);

               
                // A new vessel gets a blank line, a heading such as "Description (ID)" and a rule.
                if (eq != lasteq)
                {
                    lineText = eqDescription + " (" + eq + ")";
                    sizeString = gph.MeasureString(lineText, fontBody);
                    posy += sizeString.Height;
                    gph.DrawString(lineText, fontBody, Brushes.Black, 0, posy);
                    posy += sizeString.Height;
                    gph.DrawLine(Pens.Black, 0, posy, sizePage.Width, posy);
                    lasteq = eq;
                    // Clearing the last time means the first departure under each vessel always
                    // prints, even when it matches the previous vessel's last time.
                    lasttime = "";
                }
 
                if (time != lasttime)
                {
                    lineText = timedisplay;
                    sizeString = gph.MeasureString(timedisplay, fontBody);
                    gph.DrawString(lineText, fontBody, Brushes.Black, 0, posy);
                    posy += sizeString.Height;
                    lasttime = time;
                }

                // The category is indented four spaces under its departure time, with the quantity
                // right-aligned on the same line.
                lineText = "    " + drow["IDPRCAT"].ToString();
                sizeString = gph.MeasureString(lineText, fontBody);
                gph.DrawString(lineText, fontBody, Brushes.Black, 0, posy);

                lineText = drow["QTY"].ToString().Trim();
                sizeString = gph.MeasureString(lineText, fontBody);
                gph.DrawString(lineText, fontBody, Brushes.Black, sizePage.Width-sizeString.Width, posy);

                posy += sizeString.Height;
			}

            // Do not recall this method until a new data set is loaded.
            ppea.HasMorePages = false;
		}
	}
}
