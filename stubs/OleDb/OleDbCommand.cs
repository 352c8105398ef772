// Stand-in for the System.Data.OleDb provider: commands, run by SQLite through Mono.Data.Sqlite.
// Like the Jet provider: parameters bind by position whatever the placeholder ("?" or "@NAME"),
// and the Access forms in the given SQL are read as Jet reads them: "DELETE * FROM",
// #m/d/yyyy# dates, ALTER TABLE .. ALTER COLUMN (SQLite's columns take any type, so it only checks
// the column exists), FIRST() (an aggregate registered on each connection) and IIF() (SQLite's
// own). SQLite errors surface as OleDbException.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbCommand : DbCommand
	{
		string commandText = "";
		OleDbConnection connection;
		OleDbTransaction transaction;
		OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand() { }

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			CommandText = cmdText;
			this.connection = connection;
		}

		public override string CommandText { get { return commandText; } set { commandText = value ?? ""; } }
		public override int CommandTimeout { get; set; } = 30;
		/// <summary>
		/// CommandType is kept but never read, so the text always runs as SQL; the real command
		/// treats StoredProcedure and TableDirect otherwise.
		/// </summary>
		public override CommandType CommandType { get; set; } = CommandType.Text;
		public override bool DesignTimeVisible { get; set; } = true;
		public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

		public new OleDbConnection Connection { get { return connection; } set { connection = value; } }
		protected override DbConnection DbConnection { get { return connection; } set { connection = (OleDbConnection)value; } }

		public new OleDbTransaction Transaction { get { return transaction; } set { transaction = value; } }
		protected override DbTransaction DbTransaction { get { return transaction; } set { transaction = (OleDbTransaction)value; } }

		public new OleDbParameterCollection Parameters { get { return parameters; } }
		protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

		/// <summary>
		/// Cancel and Prepare do nothing here. The real command tries to stop a running command,
		/// and prepares the statement on the data source.
		/// </summary>
		public override void Cancel() { }
		public override void Prepare() { }
		protected override DbParameter CreateDbParameter() { return new OleDbParameter(); }

		public new OleDbDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			SqliteCommand cmd = Build();
			try
			{
				OleDbDataReader r = new OleDbDataReader(cmd, cmd.ExecuteReader(behavior), SelectItems(commandText));
				connection.Readers.RemoveAll(x => x.IsClosed);
				connection.Readers.Add(r);
				return r;
			}
			catch (SqliteException e)
			{
				cmd.Dispose();
				throw new OleDbException(e.Message, e);
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		public override int ExecuteNonQuery()
		{
			SqliteCommand cmd = Build();
			try
			{
				return cmd.ExecuteNonQuery();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
			finally
			{
				cmd.Dispose();
			}
		}

		public override object ExecuteScalar()
		{
			using (OleDbDataReader r = ExecuteReader())
				return r.Read() ? r.GetValue(0) : null;
		}

		SqliteCommand Build()
		{
			if (connection == null || connection.Inner == null)
				throw new InvalidOperationException("The command requires an open and available Connection.");
			List<object> values = new List<object>();
			SqliteCommand cmd = new SqliteCommand(Translate(commandText, values), connection.Inner);
			// A command with no Transaction still runs while its connection has a transaction
			// open. The real provider throws InvalidOperationException in that case.
			if (transaction != null)
				cmd.Transaction = transaction.Inner;
			cmd.CommandTimeout = CommandTimeout;
			for (int i = 0; i < values.Count; i++)
				cmd.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
			return cmd;
		}

		static readonly Regex deleteStar = new Regex(@"^\s*DELETE\s+\*\s+FROM\b", RegexOptions.IgnoreCase);
		static readonly Regex alterColumn = new Regex(@"^\s*ALTER\s+TABLE\s+(\S+)\s+ALTER\s+COLUMN\s+(\S+)", RegexOptions.IgnoreCase);

		// Jet's SQL as SQLite reads it; each placeholder becomes @p0, @p1... and takes the value of
		// the parameter at that position.
		string Translate(string sql, List<object> values)
		{
			Match m = alterColumn.Match(sql);
			if (m.Success)
				return "SELECT " + m.Groups[2].Value + " FROM " + m.Groups[1].Value + " LIMIT 0";
			sql = deleteStar.Replace(sql, "DELETE FROM");
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < sql.Length; i++)
			{
				char c = sql[i];
				if (c == '\'' || c == '"')
				{
					int end = sql.IndexOf(c, i + 1);
					if (end < 0)
						end = sql.Length - 1;
					sb.Append(sql, i, end - i + 1);
					i = end;
				}
				else if (c == '#')
				{
					int end = sql.IndexOf('#', i + 1);
					DateTime d;
					if (end < 0 || !DateTime.TryParse(sql.Substring(i + 1, end - i - 1), CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
						throw new OleDbException("Syntax error in date in query expression '" + sql.Substring(i) + "'.");
					sb.Append('\'').Append(d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).Append('\'');
					i = end;
				}
				else if (c == '?' || (c == '@' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_')))
				{
					if (values.Count >= parameters.Count)
						throw new OleDbException("No value given for one or more required parameters.");
					values.Add(parameters[values.Count].SqliteValue());
					sb.Append("@p").Append(values.Count - 1);
					if (c == '@')
						while (i + 1 < sql.Length && (char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_'))
							i++;
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		// The items of the outermost SELECT list, so the reader can tell a COUNT from other
		// expressions.
		static string[] SelectItems(string sql)
		{
			Match m = Regex.Match(sql, @"^\s*SELECT\s+", RegexOptions.IgnoreCase);
			if (!m.Success)
				return new string[0];
			List<string> items = new List<string>();
			int depth = 0, start = m.Length, i = start;
			for (; i < sql.Length; i++)
			{
				char c = sql[i];
				if (c == '(')
					depth++;
				else if (c == ')')
					depth--;
				else if (depth == 0 && c == ',')
				{
					items.Add(sql.Substring(start, i - start).Trim());
					start = i + 1;
				}
				else if (depth == 0 && char.IsWhiteSpace(c) && string.Compare(sql, i + 1, "FROM", 0, 4, true) == 0)
					break;
			}
			items.Add(sql.Substring(start, i - start).Trim());
			return items.ToArray();
		}
	}
}
