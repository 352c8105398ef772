using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Every test drives Windows Forms on its own thread; one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TourClient.Tests
{
	/// <summary>
	/// Runs Form1 as Main does and answers its modal dialogs. Queue answers with Answer/Login
	/// before the step that opens them; a dialog with no answer queued is cancelled and noted in
	/// Dialogs, so a test never hangs on one. Dialogs holds "caption: text" of each dialog seen.
	/// </summary>
	public sealed class FormDriver : IDisposable
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		public Form1 Form;
		public readonly List<string> Dialogs = new List<string>();
		readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
		readonly HashSet<Form> answered = new HashSet<Form>();
		readonly System.Windows.Forms.Timer watcher = new System.Windows.Forms.Timer();

		[DllImport("__Internal")]
		static extern int mono_runtime_set_main_args(int argc, string[] argv);

		/// <summary>
		/// The program reads its files from Application.StartupPath, the folder of the process's
		/// first argument; in the test runner that is the runner's own folder. Name the program
		/// beside the tests instead, as Mono does when it starts TourClient.exe.
		/// </summary>
		static FormDriver()
		{
			mono_runtime_set_main_args(1, new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TourClient.exe") });
		}

		public FormDriver()
		{
			watcher.Interval = 50;
			watcher.Tick += Watch;
			watcher.Start();
		}

		/// <summary>What Main does: a new Form1 shown, which runs Form1_Load (start-up, then the login loop).</summary>
		public FormDriver Start()
		{
			Form = new Form1();
			try { Form.Show(); }
			catch (Exception e) { throw new Exception("dialogs: " + string.Join(" / ", Dialogs), e); }
			Pump(200);
			return this;
		}

		/// <summary>Answers the next dialog by setting its DialogResult (MessageBox buttons, OK/Cancel).</summary>
		public FormDriver Answer(DialogResult result)
		{
			return Answer(f => f.DialogResult = result);
		}

		public FormDriver Answer(Action<Form> action)
		{
			answers.Enqueue(action);
			return this;
		}

		/// <summary>Answers the next frmLogin with these credentials and OK.</summary>
		public FormDriver Login(string user, string password)
		{
			return Answer(f =>
			{
				Assert.IsType<frmLogin>(f);
				((TextBox)Field(f, "txtUserName")).Text = user;
				((TextBox)Field(f, "txtPassword")).Text = password;
				f.DialogResult = DialogResult.OK;
			});
		}

		void Watch(object sender, EventArgs e)
		{
			// frmLogin is shown again after a failed attempt: a hidden form may be answered anew.
			answered.RemoveWhere(f => f.IsDisposed || !f.Visible);
			Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
			if (modal == null)
				return;
			answered.Add(modal);
			Dialogs.Add(modal.Text + ": " + Describe(modal));
			try
			{
				if (answers.Count == 0)
					throw new InvalidOperationException("no answer queued");
				answers.Dequeue()(modal);
			}
			catch (Exception ex)
			{
				Dialogs[Dialogs.Count - 1] = "UNANSWERED (" + ex.Message + ") " + Dialogs[Dialogs.Count - 1];
				modal.DialogResult = DialogResult.Cancel;
			}
		}

		static string Describe(Form f)
		{
			object text = f.GetType().GetField("msgbox_text", Any)?.GetValue(f);
			if (text != null)
				return text.ToString();
			var parts = new List<string>();
			foreach (Control c in f.Controls)
				if (c is ListBox)
					parts.AddRange(((ListBox)c).Items.Cast<object>().Select(o => o.ToString()));
				else if (c is Label)
					parts.Add(c.Text);
			return string.Join(" | ", parts);
		}

		/// <summary>Runs the message loop for the given time.</summary>
		public void Pump(int ms)
		{
			Until(() => false, ms);
		}

		/// <summary>Runs the message loop until the condition holds or the time is up; says which.</summary>
		public bool Until(Func<bool> condition, int ms = 15000)
		{
			var clock = Stopwatch.StartNew();
			while (!condition())
			{
				if (clock.ElapsedMilliseconds > ms)
					return false;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		/// <summary>Calls a method of Form1 (private ones too) by name.</summary>
		public object Call(string method, params object[] args)
		{
			MethodInfo m = typeof(Form1).GetMethods(Any).First(x => x.Name == method && x.GetParameters().Length == args.Length);
			try { return m.Invoke(Form, args); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		/// <summary>A field of Form1 (controls, currentTrans, appSettings ...).</summary>
		public T Get<T>(string field)
		{
			return (T)Field(Form, field);
		}

		public static object Field(object target, string name)
		{
			return target.GetType().GetField(name, Any).GetValue(target);
		}

		/// <summary>Closes the window as the user would; whatever it asks must be answered first.</summary>
		public void Close()
		{
			Form.Close();
			Pump(100);
		}

		public void Dispose()
		{
			if (Form != null && !Form.IsDisposed)
			{
				if (Get<MenuItem>("mnuLogout").Enabled)
					Call("Logout", false);
				Form.Dispose();
			}
			watcher.Dispose();
			// Connections the program leaves open are closed before the next test's sqlite3 runs;
			// otherwise sqlite3, seeing no other user, removes the WAL files from under them.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		/// <summary>
		/// Starts the web service stand-in on the TourServiceURL prefix over a copy of Tours.mdb;
		/// disposing it stops it.
		/// </summary>
		public static IDisposable StartService()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			var url = new Uri(System.Configuration.ConfigurationManager.AppSettings["TourServiceURL"]);
			if (new Service { Port = url.Port }.Answers())
				throw new InvalidOperationException("Something already listens on " + url.Authority);
			string db = Path.Combine(Path.GetTempPath(), "Tours-" + Guid.NewGuid().ToString("N") + ".mdb");
			File.Copy(Path.Combine(dir, "Tours.mdb"), db);
			string prefix = url.GetLeftPart(UriPartial.Authority) + url.AbsolutePath.Substring(0, url.AbsolutePath.LastIndexOf('/') + 1);
			Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "TourService.exe") + "\" " + prefix + " \"" + db + "\"") { UseShellExecute = false });
			var service = new Service { Process = p, Database = db, Port = url.Port };
			for (int i = 0; i < 100 && !service.Answers(); i++)
				Thread.Sleep(100);
			return service;
		}

		class Service : IDisposable
		{
			public Process Process;
			public string Database;
			public int Port;

			public bool Answers()
			{
				try { using (new TcpClient("127.0.0.1", Port)) return true; }
				catch (SocketException) { return false; }
			}

			public void Dispose()
			{
				if (!Process.HasExited)
					Process.Kill();
				Process.WaitForExit(5000);
				File.Delete(Database);
			}
		}
	}
}
