using System;
using System.Data.OleDb;

namespace TourClient
{
	/// <summary>
	/// Summary description for Taxes.
	/// </summary>
	/// 
	public class Taxes
	{
		// fields
		string taxGroup;		// Group ID for this transaction
		string[] taxAuthority;	// Tax authorities for this transaction
		int[] taxClass;			// Tax class indicated by this transaction's buyer
		int[] rateIndex;		// Index into tax rate table based on item's tax class
		decimal[] taxRates;		// Rate of each tax for this transaction
		decimal[] taxAmounts;	// Amount of each tax for this transaction
		int[] taxIncluded;		// Whether the tax:per item, or total per transaction
		GlobalDefines.Defines.DBConnectionStrings dbConnStrings;
		// constructors
		public Taxes ()
		{
			// initialize arrays
			taxAuthority = new string [5];
			taxClass = new int [5];
			rateIndex = new int [5];
			taxRates = new decimal [5];
			taxAmounts = new decimal [5];
			taxIncluded = new int [5];

			// get database connection strings
			this.dbConnStrings = GlobalDefines.Defines.GetConnectionStrings();

			// GetAuthorities queries by the tax group that GetTaxOptions loads, so these two calls
			// must stay in this order.
			GetTaxOptions ();
			GetAuthorities ();
		}

		/// <summary>
		/// Copies every array element by element, so the new instance shares no array with the
		/// source and later calculations on one do not change the other.
		/// </summary>
		public Taxes (Taxes SourceTax)
		{			
			// initialize arrays
			taxAuthority = new string [5];
			taxClass = new int [5];
			rateIndex = new int [5];
			taxRates = new decimal [5];
			taxAmounts = new decimal [5];
			taxIncluded = new int [5];

			// get database connection strings
			this.dbConnStrings = SourceTax.dbConnStrings;
			SourceTax.rateIndex.CopyTo (this.rateIndex, 0);
			SourceTax.taxAmounts.CopyTo (this.taxAmounts, 0);
			SourceTax.taxAuthority.CopyTo (this.taxAuthority, 0);
			SourceTax.taxClass.CopyTo (this.taxClass, 0);
			this.taxGroup = SourceTax.taxGroup;
			SourceTax.taxIncluded.CopyTo (this.taxIncluded, 0);
			SourceTax.taxRates.CopyTo (this.taxRates, 0);
		}

		/// <summary>
		/// Handles a fixed set of five tax authority slots, all indexed in parallel across the
		/// arrays.
		/// </summary>
		public decimal CalculateTax (string CatCode, decimal Price, int Qty)
		{
			decimal retVal;			// Amount of tax calculated and returned.
			decimal tmpRate;		// Cumulative rate of all tax authorities

			// Look up the tax information and calc tax for each tax authority
			tmpRate = GetTaxRate (CatCode);
			// Rates are stored as percentages, and each authority's amount covers the whole
			// quantity and is rounded to cents on its own. For example, a price of 10.00 at 7.5
			// with a quantity of 3 gives 2.25.
			taxAmounts [0] = decimal.Round (Price * (taxRates [0] / 100) * Qty, 2);
			taxAmounts [1] = decimal.Round (Price * (taxRates [1] / 100) * Qty, 2);
			taxAmounts [2] = decimal.Round (Price * (taxRates [2] / 100) * Qty, 2);
			taxAmounts [3] = decimal.Round (Price * (taxRates [3] / 100) * Qty, 2);
			taxAmounts [4] = decimal.Round (Price * (taxRates [4] / 100) * Qty, 2);

			// Return the cumulative amount of tax for this item.
			retVal = decimal.Round (Price * (tmpRate / 100), 2);
			return retVal;
		}

		private void GetTaxOptions ()
		{
			OleDbConnection conn = new OleDbConnection (dbConnStrings.LookupConnection);			
			OleDbCommand cmdTaxOptions = new OleDbCommand ("SELECT CODETAXGRP, TAXSTTS1, TAXSTTS2, TAXSTTS3, TAXSTTS4, TAXSTTS5 FROM TMOPT WHERE IDOPT = 'T01'", conn);
			OleDbDataReader myReader;

			try
			{
				conn.Open ();
				myReader = cmdTaxOptions.ExecuteReader ();

				// If no option row exists, taxGroup stays null and every buyer class stays 0.
				if (myReader.Read ())
				{
					taxGroup = myReader ["CODETAXGRP"].ToString ();
					taxClass [0] = Convert.ToInt32 (myReader ["TAXSTTS1"]);
					taxClass [1] = Convert.ToInt32 (myReader ["TAXSTTS2"]);
					taxClass [2] = Convert.ToInt32 (myReader ["TAXSTTS3"]);
					taxClass [3] = Convert.ToInt32 (myReader ["TAXSTTS4"]);
					taxClass [4] = Convert.ToInt32 (myReader ["TAXSTTS5"]);
				}
				cmdTaxOptions.Dispose ();
				conn.Close ();
			}
			catch (OleDbException)
			{
				conn.Close ();
			}
		}

		private void GetAuthorities ()
		{
			OleDbConnection conn = new OleDbConnection (dbConnStrings.LookupConnection);			
			OleDbCommand myCommand = new OleDbCommand ("SELECT GROUPID, TTYPE, AUTHORITY1, AUTHORITY2, AUTHORITY3, AUTHORITY4, AUTHORITY5 FROM TXGRP WHERE IDGROUP = @IDGROUP", conn);
			OleDbDataReader myReader;

			myCommand.Parameters.Add ("@GROUPID", OleDbType.Char, 12,"GROUPID");
			myCommand.Parameters ["@GROUPID"].Value = taxGroup;
			conn.Open ();
			myReader = myCommand.ExecuteReader ();
			if (myReader.Read ())
			{
				taxAuthority [0] = myReader ["AUTHORITY1"].ToString ();
				taxAuthority [1] = myReader ["AUTHORITY2"].ToString ();
				taxAuthority [2] = myReader ["AUTHORITY3"].ToString ();
				taxAuthority [3] = myReader ["AUTHORITY4"].ToString ();
				taxAuthority [4] = myReader ["AUTHORITY5"].ToString ();
			}
			myReader.Close ();
			conn.Close ();
		}

		private decimal GetTaxRate (string CatCode)
		{
			OleDbConnection conn = new OleDbConnection (dbConnStrings.LookupConnection);			
			OleDbDataReader myReader;
			decimal retVal = 0.00m;
			int i;

			conn.Open ();

			// Find the tax status for this item's product category
			for (i = 0; i < 5; i++)
			{
				// OleDb binds "?" placeholders by position, not by name, so the parameters must be
				// added in the same order as the placeholders.
				OleDbCommand myCommand = new OleDbCommand ("SELECT IDPRCAT, TAXSTTS, SWTAXINCL FROM TMPRCTT WHERE IDPRCAT = ? AND CODETAX = ?", conn);
				myCommand.Parameters.AddWithValue ("@IDPRCAT", CatCode ?? string.Empty);
				myCommand.Parameters.AddWithValue ("@CODETAX", taxAuthority [i] ?? string.Empty);
				
				// A category with no row for this authority keeps no index from an earlier call.
				rateIndex [i] = 0;
				taxIncluded [i] = 0;
				myReader = myCommand.ExecuteReader ();
				if (myReader.Read ())
				{
					// The rate index picks the ITEMRATE column later on, so values 1 to 10 map to
					// ITEMRATE1 to ITEMRATE10.
					rateIndex [i] = Convert.ToInt32 (myReader ["TAXSTTS"]);
					// The 16-bit value is widened into the int array.
					taxIncluded [i] = Convert.ToInt16 (myReader ["SWTAXINCL"]);
				}
				myReader.Close ();
				myCommand.Dispose ();		
			}

			// Look up the actual tax rates for this taxing authority class, and accumulate the rates
			// for each item purchased
			for (i = 0; i < 5; i++)
			{
				OleDbCommand myCommand = new OleDbCommand ("SELECT AUTHORITY, TTYPE, BUYERCLASS, ITEMRATE1, ITEMRATE2, ITEMRATE3, ITEMRATE4, ITEMRATE5, ITEMRATE6, ITEMRATE7, ITEMRATE8, ITEMRATE9, ITEMRATE10 FROM TXRATE WHERE AUTHORITY = ? AND TTYPE=1 AND BUYERCLASS = " + taxClass [i].ToString (), conn);
				myCommand.Parameters.AddWithValue ("@AUTHORITY", taxAuthority [i] ?? string.Empty);
				taxRates [i] = 0;
				myReader = myCommand.ExecuteReader ();
				// A rate index of 0 means the category has no rate for this authority, so that
				// authority's rate is neither read nor added to the total.
				if (myReader.Read () && rateIndex [i] > 0)
				{
					// The column name is built from the index, so an index of 3 reads ITEMRATE3.
					taxRates [i] = Convert.ToDecimal (myReader ["ITEMRATE" + rateIndex [i].ToString ()]);
					retVal = retVal + taxRates [i];
				}
				myReader.Close ();
				myCommand.Dispose ();
			}

			conn.Close ();
			return retVal;
		}

		// properties
		public string TaxGroup
		{
			get { return taxGroup; }
		}

		/// <summary>
		/// Returns the live array rather than a copy, so a caller that changes it changes this
		/// instance's state.
		/// </summary>
		public string [] TaxAuthorities
		{
			get { return taxAuthority; }
		}
		public int [] TaxClasses
		{
			get { return taxClass; }
		}

		public decimal [] TaxRates
		{
			get { return taxRates; }
		}

		public decimal [] TaxAmounts
		{
			get { return taxAmounts; }
		}

		public int [] TaxIncluded
		{
			get { return taxIncluded; }
		}
	}
}
