namespace TourClient
{
	public partial class Form1
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuLogin = new System.Windows.Forms.MenuItem();
			this.mnuLogout = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuFileConnect = new System.Windows.Forms.MenuItem();
			this.mnuFileOptions = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuFileCloseRegister = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.menuMaintenance = new System.Windows.Forms.MenuItem();
			this.menuPostInvoices = new System.Windows.Forms.MenuItem();
			this.menuPrintCatSum = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuRecalculate = new System.Windows.Forms.MenuItem();
			this.mnuSearch = new System.Windows.Forms.MenuItem();
			this.mnuReprint = new System.Windows.Forms.MenuItem();
			this.menuReports = new System.Windows.Forms.MenuItem();
			this.menuReportsFSheet = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.cTripMenu = new System.Windows.Forms.ContextMenu();
			this.cMenuGetBookings = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.cMenuPrivate = new System.Windows.Forms.MenuItem();
			this.cMenuLocked = new System.Windows.Forms.MenuItem();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPOS = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.grpItem = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cboCategory = new C1.Win.C1List.C1Combo();
			this.lblDescr = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.numPrice = new C1.Win.C1Input.C1NumericEdit();
			this.label8 = new System.Windows.Forms.Label();
			this.numQty = new C1.Win.C1Input.C1NumericEdit();
			this.lblDeposit = new System.Windows.Forms.Label();
			this.numDeposit = new C1.Win.C1Input.C1NumericEdit();
			this.label16 = new System.Windows.Forms.Label();
			this.numDiscPer = new C1.Win.C1Input.C1NumericEdit();
			this.label17 = new System.Windows.Forms.Label();
			this.numDiscAmt = new C1.Win.C1Input.C1NumericEdit();
			this.grpPayment = new System.Windows.Forms.GroupBox();
			this.label18 = new System.Windows.Forms.Label();
			this.cboPayType = new C1.Win.C1List.C1Combo();
			this.lblPayDescr = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.numPayAmt = new C1.Win.C1Input.C1NumericEdit();
			this.chkUSD = new System.Windows.Forms.CheckBox();
			this.fgridReceipt = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label10 = new System.Windows.Forms.Label();
			this.lblSubTotal = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.lblTaxTotal = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblTotal = new System.Windows.Forms.Label();
			this.lblTotalDueDescr = new System.Windows.Forms.Label();
			this.lblTotalDue = new System.Windows.Forms.Label();
			this.panelChange = new System.Windows.Forms.Panel();
			this.lblChangeDescr = new System.Windows.Forms.Label();
			this.lblChange = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btnPost = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpLegend = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.tabBookings = new System.Windows.Forms.TabPage();
			this.monthCalendar1 = new System.Windows.Forms.MonthCalendar();
			this.label2 = new System.Windows.Forms.Label();
			this.listFilter = new System.Windows.Forms.CheckedListBox();
			this.panelBookLegend = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label22 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.picBookLegend = new System.Windows.Forms.PictureBox();
			this.label26 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.fgridTrips = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.lblBookings = new System.Windows.Forms.Label();
			this.fgridBookings = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.lblTourNotes = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblTripNotes = new System.Windows.Forms.Label();
			this.btnBookingsNew = new System.Windows.Forms.Button();
			this.btnLock = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.panelStatus = new System.Windows.Forms.StatusBarPanel();
			this.panelProgress = new System.Windows.Forms.StatusBarPanel();
			this.panelMessages = new System.Windows.Forms.StatusBarPanel();
			this.panelVersion = new System.Windows.Forms.StatusBarPanel();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.conn = new System.Data.OleDb.OleDbConnection();
			this.connTrans = new System.Data.OleDb.OleDbConnection();
			this.dsInvoice1 = new TourClient.dsInvoice();
			this.dsJournal1 = new TourClient.dsJournal();
			this.daINVH = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbInsertCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand1 = new System.Data.OleDb.OleDbCommand();
			this.daINVHJ = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbInsertCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand2 = new System.Data.OleDb.OleDbCommand();
			this.daINVD = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbInsertCommand3 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand3 = new System.Data.OleDb.OleDbCommand();
			this.daPYMT = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbInsertCommand4 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand4 = new System.Data.OleDb.OleDbCommand();
			this.daINVDJ = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbInsertCommand5 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand5 = new System.Data.OleDb.OleDbCommand();
			this.daPYMTJ = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbInsertCommand6 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand6 = new System.Data.OleDb.OleDbCommand();
			this.tabControl1.SuspendLayout();
			this.tabPOS.SuspendLayout();
			this.panel2.SuspendLayout();
			this.grpItem.SuspendLayout();
			this.grpPayment.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelChange.SuspendLayout();
			this.panel3.SuspendLayout();
			this.grpLegend.SuspendLayout();
			this.tabBookings.SuspendLayout();
			this.panelBookLegend.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cboCategory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPrice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numQty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDeposit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDiscPer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDiscAmt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboPayType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPayAmt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fgridReceipt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picBookLegend)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fgridTrips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fgridBookings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelProgress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelMessages)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelVersion)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsInvoice1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsJournal1)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItem1,
				this.menuMaintenance,
				this.mnuSearch,
				this.mnuReprint,
				this.menuReports,
				this.menuItem5});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnuLogin,
				this.mnuLogout,
				this.menuItem2,
				this.mnuFileConnect,
				this.mnuFileOptions,
				this.menuItem6,
				this.menuFileCloseRegister,
				this.menuItem3,
				this.mnuExit,
				this.menuItem12,
				this.menuItem13});
			this.menuItem1.Text = "&File";
			// 
			// mnuLogin
			// 
			this.mnuLogin.Index = 0;
			this.mnuLogin.Text = "&Login";
			this.mnuLogin.Click += new System.EventHandler(this.mnuLogin_Click);
			// 
			// mnuLogout
			// 
			this.mnuLogout.Enabled = false;
			this.mnuLogout.Index = 1;
			this.mnuLogout.Text = "Log&out";
			this.mnuLogout.Click += new System.EventHandler(this.mnuLogout_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "-";
			// 
			// mnuFileConnect
			// 
			this.mnuFileConnect.Index = 3;
			this.mnuFileConnect.Text = "&Connect";
			this.mnuFileConnect.Click += new System.EventHandler(this.mnuFileConnect_Click);
			// 
			// mnuFileOptions
			// 
			this.mnuFileOptions.Index = 4;
			this.mnuFileOptions.Text = "&Options...";
			this.mnuFileOptions.Click += new System.EventHandler(this.menuFileOptions_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 5;
			this.menuItem6.Text = "-";
			// 
			// menuFileCloseRegister
			// 
			this.menuFileCloseRegister.Index = 6;
			this.menuFileCloseRegister.Text = "Close &Register";
			this.menuFileCloseRegister.Click += new System.EventHandler(this.menuFileCloseRegister_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 7;
			this.menuItem3.Text = "-";
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 8;
			this.mnuExit.Text = "E&xit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 9;
			this.menuItem12.Text = "-";
			this.menuItem12.Visible = false;
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 10;
			this.menuItem13.Text = "-";
			this.menuItem13.Visible = false;
			// 
			// menuMaintenance
			// 
			this.menuMaintenance.Index = 1;
			this.menuMaintenance.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuPostInvoices,
				this.menuPrintCatSum,
				this.menuItem7,
				this.menuRecalculate,
				this.menuItem14,
				this.menuItem15});
			this.menuMaintenance.Text = "&Maintenance";
			// 
			// menuPostInvoices
			// 
			this.menuPostInvoices.Index = 0;
			this.menuPostInvoices.Text = "&Post Invoices";
			this.menuPostInvoices.Click += new System.EventHandler(this.menuPostInvoices_Click);
			// 
			// menuPrintCatSum
			// 
			this.menuPrintCatSum.Index = 1;
			this.menuPrintCatSum.Text = "&Category Summary...";
			this.menuPrintCatSum.Click += new System.EventHandler(this.menuPrintCatSum_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 2;
			this.menuItem7.Text = "-";
			// 
			// menuRecalculate
			// 
			this.menuRecalculate.Enabled = false;
			this.menuRecalculate.Index = 3;
			this.menuRecalculate.Text = "&Recalculate Trip Total";
			this.menuRecalculate.Click += new System.EventHandler(this.menuRecalculate_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 4;
			this.menuItem14.Text = "-";
			this.menuItem14.Visible = false;
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 5;
			this.menuItem15.Text = "-";
			this.menuItem15.Visible = false;
			// 
			// mnuSearch
			// 
			this.mnuSearch.Index = 2;
			this.mnuSearch.Text = "&Search";
			this.mnuSearch.Click += new System.EventHandler(this.mnuSearch_Click);
			// 
			// mnuReprint
			// 
			this.mnuReprint.Index = 3;
			this.mnuReprint.Text = "Re&print";
			this.mnuReprint.Click += new System.EventHandler(this.mnuReprint_Click);
			// 
			// menuReports
			// 
			this.menuReports.Index = 4;
			this.menuReports.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuReportsFSheet,
				this.menuItem16});
			this.menuReports.Text = "Re&ports";
			// 
			// menuReportsFSheet
			// 
			this.menuReportsFSheet.Index = 0;
			this.menuReportsFSheet.Text = "&Function Sheet";
			this.menuReportsFSheet.Click += new System.EventHandler(this.menuReportsFSheet_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 1;
			this.menuItem16.Text = "-";
			this.menuItem16.Visible = false;
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 5;
			this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItem4,
				this.menuItem9,
				this.menuItem10,
				this.menuItem11});
			this.menuItem5.Text = "&Help";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 0;
			this.menuItem4.Text = "&About";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 1;
			this.menuItem9.Text = "-";
			this.menuItem9.Visible = false;
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 2;
			this.menuItem10.Text = "-";
			this.menuItem10.Visible = false;
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 3;
			this.menuItem11.Text = "-";
			this.menuItem11.Visible = false;
			// 
			// cTripMenu
			// 
			this.cTripMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.cMenuGetBookings,
				this.menuItem8,
				this.cMenuPrivate,
				this.cMenuLocked});
			// 
			// cMenuGetBookings
			// 
			this.cMenuGetBookings.Enabled = false;
			this.cMenuGetBookings.Index = 0;
			this.cMenuGetBookings.Text = "&Get Bookings";
			this.cMenuGetBookings.Click += new System.EventHandler(this.cMenuGetBookings_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 1;
			this.menuItem8.Text = "-";
			// 
			// cMenuPrivate
			// 
			this.cMenuPrivate.Enabled = false;
			this.cMenuPrivate.Index = 2;
			this.cMenuPrivate.Text = "&Private";
			this.cMenuPrivate.Click += new System.EventHandler(this.cMenuPrivate_Click);
			// 
			// cMenuLocked
			// 
			this.cMenuLocked.Enabled = false;
			this.cMenuLocked.Index = 3;
			this.cMenuLocked.Text = "&Locked";
			this.cMenuLocked.Click += new System.EventHandler(this.cMenuLocked_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPOS);
			this.tabControl1.Controls.Add(this.tabBookings);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Enabled = false;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(1000, 651);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPOS
			// 
			this.tabPOS.Controls.Add(this.grpLegend);
			this.tabPOS.Controls.Add(this.panel3);
			this.tabPOS.Controls.Add(this.groupBox2);
			this.tabPOS.Controls.Add(this.fgridReceipt);
			this.tabPOS.Controls.Add(this.panel2);
			this.tabPOS.Location = new System.Drawing.Point(4, 22);
			this.tabPOS.Name = "tabPOS";
			this.tabPOS.Size = new System.Drawing.Size(992, 625);
			this.tabPOS.TabIndex = 0;
			this.tabPOS.Text = "Point of Sale (F5)";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.grpPayment);
			this.panel2.Controls.Add(this.grpItem);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(992, 120);
			this.panel2.TabIndex = 0;
			// 
			// grpItem
			// 
			this.grpItem.Controls.Add(this.numDiscAmt);
			this.grpItem.Controls.Add(this.label17);
			this.grpItem.Controls.Add(this.numDiscPer);
			this.grpItem.Controls.Add(this.label16);
			this.grpItem.Controls.Add(this.numDeposit);
			this.grpItem.Controls.Add(this.lblDeposit);
			this.grpItem.Controls.Add(this.numQty);
			this.grpItem.Controls.Add(this.label8);
			this.grpItem.Controls.Add(this.numPrice);
			this.grpItem.Controls.Add(this.label7);
			this.grpItem.Controls.Add(this.lblDescr);
			this.grpItem.Controls.Add(this.cboCategory);
			this.grpItem.Controls.Add(this.label1);
			this.grpItem.Location = new System.Drawing.Point(8, 4);
			this.grpItem.Name = "grpItem";
			this.grpItem.Size = new System.Drawing.Size(480, 110);
			this.grpItem.TabIndex = 0;
			this.grpItem.TabStop = false;
			this.grpItem.Text = "Item";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Category:";
			// 
			// cboCategory
			// 
			this.cboCategory.Location = new System.Drawing.Point(76, 20);
			this.cboCategory.Name = "cboCategory";
			this.cboCategory.Size = new System.Drawing.Size(120, 21);
			this.cboCategory.TabIndex = 1;
			this.cboCategory.RowChange += new System.EventHandler(this.cboCategory_RowChange);
			// 
			// lblDescr
			// 
			this.lblDescr.Location = new System.Drawing.Point(204, 22);
			this.lblDescr.Name = "lblDescr";
			this.lblDescr.Size = new System.Drawing.Size(268, 20);
			this.lblDescr.TabIndex = 2;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 52);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 20);
			this.label7.TabIndex = 3;
			this.label7.Text = "Price:";
			// 
			// numPrice
			// 
			this.numPrice.Location = new System.Drawing.Point(76, 50);
			this.numPrice.Name = "numPrice";
			this.numPrice.Size = new System.Drawing.Size(100, 20);
			this.numPrice.TabIndex = 4;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(188, 52);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(40, 20);
			this.label8.TabIndex = 5;
			this.label8.Text = "Qty:";
			// 
			// numQty
			// 
			this.numQty.Location = new System.Drawing.Point(232, 50);
			this.numQty.Name = "numQty";
			this.numQty.Size = new System.Drawing.Size(60, 20);
			this.numQty.TabIndex = 6;
			// 
			// lblDeposit
			// 
			this.lblDeposit.Location = new System.Drawing.Point(304, 52);
			this.lblDeposit.Name = "lblDeposit";
			this.lblDeposit.Size = new System.Drawing.Size(56, 20);
			this.lblDeposit.TabIndex = 7;
			this.lblDeposit.Text = "Deposit:";
			// 
			// numDeposit
			// 
			this.numDeposit.Location = new System.Drawing.Point(364, 50);
			this.numDeposit.Name = "numDeposit";
			this.numDeposit.Size = new System.Drawing.Size(100, 20);
			this.numDeposit.TabIndex = 8;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 82);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(64, 20);
			this.label16.TabIndex = 9;
			this.label16.Text = "Disc. %:";
			// 
			// numDiscPer
			// 
			this.numDiscPer.Location = new System.Drawing.Point(76, 80);
			this.numDiscPer.Name = "numDiscPer";
			this.numDiscPer.Size = new System.Drawing.Size(100, 20);
			this.numDiscPer.TabIndex = 10;
			this.numDiscPer.ValueChanged += new System.EventHandler(this.numDiscPer_ValueChanged);
			this.numDiscPer.TextChanged += new System.EventHandler(this.numDiscPer_TextChanged);
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(188, 82);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(64, 20);
			this.label17.TabIndex = 11;
			this.label17.Text = "Disc. Amt:";
			// 
			// numDiscAmt
			// 
			this.numDiscAmt.Location = new System.Drawing.Point(256, 80);
			this.numDiscAmt.Name = "numDiscAmt";
			this.numDiscAmt.Size = new System.Drawing.Size(100, 20);
			this.numDiscAmt.TabIndex = 12;
			this.numDiscAmt.TextChanged += new System.EventHandler(this.numDiscAmt_TextChanged);
			// 
			// grpPayment
			// 
			this.grpPayment.Controls.Add(this.chkUSD);
			this.grpPayment.Controls.Add(this.numPayAmt);
			this.grpPayment.Controls.Add(this.label19);
			this.grpPayment.Controls.Add(this.lblPayDescr);
			this.grpPayment.Controls.Add(this.cboPayType);
			this.grpPayment.Controls.Add(this.label18);
			this.grpPayment.Enabled = false;
			this.grpPayment.Location = new System.Drawing.Point(496, 4);
			this.grpPayment.Name = "grpPayment";
			this.grpPayment.Size = new System.Drawing.Size(488, 110);
			this.grpPayment.TabIndex = 1;
			this.grpPayment.TabStop = false;
			this.grpPayment.Text = "Payment";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 22);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(64, 20);
			this.label18.TabIndex = 0;
			this.label18.Text = "Type:";
			// 
			// cboPayType
			// 
			this.cboPayType.Location = new System.Drawing.Point(76, 20);
			this.cboPayType.Name = "cboPayType";
			this.cboPayType.Size = new System.Drawing.Size(120, 21);
			this.cboPayType.TabIndex = 1;
			this.cboPayType.RowChange += new System.EventHandler(this.cboPayType_RowChange);
			this.cboPayType.SelectedValueChanged += new System.EventHandler(this.cboPayType_SelectedValueChanged);
			// 
			// lblPayDescr
			// 
			this.lblPayDescr.Location = new System.Drawing.Point(204, 22);
			this.lblPayDescr.Name = "lblPayDescr";
			this.lblPayDescr.Size = new System.Drawing.Size(276, 20);
			this.lblPayDescr.TabIndex = 2;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(8, 52);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(64, 20);
			this.label19.TabIndex = 3;
			this.label19.Text = "Amount:";
			// 
			// numPayAmt
			// 
			this.numPayAmt.Location = new System.Drawing.Point(76, 50);
			this.numPayAmt.Name = "numPayAmt";
			this.numPayAmt.Size = new System.Drawing.Size(100, 20);
			this.numPayAmt.TabIndex = 4;
			// 
			// chkUSD
			// 
			this.chkUSD.Location = new System.Drawing.Point(204, 50);
			this.chkUSD.Name = "chkUSD";
			this.chkUSD.Size = new System.Drawing.Size(120, 22);
			this.chkUSD.TabIndex = 5;
			this.chkUSD.Text = "US Dollars";
			// 
			// fgridReceipt
			// 
			this.fgridReceipt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fgridReceipt.AllowDelete = true;
			this.fgridReceipt.Location = new System.Drawing.Point(8, 124);
			this.fgridReceipt.Name = "fgridReceipt";
			this.fgridReceipt.Size = new System.Drawing.Size(700, 493);
			this.fgridReceipt.TabIndex = 2;
			this.fgridReceipt.BeforeDeleteRow += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgridReceipt_BeforeDeleteRow);
			this.fgridReceipt.AfterDeleteRow += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgridReceipt_AfterDeleteRow);
			this.fgridReceipt.DoubleClick += new System.EventHandler(this.fgridReceipt_DoubleClick);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.panelChange);
			this.groupBox2.Controls.Add(this.panel1);
			this.groupBox2.Location = new System.Drawing.Point(716, 124);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(268, 180);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Totals";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lblTotalDue);
			this.panel1.Controls.Add(this.lblTotalDueDescr);
			this.panel1.Controls.Add(this.lblTotal);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.lblTaxTotal);
			this.panel1.Controls.Add(this.label12);
			this.panel1.Controls.Add(this.lblSubTotal);
			this.panel1.Controls.Add(this.label10);
			this.panel1.Location = new System.Drawing.Point(8, 18);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(252, 116);
			this.panel1.TabIndex = 0;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(0, 0);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(110, 24);
			this.label10.TabIndex = 0;
			this.label10.Text = "Sub Total:";
			// 
			// lblSubTotal
			// 
			this.lblSubTotal.Location = new System.Drawing.Point(120, 0);
			this.lblSubTotal.Name = "lblSubTotal";
			this.lblSubTotal.Size = new System.Drawing.Size(128, 24);
			this.lblSubTotal.TabIndex = 1;
			this.lblSubTotal.Text = "0.00";
			this.lblSubTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(0, 28);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(110, 24);
			this.label12.TabIndex = 2;
			this.label12.Text = "Tax:";
			// 
			// lblTaxTotal
			// 
			this.lblTaxTotal.Location = new System.Drawing.Point(120, 28);
			this.lblTaxTotal.Name = "lblTaxTotal";
			this.lblTaxTotal.Size = new System.Drawing.Size(128, 24);
			this.lblTaxTotal.TabIndex = 3;
			this.lblTaxTotal.Text = "0.00";
			this.lblTaxTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(0, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(110, 24);
			this.label5.TabIndex = 4;
			this.label5.Text = "Total:";
			// 
			// lblTotal
			// 
			this.lblTotal.Location = new System.Drawing.Point(120, 56);
			this.lblTotal.Name = "lblTotal";
			this.lblTotal.Size = new System.Drawing.Size(128, 24);
			this.lblTotal.TabIndex = 5;
			this.lblTotal.Text = "0.00";
			this.lblTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblTotalDueDescr
			// 
			this.lblTotalDueDescr.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.lblTotalDueDescr.Location = new System.Drawing.Point(0, 84);
			this.lblTotalDueDescr.Name = "lblTotalDueDescr";
			this.lblTotalDueDescr.Size = new System.Drawing.Size(120, 28);
			this.lblTotalDueDescr.TabIndex = 6;
			this.lblTotalDueDescr.Text = "Total Due:";
			// 
			// lblTotalDue
			// 
			this.lblTotalDue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.lblTotalDue.Location = new System.Drawing.Point(120, 84);
			this.lblTotalDue.Name = "lblTotalDue";
			this.lblTotalDue.Size = new System.Drawing.Size(128, 28);
			this.lblTotalDue.TabIndex = 7;
			this.lblTotalDue.Text = "0.00";
			this.lblTotalDue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panelChange
			// 
			this.panelChange.BackColor = System.Drawing.Color.LightYellow;
			this.panelChange.Controls.Add(this.lblChange);
			this.panelChange.Controls.Add(this.lblChangeDescr);
			this.panelChange.Location = new System.Drawing.Point(8, 138);
			this.panelChange.Name = "panelChange";
			this.panelChange.Size = new System.Drawing.Size(252, 34);
			this.panelChange.TabIndex = 1;
			this.panelChange.Visible = false;
			// 
			// lblChangeDescr
			// 
			this.lblChangeDescr.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.lblChangeDescr.Location = new System.Drawing.Point(0, 4);
			this.lblChangeDescr.Name = "lblChangeDescr";
			this.lblChangeDescr.Size = new System.Drawing.Size(120, 26);
			this.lblChangeDescr.TabIndex = 0;
			this.lblChangeDescr.Text = "Change:";
			// 
			// lblChange
			// 
			this.lblChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.lblChange.Location = new System.Drawing.Point(120, 4);
			this.lblChange.Name = "lblChange";
			this.lblChange.Size = new System.Drawing.Size(128, 26);
			this.lblChange.TabIndex = 1;
			this.lblChange.Text = "0.00";
			this.lblChange.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panel3
			// 
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.panel3.Controls.Add(this.btnCancel);
			this.panel3.Controls.Add(this.btnPost);
			this.panel3.Location = new System.Drawing.Point(716, 312);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(268, 44);
			this.panel3.TabIndex = 4;
			// 
			// btnPost
			// 
			this.btnPost.Enabled = false;
			this.btnPost.Location = new System.Drawing.Point(0, 4);
			this.btnPost.Name = "btnPost";
			this.btnPost.Size = new System.Drawing.Size(128, 36);
			this.btnPost.TabIndex = 0;
			this.btnPost.Text = "&Post (F8)";
			this.btnPost.Click += new System.EventHandler(this.btnPost_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Enabled = false;
			this.btnCancel.Location = new System.Drawing.Point(140, 4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(128, 36);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "&Cancel (F7)";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// grpLegend
			// 
			this.grpLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.grpLegend.Controls.Add(this.label21);
			this.grpLegend.Controls.Add(this.label20);
			this.grpLegend.Controls.Add(this.label15);
			this.grpLegend.Controls.Add(this.label14);
			this.grpLegend.Controls.Add(this.label13);
			this.grpLegend.Controls.Add(this.label11);
			this.grpLegend.Controls.Add(this.label9);
			this.grpLegend.Controls.Add(this.label6);
			this.grpLegend.Location = new System.Drawing.Point(716, 364);
			this.grpLegend.Name = "grpLegend";
			this.grpLegend.Size = new System.Drawing.Size(268, 200);
			this.grpLegend.TabIndex = 5;
			this.grpLegend.TabStop = false;
			this.grpLegend.Text = "Keys";
			this.grpLegend.Visible = false;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 20);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(252, 20);
			this.label6.TabIndex = 0;
			this.label6.Text = "F2  Item entry";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 42);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(252, 20);
			this.label9.TabIndex = 1;
			this.label9.Text = "F3  Payment entry";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 64);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(252, 20);
			this.label11.TabIndex = 2;
			this.label11.Text = "F5 / F6  Point of sale / Bookings";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 86);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(252, 20);
			this.label13.TabIndex = 3;
			this.label13.Text = "F7  Cancel the sale";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 108);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(252, 20);
			this.label14.TabIndex = 4;
			this.label14.Text = "F8  Post the sale";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 130);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(252, 20);
			this.label15.TabIndex = 5;
			this.label15.Text = "F9  Reprint the last sale";
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(8, 152);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(252, 20);
			this.label20.TabIndex = 6;
			this.label20.Text = "F12  Refund the next line";
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(8, 174);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(252, 20);
			this.label21.TabIndex = 7;
			this.label21.Text = "Enter  Add the line or payment";
			// 
			// tabBookings
			// 
			this.tabBookings.Controls.Add(this.panelBookLegend);
			this.tabBookings.Controls.Add(this.btnPrint);
			this.tabBookings.Controls.Add(this.btnLock);
			this.tabBookings.Controls.Add(this.btnBookingsNew);
			this.tabBookings.Controls.Add(this.groupBox1);
			this.tabBookings.Controls.Add(this.fgridBookings);
			this.tabBookings.Controls.Add(this.lblBookings);
			this.tabBookings.Controls.Add(this.fgridTrips);
			this.tabBookings.Controls.Add(this.listFilter);
			this.tabBookings.Controls.Add(this.label2);
			this.tabBookings.Controls.Add(this.monthCalendar1);
			this.tabBookings.Location = new System.Drawing.Point(4, 22);
			this.tabBookings.Name = "tabBookings";
			this.tabBookings.Size = new System.Drawing.Size(992, 625);
			this.tabBookings.TabIndex = 1;
			this.tabBookings.Text = "Bookings (F6)";
			// 
			// monthCalendar1
			// 
			this.monthCalendar1.AllowDrop = true;
			this.monthCalendar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.monthCalendar1.Location = new System.Drawing.Point(8, 8);
			this.monthCalendar1.MaxSelectionCount = 1;
			this.monthCalendar1.Name = "monthCalendar1";
			this.monthCalendar1.TabIndex = 0;
			this.monthCalendar1.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar1_DateSelected);
			this.monthCalendar1.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar1_DateChanged);
			this.monthCalendar1.DragOver += new System.Windows.Forms.DragEventHandler(this.monthCalendar1_DragOver);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 180);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(228, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Equipment:";
			// 
			// listFilter
			// 
			this.listFilter.CheckOnClick = true;
			this.listFilter.Location = new System.Drawing.Point(8, 198);
			this.listFilter.Name = "listFilter";
			this.listFilter.Size = new System.Drawing.Size(228, 154);
			this.listFilter.TabIndex = 2;
			this.listFilter.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listFilter_ItemCheck);
			// 
			// panelBookLegend
			// 
			this.panelBookLegend.Controls.Add(this.groupBox3);
			this.panelBookLegend.Location = new System.Drawing.Point(8, 360);
			this.panelBookLegend.Name = "panelBookLegend";
			this.panelBookLegend.Size = new System.Drawing.Size(228, 200);
			this.panelBookLegend.TabIndex = 3;
			this.panelBookLegend.Visible = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label28);
			this.groupBox3.Controls.Add(this.label27);
			this.groupBox3.Controls.Add(this.label26);
			this.groupBox3.Controls.Add(this.picBookLegend);
			this.groupBox3.Controls.Add(this.label25);
			this.groupBox3.Controls.Add(this.label24);
			this.groupBox3.Controls.Add(this.label23);
			this.groupBox3.Controls.Add(this.label22);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(228, 200);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Legend";
			// 
			// label22
			// 
			this.label22.BackColor = System.Drawing.Color.White;
			this.label22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label22.Location = new System.Drawing.Point(8, 20);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(100, 20);
			this.label22.TabIndex = 0;
			this.label22.Text = "Available";
			// 
			// label23
			// 
			this.label23.BackColor = System.Drawing.Color.LightCoral;
			this.label23.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label23.Location = new System.Drawing.Point(116, 20);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(100, 20);
			this.label23.TabIndex = 1;
			this.label23.Text = "Full";
			// 
			// label24
			// 
			this.label24.BackColor = System.Drawing.Color.Khaki;
			this.label24.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label24.Location = new System.Drawing.Point(8, 46);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(100, 20);
			this.label24.TabIndex = 2;
			this.label24.Text = "Private";
			// 
			// label25
			// 
			this.label25.BackColor = System.Drawing.Color.LightSteelBlue;
			this.label25.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label25.Location = new System.Drawing.Point(116, 46);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(100, 20);
			this.label25.TabIndex = 3;
			this.label25.Text = "Tentative";
			// 
			// picBookLegend
			// 
			this.picBookLegend.Location = new System.Drawing.Point(8, 76);
			this.picBookLegend.Name = "picBookLegend";
			this.picBookLegend.Size = new System.Drawing.Size(16, 16);
			this.picBookLegend.TabIndex = 4;
			this.picBookLegend.TabStop = false;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(30, 76);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(186, 20);
			this.label26.TabIndex = 5;
			this.label26.Text = "Locked";
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(8, 104);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(208, 20);
			this.label27.TabIndex = 6;
			this.label27.Text = "Insert  New booking";
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(8, 128);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(208, 60);
			this.label28.TabIndex = 7;
			this.label28.Text = "Drag a booking\'s row header onto a trip to move it; hold Ctrl over a date to change the day";
			// 
			// fgridTrips
			// 
			this.fgridTrips.AllowDrop = true;
			this.fgridTrips.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fgridTrips.ContextMenu = this.cTripMenu;
			this.fgridTrips.Location = new System.Drawing.Point(244, 8);
			this.fgridTrips.Name = "fgridTrips";
			this.fgridTrips.Size = new System.Drawing.Size(740, 300);
			this.fgridTrips.TabIndex = 4;
			this.fgridTrips.Click += new System.EventHandler(this.fgridTrips_Click);
			this.fgridTrips.DoubleClick += new System.EventHandler(this.fgridTrips_DoubleClick);
			this.fgridTrips.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.fgridTrips_BeforeMouseDown);
			this.fgridTrips.DragOver += new System.Windows.Forms.DragEventHandler(this.fgridTrips_DragOver);
			this.fgridTrips.DragDrop += new System.Windows.Forms.DragEventHandler(this.fgridTrips_DragDrop);
			// 
			// lblBookings
			// 
			this.lblBookings.Location = new System.Drawing.Point(244, 316);
			this.lblBookings.Name = "lblBookings";
			this.lblBookings.Size = new System.Drawing.Size(500, 18);
			this.lblBookings.TabIndex = 5;
			this.lblBookings.Text = "Bookings";
			// 
			// fgridBookings
			// 
			this.fgridBookings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fgridBookings.Location = new System.Drawing.Point(244, 336);
			this.fgridBookings.Name = "fgridBookings";
			this.fgridBookings.Size = new System.Drawing.Size(500, 281);
			this.fgridBookings.TabIndex = 6;
			this.fgridBookings.DoubleClick += new System.EventHandler(this.fgridBookings_DoubleClick);
			this.fgridBookings.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.fgridBookings_BeforeMouseDown);
			this.fgridBookings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fgridBookings_KeyDown);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.lblTripNotes);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.lblTourNotes);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new System.Drawing.Point(752, 316);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(232, 257);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Additional Info:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 18);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(216, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "Tour Notes:";
			// 
			// lblTourNotes
			// 
			this.lblTourNotes.Location = new System.Drawing.Point(8, 36);
			this.lblTourNotes.Name = "lblTourNotes";
			this.lblTourNotes.Size = new System.Drawing.Size(216, 90);
			this.lblTourNotes.TabIndex = 1;
			this.lblTourNotes.MouseHover += new System.EventHandler(this.lblTourNotes_MouseHover);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 132);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(216, 16);
			this.label4.TabIndex = 2;
			this.label4.Text = "Trip Notes:";
			// 
			// lblTripNotes
			// 
			this.lblTripNotes.Location = new System.Drawing.Point(8, 150);
			this.lblTripNotes.Name = "lblTripNotes";
			this.lblTripNotes.Size = new System.Drawing.Size(216, 90);
			this.lblTripNotes.TabIndex = 3;
			// 
			// btnBookingsNew
			// 
			this.btnBookingsNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBookingsNew.Enabled = false;
			this.btnBookingsNew.Location = new System.Drawing.Point(752, 581);
			this.btnBookingsNew.Name = "btnBookingsNew";
			this.btnBookingsNew.Size = new System.Drawing.Size(100, 36);
			this.btnBookingsNew.TabIndex = 8;
			this.btnBookingsNew.Text = "&New Booking";
			this.toolTip1.SetToolTip(this.btnBookingsNew, "Add a booking to the selected trip (Insert)");
			this.btnBookingsNew.Click += new System.EventHandler(this.btnBookingsNew_Click);
			// 
			// btnLock
			// 
			this.btnLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLock.Enabled = false;
			this.btnLock.ImageIndex = 5;
			this.btnLock.ImageList = this.imageList1;
			this.btnLock.Location = new System.Drawing.Point(860, 581);
			this.btnLock.Name = "btnLock";
			this.btnLock.Size = new System.Drawing.Size(40, 36);
			this.btnLock.TabIndex = 9;
			this.toolTip1.SetToolTip(this.btnLock, "Lock or unlock the selected trip");
			this.btnLock.Click += new System.EventHandler(this.btnLock_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPrint.Location = new System.Drawing.Point(908, 581);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(76, 36);
			this.btnPrint.TabIndex = 10;
			this.btnPrint.Text = "&Function Sheet";
			this.toolTip1.SetToolTip(this.btnPrint, "Preview the function sheet of the selected trip");
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 651);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				this.panelStatus,
				this.panelProgress,
				this.panelMessages,
				this.panelVersion});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(1000, 22);
			this.statusBar1.TabIndex = 1;
			this.statusBar1.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.statusBar1_DrawItem);
			// 
			// panelStatus
			// 
			this.panelStatus.Width = 150;
			// 
			// panelProgress
			// 
			this.panelProgress.Width = 300;
			// 
			// panelMessages
			// 
			this.panelMessages.Width = 400;
			// 
			// panelVersion
			// 
			this.panelVersion.Width = 150;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(297, 656);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(296, 14);
			this.progressBar1.TabIndex = 2;
			this.progressBar1.Visible = false;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			for (int i = 0; i < 7; i++)
				this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
			// 
			// imageList2
			// 
			this.imageList2.ImageSize = new System.Drawing.Size(32, 16);
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.Add(new System.Drawing.Bitmap(32, 16));
			// 
			// conn
			// 
			this.conn.ConnectionString = "";
			// 
			// connTrans
			// 
			this.connTrans.ConnectionString = "";
			// 
			// dsInvoice1
			// 
			this.dsInvoice1.DataSetName = "dsInvoice";
			this.dsInvoice1.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// dsJournal1
			// 
			this.dsJournal1.DataSetName = "dsJournal";
			this.dsJournal1.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// daINVH
			// 
			this.daINVH.InsertCommand = this.oleDbInsertCommand1;
			this.daINVH.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
				new System.Data.Common.DataTableMapping("Table", "TMINVH")});
			this.daINVH.UpdateCommand = this.oleDbUpdateCommand1;
			// 
			// oleDbInsertCommand1
			// 
			this.oleDbInsertCommand1.CommandText = "INSERT INTO TMINVH (IDREG, TRANSDATE, TRANSTIME, CODETAXGRP, CODETAX1, CODETAX2, CODETAX3, CODETAX4, CODETAX5, TAXSTTS1, TAXSTTS2, TAXSTTS3, TAXSTTS4, TAXSTTS5, BASETAX1, BASETAX2, BASETAX3, BASETAX4, BASETAX5, AMTTAX1, AMTTAX2, AMTTAX3, AMTTAX4, AMTTAX5, SUBTOTAL, TOTAL, TOTALPAID, USERNAME, LOCATION, TICKCNT) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
			this.oleDbInsertCommand1.Connection = this.connTrans;
			this.oleDbInsertCommand1.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
				new System.Data.OleDb.OleDbParameter("IDREG", System.Data.OleDb.OleDbType.VarWChar, 60, "IDREG"),
				new System.Data.OleDb.OleDbParameter("TRANSDATE", System.Data.OleDb.OleDbType.Decimal, 0, "TRANSDATE"),
				new System.Data.OleDb.OleDbParameter("TRANSTIME", System.Data.OleDb.OleDbType.Decimal, 0, "TRANSTIME"),
				new System.Data.OleDb.OleDbParameter("CODETAXGRP", System.Data.OleDb.OleDbType.VarWChar, 60, "CODETAXGRP"),
				new System.Data.OleDb.OleDbParameter("CODETAX1", System.Data.OleDb.OleDbType.VarWChar, 60, "CODETAX1"),
				new System.Data.OleDb.OleDbParameter("CODETAX2", System.Data.OleDb.OleDbType.VarWChar, 60, "CODETAX2"),
				new System.Data.OleDb.OleDbParameter("CODETAX3", System.Data.OleDb.OleDbType.VarWChar, 60, "CODETAX3"),
				new System.Data.OleDb.OleDbParameter("CODETAX4", System.Data.OleDb.OleDbType.VarWChar, 60, "CODETAX4"),
				new System.Data.OleDb.OleDbParameter("CODETAX5", System.Data.OleDb.OleDbType.VarWChar, 60, "CODETAX5"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS1", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS1"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS2", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS2"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS3", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS3"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS4", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS4"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS5", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS5"),
				new System.Data.OleDb.OleDbParameter("BASETAX1", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX1"),
				new System.Data.OleDb.OleDbParameter("BASETAX2", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX2"),
				new System.Data.OleDb.OleDbParameter("BASETAX3", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX3"),
				new System.Data.OleDb.OleDbParameter("BASETAX4", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX4"),
				new System.Data.OleDb.OleDbParameter("BASETAX5", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX5"),
				new System.Data.OleDb.OleDbParameter("AMTTAX1", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX1"),
				new System.Data.OleDb.OleDbParameter("AMTTAX2", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX2"),
				new System.Data.OleDb.OleDbParameter("AMTTAX3", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX3"),
				new System.Data.OleDb.OleDbParameter("AMTTAX4", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX4"),
				new System.Data.OleDb.OleDbParameter("AMTTAX5", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX5"),
				new System.Data.OleDb.OleDbParameter("SUBTOTAL", System.Data.OleDb.OleDbType.Decimal, 0, "SUBTOTAL"),
				new System.Data.OleDb.OleDbParameter("TOTAL", System.Data.OleDb.OleDbType.Decimal, 0, "TOTAL"),
				new System.Data.OleDb.OleDbParameter("TOTALPAID", System.Data.OleDb.OleDbType.Decimal, 0, "TOTALPAID"),
				new System.Data.OleDb.OleDbParameter("USERNAME", System.Data.OleDb.OleDbType.VarWChar, 60, "USERNAME"),
				new System.Data.OleDb.OleDbParameter("LOCATION", System.Data.OleDb.OleDbType.VarWChar, 60, "LOCATION"),
				new System.Data.OleDb.OleDbParameter("TICKCNT", System.Data.OleDb.OleDbType.Integer, 0, "TICKCNT")});
			// 
			// daINVHJ
			// 
			this.daINVHJ.InsertCommand = this.oleDbInsertCommand2;
			this.daINVHJ.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
				new System.Data.Common.DataTableMapping("Table", "INVHJ")});
			this.daINVHJ.UpdateCommand = this.oleDbUpdateCommand2;
			// 
			// oleDbInsertCommand2
			// 
			this.oleDbInsertCommand2.CommandText = "INSERT INTO INVHJ (IDREG, TRANSDATE, TRANSTIME, CODETAXGRP, CODETAX1, CODETAX2, CODETAX3, CODETAX4, CODETAX5, TAXSTTS1, TAXSTTS2, TAXSTTS3, TAXSTTS4, TAXSTTS5, BASETAX1, BASETAX2, BASETAX3, BASETAX4, BASETAX5, AMTTAX1, AMTTAX2, AMTTAX3, AMTTAX4, AMTTAX5, SUBTOTAL, TOTAL, TOTALPAID, USERNAME, LOCATION, TICKCNT) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
			this.oleDbInsertCommand2.Connection = this.connTrans;
			this.oleDbInsertCommand2.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
				new System.Data.OleDb.OleDbParameter("IDREG", System.Data.OleDb.OleDbType.VarWChar, 60, "IDREG"),
				new System.Data.OleDb.OleDbParameter("TRANSDATE", System.Data.OleDb.OleDbType.Decimal, 0, "TRANSDATE"),
				new System.Data.OleDb.OleDbParameter("TRANSTIME", System.Data.OleDb.OleDbType.Decimal, 0, "TRANSTIME"),
				new System.Data.OleDb.OleDbParameter("CODETAXGRP", System.Data.OleDb.OleDbType.VarWChar, 60, "CODETAXGRP"),
				new System.Data.OleDb.OleDbParameter("CODETAX1", System.Data.OleDb.OleDbType.VarWChar, 60, "CODETAX1"),
				new System.Data.OleDb.OleDbParameter("CODETAX2", System.Data.OleDb.OleDbType.VarWChar, 60, "CODETAX2"),
				new System.Data.OleDb.OleDbParameter("CODETAX3", System.Data.OleDb.OleDbType.VarWChar, 60, "CODETAX3"),
				new System.Data.OleDb.OleDbParameter("CODETAX4", System.Data.OleDb.OleDbType.VarWChar, 60, "CODETAX4"),
				new System.Data.OleDb.OleDbParameter("CODETAX5", System.Data.OleDb.OleDbType.VarWChar, 60, "CODETAX5"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS1", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS1"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS2", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS2"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS3", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS3"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS4", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS4"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS5", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS5"),
				new System.Data.OleDb.OleDbParameter("BASETAX1", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX1"),
				new System.Data.OleDb.OleDbParameter("BASETAX2", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX2"),
				new System.Data.OleDb.OleDbParameter("BASETAX3", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX3"),
				new System.Data.OleDb.OleDbParameter("BASETAX4", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX4"),
				new System.Data.OleDb.OleDbParameter("BASETAX5", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX5"),
				new System.Data.OleDb.OleDbParameter("AMTTAX1", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX1"),
				new System.Data.OleDb.OleDbParameter("AMTTAX2", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX2"),
				new System.Data.OleDb.OleDbParameter("AMTTAX3", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX3"),
				new System.Data.OleDb.OleDbParameter("AMTTAX4", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX4"),
				new System.Data.OleDb.OleDbParameter("AMTTAX5", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX5"),
				new System.Data.OleDb.OleDbParameter("SUBTOTAL", System.Data.OleDb.OleDbType.Decimal, 0, "SUBTOTAL"),
				new System.Data.OleDb.OleDbParameter("TOTAL", System.Data.OleDb.OleDbType.Decimal, 0, "TOTAL"),
				new System.Data.OleDb.OleDbParameter("TOTALPAID", System.Data.OleDb.OleDbType.Decimal, 0, "TOTALPAID"),
				new System.Data.OleDb.OleDbParameter("USERNAME", System.Data.OleDb.OleDbType.VarWChar, 60, "USERNAME"),
				new System.Data.OleDb.OleDbParameter("LOCATION", System.Data.OleDb.OleDbType.VarWChar, 60, "LOCATION"),
				new System.Data.OleDb.OleDbParameter("TICKCNT", System.Data.OleDb.OleDbType.Integer, 0, "TICKCNT")});
			// 
			// daINVD
			// 
			this.daINVD.InsertCommand = this.oleDbInsertCommand3;
			this.daINVD.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
				new System.Data.Common.DataTableMapping("Table", "TMINVD")});
			this.daINVD.UpdateCommand = this.oleDbUpdateCommand3;
			// 
			// oleDbInsertCommand3
			// 
			this.oleDbInsertCommand3.CommandText = "INSERT INTO TMINVD (IDREG, TRANSDATE, TRANSTIME, LINENO, IDPRCAT, DESCR, PRICE, QTY, BDEPAMT, DISCPER, DISCAMT, TOTAL, TOTTAX, BASETAX1, BASETAX2, BASETAX3, BASETAX4, BASETAX5, TAXSTTS1, TAXSTTS2, TAXSTTS3, TAXSTTS4, TAXSTTS5, SWTAXINCL1, SWTAXINCL2, SWTAXINCL3, SWTAXINCL4, SWTAXINCL5, RATETAX1, RATETAX2, RATETAX3, RATETAX4, RATETAX5, AMTTAX1, AMTTAX2, AMTTAX3, AMTTAX4, AMTTAX5, IDBOOK, TYPE) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
			this.oleDbInsertCommand3.Connection = this.connTrans;
			this.oleDbInsertCommand3.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
				new System.Data.OleDb.OleDbParameter("IDREG", System.Data.OleDb.OleDbType.VarWChar, 60, "IDREG"),
				new System.Data.OleDb.OleDbParameter("TRANSDATE", System.Data.OleDb.OleDbType.Decimal, 0, "TRANSDATE"),
				new System.Data.OleDb.OleDbParameter("TRANSTIME", System.Data.OleDb.OleDbType.Decimal, 0, "TRANSTIME"),
				new System.Data.OleDb.OleDbParameter("LINENO", System.Data.OleDb.OleDbType.Integer, 0, "LINENO"),
				new System.Data.OleDb.OleDbParameter("IDPRCAT", System.Data.OleDb.OleDbType.VarWChar, 60, "IDPRCAT"),
				new System.Data.OleDb.OleDbParameter("DESCR", System.Data.OleDb.OleDbType.VarWChar, 60, "DESCR"),
				new System.Data.OleDb.OleDbParameter("PRICE", System.Data.OleDb.OleDbType.Decimal, 0, "PRICE"),
				new System.Data.OleDb.OleDbParameter("QTY", System.Data.OleDb.OleDbType.Integer, 0, "QTY"),
				new System.Data.OleDb.OleDbParameter("BDEPAMT", System.Data.OleDb.OleDbType.Decimal, 0, "BDEPAMT"),
				new System.Data.OleDb.OleDbParameter("DISCPER", System.Data.OleDb.OleDbType.Decimal, 0, "DISCPER"),
				new System.Data.OleDb.OleDbParameter("DISCAMT", System.Data.OleDb.OleDbType.Decimal, 0, "DISCAMT"),
				new System.Data.OleDb.OleDbParameter("TOTAL", System.Data.OleDb.OleDbType.Decimal, 0, "TOTAL"),
				new System.Data.OleDb.OleDbParameter("TOTTAX", System.Data.OleDb.OleDbType.Decimal, 0, "TOTTAX"),
				new System.Data.OleDb.OleDbParameter("BASETAX1", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX1"),
				new System.Data.OleDb.OleDbParameter("BASETAX2", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX2"),
				new System.Data.OleDb.OleDbParameter("BASETAX3", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX3"),
				new System.Data.OleDb.OleDbParameter("BASETAX4", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX4"),
				new System.Data.OleDb.OleDbParameter("BASETAX5", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX5"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS1", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS1"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS2", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS2"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS3", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS3"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS4", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS4"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS5", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS5"),
				new System.Data.OleDb.OleDbParameter("SWTAXINCL1", System.Data.OleDb.OleDbType.SmallInt, 0, "SWTAXINCL1"),
				new System.Data.OleDb.OleDbParameter("SWTAXINCL2", System.Data.OleDb.OleDbType.SmallInt, 0, "SWTAXINCL2"),
				new System.Data.OleDb.OleDbParameter("SWTAXINCL3", System.Data.OleDb.OleDbType.SmallInt, 0, "SWTAXINCL3"),
				new System.Data.OleDb.OleDbParameter("SWTAXINCL4", System.Data.OleDb.OleDbType.SmallInt, 0, "SWTAXINCL4"),
				new System.Data.OleDb.OleDbParameter("SWTAXINCL5", System.Data.OleDb.OleDbType.SmallInt, 0, "SWTAXINCL5"),
				new System.Data.OleDb.OleDbParameter("RATETAX1", System.Data.OleDb.OleDbType.Decimal, 0, "RATETAX1"),
				new System.Data.OleDb.OleDbParameter("RATETAX2", System.Data.OleDb.OleDbType.Decimal, 0, "RATETAX2"),
				new System.Data.OleDb.OleDbParameter("RATETAX3", System.Data.OleDb.OleDbType.Decimal, 0, "RATETAX3"),
				new System.Data.OleDb.OleDbParameter("RATETAX4", System.Data.OleDb.OleDbType.Decimal, 0, "RATETAX4"),
				new System.Data.OleDb.OleDbParameter("RATETAX5", System.Data.OleDb.OleDbType.Decimal, 0, "RATETAX5"),
				new System.Data.OleDb.OleDbParameter("AMTTAX1", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX1"),
				new System.Data.OleDb.OleDbParameter("AMTTAX2", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX2"),
				new System.Data.OleDb.OleDbParameter("AMTTAX3", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX3"),
				new System.Data.OleDb.OleDbParameter("AMTTAX4", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX4"),
				new System.Data.OleDb.OleDbParameter("AMTTAX5", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX5"),
				new System.Data.OleDb.OleDbParameter("IDBOOK", System.Data.OleDb.OleDbType.Integer, 0, "IDBOOK"),
				new System.Data.OleDb.OleDbParameter("TYPE", System.Data.OleDb.OleDbType.VarWChar, 60, "TYPE")});
			// 
			// daPYMT
			// 
			this.daPYMT.InsertCommand = this.oleDbInsertCommand4;
			this.daPYMT.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
				new System.Data.Common.DataTableMapping("Table", "TMPYMT")});
			this.daPYMT.UpdateCommand = this.oleDbUpdateCommand4;
			// 
			// oleDbInsertCommand4
			// 
			this.oleDbInsertCommand4.CommandText = "INSERT INTO TMPYMT (IDREG, TRANSDATE, TRANSTIME, PYMTNUM, PYMTDATE, IDPYMT, AMOUNT, USERNAME, USAMOUNT) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)";
			this.oleDbInsertCommand4.Connection = this.connTrans;
			this.oleDbInsertCommand4.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
				new System.Data.OleDb.OleDbParameter("IDREG", System.Data.OleDb.OleDbType.VarWChar, 60, "IDREG"),
				new System.Data.OleDb.OleDbParameter("TRANSDATE", System.Data.OleDb.OleDbType.Decimal, 0, "TRANSDATE"),
				new System.Data.OleDb.OleDbParameter("TRANSTIME", System.Data.OleDb.OleDbType.Decimal, 0, "TRANSTIME"),
				new System.Data.OleDb.OleDbParameter("PYMTNUM", System.Data.OleDb.OleDbType.Integer, 0, "PYMTNUM"),
				new System.Data.OleDb.OleDbParameter("PYMTDATE", System.Data.OleDb.OleDbType.Decimal, 0, "PYMTDATE"),
				new System.Data.OleDb.OleDbParameter("IDPYMT", System.Data.OleDb.OleDbType.VarWChar, 60, "IDPYMT"),
				new System.Data.OleDb.OleDbParameter("AMOUNT", System.Data.OleDb.OleDbType.Decimal, 0, "AMOUNT"),
				new System.Data.OleDb.OleDbParameter("USERNAME", System.Data.OleDb.OleDbType.VarWChar, 60, "USERNAME"),
				new System.Data.OleDb.OleDbParameter("USAMOUNT", System.Data.OleDb.OleDbType.Decimal, 0, "USAMOUNT")});
			// 
			// daINVDJ
			// 
			this.daINVDJ.InsertCommand = this.oleDbInsertCommand5;
			this.daINVDJ.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
				new System.Data.Common.DataTableMapping("Table", "INVDJ")});
			this.daINVDJ.UpdateCommand = this.oleDbUpdateCommand5;
			// 
			// oleDbInsertCommand5
			// 
			this.oleDbInsertCommand5.CommandText = "INSERT INTO INVDJ (IDREG, TRANSDATE, TRANSTIME, LINENO, IDPRCAT, DESCR, PRICE, QTY, BDEPAMT, DISCPER, DISCAMT, TOTAL, TOTTAX, BASETAX1, BASETAX2, BASETAX3, BASETAX4, BASETAX5, TAXSTTS1, TAXSTTS2, TAXSTTS3, TAXSTTS4, TAXSTTS5, SWTAXINCL1, SWTAXINCL2, SWTAXINCL3, SWTAXINCL4, SWTAXINCL5, RATETAX1, RATETAX2, RATETAX3, RATETAX4, RATETAX5, AMTTAX1, AMTTAX2, AMTTAX3, AMTTAX4, AMTTAX5, IDBOOK, TYPE) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
			this.oleDbInsertCommand5.Connection = this.connTrans;
			this.oleDbInsertCommand5.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
				new System.Data.OleDb.OleDbParameter("IDREG", System.Data.OleDb.OleDbType.VarWChar, 60, "IDREG"),
				new System.Data.OleDb.OleDbParameter("TRANSDATE", System.Data.OleDb.OleDbType.Decimal, 0, "TRANSDATE"),
				new System.Data.OleDb.OleDbParameter("TRANSTIME", System.Data.OleDb.OleDbType.Decimal, 0, "TRANSTIME"),
				new System.Data.OleDb.OleDbParameter("LINENO", System.Data.OleDb.OleDbType.Integer, 0, "LINENO"),
				new System.Data.OleDb.OleDbParameter("IDPRCAT", System.Data.OleDb.OleDbType.VarWChar, 60, "IDPRCAT"),
				new System.Data.OleDb.OleDbParameter("DESCR", System.Data.OleDb.OleDbType.VarWChar, 60, "DESCR"),
				new System.Data.OleDb.OleDbParameter("PRICE", System.Data.OleDb.OleDbType.Decimal, 0, "PRICE"),
				new System.Data.OleDb.OleDbParameter("QTY", System.Data.OleDb.OleDbType.Integer, 0, "QTY"),
				new System.Data.OleDb.OleDbParameter("BDEPAMT", System.Data.OleDb.OleDbType.Decimal, 0, "BDEPAMT"),
				new System.Data.OleDb.OleDbParameter("DISCPER", System.Data.OleDb.OleDbType.Decimal, 0, "DISCPER"),
				new System.Data.OleDb.OleDbParameter("DISCAMT", System.Data.OleDb.OleDbType.Decimal, 0, "DISCAMT"),
				new System.Data.OleDb.OleDbParameter("TOTAL", System.Data.OleDb.OleDbType.Decimal, 0, "TOTAL"),
				new System.Data.OleDb.OleDbParameter("TOTTAX", System.Data.OleDb.OleDbType.Decimal, 0, "TOTTAX"),
				new System.Data.OleDb.OleDbParameter("BASETAX1", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX1"),
				new System.Data.OleDb.OleDbParameter("BASETAX2", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX2"),
				new System.Data.OleDb.OleDbParameter("BASETAX3", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX3"),
				new System.Data.OleDb.OleDbParameter("BASETAX4", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX4"),
				new System.Data.OleDb.OleDbParameter("BASETAX5", System.Data.OleDb.OleDbType.Decimal, 0, "BASETAX5"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS1", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS1"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS2", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS2"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS3", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS3"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS4", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS4"),
				new System.Data.OleDb.OleDbParameter("TAXSTTS5", System.Data.OleDb.OleDbType.SmallInt, 0, "TAXSTTS5"),
				new System.Data.OleDb.OleDbParameter("SWTAXINCL1", System.Data.OleDb.OleDbType.SmallInt, 0, "SWTAXINCL1"),
				new System.Data.OleDb.OleDbParameter("SWTAXINCL2", System.Data.OleDb.OleDbType.SmallInt, 0, "SWTAXINCL2"),
				new System.Data.OleDb.OleDbParameter("SWTAXINCL3", System.Data.OleDb.OleDbType.SmallInt, 0, "SWTAXINCL3"),
				new System.Data.OleDb.OleDbParameter("SWTAXINCL4", System.Data.OleDb.OleDbType.SmallInt, 0, "SWTAXINCL4"),
				new System.Data.OleDb.OleDbParameter("SWTAXINCL5", System.Data.OleDb.OleDbType.SmallInt, 0, "SWTAXINCL5"),
				new System.Data.OleDb.OleDbParameter("RATETAX1", System.Data.OleDb.OleDbType.Decimal, 0, "RATETAX1"),
				new System.Data.OleDb.OleDbParameter("RATETAX2", System.Data.OleDb.OleDbType.Decimal, 0, "RATETAX2"),
				new System.Data.OleDb.OleDbParameter("RATETAX3", System.Data.OleDb.OleDbType.Decimal, 0, "RATETAX3"),
				new System.Data.OleDb.OleDbParameter("RATETAX4", System.Data.OleDb.OleDbType.Decimal, 0, "RATETAX4"),
				new System.Data.OleDb.OleDbParameter("RATETAX5", System.Data.OleDb.OleDbType.Decimal, 0, "RATETAX5"),
				new System.Data.OleDb.OleDbParameter("AMTTAX1", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX1"),
				new System.Data.OleDb.OleDbParameter("AMTTAX2", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX2"),
				new System.Data.OleDb.OleDbParameter("AMTTAX3", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX3"),
				new System.Data.OleDb.OleDbParameter("AMTTAX4", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX4"),
				new System.Data.OleDb.OleDbParameter("AMTTAX5", System.Data.OleDb.OleDbType.Decimal, 0, "AMTTAX5"),
				new System.Data.OleDb.OleDbParameter("IDBOOK", System.Data.OleDb.OleDbType.Integer, 0, "IDBOOK"),
				new System.Data.OleDb.OleDbParameter("TYPE", System.Data.OleDb.OleDbType.VarWChar, 60, "TYPE")});
			// 
			// daPYMTJ
			// 
			this.daPYMTJ.InsertCommand = this.oleDbInsertCommand6;
			this.daPYMTJ.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
				new System.Data.Common.DataTableMapping("Table", "PYMTJ")});
			this.daPYMTJ.UpdateCommand = this.oleDbUpdateCommand6;
			// 
			// oleDbInsertCommand6
			// 
			this.oleDbInsertCommand6.CommandText = "INSERT INTO PYMTJ (IDREG, TRANSDATE, TRANSTIME, PYMTNUM, PYMTDATE, IDPYMT, AMOUNT, USERNAME, USAMOUNT) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)";
			this.oleDbInsertCommand6.Connection = this.connTrans;
			this.oleDbInsertCommand6.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
				new System.Data.OleDb.OleDbParameter("IDREG", System.Data.OleDb.OleDbType.VarWChar, 60, "IDREG"),
				new System.Data.OleDb.OleDbParameter("TRANSDATE", System.Data.OleDb.OleDbType.Decimal, 0, "TRANSDATE"),
				new System.Data.OleDb.OleDbParameter("TRANSTIME", System.Data.OleDb.OleDbType.Decimal, 0, "TRANSTIME"),
				new System.Data.OleDb.OleDbParameter("PYMTNUM", System.Data.OleDb.OleDbType.Integer, 0, "PYMTNUM"),
				new System.Data.OleDb.OleDbParameter("PYMTDATE", System.Data.OleDb.OleDbType.Decimal, 0, "PYMTDATE"),
				new System.Data.OleDb.OleDbParameter("IDPYMT", System.Data.OleDb.OleDbType.VarWChar, 60, "IDPYMT"),
				new System.Data.OleDb.OleDbParameter("AMOUNT", System.Data.OleDb.OleDbType.Decimal, 0, "AMOUNT"),
				new System.Data.OleDb.OleDbParameter("USERNAME", System.Data.OleDb.OleDbType.VarWChar, 60, "USERNAME"),
				new System.Data.OleDb.OleDbParameter("USAMOUNT", System.Data.OleDb.OleDbType.Decimal, 0, "USAMOUNT")});
			// 
			// Form1
			// 
			this.ClientSize = new System.Drawing.Size(1000, 673);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.statusBar1);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Tour Manager";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyUp);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.tabControl1.ResumeLayout(false);
			this.tabPOS.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.grpItem.ResumeLayout(false);
			this.grpPayment.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelChange.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.grpLegend.ResumeLayout(false);
			this.tabBookings.ResumeLayout(false);
			this.panelBookLegend.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cboCategory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPrice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numQty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDeposit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDiscPer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDiscAmt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboPayType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPayAmt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fgridReceipt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picBookLegend)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fgridTrips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fgridBookings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelProgress)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelMessages)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelVersion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsInvoice1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsJournal1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
