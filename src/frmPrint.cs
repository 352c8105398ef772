/*
 * Builds, for one booking, a charter agreement and an invoice from Crystal Reports files, and
 * previews, prints or emails them. The destination combo sets the mode and shows either the
 * preview panel (one report, picked by radio button) or the print panel (checkboxes shared by
 * Print and Email). The Print button disables the form and sends control to PreviewReports,
 * PrintReports or EmailReports. Every path loads an .rpt from the configured reports folder,
 * points its tables at the configured database, refreshes it and then sets its parameters, after
 * which the report is shown, printed or exported to PDF in the temp folder. Connection settings
 * and paths are read once in the constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;

namespace TourClient
{
	public class frmPrint : System.Windows.Forms.Form
	{
        /// <summary>
        /// Its selected index (0 Preview, 1 Print, 2 Email) decides the button caption, the visible
        /// panel, the action taken and which terms checkboxes SetCharterParameters reads.
        /// </summary>
        private System.Windows.Forms.ComboBox comboDest;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.CheckBox checkInvoice;
		private System.Windows.Forms.CheckBox checkCharter;
		/// <summary>
		/// Passed as the BOOKINGID parameter, as a string, to both reports.
		/// </summary>
		private long _bookingID;
		/// <summary>
		/// Recipient for EmailReports, which refuses to send when this is blank after trimming.
		/// </summary>
		private string _email;

		/// <summary>
		/// Database settings from configuration, applied to every table of each loaded report by
		/// SetDatabaseInfo.
		/// </summary>
		private string _dbServer;
		private string _dbName;
		private string _dbUser;
		private string _dbPassword;

		/// <summary>
		/// Ends with a backslash so that report file names can be appended directly, e.g. a setting
		/// of "Reports" gives "Reports\Charter.rpt".
		/// </summary>
		private string _reportPath;
		/// <summary>
		/// Folder for the exported PDFs; the file names are fixed, so each export replaces the path
		/// used by the last one.
		/// </summary>
		private string _exportPath;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel panelPrint;
		private System.Windows.Forms.Panel panelPreview;
        private System.Windows.Forms.RadioButton radioCharter;
        private System.Windows.Forms.RadioButton radioInvoice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.StatusBarPanel statusPanel1;
        private System.Windows.Forms.CheckBox checkChartTerms;
        private System.Windows.Forms.CheckBox checkCatTerms;
        /// <summary>
        /// Preview-panel twins of the print-panel terms checkboxes, read only while the destination
        /// is Preview.
        /// </summary>
        private System.Windows.Forms.CheckBox checkPrevChartTerms;
        private System.Windows.Forms.CheckBox checkPrevCatTerms;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Reads all settings here, so configuration changes take effect only for a newly created
		/// form.
		/// </summary>
		public frmPrint(Int64 BookingID, string EmailAddress)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
            _bookingID = BookingID;
            _email = EmailAddress;

            _dbServer = System.Configuration.ConfigurationSettings.AppSettings["ReportDatasourceName"];
            _dbName = System.Configuration.ConfigurationSettings.AppSettings["ReportDatabaseName"];
            _dbUser = System.Configuration.ConfigurationSettings.AppSettings["ReportUser"];
            _dbPassword = System.Configuration.ConfigurationSettings.AppSettings["ReportPassword"];

            _reportPath = System.Configuration.ConfigurationSettings.AppSettings["ReportsPath"] + "\\";
            // GetTempPath already ends with a separator.
            _exportPath = System.IO.Path.GetTempPath();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmPrint));
            this.comboDest = new System.Windows.Forms.ComboBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.checkInvoice = new System.Windows.Forms.CheckBox();
            this.checkCharter = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panelPrint = new System.Windows.Forms.Panel();
            this.panelPreview = new System.Windows.Forms.Panel();
            this.radioInvoice = new System.Windows.Forms.RadioButton();
            this.radioCharter = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.checkChartTerms = new System.Windows.Forms.CheckBox();
            this.checkCatTerms = new System.Windows.Forms.CheckBox();
            this.checkPrevChartTerms = new System.Windows.Forms.CheckBox();
            this.checkPrevCatTerms = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.panelPrint.SuspendLayout();
            this.panelPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusPanel1)).BeginInit();
            this.SuspendLayout();
            // 
            // comboDest
            // 
            this.comboDest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDest.Location = new System.Drawing.Point(104, 16);
            this.comboDest.Name = "comboDest";
            this.comboDest.Size = new System.Drawing.Size(112, 21);
            this.comboDest.TabIndex = 0;
            this.comboDest.SelectedIndexChanged += new System.EventHandler(this.comboDest_SelectedIndexChanged);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(280, 176);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(64, 24);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Location = new System.Drawing.Point(200, 176);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(64, 24);
            this.buttonPrint.TabIndex = 2;
            this.buttonPrint.Text = "Print";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // checkInvoice
            // 
            this.checkInvoice.Location = new System.Drawing.Point(16, 72);
            this.checkInvoice.Name = "checkInvoice";
            this.checkInvoice.Size = new System.Drawing.Size(144, 24);
            this.checkInvoice.TabIndex = 3;
            this.checkInvoice.Text = "Invoice";
            // 
            // checkCharter
            // 
            this.checkCharter.Location = new System.Drawing.Point(16, 8);
            this.checkCharter.Name = "checkCharter";
            this.checkCharter.Size = new System.Drawing.Size(144, 24);
            this.checkCharter.TabIndex = 4;
            this.checkCharter.Text = "Charter Agreement";
            this.checkCharter.CheckStateChanged += new System.EventHandler(this.checkCharter_CheckStateChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panelPreview);
            this.groupBox1.Controls.Add(this.panelPrint);
            this.groupBox1.Location = new System.Drawing.Point(8, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(336, 128);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // panelPrint
            // 
            this.panelPrint.Controls.Add(this.checkCatTerms);
            this.panelPrint.Controls.Add(this.checkChartTerms);
            this.panelPrint.Controls.Add(this.checkCharter);
            this.panelPrint.Controls.Add(this.checkInvoice);
            this.panelPrint.Location = new System.Drawing.Point(8, 8);
            this.panelPrint.Name = "panelPrint";
            this.panelPrint.Size = new System.Drawing.Size(320, 112);
            this.panelPrint.TabIndex = 0;
            // 
            // panelPreview
            // 
            this.panelPreview.Controls.Add(this.checkPrevCatTerms);
            this.panelPreview.Controls.Add(this.checkPrevChartTerms);
            this.panelPreview.Controls.Add(this.radioInvoice);
            this.panelPreview.Controls.Add(this.radioCharter);
            this.panelPreview.Location = new System.Drawing.Point(8, 8);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Size = new System.Drawing.Size(320, 112);
            this.panelPreview.TabIndex = 1;
            // 
            // radioInvoice
            // 
            this.radioInvoice.Location = new System.Drawing.Point(24, 72);
            this.radioInvoice.Name = "radioInvoice";
            this.radioInvoice.Size = new System.Drawing.Size(144, 24);
            this.radioInvoice.TabIndex = 1;
            this.radioInvoice.Text = "Invoice";
            // 
            // radioCharter
            // 
            this.radioCharter.Checked = true;
            this.radioCharter.Location = new System.Drawing.Point(24, 8);
            this.radioCharter.Name = "radioCharter";
            this.radioCharter.Size = new System.Drawing.Size(168, 24);
            this.radioCharter.TabIndex = 0;
            this.radioCharter.TabStop = true;
            this.radioCharter.Text = "Charter Agreement";
            this.radioCharter.CheckedChanged += new System.EventHandler(this.radioCharter_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "Print Destination";
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 202);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusPanel1});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(354, 22);
            this.statusBar1.SizingGrip = false;
            this.statusBar1.TabIndex = 7;
            // 
            // statusPanel1
            // 
            this.statusPanel1.Width = 354;
            // 
            // checkChartTerms
            // 
            this.checkChartTerms.Checked = true;
            this.checkChartTerms.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkChartTerms.Location = new System.Drawing.Point(40, 40);
            this.checkChartTerms.Name = "checkChartTerms";
            this.checkChartTerms.Size = new System.Drawing.Size(128, 16);
            this.checkChartTerms.TabIndex = 5;
            this.checkChartTerms.Text = "Show Charter Terms";
            // 
            // checkCatTerms
            // 
            this.checkCatTerms.Checked = true;
            this.checkCatTerms.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkCatTerms.Location = new System.Drawing.Point(184, 40);
            this.checkCatTerms.Name = "checkCatTerms";
            this.checkCatTerms.Size = new System.Drawing.Size(128, 16);
            this.checkCatTerms.TabIndex = 6;
            this.checkCatTerms.Text = "Show Catering Terms";
            // 
            // checkPrevChartTerms
            // 
            this.checkPrevChartTerms.Checked = true;
            this.checkPrevChartTerms.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkPrevChartTerms.Location = new System.Drawing.Point(40, 40);
            this.checkPrevChartTerms.Name = "checkPrevChartTerms";
            this.checkPrevChartTerms.Size = new System.Drawing.Size(128, 16);
            this.checkPrevChartTerms.TabIndex = 2;
            this.checkPrevChartTerms.Text = "Show Charter Terms";
            // 
            // checkPrevCatTerms
            // 
            this.checkPrevCatTerms.Checked = true;
            this.checkPrevCatTerms.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkPrevCatTerms.Location = new System.Drawing.Point(168, 40);
            this.checkPrevCatTerms.Name = "checkPrevCatTerms";
            this.checkPrevCatTerms.Size = new System.Drawing.Size(136, 16);
            this.checkPrevCatTerms.TabIndex = 3;
            this.checkPrevCatTerms.Text = "Show Catering Terms";
            // 
            // frmPrint
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(354, 224);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.comboDest);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrint";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print/Email";
            this.Load += new System.EventHandler(this.frmPrint_Load);
            this.groupBox1.ResumeLayout(false);
            this.panelPrint.ResumeLayout(false);
            this.panelPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusPanel1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Items are added in the order that the index checks elsewhere rely on; setting
		/// SelectedIndex to 0 raises SelectedIndexChanged, which shows the preview panel and labels
		/// the button "Preview".
		/// </summary>
		private void frmPrint_Load(object sender, System.EventArgs e)
		{
            comboDest.Items.Add("Preview");
            comboDest.Items.Add("Print");
            comboDest.Items.Add("Email");
            comboDest.SelectedIndex = 0;

            checkInvoice.Checked = true;
            // Setting this raises CheckStateChanged, which enables the charter terms checkboxes on
            // the print panel.
            checkCharter.Checked = true;
		}

        /// <summary>
        /// Print and Email both show panelPrint, so the same report and terms checkboxes drive both
        /// destinations.
        /// </summary>
        private void comboDest_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comboDest.SelectedIndex == 0)
            {
                buttonPrint.Text = "Preview";
                panelPreview.Visible = true;
                panelPrint.Visible = false;
            }
            else if (comboDest.SelectedIndex == 1)
            {
                buttonPrint.Text = "Print";
                panelPreview.Visible = false;
                panelPrint.Visible = true;
            }
            else if (comboDest.SelectedIndex == 2)
            {
                buttonPrint.Text = "Email";
                panelPreview.Visible = false;
                panelPrint.Visible = true;
            }
        }

        /// <summary>
        /// Checks that at least one report is ticked and that an address exists, then exports each
        /// ticked report to PDF, attaches whichever exports succeeded and sends one message through
        /// the configured SMTP server.
        /// </summary>
        private void EmailReports()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (!checkCharter.Checked && !checkInvoice.Checked)
                MessageBox.Show(this, "At least one report must be selected", "Tour Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning );
            else if (_email.Trim().Length == 0)
                MessageBox.Show(this, "No email address is specified in the booking", "Tour Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                try
                {
                    // A single ReportDocument is reused: each Generate method loads its own .rpt
                    // into it in turn.
                    System.Web.Mail.MailMessage mail = new System.Web.Mail.MailMessage();
                    CrystalDecisions.CrystalReports.Engine.ReportDocument Report = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                    // SmtpMail.SmtpServer is a static setting, so it is set again before every
                    // send from configuration.
                    System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPServer"];
                    mail.To = _email;
                    mail.Subject = "Charter Agreement / Invoice";
                    mail.From = System.Configuration.ConfigurationSettings.AppSettings["SMTPFromAddress"];
                    mail.Body = "Test";
                    
                    if (checkCharter.Checked)
                    {
                        // An export failure has already been shown to the user and returns false;
                        // the mail is then still sent with whatever attachments succeeded, but
                        // not with none.
                        if (GenerateCharterAttachment(ref Report))
                        {
                            // This path must match the file name that GenerateCharterAttachment
                            // exports to.
                            System.Web.Mail.MailAttachment attachment = new System.Web.Mail.MailAttachment(_exportPath + "Charter.pdf");
                            mail.Attachments.Add(attachment);
                        }
                    }

                    if (checkInvoice.Checked)
                    {
                        if (GenerateInvoiceAttachment(ref Report))
                        {
                            // Unlike the charter, the invoice attachment is added with UUEncode
                            // encoding.
                            System.Web.Mail.MailAttachment attachment = new System.Web.Mail.MailAttachment(_exportPath + "Invoice.pdf", System.Web.Mail.MailEncoding.UUEncode);
                            mail.Attachments.Add(attachment);
                        }
                    }

                    // When every ticked export failed, nothing is sent; the return still runs the
                    // finally block, which restores the cursor.
                    if (mail.Attachments.Count == 0)
                    {
                        statusPanel1.Text = "";
                        return;
                    }

                    statusPanel1.Text = "Sending Email";
                    System.Web.Mail.SmtpMail.Send(mail);

                    statusPanel1.Text = "Email successfully sent";
                }
                catch (Exception ex)
                {
                    // Errors from building or sending the mail are shown and the progress text
                    // cleared.
                    MessageBox.Show(ex.Message);
                    statusPanel1.Text = "";
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }

            }
        }
        /// <summary>
        /// Loads Charter.rpt, applies the database settings, refreshes, sets the parameters and
        /// exports a PDF to the temp folder; returns true only if all of that completed, and
        /// otherwise shows the exception message and returns false.
        /// </summary>
        private bool GenerateCharterAttachment(ref CrystalDecisions.CrystalReports.Engine.ReportDocument Report)
        {
            bool result = false;
            try
            {
                statusPanel1.Text = "Loading Charter report";
                Report.Load(_reportPath + "Charter.rpt");
                SetDatabaseInfo(ref Report);
                // Parameters are set after Refresh, the same order every load path in this form
                // follows.
                Report.Refresh();
                SetCharterParameters(ref Report);

                statusPanel1.Text = "Exporting Charter Agreement";
                Report.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, _exportPath + "Charter.pdf");
                result = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Same steps as GenerateCharterAttachment, for Invoice.rpt exported as Invoice.pdf with
        /// the booking ID as its only parameter.
        /// </summary>
        private bool GenerateInvoiceAttachment(ref CrystalDecisions.CrystalReports.Engine.ReportDocument Report)
        {
            bool result = false;
            try
            {
                statusPanel1.Text = "Loading Invoice Report";
                Report.Load(_reportPath + "Invoice.rpt");
                SetDatabaseInfo(ref Report);
                Report.Refresh();
                SetInvoiceParameters(ref Report);

                statusPanel1.Text = "Exporting Invoice";
                Report.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, _exportPath + "Invoice.pdf");
                result = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                result = false;
            }

            return result;
        }

        private void DeleteGeneratedFiles()
        {
            try
            {
                if (System.IO.File.Exists(_exportPath + "Charter.pdf"))
                    System.IO.File.Delete(_exportPath + "Charter.pdf");
                if (System.IO.File.Exists(_exportPath + "Invoice.pdf"))
                    System.IO.File.Delete(_exportPath + "Invoice.pdf");
            }
            catch { }
        }

        private void EnableForm()
        {
            this.buttonPrint.Enabled = true;
            this.buttonClose.Enabled = true;
            this.comboDest.Enabled = true;
            this.groupBox1.Enabled = true;
        }
        /// <summary>
        /// Disabling groupBox1 also disables both panels and every checkbox and radio button inside
        /// them.
        /// </summary>
        private void DisableForm()
        {
            this.buttonPrint.Enabled = false;
            this.buttonClose.Enabled = false;
            this.comboDest.Enabled = false;
            this.groupBox1.Enabled = false;
        }

        /// <summary>
        /// Unlike print and email, preview shows a single report, the one chosen by the radio
        /// buttons, in a modal formReport that is disposed after it closes.
        /// </summary>
        private void PreviewReports()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                CrystalDecisions.CrystalReports.Engine.ReportDocument Report = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                if (radioCharter.Checked)
                    PreviewCharter(ref Report);
                else if (radioInvoice.Checked)
                    PreviewInvoice(ref Report);

                formReport frmReport = new formReport(ref Report);
                frmReport.ShowDialog(this);
                frmReport.Dispose();
            }
            catch (Exception ex)
            {
                // Failures are logged under the "TourClient" event source with their stack trace
                // and also shown to the user.
                EventLog.WriteEntry("TourClient", ex.Message + "\\n" + ex.StackTrace, System.Diagnostics.EventLogEntryType.Error);
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                // Clears the progress text after both success and failure.
                statusPanel1.Text = "";
            }
        }

        /// <summary>
        /// Exceptions are not caught here; they reach the handler in PreviewReports.
        /// </summary>
        private void PreviewCharter(ref CrystalDecisions.CrystalReports.Engine.ReportDocument Report)
        {
            statusPanel1.Text = "Loading Charter report";
            Report.Load(_reportPath + "Charter.rpt", CrystalDecisions.Shared.OpenReportMethod.OpenReportByDefault);
            SetDatabaseInfo(ref Report);
            Report.Refresh();
            SetCharterParameters(ref Report);
        }
        private void PreviewInvoice(ref CrystalDecisions.CrystalReports.Engine.ReportDocument Report)
        {
            statusPanel1.Text = "Loading Invoice report";
            Report.Load(_reportPath + "Invoice.rpt", CrystalDecisions.Shared.OpenReportMethod.OpenReportByDefault);
            SetDatabaseInfo(ref Report);
            Report.Refresh();
            SetInvoiceParameters(ref Report);
        }

        private void SetSubReportInfo(CrystalDecisions.CrystalReports.Engine.ReportDocument SubReport)
        {
            CrystalDecisions.Shared.ConnectionInfo connectInfo = new ConnectionInfo();
            connectInfo.ServerName = _dbServer;
            connectInfo.DatabaseName = _dbName;
            connectInfo.UserID = _dbUser;
            connectInfo.Password = _dbPassword;

            CrystalDecisions.CrystalReports.Engine.Tables tables = SubReport.Database.Tables;
            foreach (CrystalDecisions.CrystalReports.Engine.Table table in tables)
            {
                TableLogOnInfo tableInfo = table.LogOnInfo;
                tableInfo.ConnectionInfo = connectInfo;
                try
                {
                    table.ApplyLogOnInfo(tableInfo);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
                table.Location = _dbName + ".dbo." + table.Location.Substring(
                                    table.Location.LastIndexOf(".") + 1);
            }
        }

        /// <summary>
        /// sets the database logon information and table locations of the report
        /// </summary>
        /// <param name="Report">Report to be updated</param>
        private void SetDatabaseInfo(ref CrystalDecisions.CrystalReports.Engine.ReportDocument Report)
        {
            // One ConnectionInfo holding the configured server, database and credentials is
            // applied to every table of the main report.
            CrystalDecisions.Shared.ConnectionInfo connectInfo = new ConnectionInfo();
            connectInfo.ServerName = _dbServer;
            connectInfo.DatabaseName = _dbName;
            connectInfo.UserID = _dbUser;
            connectInfo.Password = _dbPassword;

            CrystalDecisions.CrystalReports.Engine.Tables tables = Report.Database.Tables;
            foreach (CrystalDecisions.CrystalReports.Engine.Table table in tables)
            {
                TableLogOnInfo tableInfo = table.LogOnInfo;
                tableInfo.ConnectionInfo = connectInfo;
                // A logon failure is shown for that table only; the loop goes on to the remaining
                // tables and still rewrites this table's location.
                try
                {
                    table.ApplyLogOnInfo(tableInfo);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
                // Keeps only the text after the last dot and prefixes the configured database and
                // dbo, e.g. "Old.dbo.Bookings" with database "Db" becomes "Db.dbo.Bookings"; a
                // name without a dot gives LastIndexOf -1, so the whole name is kept and the
                // result is the same.
                table.Location = _dbName + ".dbo." + table.Location.Substring(
                    table.Location.LastIndexOf(".") + 1);
            }
        }

        /// <summary>
        /// sets the values of the Parameter Fields in the crystal rpt file
        /// </summary>
        /// <param name="Report">Report whose parameters are set</param>
        private void SetCharterParameters(ref CrystalDecisions.CrystalReports.Engine.ReportDocument Report)
        {
            // BOOKINGID is passed as a string.
            Report.SetParameterValue("BOOKINGID", _bookingID.ToString());
            // For Preview (index 0) the preview-panel checkbox is read, otherwise the print-panel
            // one shared by Print and Email; e.g. emailing with "Show Catering Terms" unticked
            // sets CATTERMS to "0" and CHARTTERMS to "1".
            if (comboDest.SelectedIndex == 0 ? checkPrevChartTerms.Checked : checkChartTerms.Checked)
                Report.SetParameterValue("CHARTTERMS", "1");
            else
                Report.SetParameterValue("CHARTTERMS", "0");
            if (comboDest.SelectedIndex == 0 ? checkPrevCatTerms.Checked : checkCatTerms.Checked)
                Report.SetParameterValue("CATTERMS", "1");
            else
                Report.SetParameterValue("CATTERMS", "0");
        }

        /// <summary>
        /// sets the values of the Parameter Fields in the crystal rpt file
        /// </summary>
        /// <param name="Report">Report whose parameters are set</param>
        private void SetInvoiceParameters(ref CrystalDecisions.CrystalReports.Engine.ReportDocument Report)
        {
            // The invoice takes no terms flags, so the print and preview terms checkboxes have no
            // effect on it.
            Report.SetParameterValue("BOOKINGID", _bookingID.ToString());
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Controls are disabled for the whole operation so a second click cannot start another
        /// run; EnableForm runs in finally so they come back even after an exception, whose
        /// message is shown here.
        /// </summary>
        private void buttonPrint_Click(object sender, System.EventArgs e)
        {
            DisableForm();
            try
            {
                if (comboDest.SelectedIndex == 0)
                    PreviewReports();
                else if (comboDest.SelectedIndex == 1)
                {
                    PrintReports();
                    // The form closes after the print attempt whatever its outcome, since
                    // PrintReports shows its own warnings and errors rather than throwing.
                    this.Close();
                }
                else if (comboDest.SelectedIndex == 2)
                    EmailReports();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
            finally
            {
                EnableForm();
            }
        }

        /// <summary>
        /// Prints each ticked report in turn through one reused ReportDocument, charter first and
        /// then invoice.
        /// </summary>
        private void PrintReports()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (!checkCharter.Checked && !checkInvoice.Checked)
                MessageBox.Show(this, "At least one report must be selected", "Tour Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                try
                {
                    CrystalDecisions.CrystalReports.Engine.ReportDocument Report = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                    // The printer name is taken from configuration; both reports go to this same
                    // printer. Loading a report resets it, so each report sets it again once loaded.
                    Report.PrintOptions.PrinterName = System.Configuration.ConfigurationSettings.AppSettings["CharterPrinterName"];
                    // The try block wraps both calls, so an exception while printing the charter
                    // also skips the invoice.
                    if (checkCharter.Checked)
                        PrintCharter(ref Report);
                    if (checkInvoice.Checked)
                        PrintInvoice(ref Report);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    statusPanel1.Text = "";
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void PrintCharter(ref CrystalDecisions.CrystalReports.Engine.ReportDocument Report)
        {
            statusPanel1.Text = "Loading Charter report";
            Report.Load(_reportPath + "Charter.rpt");
            Report.PrintOptions.PrinterName = System.Configuration.ConfigurationSettings.AppSettings["CharterPrinterName"];
            SetDatabaseInfo(ref Report);
            Report.Refresh();
            SetCharterParameters(ref Report);

            // One collated copy, pages 1 through 5 only.
            Report.PrintToPrinter(1, true, 1, 5);
        }

        private void PrintInvoice(ref CrystalDecisions.CrystalReports.Engine.ReportDocument Report)
        {
            statusPanel1.Text = "Loading Invoice Report";
            Report.Load(_reportPath + "Invoice.rpt");
            Report.PrintOptions.PrinterName = System.Configuration.ConfigurationSettings.AppSettings["CharterPrinterName"];
            SetDatabaseInfo(ref Report);
            Report.Refresh();
            SetInvoiceParameters(ref Report);

            // Same page range as the charter: one collated copy of pages 1 to 5.
            Report.PrintToPrinter(1, true, 1, 5);
        }

        /// <summary>
        /// The terms options apply only to the charter, so they are disabled while the invoice is
        /// chosen; radioInvoice needs no handler because selecting it unchecks radioCharter and
        /// raises this event.
        /// </summary>
        private void radioCharter_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioCharter.Checked)
            {
                checkPrevChartTerms.Enabled = true;
                checkPrevCatTerms.Enabled = true;
            }
            else
            {
                checkPrevChartTerms.Enabled = false;
                checkPrevCatTerms.Enabled = false;
            }
        }

        /// <summary>
        /// Mirrors radioCharter_CheckedChanged for the print panel: the terms checkboxes are usable
        /// only while the charter report is ticked.
        /// </summary>
        private void checkCharter_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (checkCharter.Checked)
            {
                checkChartTerms.Enabled = true;
                checkCatTerms.Enabled = true;
            }
            else
            {
                checkChartTerms.Enabled = false;
                checkCatTerms.Enabled = false;
            }
        }
	}
}
