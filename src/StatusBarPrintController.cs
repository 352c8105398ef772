/*
 * Prints through the standard print controller while showing a running page count and the document
 * name in a status bar panel, and clears the panel once the job ends; with a null panel it only
 * prints.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace TourClient
{
	/// <summary>
	/// Prints as the standard print controller does and shows the progress in a status bar panel.
	/// </summary>
	public class StatusBarPrintController : StandardPrintController
	{
		private StatusBarPanel sbarPanel;
		private int pageNumber;

		public StatusBarPrintController(StatusBarPanel Panel)
		{
			sbarPanel = Panel;
		}

		public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
		{
			// Reset for each job, so the first OnStartPage shows page 1 and a reused controller
			// starts counting again.
			pageNumber = 0;
			base.OnStartPrint(document, e);
		}

		public override System.Drawing.Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
		{
			pageNumber++;
			if (sbarPanel != null)
				sbarPanel.Text = "Printing page " + pageNumber.ToString() + " of " + document.DocumentName;
			return base.OnStartPage(document, e);
		}

		public override void OnEndPrint(PrintDocument document, PrintEventArgs e)
		{
			base.OnEndPrint(document, e);
			if (sbarPanel != null)
				sbarPanel.Text = "";
		}
	}
}
