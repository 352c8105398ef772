/*
 * Appends timestamped entries to a text log file. Both constructors make sure the directory path
 * ends in a backslash, use "Errors.log" when no file name is given, and create the file if it does
 * not exist yet. Each LogMessage overload opens the file in append mode as ASCII, writes one block
 * framed by separator lines, and closes it, so no handle stays open between calls. The overloads
 * differ only in what goes inside the block: free text, several lines, or the message and stack
 * trace of an exception, with an optional "Source:" line. Any failure while writing is caught and
 * discarded, so logging never throws to its caller.
 */
using System;
using System.IO;
using System.Text;
using System.Web.Services.Protocols;
using System.Net;

namespace TourClient
{
	/// <summary>
	/// Summary description for LogFile.
	/// </summary>
	public class LogFile
	{
		#region Private fields
		/// <summary>
		/// Directory and file name are set once in the constructor and joined on every write.
		/// </summary>
		private string mPath;
		private string mFileName;
		#endregion
		
		// constructors
		public LogFile(string Path, string FileName)
		{
			// Adds the separator only when missing, so "C:\Logs" and "C:\Logs\" both yield
			// "C:\Logs\". A null Path throws NullReferenceException.
			if (Path.EndsWith("\\"))
				mPath = Path;
			else
				mPath = Path + "\\" ;
			mFileName = FileName;
			InitFile();
		}

		public LogFile(string Path)
		{
			if (Path.EndsWith("\\"))
				mPath = Path;
			else
				mPath = Path + "\\" ;
			mFileName = "Errors.log";
			InitFile();
		}

		private void InitFile()
		{
			try
			{
				// File.Create returns an open FileStream. It is closed at once so the later
				// StreamWriter in each LogMessage can open the file. An existing file is left
				// untouched.
				if (!File.Exists(mPath + mFileName))
					File.Create(mPath + mFileName).Close();
				else
					return;
				
			}
			catch(Exception ex)
			{
				// Errors creating the file reach the constructor's caller, unlike write errors in
				// LogMessage, which are swallowed.
				throw ex;
			}
		}
		// log messages

		public void LogMessage(string Message)
		{
			try
			{
				// The arguments are append = true and a 100-byte buffer. ASCII encoding turns any
				// non-ASCII character into '?'.
				TextWriter	log = new StreamWriter(mPath + mFileName, true, Encoding.ASCII, 100);
				// WriteLine("\n") writes the newline plus a line terminator, leaving blank lines
				// between entries.
				log.WriteLine("\n");
				log.WriteLine("=========================================");
				// Culture-dependent short date and short time, so entries carry no seconds.
				log.WriteLine(DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString());
				log.WriteLine(Message);
				log.WriteLine("=========================================");
				log.Close();
			}
			catch(Exception)
			{
			}
		}

		public void LogMessage(string Message, string Source)
		{
			try
			{
				TextWriter	log = new StreamWriter(mPath + mFileName, true, Encoding.ASCII, 100);
				log.WriteLine("\n");
				log.WriteLine("=========================================");
				log.WriteLine(DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString());
				log.WriteLine("Source: " + Source);
				log.WriteLine(Message);
				log.WriteLine("=========================================");
				log.Close();
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Each array element goes on its own line in array order. A null array throws inside the
		/// try and the entry is dropped silently.
		/// </summary>
		public void LogMessage(string[] Messages, string Source)
		{
			try
			{
				TextWriter	log = new StreamWriter(mPath + mFileName, true, Encoding.ASCII, 100);
				log.WriteLine("\n");
				log.WriteLine("=========================================");
				log.WriteLine(DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString());
				for (int i = 0; i < Messages.Length; i	++)
					log.WriteLine(Messages[i]);
				log.WriteLine("=========================================");
				log.Close();
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// For an exception that was never thrown, StackTrace is null and the line reads just
		/// "Stack Trace: ".
		/// </summary>
		public void LogMessage(Exception ex)
		{
			try
			{
				TextWriter	log = new StreamWriter(mPath + mFileName, true, Encoding.ASCII, 100);
				log.WriteLine("\n");
				log.WriteLine("=========================================");
				log.WriteLine(DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString());
				log.WriteLine("Message: " + ex.Message);
				log.WriteLine("Stack Trace: " + ex.StackTrace);
				log.WriteLine("=========================================");
				log.Close();
			}
			catch(Exception)
			{
			}
		}

		public void LogMessage(Exception ex, string Source)
		{
			try
			{
				TextWriter	log = new StreamWriter(mPath + mFileName, true, Encoding.ASCII, 100);
				log.WriteLine("\n");
				log.WriteLine("=========================================");
				log.WriteLine(DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString());
				log.WriteLine("Source: " + Source);
				log.WriteLine("Message: " + ex.Message);
				log.WriteLine("Stack Trace: " + ex.StackTrace);
				log.WriteLine("=========================================");
				log.Close();
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Overload resolution picks this over the Exception overload only when the argument's
		/// static type is SoapException. The block written has the same layout.
		/// </summary>
		public void LogMessage(SoapException se)
		{
			try
			{
				TextWriter	log = new StreamWriter(mPath + mFileName, true, Encoding.ASCII, 100);
				log.WriteLine("\n");
				log.WriteLine("=========================================");
				log.WriteLine(DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString());
				log.WriteLine("Message: " + se.Message);
				log.WriteLine("Stack Trace: " + se.StackTrace);
				log.WriteLine("=========================================");
				log.Close();
			}
			catch(Exception)
			{
			}
		}

    
		public void LogMessage(SoapException se, string Source)
		{
			try
			{
				TextWriter	log = new StreamWriter(mPath + mFileName, true, Encoding.ASCII, 100);
				log.WriteLine("\n");
				log.WriteLine("=========================================");
				log.WriteLine(DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString());
				log.WriteLine("Source: " + Source);
				log.WriteLine("Message: " + se.Message);
				log.WriteLine("Stack Trace: " + se.StackTrace);
				log.WriteLine("=========================================");
				log.Close();
			}
			catch(Exception)
			{
			}
		}
        

		/// <summary>
		/// Same layout as the Exception overload, chosen when the static type is WebException.
		/// </summary>
		public void LogMessage(WebException webx)
		{
			try
			{
				TextWriter	log = new StreamWriter(mPath + mFileName, true, Encoding.ASCII, 100);
				log.WriteLine("\n");
				log.WriteLine("=========================================");
				log.WriteLine(DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString());
				log.WriteLine("Message: " + webx.Message);
				log.WriteLine("Stack Trace: " + webx.StackTrace);
				log.WriteLine("=========================================");
				log.Close();
			}
			catch(Exception)
			{
			}
		}
        

		public void LogMessage(WebException webx, string Source)
		{
			try
			{
				TextWriter	log = new StreamWriter(mPath + mFileName, true, Encoding.ASCII, 100);
				log.WriteLine("\n");
				log.WriteLine("=========================================");
				log.WriteLine(DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString());
				log.WriteLine("Source: " + Source);
				log.WriteLine("Message: " + webx.Message);
				log.WriteLine("Stack Trace: " + webx.StackTrace);
				log.WriteLine("=========================================");
				log.Close();
			}
			catch(Exception)
			{
			}
		}
	}
}
