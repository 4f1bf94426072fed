using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace RalneVo.Controls
{
	/// <summary>
	/// What an EditBox accepts
	/// </summary>
	public enum EditBoxContentType
	{
		/// <summary>a number with sign and decimals</summary>
		FloatingPoint,
		/// <summary>a number with decimals and no sign</summary>
		DecimalPositiveNumber
	}

	/// <summary>
	/// A text box for numbers: it takes only the keys its ContentType allows and gives its text as a number.
	/// </summary>
	public class EditBox : TextBox
	{
		private EditBoxContentType _contentType = EditBoxContentType.FloatingPoint;
		private int _decimalDigits = 2;

		[DefaultValue(EditBoxContentType.FloatingPoint)]
		public EditBoxContentType ContentType
		{
			get { return _contentType; }
			set { _contentType = value; }
		}

		/// <summary>
		/// Decimals shown when Value is set
		/// </summary>
		[DefaultValue(2)]
		public int DecimalDigits
		{
			get { return _decimalDigits; }
			set { _decimalDigits = value; }
		}

		/// <summary>
		/// The number in the box (a double), or null when the text is not one
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Value
		{
			get
			{
				double d;
				if (double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out d)
					&& (_contentType != EditBoxContentType.DecimalPositiveNumber || d >= 0))
					return d;
				return null;
			}
			set
			{
				Text = value == null ? "" : Convert.ToDouble(value).ToString("F" + _decimalDigits, CultureInfo.CurrentCulture);
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			char c = e.KeyChar;
			bool ok = char.IsControl(c) || char.IsDigit(c)
				|| (sep.IndexOf(c) >= 0 && _decimalDigits > 0 && Text.IndexOf(sep, StringComparison.Ordinal) < 0)
				|| (c == '-' && _contentType == EditBoxContentType.FloatingPoint && SelectionStart == 0 && Text.IndexOf('-') < 0);
			if (!ok)
				e.Handled = true;
			base.OnKeyPress(e);
		}
	}
}
