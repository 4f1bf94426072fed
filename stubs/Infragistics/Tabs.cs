// Stand-in for Infragistics.Win.UltraWinTabControl (third-party control, not served by any registry):
// a tab strip over one page of controls shared by every tab, on a WinForms TabControl.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
    public enum TabOrientation { Default, TopLeft, TopRight, BottomLeft, BottomRight, LeftTop, LeftBottom, RightTop, RightBottom }
}

namespace Infragistics.Win.UltraWinTabControl
{
    using Infragistics.Win.UltraWinTabs;

    public enum UltraTabControlStyle { Default, Flat, PropertyPage, Wizard, Office2003, VisualStudio, Excel, StateButtons, Office2007Ribbon }

    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(UltraTab tab)
        {
            Tab = tab;
        }

        public UltraTab Tab { get; private set; }
    }

    /// <summary>The page that holds the controls shown under every tab.</summary>
    public class UltraTabSharedControlsPage : Panel
    {
    }

    public class UltraTabStripControl : Panel, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        private readonly TabControl _strip = new TabControl();
        private UltraTabSharedControlsPage _page;
        private TabOrientation _orientation;
        private UltraTab _selected;

        public UltraTabStripControl()
        {
            Tabs = new UltraTabsCollection(this);
            SharedControls = new SharedControlsCollection(this);
            _strip.Dock = DockStyle.Top;
            _strip.Height = Font.Height + 12;
            _strip.Visible = false;
            _strip.SelectedIndexChanged += (s, e) => OnStripSelected();
            Controls.Add(_strip);
        }

        public event SelectedTabChangedEventHandler SelectedTabChanged;

        public UltraTabsCollection Tabs { get; private set; }

        public SharedControlsCollection SharedControls { get; private set; }

        /// <summary>
        /// Only stored in this stub: the tabs are always drawn as a plain WinForms TabControl. In
        /// Infragistics the style sets how the tab strip looks.
        /// </summary>
        public UltraTabControlStyle Style { get; set; }

        public UltraTabSharedControlsPage SharedControlsPage
        {
            get { return _page; }
            set
            {
                _page = value;
                if (!Controls.Contains(value))
                    Controls.Add(value);
                value.Dock = DockStyle.Fill;
                value.BringToFront();
                SharedControls.PlaceOn(value);
            }
        }

        public TabOrientation TabOrientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                // Only the two bottom orientations move the strip here, so the left and right
                // orientations leave the tabs along the top. Infragistics places them along that
                // side.
                bool bottom = value == TabOrientation.BottomLeft || value == TabOrientation.BottomRight;
                _strip.Dock = bottom ? DockStyle.Bottom : DockStyle.Top;
                _strip.Alignment = bottom ? TabAlignment.Bottom : TabAlignment.Top;
            }
        }

        internal TabControl Strip
        {
            get { return _strip; }
        }

        internal void TabsChanged()
        {
            _strip.Visible = _strip.TabPages.Count > 0;
            if (_strip.TabPages.Count == 0 && _selected != null)
                _selected = null;
        }

        private void OnStripSelected()
        {
            UltraTab previous = _selected;
            _selected = _strip.SelectedIndex >= 0 ? Tabs[_strip.SelectedIndex] : null;
            if (_selected != previous && SelectedTabChanged != null)
                SelectedTabChanged(this, new SelectedTabChangedEventArgs(_selected));
        }
    }

    public class UltraTab
    {
        private readonly UltraTabStripControl _owner;

        internal UltraTab(UltraTabStripControl owner, string key, string text)
        {
            _owner = owner;
            Key = key;
            Page = new TabPage(text);
        }

        internal TabPage Page { get; private set; }

        public string Key { get; set; }

        public bool Selected
        {
            get { return _owner.Strip.SelectedTab == Page; }
            set
            {
                if (value)
                    _owner.Strip.SelectedTab = Page;
            }
        }
    }

    public class UltraTabsCollection : IEnumerable
    {
        private readonly UltraTabStripControl _owner;
        private readonly List<UltraTab> _tabs = new List<UltraTab>();

        internal UltraTabsCollection(UltraTabStripControl owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _tabs.Count; }
        }

        public UltraTab this[int index]
        {
            get { return _tabs[index]; }
        }

        public UltraTab Add(string key, string text)
        {
            var tab = new UltraTab(_owner, key, text);
            _tabs.Add(tab);
            _owner.Strip.TabPages.Add(tab.Page);
            _owner.TabsChanged();
            return tab;
        }

        public void Clear()
        {
            _tabs.Clear();
            _owner.Strip.TabPages.Clear();
            _owner.TabsChanged();
        }

        public IEnumerator GetEnumerator()
        {
            return _tabs.GetEnumerator();
        }
    }

    /// <summary>The controls shown under every tab: they live on the shared page.</summary>
    public class SharedControlsCollection
    {
        private readonly UltraTabStripControl _owner;
        private readonly List<Control> _controls = new List<Control>();

        internal SharedControlsCollection(UltraTabStripControl owner)
        {
            _owner = owner;
        }

        public void AddRange(Control[] controls)
        {
            _controls.AddRange(controls);
            PlaceOn(_owner.SharedControlsPage);
        }

        internal void PlaceOn(UltraTabSharedControlsPage page)
        {
            if (page == null)
                return;
            foreach (Control c in _controls)
                if (!page.Controls.Contains(c))
                    page.Controls.Add(c);
        }
    }
}
