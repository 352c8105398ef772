// Stands in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine). A report here
// is its file name, the tables it reads and the parameter values it is given; it renders as one
// page of text naming them, which the viewer shows, ExportToDisk writes and PrintToPrinter prints.
// The .rpt files are blank placeholders, so a report has no tables unless its file lists them, one
// table location a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDocument
	{
		private string _fileName;
		private Database _database = new Database();
		private PrintOptions _printOptions = new PrintOptions();
		private List<KeyValuePair<string, string>> _parameters = new List<KeyValuePair<string, string>>();

		public Database Database { get { return _database; } }
		public PrintOptions PrintOptions { get { return _printOptions; } }

		public void Load(string filename)
		{
			Load(filename, OpenReportMethod.OpenReportByDefault);
		}

		public void Load(string filename, OpenReportMethod openMethod)
		{
			string path = LocalPath(filename);
			if (!File.Exists(path))
				throw new FileNotFoundException("Load report failed: " + filename, filename);
			_database = new Database();
			foreach (string line in File.ReadAllLines(path))
				if (line.Trim().Length > 0)
					_database.Tables.Add(new Table(line.Trim()));
			_fileName = path;
			_parameters.Clear();
		}

		/// <summary>Reads the report afresh: the parameter values given so far are discarded.</summary>
		public void Refresh()
		{
			CheckLoaded();
			_parameters.Clear();
		}

		public void SetParameterValue(string name, object val)
		{
			CheckLoaded();
			_parameters.RemoveAll(p => p.Key == name);
			_parameters.Add(new KeyValuePair<string, string>(name, Convert.ToString(val)));
		}

		/// <summary>Writes the report's page as text, whatever the format asked for.</summary>
		public void ExportToDisk(ExportFormatType formatType, string fileName)
		{
			File.WriteAllLines(fileName, PageLines());
		}

		/// <summary>Prints the report's page to PrintOptions.PrinterName, when startPageN to endPageN
		/// take in page 1 (a range of 0 to 0 means all pages).</summary>
		public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
		{
			string[] lines = PageLines();
			if (startPageN > 1 || (endPageN != 0 && endPageN < 1))
				return;
			PrintDocument doc = new PrintDocument();
			doc.DocumentName = ReportName;
			if (_printOptions.PrinterName.Length > 0)
				doc.PrinterSettings.PrinterName = _printOptions.PrinterName;
			if (!doc.PrinterSettings.IsValid)
				throw new InvalidPrinterException(doc.PrinterSettings);
			doc.PrinterSettings.Copies = (short)nCopies;
			doc.PrinterSettings.Collate = collated;
			doc.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				using (Font font = new Font(FontFamily.GenericMonospace, 10))
				{
					float y = e.MarginBounds.Top;
					foreach (string line in lines)
					{
						e.Graphics.DrawString(line, font, Brushes.Black, e.MarginBounds.Left, y);
						y += font.GetHeight(e.Graphics);
					}
				}
			};
			doc.Print();
		}

		internal string ReportName
		{
			get { return _fileName == null ? "" : Path.GetFileNameWithoutExtension(_fileName); }
		}

		/// <summary>The report's one page: its name, the tables it reads and its parameter values.</summary>
		internal string[] PageLines()
		{
			CheckLoaded();
			List<string> lines = new List<string>();
			lines.Add("Report: " + ReportName);
			foreach (Table table in _database.Tables)
				lines.Add("Table: " + table.Location + " on " + table.LogOnInfo.ConnectionInfo.ServerName);
			foreach (KeyValuePair<string, string> p in _parameters)
				lines.Add(p.Key + " = " + p.Value);
			return lines.ToArray();
		}

		private void CheckLoaded()
		{
			if (_fileName == null)
				throw new InvalidOperationException("Invalid report file path.");
		}

		/// <summary>Report paths are written Windows style; the folders are split at either slash.</summary>
		private static string LocalPath(string filename)
		{
			return filename.Replace('\\', Path.DirectorySeparatorChar);
		}
	}

	public class PrintOptions
	{
		private string _printerName = "";

		public string PrinterName
		{
			get { return _printerName; }
			set { _printerName = value == null ? "" : value; }
		}
	}

	public class Database
	{
		private Tables _tables = new Tables();

		public Tables Tables { get { return _tables; } }
	}

	public class Tables : IEnumerable
	{
		private List<Table> _list = new List<Table>();

		internal void Add(Table table)
		{
			_list.Add(table);
		}

		public IEnumerator GetEnumerator()
		{
			return _list.GetEnumerator();
		}
	}

	public class Table
	{
		private TableLogOnInfo _logOnInfo = new TableLogOnInfo();

		internal Table(string location)
		{
			Location = location;
		}

		public string Location { get; set; }

		/// <summary>A copy of the logon the table uses; ApplyLogOnInfo puts a changed one in force.</summary>
		public TableLogOnInfo LogOnInfo
		{
			get
			{
				TableLogOnInfo info = new TableLogOnInfo();
				info.ConnectionInfo = _logOnInfo.ConnectionInfo;
				return info;
			}
		}

		public void ApplyLogOnInfo(TableLogOnInfo logonInfo)
		{
			if (logonInfo == null || logonInfo.ConnectionInfo == null)
				throw new ArgumentNullException("logonInfo");
			_logOnInfo = logonInfo;
		}
	}
}
