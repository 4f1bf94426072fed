/*
 * Paints itself as a button with an inset colour swatch. A click opens a colour dialog seeded with
 * the current colour. Accepting the dialog goes through the Color setter, which repaints and
 * raises ColorChanged only when the colour differs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RalneVo.Controls
{
	/// <summary>
	/// A button that shows a colour and lets the user choose another one.
	/// </summary>
	public class ColorPicker : Control
	{
		private Color _color = Color.Black;

		[Category("Action")]
		public event EventHandler ColorChanged;

		public ColorPicker()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
		}

		public Color Color
		{
			get { return _color; }
			set
			{
				if (_color == value)
					return;
				_color = value;
				Invalidate();
				if (ColorChanged != null)
					ColorChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			using (ColorDialog dlg = new ColorDialog())
			{
				dlg.Color = _color;
				if (dlg.ShowDialog(this) == DialogResult.OK)
					Color = dlg.Color;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle r = ClientRectangle;
			ControlPaint.DrawButton(e.Graphics, r, Enabled ? ButtonState.Normal : ButtonState.Inactive);
			// Shrinks the swatch by 4 pixels on each side: a 40×20 client area gives a 32×12
			// swatch.
			r.Inflate(-4, -4);
			using (SolidBrush b = new SolidBrush(_color))
				e.Graphics.FillRectangle(b, r);
			e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, r);
		}
	}
}
