// Stand-in for the System.Data.OleDb provider: the data reader, over Mono.Data.Sqlite's. Values come
// back in Jet's types: whole numbers as Int32 (Jet has no 64-bit integer), COUNT() as Int32, and
// the other numeric expressions (SUM of money, IIF) as Decimal.
using System.Collections;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbDataReader : DbDataReader
	{
		SqliteCommand command;
		SqliteDataReader inner;
		string[] selectItems;

		internal OleDbDataReader(SqliteCommand command, SqliteDataReader inner, string[] selectItems)
		{
			this.command = command;
			this.inner = inner;
			this.selectItems = selectItems;
		}

		bool IsExpression(int i)
		{
			return string.IsNullOrEmpty(inner.GetDataTypeName(i));
		}

		bool IsCount(int i)
		{
			return i < selectItems.Length && selectItems[i].StartsWith("COUNT(", StringComparison.OrdinalIgnoreCase);
		}

		public override object GetValue(int ordinal)
		{
			object v;
			try
			{
				v = inner.GetValue(ordinal);
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
			if (v is long)
			{
				long l = (long)v;
				if (IsExpression(ordinal) && !IsCount(ordinal))
					return (decimal)l;
				if (l >= int.MinValue && l <= int.MaxValue)
					return (int)l;
			}
			else if (v is double && IsExpression(ordinal))
				return (decimal)(double)v;
			return v;
		}

		public override Type GetFieldType(int ordinal)
		{
			if (IsExpression(ordinal))
				return IsCount(ordinal) ? typeof(int) : typeof(decimal);
			Type t = inner.GetFieldType(ordinal);
			return t == typeof(long) ? typeof(int) : t;
		}

		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < n; i++)
				values[i] = GetValue(i);
			return n;
		}

		public override bool Read()
		{
			try
			{
				return inner.Read();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
		}

		public override bool NextResult() { return inner.NextResult(); }
		public override void Close()
		{
			inner.Close();
			command.Dispose();
		}

		public override int Depth { get { return 0; } }
		public override int FieldCount { get { return inner.FieldCount; } }
		public override bool HasRows { get { return inner.HasRows; } }
		public override bool IsClosed { get { return inner.IsClosed; } }
		public override int RecordsAffected { get { return inner.RecordsAffected; } }
		public override string GetName(int ordinal) { return inner.GetName(ordinal); }
		public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
		/// <summary>
		/// Gives the .NET type's name, such as "Int32" or "Decimal". The real reader gives the OLE
		/// DB type name instead.
		/// </summary>
		public override string GetDataTypeName(int ordinal) { return GetFieldType(ordinal).Name; }
		public override bool IsDBNull(int ordinal) { return GetValue(ordinal) is DBNull; }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

		/// <summary>
		/// These getters convert through Convert, so GetInt32 on a Decimal of 3.7m returns 4. The
		/// real reader throws InvalidCastException unless the column already holds that type.
		/// </summary>
		public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
		public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
		public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
		public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
		public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
		public override string GetString(int ordinal) { return (string)GetValue(ordinal); }
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
	}
}
