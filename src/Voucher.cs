/*
 * Prints a one-page voucher for a single line of a transaction on a named printer. Print stores
 * the company details, the transaction, the row index and the reprint flag in fields, then runs a
 * PrintDocument whose PrintPage handler, OnPrintPage, reads those fields. OnPrintPage draws the
 * page from top to bottom and adds each element's measured height to a running Y position.
 * PrintHeader and PrintTicketHeader use the same running-Y approach and draw a tour detail block
 * from a data row, with currentY passed by reference so drawing can continue below it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data;

namespace TourClient
{
	/// <summary>
	/// Summary description for Voucher.
	/// </summary>
	public class Voucher
	{
		/// <summary>
		/// Shared by all the drawing methods: 16pt bold for titles, 8pt for the address and
		/// register line, and 10pt regular and bold for body text.
		/// </summary>
		Font fontHeader = new Font("Arial", 16, FontStyle.Bold);
		Font fontAddress = new Font("Arial", 8, FontStyle.Regular);
		
		Font fontBody = new Font("Arial", 10, FontStyle.Regular);
		Font fontBodyBold = new Font("Arial", 10, FontStyle.Bold);
		
		private int iPageNumber;

		/// <summary>
		/// Connection settings held for the public properties; the constructor starts all four as
		/// empty strings.
		/// </summary>
		private string sDatabase;
		private string sServer;
		private string sUserName;
		private string sPassword;
		/// <summary>
		/// Print sets these on every call, because the PrintPage handlers get only the graphics and
		/// page bounds and must read everything else from fields.
		/// </summary>
		private string sCompanyName;
		private string sAddress;
		private string sTaxNumber;

		/// <summary>
		/// OnPrintPage reads TransactionLines, RegisterID and UserName from this transaction.
		/// </summary>
		private Transaction curTrans;

		private bool fPrintTickets;

		private int iRow;
		private int iRowCount;

		/// <summary>
		/// When true, each header draws a centred bold Reprint line.
		/// </summary>
		private bool fReprintReceipt;
		/// <summary>
		/// Index into curTrans.TransactionLines of the one line the voucher shows. It is not
		/// range-checked here, so an index out of range throws only when the page is drawn.
		/// </summary>
		private int rowIndex;

		/// <summary>
		/// Only the connection strings are set here; the receipt fields stay unset until Print
		/// supplies them.
		/// </summary>
		public Voucher()
		{
			sDatabase = "";
			sServer = "";
			sUserName = "";
			sPassword = "";
		}

		public string Database
		{
			get { return this.sDatabase; }
			set { this.sDatabase = value; }
		}

		public string Server
		{
			get { return this.sServer; }
			set { this.sServer = value; }
		}
		public string UserName
		{
			get { return this.sUserName; }
			set { this.sUserName = value; }
		}
		public string Password
		{
			get { return this.sPassword; }
			set { this.sPassword = value; }
		}
		
		/// <summary>
		/// Every field OnPrintPage reads must be assigned before prndoc.Print runs, because the
		/// handler fires inside that call.
		/// </summary>
		public void Print(StatusBarPanel sbarPanel, string sPrinterName,
			string CompanyName, string Address, string TaxNumber, Transaction oTrans, int RowIndex, bool Reprint) 
		{

			sCompanyName = CompanyName;
			sAddress = Address;
			// Turns each literal backslash-n pair into a real newline, so MeasureString and
			// DrawString lay the address out as several centred lines.
			sAddress = sAddress.Replace("\\n", "\n");
			sTaxNumber = TaxNumber;
			curTrans = oTrans;
			fReprintReceipt = Reprint;

			PrintDocument prndoc = new PrintDocument();
			// If no printer has this name, PrintDocument.Print throws rather than falling back to
			// the default printer.
			prndoc.PrinterSettings.PrinterName=sPrinterName;
			prndoc.DocumentName = "Tour Manager Voucher";
			prndoc.PrintPage+=new PrintPageEventHandler(this.OnPrintPage);
			
			prndoc.PrintController = new TourClient.StatusBarPrintController(sbarPanel);

			iPageNumber = 1;
			fPrintTickets = false;
			rowIndex = RowIndex;

			// Runs synchronously and raises PrintPage once per page before it returns, which is
			// why the document can be disposed right afterwards. OnPrintPage sets HasMorePages to
			// false, so exactly one page is printed.
			prndoc.Print();
			prndoc.Dispose();
		}
		/// <summary>
		/// Draws the whole voucher in one pass. Centred lines use (layout width − text width) / 2
		/// as their X, and each line adds its measured height to currentY so the next line starts
		/// below it.
		/// </summary>
		private void OnPrintPage(object sender, PrintPageEventArgs ppea)
		{
			Graphics graph = ppea.Graphics;
			float currentY = 0;
			SizeF sizeHeader;
			SizeF sizeBody;
			SizeF rectPage = new SizeF();
			
			// Measured only to reserve a right-hand column, so the description box stops short of
			// where an amount would sit.
			SizeF sizeAmount = graph.MeasureString("99,999.00", this.fontBody);
			
			rectPage.Width = graph.VisibleClipBounds.Width;

			rectPage.Height = graph.VisibleClipBounds.Height;
			// PageBounds is in hundredths of an inch, so a width over 800 means a full sheet. On
			// such a page, for example one 850 wide, the layout is narrowed to 280 and stays at
			// the left. On narrower paper the visible clip width is used.
			if ( ppea.PageBounds.Width > 800 )
				rectPage.Width = 280;

			sizeHeader = graph.MeasureString(sCompanyName, this.fontHeader);
			graph.DrawString(sCompanyName, this.fontHeader,
				Brushes.Black, (rectPage.Width - sizeHeader.Width) / 2, currentY);
			currentY += sizeHeader.Height;

			sizeBody =  graph.MeasureString(sAddress, this.fontAddress);			
			graph.DrawString(sAddress, this.fontAddress,
				Brushes.Black, (rectPage.Width - sizeBody.Width) / 2, currentY);
			currentY += sizeBody.Height;

			string line;
			if (this.fReprintReceipt)
			{	
				line = "* * * Reprint * * *";
				sizeBody = graph.MeasureString(line, fontBodyBold);
				graph.DrawString(line, this.fontBodyBold,
					Brushes.Black, (rectPage.Width - sizeBody.Width) / 2, currentY);

				currentY += sizeBody.Height;
			}

			line = "*** Voucher ***";
			sizeHeader = graph.MeasureString(line, this.fontHeader);
			graph.DrawString(line, this.fontHeader,
				Brushes.Black, (rectPage.Width - sizeHeader.Width) / 2, currentY);
			currentY += sizeHeader.Height;

			// Shows the time of printing, not the transaction's time, in the current culture's
			// short date-and-time pattern.
			line = System.DateTime.Now.ToString("g");
			sizeBody = graph.MeasureString(line, this.fontBody);
			graph.DrawString(line, this.fontBody,
				Brushes.Black, (rectPage.Width - sizeBody.Width) / 2, currentY);
			currentY += sizeBody.Height;


			line = "Qty  ";
			// Measured in the 16pt header font but drawn in the 10pt body font, so the Item column
			// starts farther right than "Qty  " needs, and the row advances by the taller header
			// height.
			sizeBody = graph.MeasureString(line, this.fontHeader);
			graph.DrawString(line, this.fontBody,
				Brushes.Black, 0, currentY);
			float posCol2 = sizeBody.Width;

			graph.DrawString("Item", this.fontBody, Brushes.Black, posCol2, currentY);
			
			currentY += sizeBody.Height;
			
			graph.DrawLine(Pens.Black, 0, currentY, rectPage.Width, currentY);

			// Only the row at rowIndex is printed, so the voucher always covers a single item.
			DataRow linerow = curTrans.TransactionLines[rowIndex];
			
			
			// The argument is a string, and strings ignore numeric format patterns, so this always
			// produces "1".
			line = string.Format("{0:###}","1");
			
			sizeBody = graph.MeasureString(line, this.fontBody);
			graph.DrawString(line, this.fontBody,
				Brushes.Black, 0, currentY);
			
			// The box starts at the Item column, ends before the reserved amount width and is two
			// body lines tall. For example, a width of 280, an amount width of 60 and posCol2 of
			// 40 give a box 180 wide.
			RectangleF rectText = new RectangleF(posCol2, currentY, rectPage.Width - sizeAmount.Width - posCol2, sizeBody.Height * 2);
			SizeF sizeText = new SizeF(rectPage.Width - sizeAmount.Width - posCol2, sizeBody.Height * 2);
			// Mono's printing clips to a layout box in the wrong units, so only the characters
			// that fit are drawn, unclipped.
			StringFormat format = new StringFormat(StringFormatFlags.NoClip);
			// A DBNull description turns into an empty string.
			line = linerow["DESCR"].ToString();

			int charactersFitted, linesFitted;

			// linesFitted is the number of lines the description actually uses, at most 2; the
			// measured height covers them all and moves currentY past them.
			sizeBody = graph.MeasureString(line, this.fontBody, sizeText, format, out charactersFitted, out linesFitted);

			// Only the characters that fit in the two-line box are drawn, so a longer description
			// is cut off instead of overflowing onto the lines below.
			graph.DrawString(line.Substring(0, charactersFitted), this.fontBody, Brushes.Black, rectText, format);
			currentY += sizeBody.Height;

			// This measurement supplies one body-line height and leaves a blank line before the
			// rule.
			line = "Dummy";			
			sizeBody = graph.MeasureString(line, this.fontBody);
			currentY += sizeBody.Height;

			// Measured only to get a line height for the spacing below; this text is never drawn.
			line = "SubTotal: $999,999.00";
			sizeBody = graph.MeasureString(line, this.fontBody);

			graph.DrawLine(Pens.Black, 0, currentY, rectPage.Width, currentY);
			// Leaves a fifth of a line of space below the rule.
			currentY += sizeBody.Height / 5;
			
			line = "Tax #: " + sTaxNumber;
			graph.DrawString(line, this.fontBody,
				Brushes.Black, 0, currentY);
			currentY += sizeBody.Height;

			line = curTrans.RegisterID.Trim() + " " + curTrans.UserName.Trim();
			sizeBody = graph.MeasureString(line, this.fontAddress);
			graph.DrawString(line, this.fontAddress, Brushes.Black, 0, currentY);
			// Moves down two address-line heights and draws a single dot as the last mark on the
			// page.
			currentY += sizeBody.Height * 2;
			graph.DrawString(".", this.fontBody,
				Brushes.Black, 0, currentY);
			
			ppea.HasMorePages = false;			
		}

		/// <summary>
		/// Draws the company name, a dining voucher title, the optional Reprint line, the tour
		/// fields from the row, and then a Ticket Type / Seats heading whose left edge and
		/// underline start at fTicketX. Because currentY is passed by reference, the caller
		/// continues drawing below the underline.
		/// </summary>
		private void PrintHeader(PrintPageEventArgs ppea, DataRow row, SizeF rectPage, float fTicketX, ref float currentY)
		{
			Graphics graph = ppea.Graphics;
			SizeF sizeHeader;
			SizeF sizeBody;
			sizeHeader = graph.MeasureString(sCompanyName, this.fontHeader);
			graph.DrawString(sCompanyName, this.fontHeader,
				Brushes.Black, (rectPage.Width - sizeHeader.Width) / 2, currentY);
			currentY += sizeHeader.Height;

			string line;
			line = "* * * Dining Voucher * * *";
			sizeHeader = graph.MeasureString(line, this.fontHeader);
			graph.DrawString(line, this.fontHeader, Brushes.Black, (rectPage.Width - sizeHeader.Width) / 2, currentY);
			currentY += sizeHeader.Height;
			
			if (this.fReprintReceipt)
			{
				line = "* * * Reprint * * *";
				sizeBody = graph.MeasureString(line, fontBodyBold);
				graph.DrawString(line, this.fontBodyBold,
					Brushes.Black, (rectPage.Width - sizeBody.Width) / 2, currentY);

				currentY += sizeBody.Height;
			}

			// One body-line height is reused for every detail line, so long values are neither
			// wrapped nor measured.
			sizeBody = graph.MeasureString("Dummy",this.fontBody);
			
			string line1 = "Tour: " + row["TOUR"].ToString();
			graph.DrawString(line1, this.fontBody, Brushes.Black, 0, currentY);
			currentY += sizeBody.Height;

			string line2 = "Equipment: "+ row["EQUIP"].ToString();
			graph.DrawString(line2, this.fontBody, Brushes.Black, 0, currentY);
			currentY += sizeBody.Height;

			string line3 = "Duration: " + row["DURATION"].ToString();
			graph.DrawString(line3, this.fontBody, Brushes.Black, 0, currentY);
			currentY += sizeBody.Height;


			string tripDate = row["TRIPDATE"].ToString();
			// Keeps only the text before the first space, which drops any time part. A value that
			// is blank, has no space or starts with a space is kept whole, because IndexOf then
			// returns −1 or 0.
			if (tripDate.Trim() != "" && tripDate.IndexOf(" ") > 0)
				tripDate = tripDate.Substring(0, tripDate.IndexOf(" "));

			// A DBNull TRIPTIME is concatenated as an empty string.
			string line4 = "Date: " + tripDate + " Time: " + row["TRIPTIME"];	
			graph.DrawString(line4, this.fontBody, Brushes.Black, 0, currentY);
			currentY += sizeBody.Height;

			string line5;
			line5 = row["NAME"].ToString();
			line5 = "Name: " + line5;
			graph.DrawString(line5, this.fontBody, Brushes.Black, 0, currentY);
			// The doubled advance leaves a blank line before the column headings.
			currentY += sizeBody.Height * 2; 
			graph.DrawString("Ticket Type",this.fontBody,Brushes.Black,fTicketX,currentY);
			line = "Seats";
			sizeBody = graph.MeasureString(line, fontBody);
			// Placed at the page width minus its own width, so Seats is right-aligned.
			graph.DrawString(line, this.fontBody,Brushes.Black,rectPage.Width - sizeBody.Width,currentY);
			currentY += sizeBody.Height;

			graph.DrawLine(Pens.Black, fTicketX, currentY,
				rectPage.Width, currentY);			
		}

		/// <summary>
		/// Apart from the TICKET title, this method draws exactly the same lines as PrintHeader. A
		/// layout change made in one of them has to be copied into the other by hand.
		/// </summary>
		private void PrintTicketHeader(PrintPageEventArgs ppea, DataRow row, SizeF rectPage, float fTicketX, ref float currentY)
		{
			Graphics graph = ppea.Graphics;
			SizeF sizeHeader;
			SizeF sizeBody;
			sizeHeader = graph.MeasureString(sCompanyName, this.fontHeader);
			graph.DrawString(sCompanyName, this.fontHeader,
				Brushes.Black, (rectPage.Width - sizeHeader.Width) / 2, currentY);
			currentY += sizeHeader.Height;

			string line;
			line = "* * * TICKET * * *";
			sizeHeader = graph.MeasureString(line, this.fontHeader);
			graph.DrawString(line, this.fontHeader, Brushes.Black, (rectPage.Width - sizeHeader.Width) / 2, currentY);
			currentY += sizeHeader.Height;
			
			if (this.fReprintReceipt)
			{
				line = "* * * Reprint * * *";
				sizeBody = graph.MeasureString(line, fontBodyBold);
				graph.DrawString(line, this.fontBodyBold,
					Brushes.Black, (rectPage.Width - sizeBody.Width) / 2, currentY);

				currentY += sizeBody.Height;
			}

			sizeBody = graph.MeasureString("Dummy",this.fontBody);
			
			string line1 = "Tour: " + row["TOUR"].ToString();
			graph.DrawString(line1, this.fontBody, Brushes.Black, 0, currentY);
			currentY += sizeBody.Height;

			string line2 = "Equipment: "+ row["EQUIP"].ToString();
			graph.DrawString(line2, this.fontBody, Brushes.Black, 0, currentY);
			currentY += sizeBody.Height;

			string line3 = "Duration: " + row["DURATION"].ToString();
			graph.DrawString(line3, this.fontBody, Brushes.Black, 0, currentY);
			currentY += sizeBody.Height;


			string tripDate = row["TRIPDATE"].ToString();
			// Same first-space cut as PrintHeader: blank values, values without a space and values
			// starting with a space are kept whole.
			if (tripDate.Trim() != "" && tripDate.IndexOf(" ") > 0)
				tripDate = tripDate.Substring(0, tripDate.IndexOf(" "));

			string line4 = "Date: " + tripDate + " Time: " + row["TRIPTIME"];	
			graph.DrawString(line4, this.fontBody, Brushes.Black, 0, currentY);
			currentY += sizeBody.Height;

			string line5;
			line5 = row["NAME"].ToString();
			line5 = "Name: " + line5;
			graph.DrawString(line5, this.fontBody, Brushes.Black, 0, currentY);
			// The doubled advance leaves a blank line before the Ticket Type / Seats headings.
			currentY += sizeBody.Height * 2; 
			graph.DrawString("Ticket Type",this.fontBody,Brushes.Black,fTicketX,currentY);
			line = "Seats";
			sizeBody = graph.MeasureString(line, fontBody);
			graph.DrawString(line, this.fontBody,Brushes.Black,rectPage.Width - sizeBody.Width,currentY);
			currentY += sizeBody.Height;

			graph.DrawLine(Pens.Black, fTicketX, currentY,
				rectPage.Width, currentY);			
		}

		private void prndoc_PrintPage(object sender, PrintPageEventArgs e)
		{

		}

	}
}
