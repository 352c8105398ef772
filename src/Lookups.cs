/*
 * Static lookup queries against the database named by the LookupConnection string from
 * GlobalDefines.Defines.GetConnectionStrings(). Each method opens its own OleDbConnection, runs
 * one query and closes it, so no connection is shared between calls. Two methods refill C1Combo
 * drop-downs with semicolon-separated strings, one field per combo column. The rest return a
 * single value, falling back to false, an empty string or zero when the query fails. Most methods
 * report errors with a MessageBox, while the two description lookups fail silently.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using C1.Win.C1List;

namespace TourClient
{
	public class Lookups
	{
		public Lookups()
		{
		}
		/// <summary>
		/// Returns true only when some TMPRICE row for this item and tour joins to a price category
		/// with VOUCHER = 1. Only the existence of a row matters, not its values. After a failure
		/// it shows a message and returns false.
		/// </summary>
		public static bool PriceCodeIsVoucher (string PriceCode, string TourCode)
		{
			GlobalDefines.Defines.DBConnectionStrings db = GlobalDefines.Defines.GetConnectionStrings();
			OleDbConnection conn = new OleDbConnection(db.LookupConnection);
			OleDbCommand oCommand = new OleDbCommand("SELECT TMPRCAT.VOUCHER, TMPRICE.IDITEM, TMPRICE.IDTOUR FROM TMPRICE INNER JOIN TMPRCAT ON TMPRICE.IDPRCAT = TMPRCAT.IDPRCAT WHERE (IDITEM = @IDITEM AND IDTOUR = @IDTOUR AND TMPRCAT.VOUCHER = 1)", conn);
			// OleDbCommand binds parameters by their position in the collection, not by name, so
			// these Add calls must stay in the order the placeholders appear in the query. A null
			// code is sent as an empty string.
			oCommand.Parameters.Add("@IDITEM", OleDbType.VarChar).Value = PriceCode ?? "";
			oCommand.Parameters.Add("@IDTOUR", OleDbType.VarChar).Value = TourCode ?? "";
			bool foundPriceCode = false;
			try
			{
				conn.Open();
				OleDbDataReader dr = oCommand.ExecuteReader();
				// HasRows tells whether any row matched without reading one.
				if (dr.HasRows == true)
                    foundPriceCode = true;
                else
                    foundPriceCode = false;
                dr.Close();
			}
			catch (Exception x)
			{
				MessageBox.Show("Unable to print voucher, the pricing code couldn't be found. - " + x.Message);
			}
			finally
			{
				conn.Close();
				conn.Dispose();
			}
			return foundPriceCode;
		}
		/// <summary>
		/// Clears the combo and refills it with TMPRCAT categories whose DISPLAY is 1, ordered by
		/// IDPRCAT. For example, IDPRCAT "AD", DESCR "Adult", BDEPOSIT 1 and BDEPAMT 5 become the
		/// item "AD;Adult;Yes;5", and any BDEPOSIT other than "1" gives "No".
		/// </summary>
		public static void FillCategoryCodes(ref C1Combo catCodes)
		{
			GlobalDefines.Defines.DBConnectionStrings db = GlobalDefines.Defines.GetConnectionStrings();
			OleDbConnection conn = new OleDbConnection(db.LookupConnection);
			OleDbCommand oCommand = new OleDbCommand("SELECT IDPRCAT, DESCR, BDEPOSIT, BDEPAMT FROM TMPRCAT WHERE DISPLAY = 1 ORDER BY IDPRCAT", conn);
			// AddItem mode makes the combo hold the strings added below rather than a bound data
			// source.
			catCodes.DataMode = DataModeEnum.AddItem;
			catCodes.ClearItems();
			try
			{
				conn.Open();
				OleDbDataReader dr = oCommand.ExecuteReader();
				while (dr.Read())
				{
					//IDPRCAT;DESCR;DEPOSIT;BDEPAMT
					if (dr["BDEPOSIT"].ToString() == "1")
						catCodes.AddItem(dr["IDPRCAT"].ToString() + ";" + dr["DESCR"].ToString() + ";Yes;" + dr["BDEPAMT"].ToString());
					else
						catCodes.AddItem(dr["IDPRCAT"].ToString() + ";" + dr["DESCR"].ToString() + ";No;" + dr["BDEPAMT"].ToString());
				}
                // Captions and the drop-down width are applied only when the query returned rows.
                // With no rows, the combo stays empty with its existing column setup.
                if (dr.HasRows == true)
                {
                    catCodes.Columns[0].Caption = "Category";
                    catCodes.Columns[1].Caption = "Description";
                    catCodes.Columns[2].Caption = "Deposit" ;
                    catCodes.Columns[3].Caption = "Deposit Amount";
                    catCodes.DropDownWidth = 300;
                }
                dr.Close();
			}
			catch (OleDbException x)
			{
				MessageBox.Show("FillCategoryCodes: " + x.Message);
			}
			catch (Exception x)
			{
				MessageBox.Show("FillCategoryCodes: " + x.Message);
			}
			// Both catches swallow the exception, so this Close runs on the failure path as well.
			conn.Close();
		}
		/// <summary>
		/// Refills the combo from TMPTYPES ordered by IDPYMT as "type;description;Yes/No;Yes/No".
		/// For example, IDPYMT "CA", DESCR "Cash", CHANGE 1 and FCURN 0 give "CA;Cash;Yes;No".
		/// </summary>
		public static void FillPaymentTypes(ref C1Combo paymentTypes)
		{
			GlobalDefines.Defines.DBConnectionStrings db = GlobalDefines.Defines.GetConnectionStrings();
			OleDbConnection conn = new OleDbConnection(db.LookupConnection);
            OleDbCommand oCommand = new OleDbCommand("SELECT IDPYMT, DESCR, ACTIVE, CHANGE, FCURN FROM TMPTYPES ORDER BY IDPYMT", conn);
			paymentTypes.DataMode = DataModeEnum.AddItem;
			paymentTypes.ClearItems();
			try
			{
				conn.Open();
				OleDbDataReader dr = oCommand.ExecuteReader();
				string s;
				while (dr.Read())
				{
                    // Type ; Description; Allow Change; USD
                    s = dr["IDPYMT"].ToString() + ";" + dr["DESCR"].ToString();
                    // A DBNull CHANGE or FCURN makes Convert.ToInt16 throw. The catch below then
                    // shows the message, and the combo keeps only the rows added before it.
                    if (Convert.ToInt16(dr["CHANGE"]) == 1) s = s + ";Yes";
                    else s = s + ";No";
                    if (Convert.ToInt16(dr["FCURN"]) == 1) s = s + ";Yes";
                    else s = s + ";No";
                    paymentTypes.AddItem(s);
				}
                if (dr.HasRows == true)
                {
                    paymentTypes.Columns[0].Caption = "Type";
                    paymentTypes.Columns[1].Caption = "Description";
                    paymentTypes.Columns[2].Caption = "Allow Change";
                    paymentTypes.Columns[3].Caption = "US Dollars";
                    paymentTypes.DropDownWidth = 300;
                }
                dr.Close();
			}
			catch (Exception x)
			{
				MessageBox.Show("FillPaymentTypes: " + x.Message);
			}
			conn.Close();
		}
		/// <summary>
		/// Returns the trimmed SHORTD for the code, or an empty string when nothing matches or the
		/// query fails.
		/// </summary>
		public static string GetEquipmentDescription(string EquipCode)
		{
			GlobalDefines.Defines.DBConnectionStrings db = GlobalDefines.Defines.GetConnectionStrings();
			OleDbConnection conn = new OleDbConnection(db.LookupConnection);
			OleDbCommand oCommand = new OleDbCommand("SELECT SHORTD FROM TMEQUIP WHERE IDEQUIP = @IDEQUIP", conn);
			try
			{
				oCommand.Parameters.Add("@IDEQUIP", OleDbType.Char);
				oCommand.Parameters["@IDEQUIP"].Value = EquipCode;
				conn.Open();
				// ExecuteScalar returns null when no row matches, so ToString throws and the catch
				// turns that case into an empty string too.
				string ShortD = oCommand.ExecuteScalar().ToString();
				conn.Close();
				return ShortD.Trim();
			} 
			catch 
			{
				// The success path closes the connection before returning, so the failure path has
				// to close it here.
				conn.Close();
				return "";
			}
		}
		/// <summary>
		/// Same pattern as GetEquipmentDescription, but reads the trimmed DESCR from TMTOURS for
		/// the tour code, with an empty string on no match or error.
		/// </summary>
		public static string GetTourDescription(string TourCode)
		{
			GlobalDefines.Defines.DBConnectionStrings db = GlobalDefines.Defines.GetConnectionStrings();
			OleDbConnection conn = new OleDbConnection(db.LookupConnection);
			OleDbCommand oCommand = new OleDbCommand("SELECT DESCR FROM TMTOURS WHERE IDTOUR = @IDTOUR", conn);
			try
			{
				oCommand.Parameters.Add("@IDTOUR", OleDbType.Char);
				oCommand.Parameters["@IDTOUR"].Value = TourCode;
				conn.Open();
				string description = oCommand.ExecuteScalar().ToString();
				conn.Close();
				return description.Trim();
			} 
			catch 
			{
				conn.Close();
				return "";
			}
		}
        /// <summary>
        /// Reads EXRATE from the TMOPT row whose IDOPT is 'T01'. It returns 0 when that row is
        /// absent or when the read fails.
        /// </summary>
        public static decimal GetExchangeRate()
        {
            GlobalDefines.Defines.DBConnectionStrings db = GlobalDefines.Defines.GetConnectionStrings();
            OleDbConnection conn = new OleDbConnection(db.LookupConnection);
            OleDbCommand oCommand = new OleDbCommand("SELECT EXRATE FROM TMOPT WHERE IDOPT = 'T01'", conn);
            decimal rate = 0;
            try
            {
                conn.Open();
                // Convert.ToDecimal(null), which is what a missing row gives, returns 0. A DBNull
                // EXRATE throws instead and is reported by the catches below.
                rate = Convert.ToDecimal(oCommand.ExecuteScalar());
            }
            catch (OleDbException x)
            {
                MessageBox.Show("GetExchangeRate: " + x.Message);
            }
            catch (Exception x)
            {
                MessageBox.Show("GetExchangeRate: " + x.Message);
            }
            finally
            {
                // The connection is closed only if Open succeeded, and it is then disposed.
                if (conn.State == ConnectionState.Open) conn.Close();
                if(conn != null) conn.Dispose();
            }
            return rate;
        }
	}
}
