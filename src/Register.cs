/*
 * Sets up and runs a register backed by the transaction database, whose OPTIONS row 'T01' holds
 * the register name, location, default codes, schema version, closing counter and error-log date.
 * The constructor runs a fixed sequence: upgrade the schema step by step up to version 5, load the
 * settings row, rotate the error log if it is over a week old, then open the log file.
 * CloseRegister prints a closing report for each sales date under a newly taken closing number.
 * Once the user confirms the printout, it backs up the database file and empties the journal
 * tables in one transaction. Most database failures are rethrown as plain exceptions that carry
 * only the original message.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.Windows.Forms;

namespace TourClient
{
	public class Register
	{
		private string regName;
		private string regLocation;
		private int defaultCatCode;
		private int defaultPayCode;
		GlobalDefines.Defines.DBConnectionStrings connStrings;
		private LogFile logFile;
		/// <summary>
		/// Date of the last error-log rotation. It starts as the construction time,
		/// ReadRegisterSettings replaces it with OPTIONS.LOGDATE, and InitErrorLog then compares it
		/// with the current time.
		/// </summary>
		private DateTime _logDate;

		public Register()
		{
			connStrings = GlobalDefines.Defines.GetConnectionStrings();

			regName = "";
			regLocation = "";
			defaultCatCode = 0;
			defaultPayCode = 0;
			_logDate = DateTime.Now;
			// The schema upgrade must come first because ReadRegisterSettings selects LOGDATE, a
			// column added in version 5. InitErrorLog must follow ReadRegisterSettings because it
			// relies on the loaded _logDate.
			InitializeTransactionDB();
			ReadRegisterSettings();
			InitErrorLog();
			logFile = new LogFile(Application.StartupPath);
		}

		/// <summary>
		/// Loads the 'T01' settings row into the fields, setting the default codes through their
		/// properties. Any failure, including a missing row, surfaces as one exception whose
		/// message starts with "ReadRegisterSettings: ".
		/// </summary>
		public void ReadRegisterSettings()
		{
			OleDbConnection dbConn = new OleDbConnection(this.connStrings.TransConnection);
			OleDbCommand cmd = new OleDbCommand(
							"SELECT IDOPT, IDREG, LOCATION, DEFCATCODE, DEFPAYCODE, LOGDATE FROM OPTIONS WHERE IDOPT = 'T01'",
							dbConn);

			try
			{
				dbConn.Open();
				OleDbDataReader drFind = cmd.ExecuteReader();

				if (drFind.Read())
				{
					this.regName = drFind["IDREG"].ToString().Trim();
					this.regLocation = drFind["LOCATION"].ToString().Trim();
					this._logDate = Convert.ToDateTime(drFind["LOGDATE"]);
					this.DefaultCategoryCode = Convert.ToInt32(drFind["DEFCATCODE"]);
					this.DefaultPaymentType = Convert.ToInt32(drFind["DEFPAYCODE"]);
				}
				drFind.Close();
				dbConn.Close();

				// A missing row leaves both strings empty, so this check also covers that case;
				// the catch below then turns the message into "ReadRegisterSettings: Register
				// Settings Not Found".
				if ((this.regName == "") || (this.regLocation == ""))
					throw new Exception("Register Settings Not Found");
			}
			catch (Exception dbe)
			{
				throw new Exception("ReadRegisterSettings: " + dbe.Message);
			}
			finally
			{
				dbConn.Close();
			}
		}

		/// <summary>
		/// Writes the name, location and default codes back to the 'T01' row and leaves NEXTCLOSE,
		/// LOGDATE and VERSION as they are.
		/// </summary>
		public void SaveRegisterSettings()
		{
			OleDbConnection oleDbConn = null;
			OleDbCommand cmd = null;

			try
			{
				oleDbConn = new OleDbConnection(this.connStrings.TransConnection);
				cmd = new OleDbCommand(
							"UPDATE OPTIONS SET IDREG = @IDREG, LOCATION = @LOCATION, DEFCATCODE = @DEFCATCODE, DEFPAYCODE = @DEFPAYCODE WHERE IDOPT = 'T01'",
							oleDbConn);

				oleDbConn.Open();
				
				// OLE DB binds parameters by position rather than by name, so they must be added
				// in the same order as their placeholders appear in the UPDATE text.
				cmd.Parameters.Add("@IDREG", OleDbType.Char);
				cmd.Parameters.Add("@LOCATION", OleDbType.Char);
				cmd.Parameters.Add("@DEFCATCODE", OleDbType.Integer);
				cmd.Parameters.Add("@DEFPAYCODE", OleDbType.Integer);

				cmd.Parameters["@IDREG"].Value = Name;
				cmd.Parameters["@LOCATION"].Value = Location;
				cmd.Parameters["@DEFCATCODE"].Value = this.defaultCatCode;
				cmd.Parameters["@DEFPAYCODE"].Value = this.defaultPayCode;

				cmd.ExecuteNonQuery();
				oleDbConn.Close();
				oleDbConn.Dispose();
			}
			catch (Exception dbe)
			{
				throw new Exception(dbe.Message);
			}
			finally
			{
				if (oleDbConn != null)
				{
					oleDbConn.Dispose();
				}
			}

		}
        /// <summary>
        /// Takes the next closing number by reading NEXTCLOSE, storing that value plus one and
        /// returning the value read. With NEXTCLOSE at 4, this returns 4 and leaves 5 behind. The
        /// read and the write are two separate statements on one connection.
        /// </summary>
        private int GetNextClosingID()
		{
			OleDbConnection oleDbConn = null;
			OleDbCommand cmd = null;

            oleDbConn = new OleDbConnection(this.connStrings.TransConnection);
            oleDbConn.Open();

			cmd = new OleDbCommand("SELECT NEXTCLOSE FROM OPTIONS WHERE IDOPT = 'T01'", oleDbConn);
			int nextClose = Convert.ToInt32(cmd.ExecuteScalar());
			cmd.Dispose();

			cmd = new OleDbCommand("UPDATE OPTIONS SET NEXTCLOSE = @NEXTCLOSE WHERE IDOPT = 'T01'", oleDbConn);
			cmd.Parameters.Add("@NEXTCLOSE", OleDbType.Integer);
			cmd.Parameters["@NEXTCLOSE"].Value = nextClose + 1;

			cmd.ExecuteNonQuery();
			
			cmd.Dispose();
			oleDbConn.Close();

			return nextClose;

		}


		/// <summary>
		/// Returns true only when the user confirms the report and the journal tables were cleared.
		/// Cancel, or a failed clear, returns false and leaves the journals in place.
		/// </summary>
		public bool CloseRegister(StatusBarPanel sbar)
		{
			string printerName = System.Configuration.ConfigurationSettings.AppSettings["ReceiptPrinterName"];
            DialogResult msgDlgRes;

			ClosingReport closeReport = new ClosingReport(this.regName);

			OleDbConnection oleDbConn = null;
			OleDbCommand cmd = null;
			OleDbDataReader dr = null;

			logFile.LogMessage("Closing Register");

			oleDbConn = new OleDbConnection(connStrings.TransConnection);
			oleDbConn.Open();
			
			cmd = new OleDbCommand("SELECT TRANSDATE FROM INVDJ GROUP BY TRANSDATE", oleDbConn);

			// The closing number is taken before anything prints, so it is used up even when the
			// user later cancels.
			int closeID = GetNextClosingID();

			do
			{
				// Each pass reads the sales dates again, so an answer of No prints them all again.
				dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					// With an empty printer name nothing prints, but the confirmation question is
					// still asked.
					if (printerName.Trim() != "")
						closeReport.Print(sbar, printerName, System.Configuration.ConfigurationSettings.AppSettings["CompanyName"], Convert.ToDecimal(dr["TRANSDATE"]),closeID);
				}
				dr.Close();

				msgDlgRes = MessageBox.Show("Did the close out report print correctly?",
										 "Close Register", 
										 MessageBoxButtons.YesNoCancel, 
										 MessageBoxIcon.Warning);

			} while (msgDlgRes == DialogResult.No);
			oleDbConn.Close();

			if (msgDlgRes == DialogResult.Yes)
			{
				// An exception from the backup leaves this method before the journals are touched,
				// so the tables are emptied only after the copy succeeded.
				this.CreateTransactionFileBackup();
				if (!this.ClearJournalTables())
				{
					logFile.LogMessage("Close Register Failed");
					return false;
				}
				logFile.LogMessage("Register Closed Successfully");
				return true;
			}
			else
			{
				logFile.LogMessage("Close Register Cancelled");
				return false;
			}
			
		}

		/// <summary>
		/// Copies Transactions.mdb to "TDB &lt;stamp&gt;.mdb" in the startup folder, after first
		/// purging backups older than a week.
		/// </summary>
		private void CreateTransactionFileBackup()
		{
			string sourceFile = Application.StartupPath + "\\Transactions.mdb";
			string destinationFile = Application.StartupPath + 
									"\\TDB " + 
									GlobalDefines.Defines.GetDateTimeStamp() +
									".mdb";

			try
			{
				PurgeOldBackupFiles();
				// Deleting first lets File.Copy, which does not overwrite, succeed when a file
				// with the same stamp already exists; File.Delete does nothing if the file is
				// absent.
				File.Delete(destinationFile);
				File.Copy(sourceFile, destinationFile);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
		}
		
		/// <summary>
		/// Deletes .mdb files in the startup folder whose names start with "TDB" and whose creation
		/// time is more than seven whole days back. Transactions.mdb never matches the prefix.
		/// </summary>
		public void PurgeOldBackupFiles()
		{
			DirectoryInfo dirInfo = new DirectoryInfo(Application.StartupPath);
			FileInfo[] fileInfo = dirInfo.GetFiles("*.mdb");
			TimeSpan daysSaved;

			foreach (FileInfo fi in fileInfo)
			{
				daysSaved = DateTime.Now.Subtract(fi.CreationTime);
				// Days counts whole days only, so a file created 7 days and 20 hours ago gives 7
				// and is kept.
				if (daysSaved.Days > 7)
				{
					if (fi.Name.StartsWith("TDB"))
					{
						fi.Delete();
					}
				}
			}
		}

		/// <summary>
		/// Each step raises currentVersion, so the next check fires too. A database at version 2
		/// runs the version 3, 4 and 5 upgrades in one call, while version 5 or above runs none.
		/// New steps go at the end in the same pattern. Returns true whenever no step throws.
		/// </summary>
		private bool InitializeTransactionDB()
		{
			int currentVersion;

			currentVersion = GetDBVersion();

			// Add new updates here...
			if (currentVersion == 1)
			{
				this.UpdateDbToVersion2();
				currentVersion = 2;
			}

			if (currentVersion == 2)
			{
				this.UpdateDbToVersion3();
				currentVersion = 3;
			}

			if (currentVersion == 3)
			{
				this.UpdateDbToVersion4();
				currentVersion = 4;
			}

			if (currentVersion == 4)
			{
				this.UpdateDbToVersion5();
				currentVersion = 5;
			}

			return true;
		}

		/// <summary>
		/// Widens both USAMOUNT columns and adds VERSION. None of these statements has its own
		/// error guard, so if the VERSION column already exists the ADD fails and the whole step
		/// throws.
		/// </summary>
		private void UpdateDbToVersion2()
		{
			OleDbConnection oleDbConn = new OleDbConnection(this.connStrings.TransConnection);
			OleDbCommand cmd = new OleDbCommand();

			try
			{
				oleDbConn.Open();
				cmd.Connection = oleDbConn;

				// Alter the USAMOUNT column on the PYMTJ table
				cmd.CommandText = "ALTER TABLE PYMTJ ALTER COLUMN USAMOUNT DECIMAL(19,3)";
				cmd.ExecuteNonQuery();
				
				// Alter the USAMOUNT column on the TMPYMT table
				cmd.CommandText = "ALTER TABLE TMPYMT ALTER COLUMN USAMOUNT DECIMAL(19,3)";
				cmd.ExecuteNonQuery();
								
				// Add the version column to the OPTIONS table
				cmd.CommandText = "ALTER TABLE OPTIONS ADD COLUMN VERSION INTEGER";
				cmd.ExecuteNonQuery();

				// Update database version number in the OPTIONS table
				cmd.CommandText = "UPDATE OPTIONS SET VERSION = 2";
				cmd.ExecuteNonQuery();

			}
			catch (OleDbException dbe)
			{
				if (cmd != null)
				{
					cmd.Dispose();
				}

				if (oleDbConn != null)
				{
					if (oleDbConn.State == ConnectionState.Open)
					{
						oleDbConn.Close();
					}
				}

				if (oleDbConn != null)
				{
					oleDbConn.Dispose();
				}

				// Only OleDbException is caught here, and it is rethrown as a plain Exception with
				// just its message. The finally block repeats the same cleanup and runs on every
				// path.
				throw new Exception(dbe.Message);
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
				}

				if (oleDbConn != null)
				{
					if (oleDbConn.State == ConnectionState.Open)
					{
						oleDbConn.Close();
					}
				}

				if (oleDbConn != null)
				{
					oleDbConn.Dispose();
				}
			}
		}

		/// <summary>
		/// The two ADD COLUMN statements swallow their own errors, so this step can run again on a
		/// file where the columns already exist. The UPDATEs after them must still succeed.
		/// </summary>
		private void UpdateDbToVersion3()
		{
			OleDbConnection oleDbConn = new OleDbConnection(this.connStrings.TransConnection);
			OleDbCommand cmd = new OleDbCommand();

			try
			{
				oleDbConn.Open();
				cmd.Connection = oleDbConn;

				// Add the retrycnt column to the TMINVH table
				try {
					cmd.CommandText = "ALTER TABLE TMINVH ADD COLUMN RETRYCNT INTEGER DEFAULT 0";
					cmd.ExecuteNonQuery();
				}
				catch {}
				
				// Add the nextclose column to the OPTIONS table
				try {
					cmd.CommandText = "ALTER TABLE OPTIONS ADD COLUMN NEXTCLOSE INTEGER";
					cmd.ExecuteNonQuery();
				}
				catch {}

				// update retrycnt
				cmd.CommandText = "UPDATE TMINVH SET RETRYCNT = 0";
				cmd.ExecuteNonQuery();

				// update nextclose
				cmd.CommandText = "UPDATE OPTIONS SET NEXTCLOSE = 1";
				// Resets the closing counter to 1 in every OPTIONS row, so GetNextClosingID hands
				// out 1 first after this upgrade.
				cmd.ExecuteNonQuery();

				// Update database version number in the OPTIONS table
				cmd.CommandText = "UPDATE OPTIONS SET VERSION = 3";
				cmd.ExecuteNonQuery();

			}
			catch (OleDbException dbe)
			{
				if (cmd != null)
				{
					cmd.Dispose();
				}

				if (oleDbConn != null)
				{
					if (oleDbConn.State == ConnectionState.Open)
					{
						oleDbConn.Close();
					}
				}

				if (oleDbConn != null)
				{
					oleDbConn.Dispose();
				}

				throw new Exception(dbe.Message);
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
				}

				if (oleDbConn != null)
				{
					if (oleDbConn.State == ConnectionState.Open)
					{
						oleDbConn.Close();
					}
				}

				if (oleDbConn != null)
				{
					oleDbConn.Dispose();
				}
			}
		}

		/// <summary>
		/// Reapplies the RETRYCNT definition with its default and ignores any failure, then zeroes
		/// every RETRYCNT and records version 4.
		/// </summary>
		private void UpdateDbToVersion4()
		{
			OleDbConnection oleDbConn = new OleDbConnection(this.connStrings.TransConnection);
			OleDbCommand cmd = new OleDbCommand();

			try
			{
				oleDbConn.Open();
				cmd.Connection = oleDbConn;

				// alter the retrycnt column in the TMINVH table
				try {
					cmd.CommandText = "ALTER TABLE TMINVH ALTER COLUMN RETRYCNT INTEGER DEFAULT 0";
					cmd.ExecuteNonQuery();
				}
				catch {}
								
				// update retrycnt
				cmd.CommandText = "UPDATE TMINVH SET RETRYCNT = 0";
				cmd.ExecuteNonQuery();

				// Update database version number in the OPTIONS table
				cmd.CommandText = "UPDATE OPTIONS SET VERSION = 4";
				cmd.ExecuteNonQuery();

			}
			catch (OleDbException dbe)
			{
				if (cmd != null)
				{
					cmd.Dispose();
				}

				if (oleDbConn != null)
				{
					if (oleDbConn.State == ConnectionState.Open)
					{
						oleDbConn.Close();
					}
				}

				if (oleDbConn != null)
				{
					oleDbConn.Dispose();
				}

				throw new Exception(dbe.Message);
			}
			finally
			{

				if (cmd != null)
				{
					cmd.Dispose();
				}

				if (oleDbConn != null)
				{
					if (oleDbConn.State == ConnectionState.Open)
					{
						oleDbConn.Close();
					}
				}

				if (oleDbConn != null)
				{
					oleDbConn.Dispose();
				}
			}
		}

		/// <summary>
		/// Adds LOGDATE, ignoring the failure if it already exists, then records version 5 together
		/// with a fixed LOGDATE value. ReadRegisterSettings loads that value and InitErrorLog
		/// compares it with the current time.
		/// </summary>
		private void UpdateDbToVersion5()
		{
			OleDbConnection oleDbConn = new OleDbConnection(this.connStrings.TransConnection);
			OleDbCommand cmd = new OleDbCommand();

			try
			{
				oleDbConn.Open();
				cmd.Connection = oleDbConn;

				// Add the logdate column to the OPTIONS table
				try {
					cmd.CommandText = "ALTER TABLE OPTIONS ADD COLUMN LOGDATE DATE DEFAULT 0";
					cmd.ExecuteNonQuery();
				}
				catch {}

				// Update database version number in the OPTIONS table
				cmd.CommandText = "UPDATE OPTIONS SET VERSION = 5, LOGDATE = #9/1/2005#";
				cmd.ExecuteNonQuery();

			}
			catch (OleDbException dbe)
			{
				if (cmd != null)
				{
					cmd.Dispose();
				}

				if (oleDbConn != null)
				{
					if (oleDbConn.State == ConnectionState.Open)
					{
						oleDbConn.Close();
					}
				}

				if (oleDbConn != null)
				{
					oleDbConn.Dispose();
				}

				throw new Exception(dbe.Message);
			}
			finally
			{

				if (cmd != null)
				{
					cmd.Dispose();
				}

				if (oleDbConn != null)
				{
					if (oleDbConn.State == ConnectionState.Open)
					{
						oleDbConn.Close();
					}
				}

				if (oleDbConn != null)
				{
					oleDbConn.Dispose();
				}
			}
		}

		/// <summary>
		/// Returns 1 for every case without a usable number: no 'T01' row, a NULL or blank VERSION
		/// (DBNull prints as an empty string), a stored 0, or any exception, such as the query
		/// failing because VERSION does not exist yet. Otherwise it returns the stored value.
		/// </summary>
		private int GetDBVersion()
		{
			OleDbConnection oleDbConn = new OleDbConnection(this.connStrings.TransConnection);
			OleDbCommand cmd = new OleDbCommand("SELECT IDOPT, VERSION FROM OPTIONS WHERE IDOPT = 'T01'", oleDbConn);
			int dbVersion;

			try
			{
				oleDbConn.Open();
				OleDbDataReader drFind = cmd.ExecuteReader();

				if (drFind.Read())
				{
					if (drFind["VERSION"].ToString().Trim() != "")
					{
						dbVersion = Convert.ToInt32(drFind["VERSION"]);
						if (dbVersion == 0)
							dbVersion = 1;
					}
					else
					{
						dbVersion = 1;
					}
				}
				else
				{
					dbVersion = 1;
				}
			}
			catch(OleDbException)
			{
				dbVersion = 1;
			}
			catch (Exception) 
			{
				dbVersion = 1;
			}
			finally
			{
				if (oleDbConn != null)
				{
					if (oleDbConn.State == ConnectionState.Open)
					{
						oleDbConn.Close();
					}

					oleDbConn.Dispose();
				}
			}
			return dbVersion;
		}

		/// <summary>
		/// When _logDate is more than seven whole days back, this replaces Errors.log.sav with a
		/// copy of Errors.log and deletes Errors.log. It then stamps LOGDATE with the current time
		/// in every OPTIONS row, so the next rotation waits another week. Otherwise the connection
		/// is never opened.
		/// </summary>
		private void InitErrorLog()
		{
			OleDbConnection oleDbConn = new OleDbConnection(this.connStrings.TransConnection);
			OleDbCommand cmd = new OleDbCommand();
			string errFilePath = Application.StartupPath + "\\Errors.log";
			string errSaveFilePath = Application.StartupPath + "\\Errors.log.sav";
			TimeSpan daysSaved = new TimeSpan(0,0,0);
			
			try
			{
				daysSaved = DateTime.Now.Subtract(this._logDate);
				if (daysSaved.Days > 7)
				{
					File.Delete(errSaveFilePath);
					if (File.Exists(errFilePath))
						File.Copy(errFilePath, errSaveFilePath);
					File.Delete(errFilePath);

					oleDbConn.Open();
					cmd.Connection = oleDbConn;
					cmd.CommandText = "UPDATE OPTIONS SET LOGDATE = @LOGDATE";
					cmd.Parameters.Add("@LOGDATE", OleDbType.Date);
					cmd.Parameters["@LOGDATE"].Value = DateTime.Now;

					cmd.ExecuteNonQuery();
				}
			}
			catch(OleDbException dbe)
			{
				if (cmd != null)
				{
					cmd.Dispose();
				}

				if (oleDbConn != null)
				{
					if (oleDbConn.State == ConnectionState.Open)
					{
						oleDbConn.Close();
					}
				}

				if (oleDbConn != null)
				{
					oleDbConn.Dispose();
				}
				
				throw new Exception(dbe.Message);
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
				}

				if (oleDbConn != null)
				{
					if (oleDbConn.State == ConnectionState.Open)
					{
						oleDbConn.Close();
					}

					oleDbConn.Dispose();
				}
			}
		}

		/// <summary>
		/// The three DELETEs share one transaction, so on any failure all three are rolled back.
		/// The error is then shown to the user and false is returned instead of an exception being
		/// thrown.
		/// </summary>
		private bool ClearJournalTables()
		{
			OleDbConnection oleDbConn = null;
			OleDbCommand cmd = null;
			OleDbTransaction myTrans = null;
			bool clearOk;

			try
			{
				oleDbConn = new OleDbConnection(connStrings.TransConnection);
				oleDbConn.Open();
				myTrans = oleDbConn.BeginTransaction();

				cmd = new OleDbCommand("DELETE FROM INVHJ", oleDbConn);
				// One command carries all three statements, so setting its Transaction once
				// enlists each DELETE.
				cmd.Transaction = myTrans;
				cmd.ExecuteNonQuery();

				cmd.CommandText = "DELETE FROM INVDJ";
				cmd.ExecuteNonQuery();

				cmd.CommandText = "DELETE FROM PYMTJ";
				cmd.ExecuteNonQuery();

				myTrans.Commit();

				clearOk = true;
			}
			catch (OleDbException dbe)
			{
				AppMessages.ShowMessages(dbe);
				if (myTrans != null)
					myTrans.Rollback();
				clearOk = false;
			}
			catch (Exception ex)
			{
				AppMessages.ShowMessages(ex);
				if (myTrans != null)
					myTrans.Rollback();
				clearOk = false;
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
				}

				if (oleDbConn != null)
				{
					if (oleDbConn.State == ConnectionState.Open)
					{
						oleDbConn.Close();
					}

					oleDbConn.Dispose();
				}
			}

			return clearOk;
		}

		public string Name
		{
			get { return regName; }
			set { regName = value; }
		}

		public string Location
		{
			get { return regLocation; }
			set { regLocation = value; }
		}

		public int DefaultCategoryCode
		{
			get { return defaultCatCode; }
			set { defaultCatCode = value; }
		}

		public int DefaultPaymentType
		{
			get { return defaultPayCode; }
			set { defaultPayCode = value; }
		}
	}

}
