// Stands in for the Crystal Reports Windows Forms viewer (CrystalDecisions.Windows.Forms): a
// control showing the page of the report it is given as ReportSource.
using System;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
	public class CrystalReportViewer : UserControl
	{
		private TextBox _page;
		private object _reportSource;

		public CrystalReportViewer()
		{
			_page = new TextBox();
			_page.Multiline = true;
			_page.ReadOnly = true;
			_page.TabStop = false;
			_page.ScrollBars = ScrollBars.Both;
			_page.WordWrap = false;
			_page.BackColor = Color.White;
			_page.Font = new Font(FontFamily.GenericMonospace, 10);
			_page.Dock = DockStyle.Fill;
			Controls.Add(_page);
		}

		public object ReportSource
		{
			get { return _reportSource; }
			set
			{
				_reportSource = value;
				ReportDocument report = value as ReportDocument;
				_page.Text = report == null || report.ReportName.Length == 0 ? "" : String.Join(Environment.NewLine, report.PageLines());
			}
		}
	}
}
