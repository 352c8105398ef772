/*
 * Fills a list box with message strings; for an exception it adds the exception's Message as the
 * last list entry and puts the full ToString text, stack trace included, in the read-only detail
 * box. The three SetMessages overloads chain: the exception-only one passes null messages on, and
 * the two-argument one first resets the list through the array overload.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TourClient
{
	/// <summary>
	/// Lists the messages the server returned, or an exception's message with its detail below.
	/// </summary>
	public class frmMessages : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstMessages;
		private System.Windows.Forms.TextBox txtDetail;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmMessages()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public void SetMessages(string[] Messages)
		{
			// Clearing first makes each call replace, not add to, the list an earlier call showed;
			// a null array leaves the list empty.
			lstMessages.Items.Clear();
			if(Messages != null)
				lstMessages.Items.AddRange(Messages);
		}

		public void SetMessages(string[] Messages, System.Exception ex)
		{
			SetMessages(Messages);
			lstMessages.Items.Add(ex.Message);
			txtDetail.Text = ex.ToString();
		}

		public void SetMessages(System.Exception ex)
		{
			SetMessages(null, ex);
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
			this.lstMessages = new System.Windows.Forms.ListBox();
			this.txtDetail = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstMessages
			// 
			this.lstMessages.Location = new System.Drawing.Point(8, 8);
			this.lstMessages.Name = "lstMessages";
			this.lstMessages.Size = new System.Drawing.Size(456, 108);
			this.lstMessages.TabIndex = 0;
			// 
			// txtDetail
			// 
			this.txtDetail.Location = new System.Drawing.Point(8, 124);
			this.txtDetail.Multiline = true;
			this.txtDetail.Name = "txtDetail";
			this.txtDetail.ReadOnly = true;
			this.txtDetail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDetail.Size = new System.Drawing.Size(456, 100);
			this.txtDetail.TabIndex = 1;
			this.txtDetail.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(389, 232);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// frmMessages
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(472, 264);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtDetail);
			this.Controls.Add(this.lstMessages);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMessages";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Messages";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
