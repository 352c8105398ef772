// Stand-in for the ComponentOne C1NumericEdit control (C1.Win.C1Input): a text box that takes a
// number and gives it back as a decimal.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
	public class C1NumericEdit : TextBox, ISupportInitialize
	{
		bool initializing;
		decimal lastValue;

		public event EventHandler ValueChanged;

		public C1NumericEdit()
		{
			TextAlign = HorizontalAlignment.Right;
			Text = "0";
		}

		// ValueChanged is not raised while the designer sets the control up.
		public void BeginInit()
		{
			initializing = true;
		}
		public void EndInit()
		{
			initializing = false;
			lastValue = Number();
		}

		// Reads back as a decimal; 0 when the text holds no number.
		public object Value
		{
			get { return Number(); }
			set { Text = value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.CurrentCulture); }
		}

		decimal Number()
		{
			decimal d;
			return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out d) ? d : 0m;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			decimal v = Number();
			if (v == lastValue)
				return;
			lastValue = v;
			if (!initializing && ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}

		// Only digits, the sign and the decimal separator can be typed.
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '-' && e.KeyChar.ToString() != sep)
				e.Handled = true;
		}
	}
}
