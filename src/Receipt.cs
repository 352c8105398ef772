/*
 * Prints a sales receipt and then one ticket page per booking for a Transaction, drawing with
 * System.Drawing onto a named printer. Print stores the company text, the transaction and the
 * reprint flag in fields. It then calls PrintDocument.Print once with fPrintTickets false for the
 * receipt, and again with it true for each ticket page. The shared OnPrintPage handler reads those
 * fields to choose and fill the layout. Ticket pages are driven by the iRow cursor: Print moves it
 * to the next printable Ticket line, and OnPrintPage consumes the following lines with the same
 * IDBOOK. Each Print call yields exactly one page.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

namespace TourClient
{
    public class Receipt
    {
        private int iPageNumber;
        private string sDatabase;
        private string sServer;
        private string sUserName;
        private string sPassword;
        private string sCompanyName;
        private string sAddress;
        private string sTaxNumber;

        /// <summary>
        /// Transaction being printed; set by Print and read by OnPrintPage and PrintTicketHeader.
        /// </summary>
        private Transaction curTrans;

        /// <summary>
        /// False while the receipt page prints and true for ticket pages; OnPrintPage branches on
        /// it.
        /// </summary>
        private bool fPrintTickets;
        /// <summary>
        /// Cursor into TransactionLines shared by Print and OnPrintPage; iRowCount is the line
        /// count taken before ticket printing starts.
        /// </summary>
        private int iRow;
        private int iRowCount;

        /// <summary>
        /// When set, a "Reprint" banner is added to the receipt and to every ticket.
        /// </summary>
        private bool fReprintReceipt;

        /// <summary>
        /// Fonts are created once per Receipt and reused for every page. The header font is used
        /// for the company name and the TICKET banner.
        /// </summary>
        private Font fontHeader = new Font("Arial", 16f, FontStyle.Bold);
        private Font fontAddress = new Font("Arial", 8f, FontStyle.Regular);
        private Font fontBody = new Font("Arial", 10f, FontStyle.Regular);
        private Font fontBodyBold = new Font("Arial", 10f, FontStyle.Bold);

        public Receipt()
        {
            sDatabase = "";
            sServer = "";
            sUserName = "";
            sPassword = "";
        }
        public string Database
        {
            get { return sDatabase; }
            set { sDatabase = value; }
        }
        public string Server
        {
            get { return sServer; }
            set { sServer = value; }
        }
        public string UserName
        {
            get { return sUserName; }
            set { sUserName = value; }
        }
        public string Password
        {
            get { return sPassword; }
            set { sPassword = value; }
        }
        /// <summary>
        /// Prints the receipt and then the tickets synchronously through one PrintDocument sent to
        /// sPrinterName. sbarPanel is handed to the StatusBarPrintController used as the print
        /// controller.
        /// </summary>
        public void Print(StatusBarPanel sbarPanel, string sPrinterName, string CompanyName, string Address, string TaxNumber, Transaction oTrans, bool Reprint)
        {
            sCompanyName = CompanyName;
            sAddress = Address;
            // Turns the two-character sequence backslash-n into a real newline, so a stored
            // address such as "Line1\nLine2" prints on two lines.
            sAddress = sAddress.Replace(@"\n", "\n");
            sTaxNumber = TaxNumber;
            curTrans = oTrans;

            fReprintReceipt = Reprint;

            PrintDocument pdoc = new PrintDocument();
            pdoc.PrinterSettings.PrinterName = sPrinterName;
            pdoc.DocumentName = "Tour Manager Receipt and Tickets";
            pdoc.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
            pdoc.PrintController = new StatusBarPrintController(sbarPanel);

            iPageNumber = 1;
            fPrintTickets = false;
            // Print the receipt
            pdoc.Print();
            // Set before the ticket loop so that every later OnPrintPage call draws the ticket
            // layout.
            fPrintTickets = true;
            if (curTrans.TicketCount != 0) 
            {
                // Print the tickets if there are any, each ticket gets a page
                iRowCount = curTrans.TransactionLines.Count;
                iRow = 0;
                // The inner loop skips lines that are not printable tickets, and then one page is
                // printed. Termination relies on OnPrintPage moving iRow past the booking. For
                // example, with rows 0 and 1 in booking 7 and row 2 in booking 8, the first page
                // leaves iRow at 2 and the second at 3, which ends both loops.
                while (iRow < iRowCount) 
                {
                    while (iRow < iRowCount) 
                    {
                        DataRow row = curTrans.TransactionLines[iRow];
                            // The (decimal) cast needs SUBTOTAL stored as decimal. Ticket lines
                            // with a negative subtotal get no ticket page.
                            if ((row["TRANSTYPE"].ToString() == "Ticket") && ((decimal)row["SUBTOTAL"] >= 0))
                            {
                                break;
                            }
                            iRow++;
                    }
                    // If the scan ran off the end, iRow equals iRowCount and the outer loop exits
                    // without printing an empty page.
                    if (iRow < iRowCount) pdoc.Print();
                }
            }
            pdoc.Dispose();

        }
        /// <summary>
        /// Draws one page per Print call, moving the running cursor currentY down by each measured
        /// line height. Labels are left-aligned, amounts are right-aligned at rectPage.Width, and
        /// headings are centred.
        /// </summary>
        private void OnPrintPage(object sender, PrintPageEventArgs ppea)
		{
			Graphics graph = ppea.Graphics;

			float currentY = 0;

            SizeF size;
			SizeF rectPage;
            rectPage = new SizeF();

			// Width of the largest expected amount, reserved at the right of each item row so
			// descriptions stop before the amount column.
			SizeF amountSize = graph.MeasureString("99,999.00", fontBody);

            rectPage.Width = graph.VisibleClipBounds.Width;
            rectPage.Height = graph.VisibleClipBounds.Height;
            // PageBounds is in hundredths of an inch, so a page wider than 8 inches has its layout
            // width capped at 280. Every right-aligned amount and centred heading then uses that
            // narrower width.
            if(ppea.PageBounds.Width > 800) rectPage.Width = 280f;

			if (!fPrintTickets)
			{
				string sMessage;

				size = graph.MeasureString(sCompanyName, fontHeader);
				// Centring places x at (width − text width) / 2, so a 200-wide name on a 280-wide
				// layout starts at 40.
				graph.DrawString(sCompanyName, fontHeader, Brushes.Black, (rectPage.Width - size.Width) / 2, currentY);
				currentY = currentY + size.Height;

				size = graph.MeasureString(sAddress, fontAddress);
				graph.DrawString(sAddress, fontAddress, Brushes.Black, (rectPage.Width - size.Width) / 2, currentY);
				currentY = currentY + size.Height;


                if (fReprintReceipt) 
                {
                    sMessage = "* * * Reprint * * *";
                    size = graph.MeasureString(sMessage, fontBodyBold);
                    graph.DrawString(sMessage, fontBodyBold, Brushes.Black, (rectPage.Width - size.Width) / 2, currentY);
                    currentY = currentY + size.Height;
                }

				// The heading is measured only to push currentY down one line, which leaves a
				// blank line before it is drawn below.
				sMessage = "* * * Sales Receipt * * *";
				size = graph.MeasureString(sMessage, fontBody);
				currentY = currentY + size.Height;

				// The date and time go on a second line of the same centred block. The "g" format
				// gives the short date and short time of the current culture.
				sMessage = sMessage + "\n" + DateTime.Now.ToString("g");

				size = graph.MeasureString(sMessage, fontBody);
				graph.DrawString(sMessage, fontBody, Brushes.Black, (rectPage.Width - size.Width) / 2, currentY);
				currentY = currentY + size.Height;

				// The width of "Qty  ", trailing spaces included, becomes the x at which the item
				// text starts on every row.
				string sQty = "Qty  ";
				size = graph.MeasureString(sQty, fontBody);
                graph.DrawString(sQty, fontBody, Brushes.Black, 0, currentY);
				float iQtyOffset = size.Width;
				graph.DrawString("Item", fontBody, Brushes.Black, iQtyOffset, currentY);
				sQty = "Amount";
				size = graph.MeasureString(sQty, fontBody);
				graph.DrawString(sQty, fontBody, Brushes.Black, rectPage.Width - size.Width, currentY);
				currentY = currentY + size.Height;

				graph.DrawLine(Pens.Black, 0, currentY, rectPage.Width, currentY);

				foreach (DataRow row in curTrans.TransactionLines)
				{
                    if (row["TRANSTYPE"].ToString() != "Payment")
                    {
                        // The "###" format prints no forced digits, so a quantity of 0 prints as
                        // nothing.
                        sMessage = String.Format("{0:###}", row["QTY"]);
                        size = graph.MeasureString(sMessage, fontBody);
                        graph.DrawString(sMessage, fontBody, Brushes.Black, 0, currentY);
                        // The description box spans from the item column to the start of the
                        // amount column and is two lines tall. For example, width 280, amount
                        // width 60 and offset 30 give a box 190 wide.
                        RectangleF rectText = new RectangleF(iQtyOffset, currentY, rectPage.Width - amountSize.Width - iQtyOffset, size.Height * 2);
                        SizeF sizeTextRect = new SizeF(rectPage.Width - amountSize.Width - iQtyOffset, size.Height * 2);
                        // Mono's printing clips to a layout box in the wrong units, so only the
                        // characters that fit are drawn, unclipped.
                        StringFormat stringFmt = new StringFormat(StringFormatFlags.NoClip);
                        int charactersFitted;
                        int linesFilled;
                        sMessage = row["DESCR"].ToString();
                        // Measuring against the two-line box reports how many characters fit and
                        // how many lines they fill. Only that prefix is drawn, so a longer
                        // description is cut after two lines.
                        size = graph.MeasureString(sMessage, fontBody, sizeTextRect, stringFmt, out charactersFitted, out linesFilled);
                        graph.DrawString(sMessage.Substring(0, charactersFitted), fontBody, Brushes.Black, rectText, stringFmt);

                        sMessage = String.Format("{0:###,##0.00}", row["SUBTOTAL"]);
                        size = graph.MeasureString(sMessage, fontBody);
                        graph.DrawString(sMessage, fontBody, Brushes.Black, rectPage.Width - size.Width, currentY);

                        // The row advances by one line per filled description line. An empty DESCR
                        // gives linesFilled 0, so the next row is drawn at the same y.
                        currentY = currentY + (size.Height * linesFilled);
                    }
				}

                // Draw a fake line size to get a starting y position for totals section.
                sMessage = "Dummy";
                size = graph.MeasureString(sMessage, fontBody);
                currentY += size.Height;

                // Reduced the length of the outer support tax lines by measuring the string then subtracting it from the width.
                sMessage = "SubTotal: $999,999.00";
                size = graph.MeasureString(sMessage, fontBody);
                // Left edge of the totals block. Labels are drawn here, and amounts stay
                // right-aligned at the page width.
                float outerpos = (rectPage.Width - size.Width);         
                graph.DrawLine(Pens.Black, outerpos, currentY, rectPage.Width, currentY);

                // Second part of fake line size fix.
                currentY = currentY + size.Height / 5;

				// The printed Total is worked out here as SubTotal plus each non-zero authority
				// tax, for example 100.00 + 5.00 + 7.00 = 112.00.
				decimal dTotal = curTrans.SubTotal;
				sMessage = "SubTotal: ";
				size = graph.MeasureString(sMessage, fontBody);
				graph.DrawString(sMessage, fontBody, Brushes.Black, outerpos, currentY);
				sMessage = String.Format("{0:###,##0.00}", curTrans.SubTotal);
				size = graph.MeasureString(sMessage, fontBody);
				graph.DrawString(sMessage, fontBody, Brushes.Black, rectPage.Width - size.Width, currentY);
				currentY = currentY + size.Height;
				// Checks tax slots 0 to 4, labelling each with the TaxInfo.TaxAuthorities name at
				// the same index. Slots with a zero amount are left off.
				for(int i=0;i<5;i++)
					if (curTrans.AuthorityTotals[i] != 0)
					{
						dTotal += curTrans.AuthorityTotals[i];
						graph.DrawString(curTrans.TaxInfo.TaxAuthorities[i], fontBody, Brushes.Black, outerpos, currentY);
						sMessage = String.Format("{0:###,##0.00}", curTrans.AuthorityTotals[i]);
						size = graph.MeasureString(sMessage, fontBody);
						graph.DrawString(sMessage, fontBody, Brushes.Black, rectPage.Width - size.Width, currentY);
						currentY = currentY + size.Height;
					}
				sMessage = "Total: ";
				size = graph.MeasureString(sMessage, fontBody);
				graph.DrawString(sMessage, fontBody, Brushes.Black, outerpos, currentY);
				sMessage = String.Format("{0:###,##0.00}", dTotal);
				size = graph.MeasureString(sMessage, fontBody);
				graph.DrawString(sMessage, fontBody, Brushes.Black, rectPage.Width - size.Width, currentY);
				currentY = currentY + size.Height;
				graph.DrawLine(Pens.Black, outerpos, currentY, rectPage.Width, currentY);

                currentY = currentY + size.Height / 5;

				// Payment lines, skipped in the item list, are listed here by IDCAT with their
				// AMOUNT.
				foreach(DataRow row in curTrans.TransactionLines)
                if (row["TRANSTYPE"].ToString() == "Payment")
				{
					sMessage = row["IDCAT"].ToString();
					size = graph.MeasureString(sMessage, fontBody);
					graph.DrawString(sMessage, fontBody, Brushes.Black, outerpos, currentY);
					sMessage = String.Format("{0:###,##0.00}", row["AMOUNT"]);
					size = graph.MeasureString(sMessage, fontBody);
					graph.DrawString(sMessage, fontBody, Brushes.Black, rectPage.Width - size.Width, currentY);
					currentY = currentY + size.Height;
				}
                // Change is printed when it is zero or more and left off when it is negative.
                if (curTrans.Change >= 0)
                {
                    sMessage = "Change: ";
                    size = graph.MeasureString(sMessage, fontBody);
                    graph.DrawString(sMessage, fontBody, Brushes.Black, outerpos, currentY);
                    sMessage = String.Format("{0:###,##0.00}", curTrans.Change);
                    size = graph.MeasureString(sMessage, fontBody);
                    graph.DrawString(sMessage, fontBody, Brushes.Black, rectPage.Width - size.Width, currentY);
                    currentY = currentY + size.Height;
                }

				sMessage = "Tax #: " + sTaxNumber;
                graph.DrawString(sMessage, fontBody, Brushes.Black, 0, currentY);
				// sTaxNumber is never measured, so the advance reuses the height of the last
				// body-font string measured above.
				currentY = currentY + size.Height;

				sMessage = curTrans.RegisterID.Trim() + " " + curTrans.UserName.Trim();
                SizeF sizeUserName = graph.MeasureString(sMessage, fontAddress);
                graph.DrawString(sMessage, fontAddress, Brushes.Black, 0, currentY);
                // The double advance leaves a blank line before the closing "." mark.
                currentY = currentY + sizeUserName.Height * 2;

				graph.DrawString(".", fontBody, Brushes.Black, 0, currentY);
			}
			else
			{
				string sMessage;

				// Ticket rows start at the same x as the receipt's item column, the width of "Qty
				// ".
				sMessage = "Qty  ";
				size = graph.MeasureString(sMessage, fontBody);
				float iTicketX = size.Width;

				currentY = 0;
				// Print has left iRow on the first printable Ticket line of a booking, and that
				// row supplies the header details.
				DataRow row = curTrans.TransactionLines[iRow];
                PrintTicketHeader(ppea, row, rectPage, iTicketX, ref currentY);

                string bookNum = row["IDBOOK"].ToString();

                // Consumes every consecutive line of the same booking and stops at the first
                // different IDBOOK, leaving iRow there for Print. Non-ticket or negative lines
                // inside the booking are skipped but still advance iRow.
                while (iRow < iRowCount) 
                {
                    row = curTrans.TransactionLines[iRow];
                    if (bookNum != row["IDBOOK"].ToString())
                        break;
                    if ((row["TRANSTYPE"].ToString() == "Ticket") && ((decimal)row["SUBTOTAL"] >= 0))
                    {

                        sMessage = row["PRICECODE"].ToString();
                        graph.DrawString(sMessage, fontBody, Brushes.Black, iTicketX, currentY);

                        // Seats shown are SEATS × QTY, for example 2 × 3 = 6. The (int) unboxing
                        // casts need both columns stored as Int32.
                        int iSeats = (int)row["SEATS"] * (int)row["QTY"];
                        sMessage = iSeats.ToString();
                        size = graph.MeasureString(sMessage, fontBody);
                        graph.DrawString(sMessage, fontBody, Brushes.Black, rectPage.Width - size.Width, currentY);
                        currentY = currentY + size.Height;
                    }
                    iRow++;
                }

				currentY = currentY + size.Height*2;
				graph.DrawString(".", fontBody, Brushes.Black, 0, currentY);
			}
			// Each Print call produces exactly one page. Further pages come from Print calling
			// pdoc.Print again.
			ppea.HasMorePages = false;
		}
        /// <summary>
        /// Draws the centred company name, the TICKET banner and an optional Reprint banner, then
        /// the booking details from row and the "Ticket Type"/"Seats" column heading with a rule.
        /// It moves the caller's currentY through ref so ticket lines continue below it.
        /// </summary>
        private void PrintTicketHeader(PrintPageEventArgs ppea, DataRow row, SizeF rectPage, float fTicketX, ref float currentY)
        {
            Graphics graph = ppea.Graphics;

			SizeF size;

			string sMessage;

			size = graph.MeasureString(sCompanyName, fontHeader);
			graph.DrawString(sCompanyName, fontHeader, Brushes.Black, (rectPage.Width - size.Width) / 2, currentY);
			currentY = currentY + size.Height;

			sMessage = "* * * TICKET * * *";
			size = graph.MeasureString(sMessage, fontHeader);
			graph.DrawString(sMessage, fontHeader, Brushes.Black, (rectPage.Width - size.Width) / 2, currentY);
			currentY = currentY + size.Height;

            if (fReprintReceipt) 
            {
                sMessage = "* * * Reprint * * *";
                size = graph.MeasureString(sMessage, fontBodyBold);
                graph.DrawString(sMessage, fontBodyBold, Brushes.Black, (rectPage.Width - size.Width) / 2, currentY);
                currentY = currentY + size.Height;
            }

			// One body-font line height, reused as the spacing for each detail line below.
			size = graph.MeasureString("Dummy", fontBody);

            sMessage = "Tour: " + row["TOUR"].ToString();
            graph.DrawString(sMessage, fontBody, Brushes.Black, 0, currentY);
            currentY = currentY + size.Height;

            sMessage = "Equipment: " + row["EQUIP"].ToString();
            graph.DrawString(sMessage, fontBody, Brushes.Black, 0, currentY);
            currentY = currentY + size.Height;

            sMessage = "Duration: " + row["DURATION"].ToString();
            graph.DrawString(sMessage, fontBody, Brushes.Black, 0, currentY);
            currentY = currentY + size.Height;

            // Keeps only the text before the first space, so a date-time value loses its time
            // part. A value with no space, or one starting with a space, is kept whole.
            sMessage = row["TRIPDATE"].ToString();
            int iSpace = sMessage.IndexOf(" ");
            if (sMessage.Trim() != "" && iSpace > 0) sMessage = sMessage.Substring(0, iSpace);
            sMessage = "Date: " + sMessage + " Time: " + row["TRIPTIME"];
            graph.DrawString(sMessage, fontBody, Brushes.Black, 0, currentY);

            currentY = currentY + size.Height;

            sMessage = row["NAME"].ToString();
            sMessage = "Name: " + sMessage;
            graph.DrawString(sMessage, fontBody, Brushes.Black, 0, currentY);
            // The double advance leaves a blank line before the column heading.
            currentY = currentY + (size.Height * 2);

            graph.DrawString("Ticket Type", fontBody, Brushes.Black, fTicketX, currentY);

            string sSeats = "Seats";
            size = graph.MeasureString(sSeats, fontBody);
            graph.DrawString(sSeats, fontBody, Brushes.Black, rectPage.Width - size.Width, currentY);

            currentY = currentY + size.Height;
            graph.DrawLine(Pens.Black, fTicketX, currentY, rectPage.Width, currentY);
        }

        private void prndoc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {

        }

    }
}
