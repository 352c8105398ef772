/*
 * Checks the main form's sign-in loop, the menus each user's rights enable, and the Offline/Online
 * status, each test with its own driver and with answers queued before Start.
 */
using System.Windows.Forms;
using Xunit;

namespace TourClient.Tests
{
	/// <summary>Start-up, sign-in, rights and connection status of the main window (issue 5).</summary>
	public class MainWindowTests
	{
		[Fact]
		public void StartUpRefusesAWrongPasswordThenSignsIn()
		{
			using (var d = new FormDriver())
			{
				// Answers in dialog order: the failed login, its message box, then the second
				// login, three dialogs in all.
				d.Login("ADMIN", "WRONG").Answer(DialogResult.OK).Login("ADMIN", "ADMIN").Start();

				Assert.Equal(3, d.Dialogs.Count);
				Assert.StartsWith("Login Failed: Login failed", d.Dialogs[1]);
				Assert.True(d.Get<TabControl>("tabControl1").Enabled);
				Assert.True(d.Get<MenuItem>("mnuLogout").Enabled);
				Assert.False(d.Get<MenuItem>("mnuLogin").Enabled);
				Assert.Equal("ADMIN", d.Get<Transaction>("currentTrans").UserName);
			}
		}

		[Fact]
		public void AClerkGetsFewerMenusThanAdmin()
		{
			using (var d = new FormDriver())
			{
				d.Login("CLERK", "CLERK").Start();
				// The clerk's menus are read before logging out, because the admin's login changes
				// them.
				bool[] clerk = Menus(d);

				// File > Logout signs the clerk out and asks for the next user.
				d.Login("ADMIN", "ADMIN");
				d.Get<MenuItem>("mnuLogout").PerformClick();
				// Pumping lets the driver's timer answer the login dialog that logging out opens.
				d.Pump(200);

				Assert.Equal(new[] { false, false, true }, clerk);
				Assert.Equal(new[] { true, true, true }, Menus(d));
			}
		}

		static bool[] Menus(FormDriver d)
		{
			return new[] { d.Get<MenuItem>("mnuReprint").Enabled, d.Get<MenuItem>("menuFileCloseRegister").Enabled, d.Get<MenuItem>("menuMaintenance").Visible };
		}

		[Fact]
		public void OfflineWithoutTheServiceOnlineOnceItAnswers()
		{
			using (var d = new FormDriver())
			{
				d.Login("ADMIN", "ADMIN").Start();
				StatusBar bar = d.Get<StatusBar>("statusBar1");
				// The status is set after start-up, so it is waited for, up to the default 15
				// seconds.
				Assert.True(d.Until(() => bar.Panels[0].Text == "Offline"));
				Assert.Contains("[Offline]", d.Form.Text);

				using (FormDriver.StartService())
				{
					// The service starts only now, so the connect menu finds it answering.
					d.Get<MenuItem>("mnuFileConnect").PerformClick();
					Assert.Equal("Online", bar.Panels[0].Text);
					Assert.Contains("[Online]", d.Form.Text);
					Assert.False(d.Get<MenuItem>("mnuFileConnect").Enabled);
				}
			}
		}
	}
}
