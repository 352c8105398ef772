using System;
using System.Data;

namespace TourClient
{
	/// <summary>
	/// The journal tables of Transactions.mdb, kept until the register is closed.
	/// </summary>
	public class dsJournal : DataSet
	{
		private DataTable tableINVHJ;
		private DataTable tableINVDJ;
		private DataTable tablePYMTJ;

		public dsJournal()
		{
			InitClass();
		}

		public DataTable INVHJ
		{
			get { return tableINVHJ; }
		}

		public DataTable INVDJ
		{
			get { return tableINVDJ; }
		}

		public DataTable PYMTJ
		{
			get { return tablePYMTJ; }
		}

		private void InitClass()
		{
			this.DataSetName = "dsJournal";

			// Starts with the columns of TMINVH in the same order: rows are copied by position.
			tableINVHJ = new DataTable("INVHJ");
			tableINVHJ.Columns.Add("IDREG", typeof(System.String));
			tableINVHJ.Columns.Add("TRANSDATE", typeof(System.Decimal));
			tableINVHJ.Columns.Add("TRANSTIME", typeof(System.Decimal));
			tableINVHJ.Columns.Add("CODETAXGRP", typeof(System.String));
			tableINVHJ.Columns.Add("CODETAX1", typeof(System.String));
			tableINVHJ.Columns.Add("CODETAX2", typeof(System.String));
			tableINVHJ.Columns.Add("CODETAX3", typeof(System.String));
			tableINVHJ.Columns.Add("CODETAX4", typeof(System.String));
			tableINVHJ.Columns.Add("CODETAX5", typeof(System.String));
			tableINVHJ.Columns.Add("TAXSTTS1", typeof(System.Int16));
			tableINVHJ.Columns.Add("TAXSTTS2", typeof(System.Int16));
			tableINVHJ.Columns.Add("TAXSTTS3", typeof(System.Int16));
			tableINVHJ.Columns.Add("TAXSTTS4", typeof(System.Int16));
			tableINVHJ.Columns.Add("TAXSTTS5", typeof(System.Int16));
			tableINVHJ.Columns.Add("BASETAX1", typeof(System.Decimal));
			tableINVHJ.Columns.Add("BASETAX2", typeof(System.Decimal));
			tableINVHJ.Columns.Add("BASETAX3", typeof(System.Decimal));
			tableINVHJ.Columns.Add("BASETAX4", typeof(System.Decimal));
			tableINVHJ.Columns.Add("BASETAX5", typeof(System.Decimal));
			tableINVHJ.Columns.Add("AMTTAX1", typeof(System.Decimal));
			tableINVHJ.Columns.Add("AMTTAX2", typeof(System.Decimal));
			tableINVHJ.Columns.Add("AMTTAX3", typeof(System.Decimal));
			tableINVHJ.Columns.Add("AMTTAX4", typeof(System.Decimal));
			tableINVHJ.Columns.Add("AMTTAX5", typeof(System.Decimal));
			tableINVHJ.Columns.Add("SUBTOTAL", typeof(System.Decimal));
			tableINVHJ.Columns.Add("TOTAL", typeof(System.Decimal));
			tableINVHJ.Columns.Add("TOTALPAID", typeof(System.Decimal));
			tableINVHJ.Columns.Add("USERNAME", typeof(System.String));
			tableINVHJ.Columns.Add("LOCATION", typeof(System.String));
			tableINVHJ.Columns.Add("TICKCNT", typeof(System.Int32));
			this.Tables.Add(tableINVHJ);

			// Starts with the columns of TMINVD in the same order: rows are copied by position.
			tableINVDJ = new DataTable("INVDJ");
			tableINVDJ.Columns.Add("IDREG", typeof(System.String));
			tableINVDJ.Columns.Add("TRANSDATE", typeof(System.Decimal));
			tableINVDJ.Columns.Add("TRANSTIME", typeof(System.Decimal));
			tableINVDJ.Columns.Add("LINENO", typeof(System.Int32));
			tableINVDJ.Columns.Add("IDPRCAT", typeof(System.String));
			tableINVDJ.Columns.Add("DESCR", typeof(System.String));
			tableINVDJ.Columns.Add("PRICE", typeof(System.Decimal));
			tableINVDJ.Columns.Add("QTY", typeof(System.Int32));
			tableINVDJ.Columns.Add("BDEPAMT", typeof(System.Decimal));
			tableINVDJ.Columns.Add("DISCPER", typeof(System.Decimal));
			tableINVDJ.Columns.Add("DISCAMT", typeof(System.Decimal));
			tableINVDJ.Columns.Add("TOTAL", typeof(System.Decimal));
			tableINVDJ.Columns.Add("TOTTAX", typeof(System.Decimal));
			tableINVDJ.Columns.Add("BASETAX1", typeof(System.Decimal));
			tableINVDJ.Columns.Add("BASETAX2", typeof(System.Decimal));
			tableINVDJ.Columns.Add("BASETAX3", typeof(System.Decimal));
			tableINVDJ.Columns.Add("BASETAX4", typeof(System.Decimal));
			tableINVDJ.Columns.Add("BASETAX5", typeof(System.Decimal));
			tableINVDJ.Columns.Add("TAXSTTS1", typeof(System.Int16));
			tableINVDJ.Columns.Add("TAXSTTS2", typeof(System.Int16));
			tableINVDJ.Columns.Add("TAXSTTS3", typeof(System.Int16));
			tableINVDJ.Columns.Add("TAXSTTS4", typeof(System.Int16));
			tableINVDJ.Columns.Add("TAXSTTS5", typeof(System.Int16));
			tableINVDJ.Columns.Add("SWTAXINCL1", typeof(System.Int16));
			tableINVDJ.Columns.Add("SWTAXINCL2", typeof(System.Int16));
			tableINVDJ.Columns.Add("SWTAXINCL3", typeof(System.Int16));
			tableINVDJ.Columns.Add("SWTAXINCL4", typeof(System.Int16));
			tableINVDJ.Columns.Add("SWTAXINCL5", typeof(System.Int16));
			tableINVDJ.Columns.Add("RATETAX1", typeof(System.Decimal));
			tableINVDJ.Columns.Add("RATETAX2", typeof(System.Decimal));
			tableINVDJ.Columns.Add("RATETAX3", typeof(System.Decimal));
			tableINVDJ.Columns.Add("RATETAX4", typeof(System.Decimal));
			tableINVDJ.Columns.Add("RATETAX5", typeof(System.Decimal));
			tableINVDJ.Columns.Add("AMTTAX1", typeof(System.Decimal));
			tableINVDJ.Columns.Add("AMTTAX2", typeof(System.Decimal));
			tableINVDJ.Columns.Add("AMTTAX3", typeof(System.Decimal));
			tableINVDJ.Columns.Add("AMTTAX4", typeof(System.Decimal));
			tableINVDJ.Columns.Add("AMTTAX5", typeof(System.Decimal));
			tableINVDJ.Columns.Add("IDBOOK", typeof(System.Int32));
			tableINVDJ.Columns.Add("TYPE", typeof(System.String));
			this.Tables.Add(tableINVDJ);

			// Starts with the columns of TMPYMT in the same order: rows are copied by position.
			tablePYMTJ = new DataTable("PYMTJ");
			tablePYMTJ.Columns.Add("IDREG", typeof(System.String));
			tablePYMTJ.Columns.Add("TRANSDATE", typeof(System.Decimal));
			tablePYMTJ.Columns.Add("TRANSTIME", typeof(System.Decimal));
			tablePYMTJ.Columns.Add("PYMTNUM", typeof(System.Int32));
			tablePYMTJ.Columns.Add("PYMTDATE", typeof(System.Decimal));
			tablePYMTJ.Columns.Add("IDPYMT", typeof(System.String));
			tablePYMTJ.Columns.Add("AMOUNT", typeof(System.Decimal));
			tablePYMTJ.Columns.Add("USERNAME", typeof(System.String));
			tablePYMTJ.Columns.Add("USAMOUNT", typeof(System.Decimal));
			this.Tables.Add(tablePYMTJ);
		}
	}
}
