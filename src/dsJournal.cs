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

			// Each journal table has the columns of its invoice table in the same order: rows are
			// copied by position.
			dsInvoice invoice = new dsInvoice();
			tableINVHJ = Journal(invoice.TMINVH, "INVHJ");
			tableINVDJ = Journal(invoice.TMINVD, "INVDJ");
			tablePYMTJ = Journal(invoice.TMPYMT, "PYMTJ");
		}

		private DataTable Journal(DataTable source, string name)
		{
			DataTable table = source.Clone();
			table.TableName = name;
			this.Tables.Add(table);
			return table;
		}
	}
}
