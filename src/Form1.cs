/*
 * Holds the main window's state: datasets, two OleDb connections with their data adapters, grid
 * cell styles, background thread handles and report settings. The constructor runs the designer
 * setup first, then points the lookup and transaction connections at strings from GlobalDefines,
 * reads the report settings from the application config, creates the cookie container, calls
 * FillFilter, wraps the trips grid in a TripInfo and finally marks the application offline. Any
 * exception in that sequence is only shown in a message box, so the form is still created and
 * every field after the failing step keeps its default value. Dispose releases the designer's
 * component container before handing off to the base form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using TourData;
using C1.Win.C1FlexGrid;
using Microsoft.ApplicationBlocks.Updater;
using TourUtil;

namespace TourClient {
	public partial class Form1 : System.Windows.Forms.Form {

		/// <summary>
		/// Zero-based status bar panel positions, 0 to 3, named for the status, progress, messages
		/// and version panels declared further down.
		/// </summary>
		private const int PANEL_STATUS = 0;
		private const int PANEL_PROGRESS = 1;
		private const int PANEL_MESSAGES = 2;
		private const int PANEL_VERSION = 3;

		private MainSecuritySettings secSettings;
		private System.Data.DataSet dsTrips;
		private System.Data.DataSet dsBookings;
		/// <summary>
		/// These four report database settings, and the reports path after them, are filled only
		/// from the application config in the constructor; a missing key leaves the field null.
		/// </summary>
		private string _dbServer;
		private string _dbName;
		private string _dbUser;
		private string _dbPassword;
		/// <summary>
		/// Always ends with a backslash once the constructor gets past its assignment, so a file
		/// name can be appended directly.
		/// </summary>
		private string _reportPath;
		/// <summary>
		/// Created once in the constructor, so every use of this field within the form shares one
		/// instance.
		/// </summary>
		private CookieContainer cookies;
		private DateTime lastActivity;
		/// <summary>
		/// Built in the constructor around the trips grid, so it is only usable after
		/// InitializeComponent has created that grid.
		/// </summary>
		private TripInfo tripInfo;
		private bool SkipCheck;
		private C1.Win.C1FlexGrid.HitTestInfo HitInfo;
		private LogFile logFile;
		private Register regSettings;
		private Transaction currentTrans;
		private Transaction lastTrans;
		private CellStyle styleAvail;
		private CellStyle styleFull;
		private CellStyle styleNA;
		private CellStyle stylePriv;
		private CellStyle styleTent;
		private C1FlexGrid dragSource;
		private C1FlexGrid fgridReceipt;
		private DataSet dsReceipt;
		/// <summary>
		/// Opened against the lookup connection string, while connTrans below uses the separate
		/// transaction string; the two are set independently in the constructor.
		/// </summary>
		private System.Data.OleDb.OleDbConnection conn;
		private System.Drawing.Icon iconOnline;
		private System.Drawing.Icon iconOffline;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabBookings;
		private System.Windows.Forms.TabPage tabPOS;
		private System.Windows.Forms.MonthCalendar monthCalendar1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem4;
		private C1.Win.C1FlexGrid.C1FlexGrid fgridTrips;
		private C1.Win.C1FlexGrid.C1FlexGrid fgridBookings;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.MenuItem mnuLogin;
		private System.Windows.Forms.MenuItem mnuLogout;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckedListBox listFilter;
		private System.Windows.Forms.Label lblBookings;
		private System.Windows.Forms.MenuItem cMenuPrivate;
		private System.Windows.Forms.ContextMenu cTripMenu;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblTripNotes;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblTourNotes;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem cMenuGetBookings;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.Button btnBookingsNew;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lblDescr;
		private C1.Win.C1Input.C1NumericEdit numQty;
		private C1.Win.C1Input.C1NumericEdit numPrice;
		private System.Windows.Forms.Label label1;
		private C1.Win.C1List.C1Combo cboCategory;
		private System.Windows.Forms.Label lblDeposit;
		private C1.Win.C1Input.C1NumericEdit numDeposit;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblSubTotal;
		private System.Windows.Forms.Label lblTaxTotal;
		private System.Windows.Forms.GroupBox grpItem;
		private C1.Win.C1Input.C1NumericEdit numDiscAmt;
		private C1.Win.C1Input.C1NumericEdit numDiscPer;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Button btnPost;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblChangeDescr;
		private System.Windows.Forms.Label lblChange;
		private System.Windows.Forms.Panel panelChange;
		private System.Windows.Forms.Label lblTotalDue;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblTotal;
		private System.Windows.Forms.Label lblTotalDueDescr;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.GroupBox grpPayment;
		private System.Windows.Forms.Label lblPayDescr;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label18;
		private C1.Win.C1Input.C1NumericEdit numPayAmt;
		private C1.Win.C1List.C1Combo cboPayType;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem mnuFileOptions;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem mnuFileConnect;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.GroupBox grpLegend;
		private System.Windows.Forms.MenuItem mnuSearch;
		private System.Windows.Forms.MenuItem menuItem10;

		private Security tourSecurity;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Panel panelBookLegend;
		private System.Windows.Forms.PictureBox picBookLegend;
		private System.Windows.Forms.CheckBox chkUSD;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button btnLock;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem cMenuLocked;
		private System.Windows.Forms.MenuItem menuFileCloseRegister;

		/// <summary>
		/// Gets its connection string from the transaction entry of GlobalDefines, unlike conn,
		/// which uses the lookup entry.
		/// </summary>
		private System.Data.OleDb.OleDbConnection connTrans;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand3;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand3;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand3;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand3;
		private System.Data.OleDb.OleDbDataAdapter daINVD;
		private dsInvoice dsInvoice1;
		/// <summary>
		/// Each background thread handle starts as null until a thread object is assigned to it.
		/// </summary>
		private System.Threading.Thread pollThread = null;
		private System.Threading.Thread activityThread = null;
		private System.Threading.Thread invoiceThread = null;
		private System.Threading.Thread connStatusThread = null;
		private int manifestDownloaded = 0;

		/// <summary>
		/// Its AppStatus is set to Offline as the last step of the constructor, so it keeps its
		/// default if any earlier step throws.
		/// </summary>
		private GlobalDefines.Defines.AppSettings appSettings;
		private GlobalDefines.Defines.DBConnectionStrings dbConnStrings;

		private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand1;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand1;
		private System.Data.OleDb.OleDbDataAdapter daINVH;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand2;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand2;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand2;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand2;
		private System.Data.OleDb.OleDbDataAdapter daINVHJ;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand5;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand5;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand5;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand5;
		private System.Data.OleDb.OleDbDataAdapter daINVDJ;
		private dsJournal dsJournal1;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand4;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand4;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand4;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand4;
		private System.Data.OleDb.OleDbDataAdapter daPYMT;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand6;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand6;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand6;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand6;
		private System.Data.OleDb.OleDbDataAdapter daPYMTJ;
		private System.Windows.Forms.MenuItem mnuReprint;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.MenuItem menuMaintenance;
		private System.Windows.Forms.MenuItem menuPostInvoices;
		private System.Windows.Forms.MenuItem menuPrintCatSum;
		private System.Windows.Forms.StatusBarPanel panelStatus;
		private System.Windows.Forms.StatusBarPanel panelMessages;
		private System.Windows.Forms.StatusBarPanel panelVersion;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.StatusBarPanel panelProgress;
		private System.Windows.Forms.MenuItem menuRecalculate;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem menuReports;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuReportsFSheet;

		public Form1() {
			try {
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				//
				// Initialize connection strings.
				//
				dbConnStrings = GlobalDefines.Defines.GetConnectionStrings();

				// Both connections come from InitializeComponent and must exist before these
				// assignments; setting ConnectionString only configures them and does not open
				// either one.
				conn.ConnectionString = dbConnStrings.LookupConnection;
				connTrans.ConnectionString = dbConnStrings.TransConnection;

				// ConfigurationSettings.AppSettings returns null for a key that is absent, so a
				// missing report entry leaves its field null rather than raising an error here.
				_dbServer = System.Configuration.ConfigurationSettings.AppSettings["ReportDatasourceName"];
				_dbName = System.Configuration.ConfigurationSettings.AppSettings["ReportDatabaseName"];
				_dbUser = System.Configuration.ConfigurationSettings.AppSettings["ReportUser"];
				_dbPassword = System.Configuration.ConfigurationSettings.AppSettings["ReportPassword"];
				// String concatenation treats null as empty, so a missing ReportsPath yields just
				// "\", while a value such as C:\Reports becomes C:\Reports\.
				_reportPath = System.Configuration.ConfigurationSettings.AppSettings["ReportsPath"] + @"\";
				cookies = new CookieContainer();

				// Runs after the designer has created the controls, since it is called only once
				// InitializeComponent has returned.
				FillFilter();

				// The grid is passed by reference, so TripInfo is able to replace the fgridTrips
				// field itself as well as use the grid it points to.
				tripInfo = new TripInfo(ref fgridTrips);

				// The application always starts offline; this is the final statement in the try
				// block, so it is skipped whenever an earlier step fails.
				appSettings.AppStatus = GlobalDefines.Defines.ConnectionStatus.Offline;

			} catch (Exception e) {

				// Only the message text is shown and the exception is not rethrown. For example,
				// if GetConnectionStrings throws, neither connection string, none of the report
				// settings, the cookie container and the TripInfo are set, yet the form still
				// opens.
				MessageBox.Show(e.Message);
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Managed components are released only on an explicit Dispose call, where disposing is
			// true; on the finalizer path they are left alone because they may already have been
			// collected.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			// Called in both paths, so the base form always gets to release its own resources.
			base.Dispose( disposing );
		}
	}
}
