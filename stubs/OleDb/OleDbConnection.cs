// Stand-in for the System.Data.OleDb provider (Jet and SQL Server OleDb providers): the connection,
// over an SQLite file opened through Mono.Data.Sqlite. "Data Source=" names the file; a relative
// name is taken beside the program. Other keys (Provider, password) are ignored. The file is used
// with write-ahead logging, so that one connection can write while another still reads (the
// invoice poster deletes posted invoices while its reader is open), as Jet allows; each commit is
// copied back into the file at once, so a copy of the file holds it. Closing the connection
// closes the readers left open on it.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbConnection : DbConnection
	{
		string connectionString = "";
		internal SqliteConnection Inner;
		internal List<OleDbDataReader> Readers = new List<OleDbDataReader>();

		static OleDbConnection()
		{
			SqliteFunction.RegisterFunction(typeof(JetFirst));
		}

		public OleDbConnection() { }

		public OleDbConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public override string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value ?? ""; }
		}

		public override string DataSource
		{
			get
			{
				foreach (string part in connectionString.Split(';'))
				{
					int eq = part.IndexOf('=');
					if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
						return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, part.Substring(eq + 1).Trim());
				}
				return "";
			}
		}

		public override string Database { get { return ""; } }
		public override string ServerVersion { get { return Inner == null ? "" : Inner.ServerVersion; } }

		public override ConnectionState State
		{
			get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; }
		}

		public override void Open()
		{
			if (Inner != null)
				throw new InvalidOperationException("The connection is already open.");
			string file = DataSource;
			if (!File.Exists(file))
				throw new OleDbException("Could not find file '" + file + "'.");
			SqliteConnection c = new SqliteConnection("Data Source=" + file + ";Version=3;Journal Mode=WAL");
			try
			{
				c.Open();
				using (SqliteCommand cmd = new SqliteCommand("PRAGMA wal_autocheckpoint = 1", c))
					cmd.ExecuteNonQuery();
			}
			catch (SqliteException e)
			{
				c.Dispose();
				throw new OleDbException(e.Message, e);
			}
			Inner = c;
		}

		public override void Close()
		{
			if (Inner == null)
				return;
			foreach (OleDbDataReader r in Readers)
				r.Close();
			Readers.Clear();
			Inner.Dispose();
			Inner = null;
		}

		public new OleDbTransaction BeginTransaction()
		{
			return BeginTransaction(IsolationLevel.Unspecified);
		}

		public new OleDbTransaction BeginTransaction(IsolationLevel isolationLevel)
		{
			if (Inner == null)
				throw new InvalidOperationException("BeginTransaction requires an open and available Connection.");
			try
			{
				return new OleDbTransaction(this, Inner.BeginTransaction(), isolationLevel);
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return BeginTransaction(isolationLevel);
		}

		protected override DbCommand CreateDbCommand()
		{
			return new OleDbCommand("", this);
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}
	}

	// Jet's FIRST() aggregate: the group's value from its first row.
	[SqliteFunction(Name = "FIRST", Arguments = 1, FuncType = FunctionType.Aggregate)]
	class JetFirst : SqliteFunction
	{
		public override void Step(object[] args, int stepNumber, ref object contextData)
		{
			if (stepNumber == 1)
				contextData = args[0];
		}

		public override object Final(object contextData)
		{
			return contextData;
		}
	}

	public sealed class OleDbTransaction : DbTransaction
	{
		OleDbConnection connection;
		IsolationLevel isolationLevel;
		internal SqliteTransaction Inner;

		internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner, IsolationLevel isolationLevel)
		{
			this.connection = connection;
			this.isolationLevel = isolationLevel;
			Inner = inner;
		}

		protected override DbConnection DbConnection { get { return connection; } }
		public override IsolationLevel IsolationLevel { get { return isolationLevel; } }

		public override void Commit()
		{
			try
			{
				Inner.Commit();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
			connection = null;
		}

		public override void Rollback()
		{
			try
			{
				Inner.Rollback();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
			connection = null;
		}
	}

	public sealed class OleDbException : DbException
	{
		internal OleDbException(string message) : base(message) { }

		internal OleDbException(string message, Exception inner) : base(message, inner) { }
	}
}
