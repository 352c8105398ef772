using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using Xunit;

namespace TourClient.Tests
{
	/// <summary>The function sheet, the charter and invoice dialog, and the updater (issue 9).</summary>
	public class ReportTests
	{
		/// <summary>The page the report window shows, line by line.</summary>
		static string[] Page(Form report)
		{
			Control viewer = report.Controls.OfType<CrystalReportViewer>().Single();
			return viewer.Controls[0].Text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
		}

		static T Field<T>(object form, string name)
		{
			return (T)FormDriver.Field(form, name);
		}

		[Fact]
		public void CharterPreviewGetsTheBookingAndTheTermsBoxes()
		{
			using (var d = new FormDriver())
			using (var print = new frmPrint(12, "guest@localhost"))
			{
				print.Show();
				Field<CheckBox>(print, "checkPrevCatTerms").Checked = false;
				string[] page = null;
				d.Answer(f => { page = Page(f); f.DialogResult = DialogResult.OK; });
				Field<Button>(print, "buttonPrint").PerformClick();

				Assert.Equal(new[] { "Report: Charter", "BOOKINGID = 12", "CHARTTERMS = 1", "CATTERMS = 0" }, page);
			}
		}

		[Fact]
		public void EmailSendsBothReportsToTheSmtpServer()
		{
			var listener = new TcpListener(IPAddress.Loopback, 25);
			listener.Start();
			var mail = new StringBuilder();
			var server = new Thread(() => Converse(listener, mail));
			server.Start();
			using (var d = new FormDriver())
			using (var print = new frmPrint(12, "guest@localhost"))
			{
				print.Show();
				Field<ComboBox>(print, "comboDest").SelectedIndex = 2;
				Field<Button>(print, "buttonPrint").PerformClick();
				server.Join(5000);
				listener.Stop();

				string text = mail.ToString();
				Assert.Contains("MAIL FROM: <bookings@localhost>", text);
				Assert.Contains("RCPT TO: <guest@localhost>", text);
				Assert.Contains("filename=\"Charter.pdf\"", text);
				Assert.Contains("filename=\"Invoice.pdf\"", text);
				Assert.Equal("Email successfully sent", Field<StatusBarPanel>(print, "statusPanel1").Text);
				Assert.Empty(d.Dialogs);
			}
		}

		/// <summary>One SMTP session: every line the client sends goes into mail.</summary>
		static void Converse(TcpListener listener, StringBuilder mail)
		{
			using (TcpClient client = listener.AcceptTcpClient())
			using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
			using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
			{
				writer.WriteLine("220 localhost");
				bool data = false;
				for (string line; (line = reader.ReadLine()) != null; )
				{
					mail.AppendLine(line);
					if (data)
					{
						if (line == ".")
						{
							data = false;
							writer.WriteLine("250 queued");
						}
					}
					else if (line.StartsWith("DATA"))
					{
						data = true;
						writer.WriteLine("354 go on");
					}
					else if (line.StartsWith("QUIT"))
					{
						writer.WriteLine("221 bye");
						break;
					}
					else
						writer.WriteLine("250 ok");
				}
			}
		}
	}
}
