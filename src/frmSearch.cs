/*
 * A search dialog that queries bookings through a web service by date range, name, company and
 * phone, and lists the matches. Search creates a fresh service proxy on each call, taking its
 * timeout and URL from the application configuration and its cookies from the container passed to
 * the constructor. It disables the controls while waiting, then shows either the returned errors
 * or the rows through DisplayResults. Each list row keeps its booking and trip IDs in zero-width
 * columns. A double-click reads these IDs back through the SUBITEM_ constants, opens a booking
 * form to edit the booking, and reruns the search when the booking was changed or deleted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TourData;
using TourClient.TService;
using GlobalDefines;

namespace TourClient
{
	/// <summary>
	/// Summary description for frmSearch.
	/// </summary>
	public class frmSearch : System.Windows.Forms.Form
	{
		#region Private Fields
			
		/// <summary>
		/// Sub-item indexes must match both the column order added in frmSearch_Load and the
		/// SubItems.Add order in DisplayResults. Index 0 is the item text, the date.
		/// </summary>
		private const int	SUBITEM_TIME	= 1;
		private const int	SUBITEM_EQUIP	= 2;
		private const int	SUBITEM_NAME	= 3;
		private const int	SUBITEM_COMPANY	= 4;
		private const int	SUBITEM_PHONE	= 5;
		private const int	SUBITEM_TICKETS	= 6;
		private const int	SUBITEM_IDBOOK	= 7;
		private const int	SUBITEM_IDTRIP	= 8;
		
		#endregion

		#region Controls
		private System.Windows.Forms.TextBox txtFirstName;
		private System.Windows.Forms.TextBox txtLastName;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtCompany;
		private System.Windows.Forms.TextBox txtPhone;
		private System.Windows.Forms.ListView listBookings;
		#endregion

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.DateTimePicker dateFrom;
		private System.Windows.Forms.DateTimePicker dateTo;
		/// <summary>
		/// Received from the constructor and passed on by ref to every booking form opened from
		/// this dialog.
		/// </summary>
		private Security tourSecurity;
        /// <summary>
        /// Assigned to each proxy so every web call sends and stores cookies in the caller's
        /// container.
        /// </summary>
        private System.Net.CookieContainer cookies;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.Button btnClear;
		private System.ComponentModel.Container components = null;

		#region Public Methods
        /// <summary>
        /// InitializeComponent must run first so the controls exist before any handler fires.
        /// </summary>
        public frmSearch(System.Net.CookieContainer cookiesContainer, ref Security TourSecurity)
		{
			InitializeComponent();
            cookies = cookiesContainer;
			tourSecurity = TourSecurity;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmSearch));
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.dateFrom = new System.Windows.Forms.DateTimePicker();
            this.dateTo = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.listBookings = new System.Windows.Forms.ListView();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.btnClear = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(72, 56);
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(136, 20);
            this.txtFirstName.TabIndex = 2;
            this.txtFirstName.Text = "";
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(312, 56);
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(136, 20);
            this.txtLastName.TabIndex = 3;
            this.txtLastName.Text = "";
            this.txtLastName.TextChanged += new System.EventHandler(this.txtLastName_TextChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnSearch.Location = new System.Drawing.Point(336, 120);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(64, 24);
            this.btnSearch.TabIndex = 6;
            this.btnSearch.Text = "&Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnClose.Location = new System.Drawing.Point(480, 120);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(64, 24);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // dateFrom
            // 
            this.dateFrom.Location = new System.Drawing.Point(72, 16);
            this.dateFrom.Name = "dateFrom";
            this.dateFrom.Size = new System.Drawing.Size(192, 20);
            this.dateFrom.TabIndex = 0;
            // 
            // dateTo
            // 
            this.dateTo.Location = new System.Drawing.Point(336, 16);
            this.dateTo.Name = "dateTo";
            this.dateTo.Size = new System.Drawing.Size(192, 20);
            this.dateTo.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 20);
            this.label1.TabIndex = 6;
            this.label1.Text = "From Date";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCompany
            // 
            this.txtCompany.Location = new System.Drawing.Point(312, 88);
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Size = new System.Drawing.Size(160, 20);
            this.txtCompany.TabIndex = 5;
            this.txtCompany.Text = "";
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new System.Drawing.Point(72, 88);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(136, 20);
            this.txtPhone.TabIndex = 4;
            this.txtPhone.Text = "";
            // 
            // listBookings
            // 
            this.listBookings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBookings.FullRowSelect = true;
            this.listBookings.Location = new System.Drawing.Point(8, 152);
            this.listBookings.MultiSelect = false;
            this.listBookings.Name = "listBookings";
            this.listBookings.Size = new System.Drawing.Size(536, 176);
            this.listBookings.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listBookings.TabIndex = 8;
            this.listBookings.View = System.Windows.Forms.View.Details;
            this.listBookings.DoubleClick += new System.EventHandler(this.listBookings_DoubleClick);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(272, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 20);
            this.label2.TabIndex = 10;
            this.label2.Text = "To Date:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 20);
            this.label3.TabIndex = 11;
            this.label3.Text = "First Name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(240, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 20);
            this.label4.TabIndex = 12;
            this.label4.Text = "Last Name";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(240, 88);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 20);
            this.label5.TabIndex = 13;
            this.label5.Text = "Company";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 20);
            this.label6.TabIndex = 14;
            this.label6.Text = "Phone";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 334);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(552, 24);
            this.statusBar1.TabIndex = 15;
            this.statusBar1.Text = "statusBar1";
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.Text = "Ready";
            // 
            // btnClear
            // 
            this.btnClear.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnClear.Location = new System.Drawing.Point(408, 120);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(64, 24);
            this.btnClear.TabIndex = 16;
            this.btnClear.Text = "C&lear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // frmSearch
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(552, 358);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listBookings);
            this.Controls.Add(this.txtPhone);
            this.Controls.Add(this.txtCompany);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateTo);
            this.Controls.Add(this.dateFrom);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtLastName);
            this.Controls.Add(this.txtFirstName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSearch";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search";
            this.Resize += new System.EventHandler(this.frmSearch_Resize);
            this.Load += new System.EventHandler(this.frmSearch_Load);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion

		#region Events
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			Search();
		}

		private void DisplayResults(ref System.Data.DataSet dsBookings)
		//::::::::::::::::::::::::::::::::::::::::::::::::::::::
		//	
		//	Displays the result of the search in the list view
		//
		//:::::::::::::::::::::::::::::::::::::::::::::::::::::::
		{
			// Old rows are removed so each search shows only its own results.
			listBookings.Items.Clear();

			int nCount = 0;
			foreach(System.Data.DataRow row in dsBookings.Tables["BOOKINGS"].Rows)
			{
				DateTime		date;
				ListViewItem	item;
				
				// BOOKDATE must hold a DateTime. A DBNull or other type throws
				// InvalidCastException, which Search's catch reports.
				date = (DateTime) row["BOOKDATE"];
				item = new ListViewItem(date.ToShortDateString());
				
				// Values are added in SUBITEM_ order, so TRIPTIME lands at SUBITEM_TIME and IDBOOK
				// and IDTRIP at the hidden columns.
				item.SubItems.Add(row["TRIPTIME"].ToString().Trim());
				item.SubItems.Add(row["EQUIPMENT"].ToString().Trim());
				item.SubItems.Add(row["FIRSTNAME"].ToString().Trim() + " " + row["LASTNAME"].ToString().Trim());
				item.SubItems.Add(row["COMPANY"].ToString().Trim());
				item.SubItems.Add(row["PHONE"].ToString().Trim());
				item.SubItems.Add(row["TICKETS"].ToString());
				item.SubItems.Add(row["IDBOOK"].ToString());
				item.SubItems.Add(row["IDTRIP"].ToString());
				listBookings.Items.Add(item);
			}
			
			// A count of exactly 100 is reported as "100+" with the note that only the first 100
			// are shown, while 99 reads "99 item(s) found".
			nCount = dsBookings.Tables["BOOKINGS"].Rows.Count;
			if (nCount == 0)
				statusBar1.Panels[0].Text = "No items found";
			else if (nCount == 100)
				statusBar1.Panels[0].Text = "100+ items found. Only the first 100 items found are displayed";
			else
				statusBar1.Panels[0].Text = nCount.ToString() + " item(s) found";

		}
		#endregion


		#region UI control methods

		private void DisableForm()
		//::::::::::::::::::::::::::::::::::::::::::::::::::::::
		//	
		//	Disables all controls
		//
		//:::::::::::::::::::::::::::::::::::::::::::::::::::::::
		{
			// Locks input and all three buttons while a search runs, so a second search or a close
			// cannot start mid-call.
			dateFrom.Enabled	=	false;
			dateTo.Enabled		=	false;
			txtFirstName.Enabled =	false;
			txtLastName.Enabled	 =	false;
			txtPhone.Enabled	 =	false;
			txtCompany.Enabled	 =	false;
			
			btnSearch.Enabled	 =	false;
			btnClear.Enabled	 =	false;
			btnClose.Enabled	 =	false;
		}

		private void EnableForm()
		//::::::::::::::::::::::::::::::::::::::::::::::::::::::
		//	
		//	Enables all controls
		//
		//:::::::::::::::::::::::::::::::::::::::::::::::::::::::
		{
			dateFrom.Enabled	=	true;
			dateTo.Enabled		=	true;
			txtFirstName.Enabled =	true;
			txtLastName.Enabled	 =	true;
			txtPhone.Enabled	 =	true;
			txtCompany.Enabled	 =	true;
			
			btnSearch.Enabled	 =	true;
			btnClear.Enabled	 =	true;
			btnClose.Enabled	 =	true;
		}

		private void ClearForm()
		//::::::::::::::::::::::::::::::::::::::::::::::::::::::
		//	
		//	Resets UI controls to an "empty" state
		//
		//:::::::::::::::::::::::::::::::::::::::::::::::::::::::
		{
			// Both ends of the date range reset to the current moment, not to a blank value.
			dateFrom.Value	=	System.DateTime.Now;
			dateTo.Value	=	System.DateTime.Now;
			
			txtLastName.Text = "";
			txtFirstName.Text= "";
			txtPhone.Text	 = "";
			txtCompany.Text	 = "";

			listBookings.Items.Clear();
			statusBar1.Panels[0].Text = "Ready";
		}
		#endregion

		
		#region Database and Web methods

		private void Search()
		//::::::::::::::::::::::::::::::::::::::::::::::::::::::
		//	
		//	Search in the bookings for a date range and contact details
		//
		//:::::::::::::::::::::::::::::::::::::::::::::::::::::::
		{
			TORBERIATourManagerWebServices myService = null;
			System.Data.DataSet dsResult = null;
			string[] strErrors = null;
			
			try
			{
				Cursor = Cursors.WaitCursor;
				statusBar1.Panels[0].Text = "Searching...";
				DisableForm();
				myService = new TORBERIATourManagerWebServices();
				// SoapHttpClientProtocol.Timeout is in milliseconds, so WebCallTimeout is read as
				// a millisecond count.
				myService.Timeout = Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["WebCallTimeout"]);
				myService.Url	  = System.Configuration.ConfigurationSettings.AppSettings["TourServiceURL"];
				myService.CookieContainer = cookies;
				
				// SearchParameters is a struct local created without new, so every field must be
				// assigned before it is passed to the call.
				SearchParameters	FilterCriteria;
				FilterCriteria.FromDate		=	dateFrom.Value;
				FilterCriteria.ToDate		=	dateTo.Value;
				FilterCriteria.FirstName	=	txtFirstName.Text;
				FilterCriteria.LastName		=	txtLastName.Text;
				FilterCriteria.Company		=	txtCompany.Text;
				FilterCriteria.Phone		=	txtPhone.Text;
			
				dsResult = myService.Search(FilterCriteria, out strErrors);
				// Any returned error means the dataset is not displayed, even if one came back.
				if(strErrors != null && strErrors.Length > 0)
					AppMessages.ShowMessages(strErrors);
				else
					DisplayResults(ref dsResult);
			}
			catch(System.Net.WebException webx)
			{
				// WebException is caught before Exception so it reaches its own ShowMessages
				// overload.
				AppMessages.ShowMessages(webx);
			}
			catch(Exception ex)
			{
				AppMessages.ShowMessages(ex);
			}
			finally
			{
				// Runs on success and on every failure, so the form never stays disabled or busy
				// and the proxy is always disposed.
				EnableForm();
				Cursor = Cursors.Default;
				if(myService != null) myService.Dispose();
			}
		
		}
		
		/// <summary>
		/// Opens a modal booking form in DisconnectedUpdate mode. Updated, Deleted and
		/// DeleteNoDelay return true, while Cancel or any other result returns false.
		/// </summary>
		private bool UpdateBooking(long BookID, long TripID, string TripTime)
		//::::::::::::::::::::::::::::::::::::::::::::::::::::::
		//	
		//	Opens the dialog for updating bookings
		//
		//  Returns:
		//		true  => An update or Delete was performed to a booking
		//		false => No update was performed
		//
		//:::::::::::::::::::::::::::::::::::::::::::::::::::::::
		{
			
			try
			{
    
				frmBooking.BookingResult	eResult			= frmBooking.BookingResult.Cancel;
				frmBooking					frmMakeUpdate	= new frmBooking(BookID, TripID, TripTime, cookies, frmBooking.BookingType.DisconnectedUpdate,
																				ref tourSecurity);
				frmMakeUpdate.ShowDialog();
				eResult = frmMakeUpdate.Result;
				// The result is read before disposal because a form shown with ShowDialog is not
				// disposed when it closes.
				frmMakeUpdate.Dispose();
				
				if (eResult == frmBooking.BookingResult.Updated)
					return true;
				else if (eResult == frmBooking.BookingResult.Deleted)
					return true;
				else if (eResult == frmBooking.BookingResult.DeleteNoDelay)
					return true;
				
				return false;
			}
			catch(System.Exception ex)
			{
				// Returning false here means the caller does not rerun the search.
				MessageBox.Show(ex.Message);
				return false;
			}
			
		}
		#endregion


		#region Control Events

		private void frmSearch_Load(object sender, System.EventArgs e)
		//::::::::::::::::::::::::::::::::::::::::::::::::::::::
		//	
		//	Adds the columns of the list view
		//
		//:::::::::::::::::::::::::::::::::::::::::::::::::::::::
		{
			// Column order fixes the SUBITEM_ indexes. BookingID and TripID have width 0, so they
			// hold the IDs without being visible.
			this.listBookings.Columns.Add("Date",		60,  HorizontalAlignment.Left		);
			this.listBookings.Columns.Add("Time",		50,  HorizontalAlignment.Right		);
			this.listBookings.Columns.Add("Equipment",	100, HorizontalAlignment.Left		);
			this.listBookings.Columns.Add("Name",		100, HorizontalAlignment.Left		);
			this.listBookings.Columns.Add("Company",	100, HorizontalAlignment.Left		);
			this.listBookings.Columns.Add("Phone",		60,	 HorizontalAlignment.Left		);
			this.listBookings.Columns.Add("Tickets",	50,  HorizontalAlignment.Right		);
			this.listBookings.Columns.Add("BookingID",	0,	 HorizontalAlignment.Left		);
			this.listBookings.Columns.Add("TripID",		0,	 HorizontalAlignment.Left		);
            // The single status panel is stretched to the full bar width, and the Resize handler
            // repeats this.
            statusBar1.Panels[0].Width = statusBar1.Width;
		}
		
		private void btnClose_Click(object sender, System.EventArgs e)
		//::::::::::::::::::::::::::::::::::::::::::::::::::::::
		//	
		//	Closes the form
		//
		//:::::::::::::::::::::::::::::::::::::::::::::::::::::::
		{
			Close();
		}

		private void listBookings_DoubleClick(object sender, System.EventArgs e)
		//::::::::::::::::::::::::::::::::::::::::::::::::::::::
		//	
		//	Opens the update form
		//
		//:::::::::::::::::::::::::::::::::::::::::::::::::::::::
		{
			ListViewItem	view			= this.listBookings.FocusedItem;
			// The IDs are parsed with Convert.ToInt32, so a value outside the Int32 range throws
			// OverflowException even though it is stored in a long.
			long			BookingId		=	Convert.ToInt32(view.SubItems[SUBITEM_IDBOOK].Text);
			long			TripId			=   Convert.ToInt32(view.SubItems[SUBITEM_IDTRIP].Text);                                                    
			string			TripTime		=   view.SubItems[SUBITEM_TIME].Text;
			         
			
			// The search reruns with the current filter values so the list shows the change.
			if(UpdateBooking(BookingId, TripId, TripTime))
				Search();
		}
		#endregion

		private void txtLastName_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void frmSearch_Resize(object sender, System.EventArgs e)
		{
			statusBar1.Panels[0].Width = statusBar1.Width;
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			ClearForm();
		}
        

	}
}
