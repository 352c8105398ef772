/*
 * Checks a user's password against TMUSER in the lookup database and, on success, loads the
 * resource IDs that the user's profile grants. Authenticate first clears the user, company and
 * rights, so a failed attempt leaves no earlier rights in place. CheckSecurityResource then
 * answers from the loaded list, and the user ID "ADMIN" passes every check. Rights come from two
 * queries: CSAUTH maps the user to a profile, and CSSEC lists that profile's resources.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Xml.XPath;

namespace TourClient
{
	public class Security
	{
		GlobalDefines.Defines.DBConnectionStrings dbConnStrings;
		private string[] securityRights;
		private LogFile logFile;
		private string _userID;
		private string _companyID;
		private string _password;
		private string _appPath;

		public Security(string LogFilePath)
		{
			this.dbConnStrings = GlobalDefines.Defines.GetConnectionStrings();
			
			this.securityRights = null;
			_userID = "";
			_password = "";
			_companyID = "";
			_appPath = LogFilePath;
			logFile = new LogFile(_appPath);
		}

		public string UserID
		{
			get { return _userID; }
		}

		public string CompanyID
		{
			get { return _companyID; }
		}

		/// <summary>
		/// Both sides are trimmed and upper-cased before comparison, so a password of " abc"
		/// matches a stored "ABC". Any exception, including one raised while loading rights, is
		/// logged and yields false.
		/// </summary>
		public bool Authenticate(string CompanyCode, string User, string Password)
		{
			OleDbConnection dbConn = new OleDbConnection(this.dbConnStrings.LookupConnection);
			OleDbCommand cmd = new OleDbCommand("SELECT USERID, OPENPASS FROM TMUSER WHERE USERID = @USERID", dbConn);
			bool authenticateOk = true;
			
			this._userID = "";
			this._companyID = "";
			this.securityRights = null;

			try
			{
				logFile.LogMessage("Username: " + User, "Security.Authenticate");

				cmd.Parameters.Add("@USERID", OleDbType.Char, 12, "USERID");
				cmd.Parameters["@USERID"].Value = User;
				
				dbConn.Open();
				OleDbDataReader drFind = cmd.ExecuteReader();

				if (drFind.Read())
				{
					this._password = drFind["OPENPASS"].ToString().Trim().ToUpper();
					Password = Password.Trim().ToUpper();

					if (this._password == Password)
					{
						this._userID = User;
						this._companyID = CompanyCode;
						this.securityRights = GetSecurityResources();
						authenticateOk = true;
					}
					else
					{
						logFile.LogMessage("Invalid Password", "Security.Authenticate");
						authenticateOk = false;
					}
				}
				else
				{
					logFile.LogMessage("Username not found", "Security.Authenticate");
					authenticateOk = false;
				}
			}
			catch (OleDbException dbe)
			{
				logFile.LogMessage(dbe.Message, "Security.Authenticate");
				authenticateOk = false;
			}
			catch (Exception ex)
			{
				logFile.LogMessage(ex, "Security.Authenticate");
				authenticateOk = false;
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
				}

				if (dbConn != null)
				{
					if (dbConn.State == ConnectionState.Open)
					{
						dbConn.Close();
					}

					dbConn.Dispose();
				}
			}

			return authenticateOk;
		}

		/// <summary>
		/// Matches exactly and case-sensitively against the trimmed list. A user other than ADMIN
		/// with no rights loaded is denied every resource.
		/// </summary>
		public bool CheckSecurityResource(string ResourceID)
		{
			if (this._userID.Trim() == "ADMIN")
			{
				return true;
			}
			else
			{
				if (this.securityRights == null)
				{
					return false;
				}

				foreach (string sr in this.securityRights)
				{
					if (sr == ResourceID)
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Returns null when the user has no CSAUTH row for the configured company and program
		/// "TM". Otherwise it returns an array, possibly empty, of trimmed RESOURCEID values for
		/// program version "10A".
		/// </summary>
		private string[] GetSecurityResources()
		{
			OleDbConnection dbConn = null;
			OleDbCommand cmd = null;
			OleDbCommand rightsCommand = null;
			ArrayList al = new ArrayList();
			object[] oal = null;
			string[] sa = null;

			try
			{
				dbConn = new OleDbConnection(dbConnStrings.LookupConnection);

				cmd = new OleDbCommand("SELECT PROFILEID FROM CSAUTH WHERE USERID=@USERID AND COMPANYID=@COMPANYID AND PGMID=@PGMID", dbConn);
				cmd.Parameters.Add("@USERID", OleDbType.Char, 8);
				cmd.Parameters.Add("@COMPANYID", OleDbType.Char, 6);
				cmd.Parameters.Add("@PGMID", OleDbType.Char,2);

				cmd.Parameters["@USERID"].Value = this._userID;
				// The company comes from the app settings, not from the code passed to
				// Authenticate.
				cmd.Parameters["@COMPANYID"].Value = System.Configuration.ConfigurationSettings.AppSettings["AccpacData"];
				cmd.Parameters["@PGMID"].Value = "TM";

				dbConn.Open();
				OleDbDataReader drFind = cmd.ExecuteReader();

				if (drFind.Read())
				{
					string profileId = drFind["PROFILEID"].ToString();
					// The first reader is closed before the second query runs on the same
					// connection, because the connection cannot run another command while a reader
					// is open.
					drFind.Close();
					
					rightsCommand = new OleDbCommand("SELECT RESOURCEID FROM CSSEC WHERE PGMID=@PGMID AND PGMVER=@PGMVER AND PROFILEID=@PROFILEID", dbConn);
					rightsCommand.Parameters.Add("@PGMID", OleDbType.Char);
					rightsCommand.Parameters.Add("@PGMVER", OleDbType.Char);
					rightsCommand.Parameters.Add("@PROFILEID", OleDbType.Char);

					rightsCommand.Parameters["@PGMID"].Value = "TM";
					rightsCommand.Parameters["@PGMVER"].Value = "10A";
					rightsCommand.Parameters["@PROFILEID"].Value = profileId;

					drFind = rightsCommand.ExecuteReader();
					while (drFind.Read())
					{
						al.Add(drFind["RESOURCEID"]);
					}
					drFind.Close();
					oal = al.ToArray();
					sa = new string[oal.Length];
					for (int i = 0; i < oal.Length; i++)
					{
						sa[i] = oal[i].ToString().Trim();
					}
				}
			}
			catch (OleDbException dbe)
			{
				throw new Exception(dbe.Message);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
				}

				if (rightsCommand != null)
				{
					rightsCommand.Dispose();
				}

				if (dbConn.State == ConnectionState.Open)
				{
					dbConn.Close();
				}
				
				if (dbConn != null)
				{
					dbConn.Dispose();
				}

			}

			return sa;
		}
	}
}
