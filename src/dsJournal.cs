using System;
using System.Data;

namespace TourClient
{
	/// <summary>
	/// The journal tables of Transactions.mdb, kept until the register is closed.
	/// </summary>
	public class dsJournal : DataSet
	{
		public dsJournal()
		{
			InitClass();
		}

		private void InitClass()
		{
			this.DataSetName = "dsJournal";

			// Each journal table has the columns of its invoice table in the same order: rows are
			// copied by position.
			dsInvoice invoice = new dsInvoice();
			AddJournalTable(invoice.TMINVH, "INVHJ");
			AddJournalTable(invoice.TMINVD, "INVDJ");
			AddJournalTable(invoice.TMPYMT, "PYMTJ");
		}

		private void AddJournalTable(DataTable source, string name)
		{
			DataTable table = source.Clone();
			table.TableName = name;
			this.Tables.Add(table);
		}
	}
}
