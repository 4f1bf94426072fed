using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using RalneVo.DBConf.v2;

namespace RalneVo.DigitalSynoptic.v2
{
	public delegate void DeviceDoubleClickManager(Device dev, bool val);
	public delegate void DeviceChangeManager(Device dev, double val);

	/// <summary>
	/// Panel of the devices of a machine with their current values, one tab per page:
	/// synoptic, devices, and the diagnostic, arm and bench pages where the configuration
	/// puts devices. The host writes the values it receives into the DeviceStruct items and
	/// sends the changes asked through DeviceDoubleClick and DeviceChange.
	/// </summary>
	public class DigitalSynoptic : UserControl
	{
		private static readonly string[] PAGES = { "synopt", "", "diagn", "arm", "banco" };
		private static readonly string[] PAGE_TEXTS = { "Synoptic", "Devices", "Diagnostic", "Arm", "Bench" };

		public ArrayList synoptDevices = new ArrayList();
		public ArrayList devices = new ArrayList();
		public ArrayList diagnDevices = new ArrayList();
		public ArrayList armDevices = new ArrayList();
		public ArrayList bancoDevices = new ArrayList();

		public event DeviceDoubleClickManager DeviceDoubleClick;
		public event DeviceChangeManager DeviceChange;

		private SuperTabControl _tabs;
		private int _passwordLevel;
		private int _selectedTab;
		private bool _tabVerticalPosition;
		private bool _useTabImage;

		public DigitalSynoptic()
		{
		}

		public Image FlagBit { get; set; }
		public Image FlagOff { get; set; }
		public Image FlagOn { get; set; }
		public Image FlagSwitch { get; set; }
		public Image GplCheckBox { get; set; }
		public Image GplTrack { get; set; }
		public Image GplUpDown { get; set; }
		public Image GplVariable { get; set; }
		public Image Input { get; set; }
		public Image InputOff { get; set; }
		public Image InputOn { get; set; }
		public Image Output { get; set; }
		public Image OutputOff { get; set; }
		public Image OutputOn { get; set; }
		public Image Selector { get; set; }

		/// <summary>
		/// Password level of the user: devices that need a higher level are shown greyed.
		/// </summary>
		public int PasswordLevel
		{
			get { return _passwordLevel; }
			set
			{
				_passwordLevel = value;
				foreach (ArrayList list in Lists())
					foreach (DeviceStruct ds in list)
						ds.ShowValue();
			}
		}

		public int SelectedTab
		{
			get { return _tabs != null ? _tabs.SelectedTabIndex : _selectedTab; }
			set
			{
				_selectedTab = value;
				if (_tabs != null && value < _tabs.Tabs.Count)
					_tabs.SelectedTabIndex = value;
			}
		}

		/// <summary>
		/// The tabs stand on the left side instead of the top; applied by ApplyImageTab.
		/// </summary>
		public bool TabVerticalPosition
		{
			get { return _tabVerticalPosition; }
			set { _tabVerticalPosition = value; }
		}

		/// <summary>
		/// The tabs show the image of the kind of their first device; applied by ApplyImageTab.
		/// </summary>
		public bool UseTabImage
		{
			get { return _useTabImage; }
			set { _useTabImage = value; }
		}

		/// <summary>
		/// Empties the panel: no devices, no pages.
		/// </summary>
		public void Init()
		{
			foreach (ArrayList list in Lists())
				list.Clear();
			this.Controls.Clear();
			if (_tabs != null)
				_tabs.Dispose();
			_tabs = new SuperTabControl();
			_tabs.Dock = DockStyle.Fill;
			this.Controls.Add(_tabs);
		}

		/// <summary>
		/// Shows the visible devices of a machine, each on the page the configuration gives it.
		/// The synoptic and devices pages are always there.
		/// </summary>
		public void ShowMachine(Machine machine)
		{
			Init();
			ArrayList[] lists = Lists();
			List<Device>[] kinds = { machine.Inputs, machine.Outputs, machine.FlagBits, machine.FlagSwitches, machine.Selectors };
			foreach (List<Device> kind in kinds)
			{
				foreach (Device dev in kind)
				{
					if (!dev.Visible)
						continue;
					int page = Array.IndexOf(PAGES, dev.Page);
					if (page < 0)
						page = 1;
					lists[page].Add(new DeviceStruct(this, dev));
				}
			}

			for (int i = 0; i < PAGES.Length; i++)
			{
				if (i > 1 && lists[i].Count == 0)
					continue;
				FlowLayoutPanel flow = new FlowLayoutPanel();
				flow.Dock = DockStyle.Fill;
				flow.FlowDirection = FlowDirection.TopDown;
				flow.AutoScroll = true;
				foreach (DeviceStruct ds in lists[i])
					flow.Controls.Add(ds.CreateControl());

				SuperTabControlPanel panel = new SuperTabControlPanel();
				SuperTabItem item = new SuperTabItem();
				panel.Dock = DockStyle.Fill;
				panel.TabItem = item;
				panel.Controls.Add(flow);
				item.AttachedControl = panel;
				item.Text = PAGE_TEXTS[i];
				item.Tag = lists[i];
				_tabs.Controls.Add(panel);
				_tabs.Tabs.Add(item);
			}
			this.SelectedTab = _selectedTab;
		}

		/// <summary>
		/// Puts the tabs on the side that TabVerticalPosition asks and gives them their
		/// images when UseTabImage is set.
		/// </summary>
		public void ApplyImageTab()
		{
			if (_tabs == null)
				return;
			_tabs.TabAlignment = _tabVerticalPosition ? eTabStripAlignment.Left : eTabStripAlignment.Top;
			for (int i = 0; i < _tabs.Tabs.Count; i++)
			{
				SuperTabItem item = (SuperTabItem)_tabs.Tabs[i];
				ArrayList list = (ArrayList)item.Tag;
				if (_useTabImage && list.Count > 0)
					item.Image = GetKindImage(((DeviceStruct)list[0]).Device.Kind);
				else
					item.Image = null;
			}
		}

		internal Image GetKindImage(Device.DeviceKind kind)
		{
			switch (kind)
			{
				case Device.DeviceKind.Input: return Input;
				case Device.DeviceKind.Output: return Output;
				case Device.DeviceKind.FlagBit: return FlagBit;
				case Device.DeviceKind.FlagSwitch: return FlagSwitch;
				default: return Selector;
			}
		}

		internal Image GetStateImage(Device.DeviceKind kind, bool on)
		{
			switch (kind)
			{
				case Device.DeviceKind.Input: return on ? InputOn : InputOff;
				case Device.DeviceKind.Output: return on ? OutputOn : OutputOff;
				default: return on ? FlagOn : FlagOff;
			}
		}

		internal void OnDeviceDoubleClick(Device dev, bool val)
		{
			if (DeviceDoubleClick != null)
				DeviceDoubleClick(dev, val);
		}

		internal void OnDeviceChange(Device dev, double val)
		{
			if (DeviceChange != null)
				DeviceChange(dev, val);
		}

		private ArrayList[] Lists()
		{
			return new ArrayList[] { synoptDevices, devices, diagnDevices, armDevices, bancoDevices };
		}
	}
}
