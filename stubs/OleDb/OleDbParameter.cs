// Stand-in for the System.Data.OleDb provider: parameters. They bind by position, in the order
// they were added, whatever their names (OleDbCommand does the binding).
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		SmallInt = 2, Integer = 3, Date = 7, Decimal = 14, Char = 129, VarChar = 200, VarWChar = 202
	}

	public sealed class OleDbParameter : DbParameter
	{
		OleDbType oleDbType = OleDbType.VarWChar;
		bool typeSet;
		object value;
		string name = "";
		string sourceColumn = "";

		public OleDbParameter() { }

		public OleDbParameter(string name, object value)
		{
			this.name = name;
			this.value = value;
		}

		public OleDbParameter(string name, OleDbType dataType) : this(name, dataType, 0, "") { }

		public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType, size, "") { }

		public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn)
		{
			this.name = name;
			OleDbType = dataType;
			Size = size;
			SourceColumn = srcColumn;
		}

		public OleDbType OleDbType
		{
			get { return oleDbType; }
			set { oleDbType = value; typeSet = true; }
		}

		public override DbType DbType
		{
			get
			{
				// Char maps to StringFixedLength and VarChar falls through to String. The real
				// mapping gives AnsiStringFixedLength and AnsiString.
				switch (oleDbType)
				{
					case OleDbType.SmallInt: return DbType.Int16;
					case OleDbType.Integer: return DbType.Int32;
					case OleDbType.Date: return DbType.DateTime;
					case OleDbType.Decimal: return DbType.Decimal;
					case OleDbType.Char: return DbType.StringFixedLength;
					default: return DbType.String;
				}
			}
			// Setting DbType always throws here. The real parameter accepts it and sets the
			// matching OleDbType.
			set { throw new NotSupportedException(); }
		}

		public override void ResetDbType()
		{
			oleDbType = OleDbType.VarWChar;
			typeSet = false;
		}

		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
		public override bool IsNullable { get; set; }
		public override string ParameterName { get { return name; } set { name = value ?? ""; } }
		public override int Size { get; set; }
		public override string SourceColumn { get { return sourceColumn; } set { sourceColumn = value ?? ""; } }
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
		public override object Value { get { return value; } set { this.value = value; } }

		// The value as SQLite stores it, converted to the parameter's type as the provider does.
		internal object SqliteValue()
		{
			if (value == null)
				throw new OleDbException("Parameter " + name + " has no default value.");
			if (value is DBNull)
				return value;
			if (!typeSet)
				return Plain(value);
			IFormatProvider inv = Globalization.CultureInfo.InvariantCulture;
			switch (oleDbType)
			{
				case OleDbType.SmallInt:
				case OleDbType.Integer:
					return Convert.ToInt64(value, inv);
				case OleDbType.Date:
					return Convert.ToDateTime(value, inv);
				case OleDbType.Decimal:
					return Plain(Convert.ToDecimal(value, inv));
				default:
					return Convert.ToString(value, inv);
			}
		}

		static object Plain(object v)
		{
			if (v is decimal)
			{
				decimal d = (decimal)v;
				if (d == decimal.Truncate(d) && Math.Abs(d) < long.MaxValue)
					return (long)d;
				return (double)d;
			}
			if (v is bool)
				return (bool)v ? 1L : 0L;
			return v;
		}
	}

	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		List<OleDbParameter> items = new List<OleDbParameter>();

		internal OleDbParameterCollection() { }

		public new OleDbParameter this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public new OleDbParameter this[string parameterName]
		{
			get { return items[IndexOrThrow(parameterName)]; }
			set { items[IndexOrThrow(parameterName)] = value; }
		}

		/// <summary>
		/// Accepts null, or a parameter already held by another collection. The real collection
		/// throws on either.
		/// </summary>
		public OleDbParameter Add(OleDbParameter value)
		{
			items.Add(value);
			return value;
		}

		public OleDbParameter Add(string parameterName, OleDbType oleDbType)
		{
			return Add(new OleDbParameter(parameterName, oleDbType));
		}

		public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size)
		{
			return Add(new OleDbParameter(parameterName, oleDbType, size));
		}

		public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size, string sourceColumn)
		{
			return Add(new OleDbParameter(parameterName, oleDbType, size, sourceColumn));
		}

		public OleDbParameter AddWithValue(string parameterName, object value)
		{
			return Add(new OleDbParameter(parameterName, value));
		}

		public override int Add(object value)
		{
			items.Add((OleDbParameter)value);
			return items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object v in values)
				Add(v);
		}

		public override void Clear() { items.Clear(); }
		public override bool Contains(object value) { return items.Contains((OleDbParameter)value); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
		public override int Count { get { return items.Count; } }
		public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		public override int IndexOf(object value) { return items.IndexOf((OleDbParameter)value); }

		public override int IndexOf(string parameterName)
		{
			return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
		}

		public override void Insert(int index, object value) { items.Insert(index, (OleDbParameter)value); }
		public override void Remove(object value) { items.Remove((OleDbParameter)value); }
		public override void RemoveAt(int index) { items.RemoveAt(index); }
		public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOrThrow(parameterName)); }
		public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }
		protected override DbParameter GetParameter(int index) { return items[index]; }
		protected override DbParameter GetParameter(string parameterName) { return this[parameterName]; }
		protected override void SetParameter(int index, DbParameter value) { items[index] = (OleDbParameter)value; }
		protected override void SetParameter(string parameterName, DbParameter value) { this[parameterName] = (OleDbParameter)value; }

		int IndexOrThrow(string parameterName)
		{
			int i = IndexOf(parameterName);
			if (i < 0)
				throw new IndexOutOfRangeException("An OleDbParameter with ParameterName '" + parameterName + "' is not contained by this OleDbParameterCollection.");
			return i;
		}
	}
}
