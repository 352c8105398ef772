// Stand-in for the ComponentOne FlexGrid control (C1.Win.C1FlexGrid): a plain painted grid over a
// bound DataTable. Row 0 is the header row and the first Cols.Fixed columns are row headers; every
// row and column index counts them, so grid row i+1 shows table row i.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public enum SortFlags { Ascending, Descending }
	public enum TextAlignEnum { GeneralCenter, LeftCenter, CenterCenter, RightCenter }
	public enum ImageAlignEnum { LeftCenter }
	// Stack puts the image beside the text, Overlay draws the text over the image.
	public enum DisplayEnum { Stack, Overlay }
	public enum SelectionModeEnum { Default, Cell, Row }
	public enum HitTestTypeEnum { None, Cell, ColumnHeader, RowHeader }

	public class HitTestInfo
	{
		internal HitTestInfo(HitTestTypeEnum type, int row, int column)
		{
			Type = type;
			Row = row;
			Column = column;
		}
		public HitTestTypeEnum Type { get; private set; }
		public int Row { get; private set; }
		public int Column { get; private set; }
	}

	public class RowColEventArgs : EventArgs
	{
		public RowColEventArgs(int row, int col)
		{
			Row = row;
			Col = col;
		}
		public int Row { get; private set; }
		public int Col { get; private set; }
		public bool Cancel { get; set; }
	}
	public delegate void RowColEventHandler(object sender, RowColEventArgs e);

	/// <summary>
	/// These arguments have no Cancel property, so a BeforeMouseDown handler cannot stop the grid's
	/// own selection and edit handling that follows. The real arguments offer Cancel for that.
	/// </summary>
	public class BeforeMouseDownEventArgs : MouseEventArgs
	{
		public BeforeMouseDownEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { }
	}
	public delegate void BeforeMouseDownEventHandler(object sender, BeforeMouseDownEventArgs e);

	public class CellStyle
	{
		internal CellStyle(string name)
		{
			Name = name;
		}
		public string Name { get; private set; }
		public Color BackColor { get; set; }
		public TextAlignEnum TextAlign { get; set; }
		public DisplayEnum Display { get; set; }
	}

	public class CellStyleCollection
	{
		/// <summary>
		/// The stub holds only the styles added through Add, so built-in names such as Normal or
		/// Fixed give null here. The real collection starts with those built-in styles already in
		/// it.
		/// </summary>
		Dictionary<string, CellStyle> styles = new Dictionary<string, CellStyle>();

		public CellStyle Add(string name)
		{
			CellStyle s = new CellStyle(name);
			styles[name] = s;
			return s;
		}
		public CellStyle this[string name]
		{
			get { CellStyle s; return styles.TryGetValue(name, out s) ? s : null; }
		}
	}

	public class Column
	{
		C1FlexGrid grid;
		string caption = "";
		bool visible = true;
		int width = 75;
		internal DataColumn DataColumn;

		internal Column(C1FlexGrid grid, DataColumn dc)
		{
			this.grid = grid;
			DataColumn = dc;
			if (dc != null)
				caption = dc.Caption;
			AllowEditing = true;
			ImageAndText = true;
		}
		public string Name { get { return DataColumn == null ? "" : DataColumn.ColumnName; } }
		public string Caption { get { return caption; } set { caption = value ?? ""; grid.Invalidate(); } }
		public bool Visible { get { return visible; } set { visible = value; grid.LayoutGrid(); } }
		public int Width { get { return width; } set { width = value; grid.LayoutGrid(); } }
		public string Format { get; set; }
		public TextAlignEnum TextAlign { get; set; }
		public TextAlignEnum TextAlignFixed { get; set; }
		public ImageAlignEnum ImageAlign { get; set; }
		// When false, a cell holding an image shows the image alone.
		public bool ImageAndText { get; set; }
		public bool AllowEditing { get; set; }
	}

	public class ColumnCollection
	{
		C1FlexGrid grid;
		internal List<Column> List = new List<Column>();
		/// <summary>
		/// In this stub a new grid has no fixed columns. The real control starts with one fixed
		/// column.
		/// </summary>
		int fixedCount;

		// A new grid has ten unbound columns, as the control does, until it is bound.
		internal ColumnCollection(C1FlexGrid grid)
		{
			this.grid = grid;
			for (int i = 0; i < 10; i++)
				List.Add(new Column(grid, null));
		}
		public int Count { get { return List.Count; } }
		public Column this[int index] { get { return List[index]; } }
		public Column this[string name]
		{
			get
			{
				foreach (Column c in List)
					if (string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
						return c;
				return null;
			}
		}
		// The fixed columns come before the bound ones and hold no data.
		public int Fixed
		{
			get { return fixedCount; }
			set
			{
				List.RemoveRange(0, fixedCount);
				fixedCount = value;
				for (int i = 0; i < value; i++)
					List.Insert(0, new Column(grid, null));
				grid.LayoutGrid();
			}
		}
		internal void Bind(DataTable table)
		{
			List.RemoveRange(fixedCount, List.Count - fixedCount);
			if (table != null)
				foreach (DataColumn dc in table.Columns)
					List.Add(new Column(grid, dc));
		}
	}

	public class RowCollection
	{
		C1FlexGrid grid;

		internal RowCollection(C1FlexGrid grid)
		{
			this.grid = grid;
		}
		/// <summary>
		/// The stub always has exactly one fixed row, the header, plus one row for each row of the
		/// bound view, so an unbound grid has the header row alone. The real control lets the
		/// caller set its row count, starts with fifty rows, and lets Rows.Fixed change.
		/// </summary>
		public int Count { get { return 1 + (grid.View == null ? 0 : grid.View.Count); } }
		// Removes the data row shown at this grid row from the bound table.
		public void Remove(int index)
		{
			if (index < 1 || index >= Count)
				throw new ArgumentOutOfRangeException("index");
			grid.View[index - 1].Delete();
		}
	}

	// The cell editor keeps Enter and Escape for itself, so a form's accept or cancel button
	// does not take them.
	class CellEditor : TextBox
	{
		protected override bool IsInputKey(Keys keyData)
		{
			Keys k = keyData & Keys.KeyCode;
			return k == Keys.Enter || k == Keys.Escape || base.IsInputKey(keyData);
		}
	}

	public class C1FlexGrid : Control, ISupportInitialize
	{
		object dataSource;
		string dataMember = "";
		internal DataView View;
		ColumnCollection cols;
		RowCollection rows;
		CellStyleCollection styles = new CellStyleCollection();
		Dictionary<long, CellStyle> cellStyles = new Dictionary<long, CellStyle>();
		Dictionary<long, Image> cellImages = new Dictionary<long, Image>();
		VScrollBar vScroll = new VScrollBar();
		HScrollBar hScroll = new HScrollBar();
		CellEditor editor;
		bool redraw = true;
		int row = -1, col = -1;
		int selRow1 = -1, selCol1 = -1, selRow2 = -1, selCol2 = -1;

		public event BeforeMouseDownEventHandler BeforeMouseDown;
		public event RowColEventHandler BeforeDeleteRow;
		public event RowColEventHandler AfterDeleteRow;

		public C1FlexGrid()
		{
			cols = new ColumnCollection(this);
			rows = new RowCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			vScroll.Visible = false;
			hScroll.Visible = false;
			vScroll.Scroll += delegate { Invalidate(); };
			hScroll.Scroll += delegate { Invalidate(); };
			Controls.Add(vScroll);
			Controls.Add(hScroll);
		}

		public void BeginInit()
		{
			redraw = false;
		}
		public void EndInit()
		{
			Redraw = true;
		}

		public ColumnCollection Cols { get { return cols; } }
		public RowCollection Rows { get { return rows; } }
		public CellStyleCollection Styles { get { return styles; } }
		// Lets the Delete key remove the current row of the bound table.
		public bool AllowDelete { get; set; }
		public SelectionModeEnum SelectionMode { get; set; }
		public int Row { get { return row; } }
		public int Col { get { return col; } }

		public bool Redraw
		{
			get { return redraw; }
			set { redraw = value; if (value) LayoutGrid(); }
		}

		public object DataSource
		{
			get { return dataSource; }
			set { dataSource = value; Bind(); }
		}

		public string DataMember
		{
			get { return dataMember; }
			set { dataMember = value ?? ""; Bind(); }
		}

		void Bind()
		{
			DataTable table = null;
			if (dataSource is DataSet && dataMember != "")
				table = ((DataSet)dataSource).Tables[dataMember];
			else if (dataSource is DataTable)
				table = (DataTable)dataSource;
			if (View != null)
				View.ListChanged -= View_ListChanged;
			View = table == null ? null : new DataView(table);
			if (View != null)
				View.ListChanged += View_ListChanged;
			EndEdit(false);
			cols.Bind(table);
			cellStyles.Clear();
			cellImages.Clear();
			vScroll.Value = 0;
			hScroll.Value = 0;
			row = Rows.Count > 1 ? 1 : -1;
			col = cols.Count > cols.Fixed ? cols.Fixed : -1;
			SetSelection(row, col);
			LayoutGrid();
		}

		void View_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted)
				cols.Bind(View.Table);
			if (e.ListChangedType == ListChangedType.ItemDeleted)
			{
				// Styles and images stay with the rows below the deleted one.
				cellStyles = ShiftUp(cellStyles, e.NewIndex + 1);
				cellImages = ShiftUp(cellImages, e.NewIndex + 1);
			}
			if (row >= Rows.Count || (row < 1 && Rows.Count > 1))
			{
				row = Rows.Count > 1 ? Math.Max(1, Math.Min(row, Rows.Count - 1)) : -1;
				SetSelection(row, col);
			}
			LayoutGrid();
		}

		static Dictionary<long, T> ShiftUp<T>(Dictionary<long, T> d, int deleted)
		{
			Dictionary<long, T> n = new Dictionary<long, T>();
			foreach (KeyValuePair<long, T> p in d)
			{
				int r = (int)(p.Key >> 32);
				if (r != deleted)
					n[Key(r > deleted ? r - 1 : r, (int)(p.Key & 0xffffffff))] = p.Value;
			}
			return n;
		}

		static long Key(int row, int col)
		{
			return ((long)row << 32) | (uint)col;
		}

		public object GetData(int row, int col)
		{
			if (row < 0 || row >= Rows.Count || col < 0 || col >= cols.Count)
				throw new ArgumentOutOfRangeException("row/col", "no cell " + row + "," + col);
			if (row == 0)
				return cols[col].Caption;
			DataColumn dc = cols[col].DataColumn;
			return dc == null ? null : View[row - 1].Row[dc];
		}

		public object GetData(int row, string colName)
		{
			return GetData(row, cols.List.IndexOf(cols[colName]));
		}

		public void SetData(int row, int col, object value)
		{
			if (row == 0)
				cols[col].Caption = Convert.ToString(value);
			else if (cols[col].DataColumn != null)
				View[row - 1].Row[cols[col].DataColumn] = value ?? DBNull.Value;
			Invalidate();
		}

		public void SetCellStyle(int row, int col, CellStyle style)
		{
			if (style == null)
				cellStyles.Remove(Key(row, col));
			else
				cellStyles[Key(row, col)] = style;
			Invalidate();
		}

		public CellStyle GetCellStyle(int row, int col)
		{
			CellStyle s;
			return cellStyles.TryGetValue(Key(row, col), out s) ? s : null;
		}

		public void SetCellImage(int row, int col, Image image)
		{
			if (image == null)
				cellImages.Remove(Key(row, col));
			else
				cellImages[Key(row, col)] = image;
			Invalidate();
		}

		public void Sort(SortFlags flags, int col)
		{
			if (View == null || cols[col].DataColumn == null)
				return;
			View.Sort = "[" + cols[col].Name + "]" + (flags == SortFlags.Descending ? " DESC" : "");
		}

		// Makes (row, col) the current cell; in Row selection mode the whole row is selected.
		public void Select(int row, int col)
		{
			if (row < 0 || row >= Rows.Count || col < 0 || col >= cols.Count)
				return;
			this.row = row;
			this.col = col;
			SetSelection(row, col);
			ShowCell(row, col);
			Invalidate();
		}

		public void Select(int row1, int col1, int row2, int col2, bool show)
		{
			if (row1 < 0 || row1 >= Rows.Count || col1 < 0 || col1 >= cols.Count)
				return;
			row = row1;
			col = col1;
			selRow1 = Math.Min(row1, row2);
			selRow2 = Math.Max(row1, row2);
			selCol1 = Math.Min(col1, col2);
			selCol2 = Math.Max(col1, col2);
			if (show)
				ShowCell(row, col);
			Invalidate();
		}

		void SetSelection(int row, int col)
		{
			selRow1 = selRow2 = row;
			selCol1 = selCol2 = col;
			if (SelectionMode == SelectionModeEnum.Row && row >= 0)
			{
				selCol1 = 0;
				selCol2 = cols.Count - 1;
			}
		}

		// The text of the selected cells: tabs between columns, new lines between rows.
		public string Clip
		{
			get
			{
				if (selRow1 < 0 || selCol1 < 0)
					return "";
				string s = "";
				for (int r = selRow1; r <= selRow2 && r < Rows.Count; r++)
				{
					if (r > selRow1)
						s += "\n";
					for (int c = selCol1; c <= selCol2 && c < cols.Count; c++)
						s += (c > selCol1 ? "\t" : "") + CellText(r, c);
				}
				return s;
			}
		}

		public HitTestInfo HitTest(Point p)
		{
			return HitTest(p.X, p.Y);
		}

		public HitTestInfo HitTest(int x, int y)
		{
			int r = RowAt(y), c = ColAt(x);
			if (r < 0 || c < 0)
				return new HitTestInfo(HitTestTypeEnum.None, r, c);
			if (r == 0)
				return new HitTestInfo(HitTestTypeEnum.ColumnHeader, r, c);
			if (c < cols.Fixed)
				return new HitTestInfo(HitTestTypeEnum.RowHeader, r, c);
			return new HitTestInfo(HitTestTypeEnum.Cell, r, c);
		}

		// ---- layout: row 0 and the fixed columns stay put, the rest scroll ----

		int RowHeight { get { return Font.Height + 5; } }

		int DataHeight { get { return ClientSize.Height - (hScroll.Visible ? hScroll.Height : 0); } }
		int DataWidth { get { return ClientSize.Width - (vScroll.Visible ? vScroll.Width : 0); } }

		List<int> ScrollCols()
		{
			List<int> l = new List<int>();
			for (int c = cols.Fixed; c < cols.Count; c++)
				if (cols[c].Visible)
					l.Add(c);
			return l;
		}

		int FixedWidth()
		{
			int w = 0;
			for (int c = 0; c < cols.Fixed; c++)
				if (cols[c].Visible)
					w += cols[c].Width;
			return w;
		}

		internal void LayoutGrid()
		{
			if (!redraw)
				return;
			List<int> sc = ScrollCols();
			int total = 0;
			foreach (int c in sc)
				total += cols[c].Width;
			int dataRows = Rows.Count - 1;
			for (int pass = 0; pass < 2; pass++)
			{
				vScroll.Visible = dataRows * RowHeight > DataHeight - RowHeight;
				hScroll.Visible = total > DataWidth - FixedWidth();
			}
			int page = Math.Max(1, (DataHeight - RowHeight) / RowHeight);
			vScroll.SetBounds(ClientSize.Width - vScroll.Width, 0, vScroll.Width, DataHeight);
			vScroll.Maximum = Math.Max(0, dataRows - 1);
			vScroll.LargeChange = page;
			vScroll.Value = Math.Max(0, Math.Min(vScroll.Value, dataRows - page));
			hScroll.SetBounds(0, ClientSize.Height - hScroll.Height, DataWidth, hScroll.Height);
			hScroll.Maximum = Math.Max(0, sc.Count - 1);
			hScroll.LargeChange = 1;
			hScroll.Value = Math.Max(0, Math.Min(hScroll.Value, sc.Count - 1));
			Invalidate();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			LayoutGrid();
		}

		// The grid rows and columns shown, with their positions.
		List<KeyValuePair<int, int>> ShownRows()
		{
			List<KeyValuePair<int, int>> l = new List<KeyValuePair<int, int>>();
			l.Add(new KeyValuePair<int, int>(0, 0));
			int y = RowHeight;
			for (int r = 1 + vScroll.Value; r < Rows.Count && y < DataHeight; r++, y += RowHeight)
				l.Add(new KeyValuePair<int, int>(r, y));
			return l;
		}

		List<KeyValuePair<int, int>> ShownCols()
		{
			List<KeyValuePair<int, int>> l = new List<KeyValuePair<int, int>>();
			int x = 0;
			for (int c = 0; c < cols.Fixed; c++)
				if (cols[c].Visible)
				{
					l.Add(new KeyValuePair<int, int>(c, x));
					x += cols[c].Width;
				}
			List<int> sc = ScrollCols();
			for (int i = hScroll.Value; i < sc.Count && x < DataWidth; i++)
			{
				l.Add(new KeyValuePair<int, int>(sc[i], x));
				x += cols[sc[i]].Width;
			}
			return l;
		}

		int RowAt(int y)
		{
			foreach (KeyValuePair<int, int> p in ShownRows())
				if (y >= p.Value && y < p.Value + RowHeight)
					return p.Key;
			return -1;
		}

		int ColAt(int x)
		{
			foreach (KeyValuePair<int, int> p in ShownCols())
				if (x >= p.Value && x < p.Value + cols[p.Key].Width)
					return p.Key;
			return -1;
		}

		Rectangle CellRect(int row, int col)
		{
			int y = -1, x = -1;
			foreach (KeyValuePair<int, int> p in ShownRows())
				if (p.Key == row)
					y = p.Value;
			foreach (KeyValuePair<int, int> p in ShownCols())
				if (p.Key == col)
					x = p.Value;
			return y < 0 || x < 0 ? Rectangle.Empty : new Rectangle(x, y, cols[col].Width, RowHeight);
		}

		void ShowCell(int row, int col)
		{
			if (row >= 1)
			{
				int page = Math.Max(1, (DataHeight - RowHeight) / RowHeight);
				if (row - 1 < vScroll.Value)
					vScroll.Value = row - 1;
				else if (row - 1 >= vScroll.Value + page)
					vScroll.Value = Math.Min(vScroll.Maximum, row - page);
			}
			int i = ScrollCols().IndexOf(col);
			if (i >= 0 && i < hScroll.Value)
				hScroll.Value = i;
			else if (i >= 0 && CellRect(row < 0 ? 0 : row, col).Right > DataWidth)
				hScroll.Value = Math.Min(hScroll.Maximum, i);
			Invalidate();
		}

		// ---- painting ----

		string CellText(int row, int col)
		{
			object v = GetData(row, col);
			if (v == null || v is DBNull)
				return "";
			string f = cols[col].Format;
			if (row > 0 && !string.IsNullOrEmpty(f) && v is IFormattable)
				return ((IFormattable)v).ToString(f, null);
			return v.ToString();
		}

		bool IsSelected(int r, int c)
		{
			return r >= selRow1 && r <= selRow2 && c >= selCol1 && c <= selCol2 && selRow1 >= 0;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!redraw)
				return;
			Graphics g = e.Graphics;
			using (Brush b = new SolidBrush(SystemColors.AppWorkspace))
				g.FillRectangle(b, ClientRectangle);
			List<KeyValuePair<int, int>> shownCols = ShownCols();
			foreach (KeyValuePair<int, int> pr in ShownRows())
				foreach (KeyValuePair<int, int> pc in shownCols)
					PaintCell(g, pr.Key, pc.Key, new Rectangle(pc.Value, pr.Value, cols[pc.Key].Width, RowHeight));
		}

		void PaintCell(Graphics g, int r, int c, Rectangle rc)
		{
			bool isFixed = r == 0 || c < cols.Fixed;
			CellStyle style = GetCellStyle(r, c);
			Color back = isFixed ? SystemColors.Control : (style != null && !style.BackColor.IsEmpty ? style.BackColor : BackColor);
			Color fore = ForeColor;
			bool current = r == row && c == col && SelectionMode != SelectionModeEnum.Row;
			// The current cell keeps its own colour and shows a focus frame; the rest of the
			// selection is highlighted.
			if (!isFixed && IsSelected(r, c) && !current)
			{
				back = SystemColors.Highlight;
				fore = SystemColors.HighlightText;
			}
			using (Brush b = new SolidBrush(back))
				g.FillRectangle(b, rc);
			g.DrawLine(isFixed ? SystemPens.ControlDark : SystemPens.ControlLight, rc.Left, rc.Bottom - 1, rc.Right - 1, rc.Bottom - 1);
			g.DrawLine(isFixed ? SystemPens.ControlDark : SystemPens.ControlLight, rc.Right - 1, rc.Top, rc.Right - 1, rc.Bottom - 1);
			if (current && !isFixed)
				ControlPaint.DrawFocusRectangle(g, new Rectangle(rc.X + 1, rc.Y + 1, rc.Width - 3, rc.Height - 3));

			Rectangle textRect = new Rectangle(rc.X + 2, rc.Y, rc.Width - 4, rc.Height);
			Image img;
			if (cellImages.TryGetValue(Key(r, c), out img))
			{
				int h = Math.Min(img.Height, rc.Height - 2), w = img.Width * h / Math.Max(1, img.Height);
				int x = rc.X + 1;
				g.DrawImage(img, new Rectangle(x, rc.Y + (rc.Height - h) / 2, w, h));
				if (!cols[c].ImageAndText)
					return;
				if (style == null || style.Display != DisplayEnum.Overlay)
					textRect = new Rectangle(x + w + 2, rc.Y, rc.Right - x - w - 4, rc.Height);
			}
			object v = GetData(r, c);
			TextAlignEnum align = r == 0 ? cols[c].TextAlignFixed : cols[c].TextAlign;
			if (style != null && style.TextAlign != TextAlignEnum.GeneralCenter && r > 0)
				align = style.TextAlign;
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
			if (align == TextAlignEnum.CenterCenter)
				flags |= TextFormatFlags.HorizontalCenter;
			else if (align == TextAlignEnum.RightCenter || (align == TextAlignEnum.GeneralCenter && r > 0 && IsNumber(v)))
				flags |= TextFormatFlags.Right;
			TextRenderer.DrawText(g, CellText(r, c), Font, textRect, fore, flags);
		}

		static bool IsNumber(object v)
		{
			return v is int || v is long || v is short || v is decimal || v is double || v is float;
		}

		// ---- mouse and keyboard ----

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (BeforeMouseDown != null)
				BeforeMouseDown(this, new BeforeMouseDownEventArgs(e));
			EndEdit(true);
			Focus();
			HitTestInfo hi = HitTest(e.X, e.Y);
			if (hi.Type == HitTestTypeEnum.Cell)
				Select(hi.Row, hi.Column);
			else if (hi.Type == HitTestTypeEnum.RowHeader)
				Select(hi.Row, hi.Column, hi.Row, cols.Count - 1, true);
			base.OnMouseDown(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			int v = vScroll.Value - Math.Sign(e.Delta) * 3;
			vScroll.Value = Math.Max(0, Math.Min(v, Math.Max(0, vScroll.Maximum - vScroll.LargeChange + 1)));
			Invalidate();
			base.OnMouseWheel(e);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
				case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled || row < 0)
				return;
			int page = Math.Max(1, (DataHeight - RowHeight) / RowHeight);
			switch (e.KeyCode)
			{
				case Keys.Up: MoveTo(row - 1, col); break;
				case Keys.Down: MoveTo(row + 1, col); break;
				case Keys.PageUp: MoveTo(row - page, col); break;
				case Keys.PageDown: MoveTo(row + page, col); break;
				case Keys.Home: MoveTo(1, col); break;
				case Keys.End: MoveTo(Rows.Count - 1, col); break;
				case Keys.Left: MoveTo(row, NextVisible(col, -1)); break;
				case Keys.Right: MoveTo(row, NextVisible(col, 1)); break;
				case Keys.F2: StartEdit(null); break;
				case Keys.Delete:
					if (AllowDelete && View != null)
						DeleteCurrentRow();
					break;
				default: return;
			}
			e.Handled = true;
		}

		int NextVisible(int c, int step)
		{
			for (int i = c + step; i >= cols.Fixed && i < cols.Count; i += step)
				if (cols[i].Visible)
					return i;
			return c;
		}

		void MoveTo(int r, int c)
		{
			Select(Math.Max(1, Math.Min(r, Rows.Count - 1)), c);
		}

		void DeleteCurrentRow()
		{
			RowColEventArgs e = new RowColEventArgs(row, col);
			if (BeforeDeleteRow != null)
				BeforeDeleteRow(this, e);
			if (e.Cancel || e.Row >= Rows.Count)
				return;
			Rows.Remove(e.Row);
			if (AfterDeleteRow != null)
				AfterDeleteRow(this, new RowColEventArgs(e.Row, e.Col));
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!e.Handled && !char.IsControl(e.KeyChar))
			{
				StartEdit(e.KeyChar.ToString());
				e.Handled = true;
			}
		}

		// ---- editing: a text box over the current cell; Enter or leaving keeps the text, Escape drops it ----

		void StartEdit(string text)
		{
			if (row < 1 || col < cols.Fixed || col >= cols.Count || !cols[col].AllowEditing || cols[col].DataColumn == null)
				return;
			ShowCell(row, col);
			if (editor == null)
			{
				editor = new CellEditor();
				editor.BorderStyle = BorderStyle.None;
				editor.KeyDown += delegate(object s, KeyEventArgs k)
				{
					if (k.KeyCode == Keys.Enter || k.KeyCode == Keys.Escape)
					{
						EndEdit(k.KeyCode == Keys.Enter);
						Focus();
						k.Handled = true;
					}
				};
				editor.Leave += delegate { EndEdit(true); };
				Controls.Add(editor);
			}
			Rectangle rc = CellRect(row, col);
			editor.SetBounds(rc.X + 1, rc.Y + 2, rc.Width - 3, rc.Height - 3);
			editor.Tag = new int[] { row, col };
			editor.Text = text ?? CellText(row, col);
			editor.Visible = true;
			editor.Focus();
			editor.SelectionStart = editor.Text.Length;
		}

		void EndEdit(bool keep)
		{
			if (editor == null || !editor.Visible)
				return;
			editor.Visible = false;
			int[] rc = (int[])editor.Tag;
			if (!keep || View == null || rc[0] >= Rows.Count || rc[1] >= cols.Count)
				return;
			DataColumn dc = cols[rc[1]].DataColumn;
			try
			{
				object v = editor.Text == "" ? (object)DBNull.Value : Convert.ChangeType(editor.Text, dc.DataType);
				SetData(rc[0], rc[1], v);
			}
			catch (FormatException)
			{
			}
		}
	}
}
