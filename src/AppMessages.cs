/*
 * Static helpers that show a modal frmMessages dialog for a list of text lines, an exception, or
 * both. Each overload creates a new form, hands its arguments to the SetMessages overload of the
 * same shape, blocks in ShowDialog until the user closes the form, and then disposes it, so no
 * form outlives a call. Because overloads are chosen by the argument's compile-time type, a
 * WebException held in a System.Exception variable goes through the generic Exception overload.
 */
using System;

namespace TourClient
{
	public class AppMessages
	{
		public AppMessages()
		{
		}
		public static void ShowMessages(string[] Messages)
		{
			frmMessages msgForm = new frmMessages();
			msgForm.SetMessages(Messages);
			msgForm.ShowDialog();
            // A form shown with ShowDialog is only hidden when closed, so Dispose is what releases
            // its window resources.
            msgForm.Dispose();
		}
		public static void ShowMessages(string[] Messages, System.Exception ex)
		{
			frmMessages msgForm = new frmMessages();
			msgForm.SetMessages(Messages, ex);
			msgForm.ShowDialog();
            msgForm.Dispose();
		}
		public static void ShowMessages(string[] Messages, System.Web.Services.Protocols.SoapException se)
		{
			frmMessages msgForm = new frmMessages();
			msgForm.SetMessages(Messages, se);
			msgForm.ShowDialog();
            msgForm.Dispose();
		}
		public static void ShowMessages(string[] Messages, System.Net.WebException webx)
		{
			frmMessages msgForm = new frmMessages();
			msgForm.SetMessages(Messages, webx);
			msgForm.ShowDialog();
            msgForm.Dispose();
		}
		public static void ShowMessages(System.Exception ex)
		{
			frmMessages msgForm = new frmMessages();
			msgForm.SetMessages(ex);
			msgForm.ShowDialog();
            msgForm.Dispose();
		}
		public static void ShowMessages(System.Web.Services.Protocols.SoapException se)
		{
			frmMessages msgForm = new frmMessages();
			msgForm.SetMessages(se);
			msgForm.ShowDialog();
            msgForm.Dispose();
		}
		public static void ShowMessages(System.Net.WebException webx)
		{
            frmMessages msgForm = new frmMessages();
			msgForm.SetMessages(webx);
			msgForm.ShowDialog();
            msgForm.Dispose();
		}
		public static void ShowMessages(System.Data.OleDb.OleDbException ex)
		{
            frmMessages msgForm = new frmMessages();
			msgForm.SetMessages(ex);
			msgForm.ShowDialog();
            msgForm.Dispose();
		}
	}
}
