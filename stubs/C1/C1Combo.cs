// Stand-in for the ComponentOne C1Combo control (C1.Win.C1List): a combo box whose items are rows of
// columns, added as "col0;col1;..." strings. The text shows column 0 of the selected row; the
// drop-down list shows every column.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1List
{
	public enum DataModeEnum { Normal, AddItem }

	public class ComboColumn
	{
		public string Caption { get; set; }
	}

	public class C1Combo : ComboBox, ISupportInitialize
	{
		class ItemRow
		{
			public string[] Cells;
			public override string ToString() { return Cells[0]; }
		}

		List<ComboColumn> columns = new List<ComboColumn>();

		// Raised when the selected row changes, whether the user or the code changed it.
		public event EventHandler RowChange;

		public C1Combo()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
		}

		public void BeginInit()
		{
			BeginUpdate();
		}
		public void EndInit()
		{
			EndUpdate();
		}

		// Only AddItem mode is offered: items come from AddItem, not from a data source.
		public DataModeEnum DataMode { get; set; }
		public List<ComboColumn> Columns { get { return columns; } }
		// The selected row, -1 when none is selected.
		public int Bookmark { get { return SelectedIndex; } }

		public void AddItem(string item)
		{
			if (DataMode != DataModeEnum.AddItem)
				throw new InvalidOperationException("AddItem needs DataMode AddItem");
			ItemRow r = new ItemRow();
			r.Cells = item.Split(';');
			while (columns.Count < r.Cells.Length)
				columns.Add(new ComboColumn());
			Items.Add(r);
		}

		public void ClearItems()
		{
			Items.Clear();
			columns.Clear();
		}

		public string GetItemText(int row, int col)
		{
			string[] cells = ((ItemRow)Items[row]).Cells;
			return col < cells.Length ? cells[col] : "";
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (RowChange != null)
				RowChange(this, EventArgs.Empty);
		}

		// Typing the column 0 text of a row selects that row.
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			for (int i = 0; i < Items.Count; i++)
				if (i != SelectedIndex && string.Equals(Items[i].ToString(), Text, StringComparison.OrdinalIgnoreCase))
				{
					SelectedIndex = i;
					break;
				}
		}

		// Mono's combo box hands each key on to its inner text box after the form has previewed
		// it; the text box's preview would bring the same key to the form a second time.
		protected override bool ProcessKeyPreview(ref Message m)
		{
			return false;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index < 0)
				return;
			string[] cells = ((ItemRow)Items[e.Index]).Cells;
			int x = e.Bounds.X + 2;
			bool list = (e.State & DrawItemState.ComboBoxEdit) == 0;
			for (int c = 0; c < (list ? cells.Length : 1); c++)
			{
				int w = ColumnWidth(c, e.Graphics);
				TextRenderer.DrawText(e.Graphics, cells[c], e.Font, new Rectangle(x, e.Bounds.Y, w, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
				x += w;
			}
		}

		int ColumnWidth(int c, Graphics g)
		{
			int w = 20;
			foreach (object o in Items)
			{
				string[] cells = ((ItemRow)o).Cells;
				if (c < cells.Length)
					w = Math.Max(w, TextRenderer.MeasureText(g, cells[c], Font).Width + 6);
			}
			return w;
		}
	}
}
