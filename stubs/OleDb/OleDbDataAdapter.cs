// Stand-in for the System.Data.OleDb provider: the data adapter. System.Data's DbDataAdapter does
// the work (Update writes new rows through InsertCommand, inside the command's OleDbTransaction).
using System.Data.Common;

namespace System.Data.OleDb
{
	public sealed class OleDbDataAdapter : DbDataAdapter
	{
		public new OleDbCommand InsertCommand { get { return (OleDbCommand)base.InsertCommand; } set { base.InsertCommand = value; } }
		public new OleDbCommand UpdateCommand { get { return (OleDbCommand)base.UpdateCommand; } set { base.UpdateCommand = value; } }
	}
}
