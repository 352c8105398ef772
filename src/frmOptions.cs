/*
 * Register options dialog: the constructor loads one Register object, fills the category and
 * payment combos through Lookups, and copies the stored values into the controls. OK copies the
 * controls back into the same object and saves it, and the form closes only if the save succeeds.
 * Cancel closes the form without calling the save.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1List;

namespace TourClient
{
	/// <summary>
	/// Edits the register's name, location, default category and default payment type.
	/// </summary>
	public class frmOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtLocation;
		private C1.Win.C1List.C1Combo cboCategory;
		private C1.Win.C1List.C1Combo cboPayType;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Read once at construction and written back by btnOK_Click, so every edit passes through
		/// this one instance.
		/// </summary>
		private Register regSettings;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmOptions()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			regSettings = new Register();
			// The combos are filled before the defaults are applied, because selecting by index
			// needs the items to exist first.
			Lookups.FillCategoryCodes(ref cboCategory);
			Lookups.FillPaymentTypes(ref cboPayType);

			// The defaults are positions in the combos, as ClearItem and ClearPayment use them.
			txtName.Text = regSettings.Name;
			txtLocation.Text = regSettings.Location;
			cboCategory.SelectedIndex = regSettings.DefaultCategoryCode;
			cboPayType.SelectedIndex = regSettings.DefaultPaymentType;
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
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtLocation = new System.Windows.Forms.TextBox();
			this.cboCategory = new C1.Win.C1List.C1Combo();
			this.cboPayType = new C1.Win.C1List.C1Combo();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(110, 20);
			this.label1.Text = "Register Name:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(110, 20);
			this.label2.Text = "Location:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(110, 20);
			this.label3.Text = "Default Category:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 112);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(110, 20);
			this.label4.Text = "Default Payment:";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(128, 16);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(160, 20);
			this.txtName.TabIndex = 0;
			// 
			// txtLocation
			// 
			this.txtLocation.Location = new System.Drawing.Point(128, 48);
			this.txtLocation.Name = "txtLocation";
			this.txtLocation.Size = new System.Drawing.Size(160, 20);
			this.txtLocation.TabIndex = 1;
			// 
			// cboCategory
			// 
			this.cboCategory.Location = new System.Drawing.Point(128, 80);
			this.cboCategory.Name = "cboCategory";
			this.cboCategory.Size = new System.Drawing.Size(160, 21);
			this.cboCategory.TabIndex = 2;
			// 
			// cboPayType
			// 
			this.cboPayType.Location = new System.Drawing.Point(128, 112);
			this.cboPayType.Name = "cboPayType";
			this.cboPayType.Size = new System.Drawing.Size(160, 21);
			this.cboPayType.TabIndex = 3;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(132, 152);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(213, 152);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "&Cancel";
			// 
			// frmOptions
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(304, 190);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.cboPayType);
			this.Controls.Add(this.cboCategory);
			this.Controls.Add(this.txtLocation);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmOptions";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// If SaveRegisterSettings throws, the warning is shown and the form stays open with the
		/// user's entries, while regSettings already holds the new values in memory.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				regSettings.Name = txtName.Text.Trim();
				regSettings.Location = txtLocation.Text.Trim();
				regSettings.DefaultCategoryCode = cboCategory.SelectedIndex;
				regSettings.DefaultPaymentType = cboPayType.SelectedIndex;
				regSettings.SaveRegisterSettings();
				this.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Options", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
