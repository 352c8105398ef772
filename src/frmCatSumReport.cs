/*
 * Collects the inputs for a category summary report: a date, plus a from/to range of category
 * codes and a from/to range of equipment codes. The constructor fills each pair of combos from the
 * lookup database through FillCodes. Print sets the _cancelled flag and closes the form. The
 * caller then checks Cancelled and, if it is false, reads Parameters, which copies the current
 * control values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace TourClient
{
	/// <summary>
	/// Asks for the date and the category and equipment ranges of the category summary.
	/// </summary>
	public class frmCatSumReport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.DateTimePicker dtpDate;
		private System.Windows.Forms.ComboBox cboFromCategory;
		private System.Windows.Forms.ComboBox cboToCategory;
		private System.Windows.Forms.ComboBox cboFromEquipment;
		private System.Windows.Forms.ComboBox cboToEquipment;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Starts true, so any close other than Print (Cancel, Escape or the title-bar button)
		/// reports as cancelled.
		/// </summary>
		private bool _cancelled = true;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent has to run before FillCodes, because it creates the combos that
		/// FillCodes fills.
		/// </summary>
		public frmCatSumReport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The ranges start as wide as the lookup data goes: first code to last code.
			FillCodes(cboFromCategory, cboToCategory, "SELECT IDPRCAT FROM TMPRCAT ORDER BY IDPRCAT");
			FillCodes(cboFromEquipment, cboToEquipment, "SELECT IDEQUIP FROM TMEQUIP ORDER BY IDEQUIP");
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.dtpDate = new System.Windows.Forms.DateTimePicker();
			this.cboFromCategory = new System.Windows.Forms.ComboBox();
			this.cboToCategory = new System.Windows.Forms.ComboBox();
			this.cboFromEquipment = new System.Windows.Forms.ComboBox();
			this.cboToEquipment = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 20);
			this.label1.Text = "Date:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.Text = "From Category:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 20);
			this.label3.Text = "To Category:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 112);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 20);
			this.label4.Text = "From Equipment:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 144);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 20);
			this.label5.Text = "To Equipment:";
			// 
			// dtpDate
			// 
			this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpDate.Location = new System.Drawing.Point(120, 16);
			this.dtpDate.Name = "dtpDate";
			this.dtpDate.Size = new System.Drawing.Size(140, 20);
			this.dtpDate.TabIndex = 0;
			// 
			// cboFromCategory
			// 
			this.cboFromCategory.Location = new System.Drawing.Point(120, 48);
			this.cboFromCategory.Name = "cboFromCategory";
			this.cboFromCategory.Size = new System.Drawing.Size(140, 21);
			this.cboFromCategory.TabIndex = 1;
			// 
			// cboToCategory
			// 
			this.cboToCategory.Location = new System.Drawing.Point(120, 80);
			this.cboToCategory.Name = "cboToCategory";
			this.cboToCategory.Size = new System.Drawing.Size(140, 21);
			this.cboToCategory.TabIndex = 2;
			// 
			// cboFromEquipment
			// 
			this.cboFromEquipment.Location = new System.Drawing.Point(120, 112);
			this.cboFromEquipment.Name = "cboFromEquipment";
			this.cboFromEquipment.Size = new System.Drawing.Size(140, 21);
			this.cboFromEquipment.TabIndex = 3;
			// 
			// cboToEquipment
			// 
			this.cboToEquipment.Location = new System.Drawing.Point(120, 144);
			this.cboToEquipment.Name = "cboToEquipment";
			this.cboToEquipment.Size = new System.Drawing.Size(140, 21);
			this.cboToEquipment.TabIndex = 4;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(104, 184);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "&Print";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(185, 184);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "&Cancel";
			// 
			// frmCatSumReport
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(280, 222);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.cboToEquipment);
			this.Controls.Add(this.cboFromEquipment);
			this.Controls.Add(this.cboToCategory);
			this.Controls.Add(this.cboFromCategory);
			this.Controls.Add(this.dtpDate);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCatSumReport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Category Summary";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs the one-column query once and adds each trimmed value to both combos, so the two
		/// lists hold the same codes in the same order. On an empty result nothing is selected. If
		/// the query fails, a message is shown and the combos keep whatever rows were read before
		/// the error.
		/// </summary>
		private void FillCodes(ComboBox cboFrom, ComboBox cboTo, string Query)
		{
			GlobalDefines.Defines.DBConnectionStrings db = GlobalDefines.Defines.GetConnectionStrings();
			OleDbConnection conn = new OleDbConnection(db.LookupConnection);
			OleDbCommand cmd = new OleDbCommand(Query, conn);
			try
			{
				conn.Open();
				OleDbDataReader dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					cboFrom.Items.Add(dr[0].ToString().Trim());
					cboTo.Items.Add(dr[0].ToString().Trim());
				}
				dr.Close();
				if (cboFrom.Items.Count > 0)
				{
					cboFrom.SelectedIndex = 0;
					cboTo.SelectedIndex = cboTo.Items.Count - 1;
				}
			}
			catch (Exception x)
			{
				MessageBox.Show("FillCodes: " + x.Message);
			}
			conn.Close();
		}

		/// <summary>
		/// btnOK has no DialogResult, so this flag, not the dialog result, is what tells Print
		/// apart from Cancel.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			_cancelled = false;
			this.Close();
		}

		/// <summary>
		/// True unless the Print button closed the form.
		/// </summary>
		public bool Cancelled
		{
			get { return _cancelled; }
		}

		/// <summary>
		/// Reads Text rather than the selected item, so a code typed into a combo is passed through
		/// as typed. The date loses its time part: 14:30 on a given day becomes midnight of that
		/// day.
		/// </summary>
		public CatSumParameters Parameters
		{
			get
			{
				CatSumParameters p = new CatSumParameters();
				p.Date = dtpDate.Value.Date;
				p.FromCategory = cboFromCategory.Text;
				p.ToCategory = cboToCategory.Text;
				p.FromEquipment = cboFromEquipment.Text;
				p.ToEquipment = cboToEquipment.Text;
				return p;
			}
		}
	}
}
