/*
 * Pairs a configured device with its current value and builds the WinForms control that shows it.
 * Flag switches get a check box, selectors a labelled track bar, and every other kind a
 * picture-plus-label row. Setting Value always calls ShowValue, which updates the controls made by
 * CreateControl and, from another thread, reposts itself with BeginInvoke. User actions never
 * change the value here; they go to the owning DigitalSynoptic, so the display changes only when
 * the host writes Value back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using RalneVo.DBConf.v2;

namespace RalneVo.DigitalSynoptic.v2
{
	/// <summary>
	/// A device shown in the digital synoptic with its current value. Setting Value or On
	/// shows the new value in the device's control.
	/// </summary>
	public class DeviceStruct
	{
		public enum DeviceType
		{
			DIGITAL,
			ANALOG
		}

		/// <summary>
		/// The colour is shared by every instance and reaches a track bar only at its next
		/// ShowValue.
		/// </summary>
		private static Color _trackBarColor = SystemColors.Control;

		private Device _device;
		private DeviceType _type;
		private double _value;
		private DigitalSynoptic _owner;
		private Label _label;
		private CheckBox _check;
		private TrackBar _track;
		private PictureBox _picture;

		/// <summary>
		/// Background color of the selectors' track bars.
		/// </summary>
		public static Color TrackBarColor
		{
			get { return _trackBarColor; }
			set { _trackBarColor = value; }
		}

		internal DeviceStruct(DigitalSynoptic owner, Device device)
		{
			_owner = owner;
			_device = device;
			_type = device.Kind == Device.DeviceKind.Selector ? DeviceType.ANALOG : DeviceType.DIGITAL;
		}

		public Device Device
		{
			get { return _device; }
		}

		public DeviceType Type
		{
			get { return _type; }
		}

		public double Value
		{
			get { return _value; }
			set
			{
				_value = value;
				ShowValue();
			}
		}

		/// <summary>
		/// A digital device is on when its value is 1.
		/// </summary>
		public bool On
		{
			// The test is exact, so a selector at 2 is not On.
			get { return _value == 1; }
			set { Value = value ? 1 : 0; }
		}

		/// <summary>
		/// Creates the control that shows the device.
		/// </summary>
		internal Control CreateControl()
		{
			Control c;
			switch (_device.Kind)
			{
				case Device.DeviceKind.FlagSwitch:
					_check = new CheckBox();
					// With AutoCheck off, a click leaves the box unchanged; it follows only the
					// value the host writes back.
					_check.AutoCheck = false;
					_check.Click += new EventHandler(check_Click);
					c = _check;
					break;
				case Device.DeviceKind.Selector:
					Panel p = new Panel();
					_label = new Label();
					_label.Dock = DockStyle.Top;
					_track = new TrackBar();
					_track.Dock = DockStyle.Fill;
					_track.Minimum = 0;
					// A Max of 0 or less still gives the range 0 to 1.
					_track.Maximum = Math.Max(1, _device.Max);
					_track.Scroll += new EventHandler(track_Scroll);
					p.Controls.Add(_track);
					p.Controls.Add(_label);
					p.Height = 64;
					c = p;
					break;
				default:
					Panel row = new Panel();
					_picture = new PictureBox();
					_picture.Dock = DockStyle.Left;
					_picture.Width = 16;
					_picture.SizeMode = PictureBoxSizeMode.CenterImage;
					_picture.DoubleClick += new EventHandler(label_DoubleClick);
					_label = new Label();
					_label.Dock = DockStyle.Fill;
					_label.Padding = new Padding(4, 0, 0, 0);
					_label.TextAlign = ContentAlignment.MiddleLeft;
					_label.DoubleClick += new EventHandler(label_DoubleClick);
					row.Controls.Add(_label);
					row.Controls.Add(_picture);
					c = row;
					break;
			}
			c.Width = 220;
			// Only a selector has a track bar, so it keeps its 64-pixel panel height.
			if (_track == null)
				c.Height = 24;
			ShowValue();
			return c;
		}

		/// <summary>
		/// Shows the value, and whether the current password level may change the device.
		/// </summary>
		internal void ShowValue()
		{
			// Before CreateControl there is nothing to update; the value is kept and shown when
			// the control is made.
			if (_label == null && _check == null)
				return;
			// The check box, or else the label, only serves to test which thread owns the
			// controls.
			Control c = (Control)_check ?? _label;
			if (c.InvokeRequired)
			{
				c.BeginInvoke(new MethodInvoker(ShowValue));
				return;
			}
			// Grey unless the device is notificable and the level reaches PassLevel: a PassLevel
			// of 3 at level 2 gives grey.
			Color fore = _device.Notificable && _owner.PasswordLevel >= _device.PassLevel ? SystemColors.ControlText : SystemColors.GrayText;
			switch (_device.Kind)
			{
				case Device.DeviceKind.FlagSwitch:
					_check.Text = _device.Name;
					_check.Checked = On;
					_check.ForeColor = fore;
					break;
				case Device.DeviceKind.Selector:
					_label.Text = _device.Name + ": " + _value.ToString();
					_label.ForeColor = fore;
					_track.BackColor = _trackBarColor;
					// The value is clamped to the bar's range and truncated: 7 with Max 5 gives 5,
					// and 2.6 gives 2.
					_track.Value = (int)Math.Max(_track.Minimum, Math.Min(_track.Maximum, _value));
					break;
				default:
					_label.Text = _device.Name;
					_picture.Image = _owner.GetStateImage(_device.Kind, On);
					_picture.BackColor = On ? Color.Lime : Color.DarkGray;
					_label.ForeColor = fore;
					break;
			}
		}

		private void label_DoubleClick(object sender, EventArgs e)
		{
			_owner.OnDeviceDoubleClick(_device, On);
		}

		private void check_Click(object sender, EventArgs e)
		{
			// Asks for the opposite of On: a value of 1 sends 0, and any other value sends 1.
			_owner.OnDeviceChange(_device, On ? 0 : 1);
		}

		private void track_Scroll(object sender, EventArgs e)
		{
			// The position is only forwarded; Value changes when the host sets it.
			_owner.OnDeviceChange(_device, _track.Value);
		}
	}
}
