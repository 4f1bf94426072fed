// Stand-in for DevComponents DotNetBar (outside UI library no registry serves): tab controls. Plain WinForms:
// a strip of toggle buttons, one per tab, over the panels; the selected tab's panel is shown, the others hidden.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>The strip of tab buttons; also home of the tab events' delegates.</summary>
    [ToolboxItem(false)]
    public class TabStrip : FlowLayoutPanel
    {
        public delegate void UserActionEventHandler(object sender, TabStripActionEventArgs e);
        public delegate void SelectedTabChangedEventHandler(object sender, TabStripTabChangedEventArgs e);

        public TabStrip() { Dock = DockStyle.Top; AutoSize = true; WrapContents = false; }
    }

    public class TabStripActionEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Carries nothing here, while DotNetBar's version names the old and the new tab, so handlers
    /// read SelectedTab instead.
    /// </summary>
    public class TabStripTabChangedEventArgs : EventArgs
    {
    }

    /// <summary>What the tab controls share: the strip, the selection and the panels shown.</summary>
    public abstract class TabbedControl<T> : Control, ISupportInitialize where T : BaseItem
    {
        protected readonly TabStrip Strip = new TabStrip();
        private T _selected;
        private int _pendingIndex = -1;
        private readonly HashSet<Control> _panels = new HashSet<Control>();

        protected TabbedControl()
        {
            TabItems = new ItemCollection<T>(OnTabsChanged);
            Controls.Add(Strip);
        }

        internal ItemCollection<T> TabItems { get; }
        /// <summary>
        /// Both fonts are only held: the strip's buttons keep their default font, whereas DotNetBar
        /// draws the tab text in them.
        /// </summary>
        public Font SelectedTabFont { get; set; }
        public Font TabFont { get; set; }

        protected abstract Control PanelOf(T tab);

        protected T SelectedItem
        {
            get => _selected;
            set => SelectItem(value);
        }

        public int SelectedTabIndex
        {
            get => _selected == null ? -1 : TabItems.IndexOf(_selected);
            set
            {
                if (value >= 0 && value < TabItems.Count) SelectItem(TabItems[value]);
                else _pendingIndex = value;
            }
        }

        internal void SelectItem(T tab)
        {
            if (tab == _selected) return;
            _selected = tab;
            foreach (T other in TabItems) if (other is ButtonItem button) button.Checked = other == tab;
            ShowSelectedPanel();
            OnSelectedTabChanged();
        }

        protected virtual void OnSelectedTabChanged() { }

        protected virtual void OnTabsChanged()
        {
            var panels = TabItems.Select(PanelOf).Where(p => p != null).ToList();
            foreach (Control panel in panels)
                if (panel.Parent != this) { panel.Dock = DockStyle.Fill; Controls.Add(panel); }
            foreach (Control gone in _panels.Where(p => !panels.Contains(p)).ToList())
            {
                Controls.Remove(gone);
                _panels.Remove(gone);
            }
            _panels.UnionWith(panels);
            SubItemsCollection.Show(Strip, TabItems.Cast<BaseItem>().Concat(StripExtras()));
            foreach (T tab in TabItems) Attach(tab);
            if (_pendingIndex >= 0 && _pendingIndex < TabItems.Count)
            {
                int index = _pendingIndex;
                _pendingIndex = -1;
                SelectItem(TabItems[index]);
            }
            else if (_selected == null || !TabItems.Contains(_selected))
            {
                _selected = null;
                SelectItem(TabItems.FirstOrDefault());
            }
            else ShowSelectedPanel();
        }

        protected virtual IEnumerable<BaseItem> StripExtras() => Enumerable.Empty<BaseItem>();

        private void Attach(T tab)
        {
            tab.Click -= TabClicked;
            tab.Click += TabClicked;
        }

        private void TabClicked(object sender, EventArgs e) => SelectItem((T)sender);

        private void ShowSelectedPanel()
        {
            Control shown = _selected == null ? null : PanelOf(_selected);
            foreach (T tab in TabItems)
            {
                Control panel = PanelOf(tab);
                if (panel != null) panel.Visible = panel == shown;
            }
            if (shown != null) shown.BringToFront();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != Strip) Strip.SendToBack();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Colours of a tab control.</summary>
    public class TabColorScheme
    {
        public Color TabBackground { get; set; }
        public Color TabBackground2 { get; set; }
        public Color TabItemSelectedBackground { get; set; }
        public Color TabPanelBackground { get; set; }
    }

    /// <summary>Tab control with tabs whose panels are TabControlPanels; can close the selected tab.</summary>
    public class TabControl : TabbedControl<TabItem>
    {
        private readonly ButtonItem _closeButton = new ButtonItem { Text = "X", Visible = false };

        public TabControl()
        {
            _closeButton.Click += (s, e) => CloseSelectedTab();
        }

        public ItemCollection<TabItem> Tabs => TabItems;
        /// <summary>
        /// The colours and styles are only held: tabs keep the plain button look instead of
        /// DotNetBar's painted tabs.
        /// </summary>
        public TabColorScheme ColorScheme { get; } = new TabColorScheme();
        public eTabStripStyle Style { get; set; }
        public eTabLayoutType TabLayoutType { get; set; }
        /// <summary>
        /// Only held: tabs cannot be dragged to a new place here, as they can be in DotNetBar.
        /// </summary>
        public bool CanReorderTabs { get; set; }
        public bool AutoCloseTabs { get; set; }
        private bool _closeOnTabs, _closeVisible;

        /// <summary>Either shows the one close button, which closes the selected tab.</summary>
        public bool CloseButtonOnTabsVisible { get => _closeOnTabs; set { _closeOnTabs = value; _closeButton.Visible = _closeOnTabs || _closeVisible; } }
        public bool CloseButtonVisible { get => _closeVisible; set { _closeVisible = value; _closeButton.Visible = _closeOnTabs || _closeVisible; } }
        public event TabStrip.UserActionEventHandler TabItemClose;
        public event TabStrip.SelectedTabChangedEventHandler SelectedTabChanged;

        public TabItem SelectedTab
        {
            get => SelectedItem;
            set => SelectedItem = value;
        }

        protected override Control PanelOf(TabItem tab) => tab.AttachedControl;

        protected override IEnumerable<BaseItem> StripExtras() { yield return _closeButton; }

        protected override void OnSelectedTabChanged() => SelectedTabChanged?.Invoke(this, new TabStripTabChangedEventArgs());

        /// <summary>Asks TabItemClose, then removes the selected tab unless cancelled.</summary>
        private void CloseSelectedTab()
        {
            TabItem tab = SelectedTab;
            if (tab == null) return;
            var args = new TabStripActionEventArgs();
            TabItemClose?.Invoke(this, args);
            if (!args.Cancel && AutoCloseTabs && Tabs.Contains(tab)) Tabs.Remove(tab);
        }
    }

    /// <summary>A tab of a TabControl.</summary>
    public class TabItem : ButtonItem
    {
        public TabItem() { }
        public TabItem(IContainer container) { container.Add(this); }
        public Control AttachedControl { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public bool CloseButtonVisible { get; set; }
    }

    /// <summary>The panel of a TabItem.</summary>
    public class TabControlPanel : Panel
    {
        public ItemStyle Style { get; } = new ItemStyle();
        public TabItem TabItem { get; set; }
    }

    /// <summary>Close and menu boxes of a SuperTabControl.</summary>
    public class SuperTabControlBox : BaseItem
    {
        /// <summary>
        /// These are plain items that are never added to the strip, so setting them shows nothing,
        /// whereas DotNetBar draws the close and menu boxes beside the tabs.
        /// </summary>
        public BaseItem CloseBox { get; } = new ButtonItem();
        public BaseItem MenuBox { get; } = new ButtonItem();
    }

    /// <summary>Inner padding of the tab headers.</summary>
    public class ElementPadding
    {
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
    }

    /// <summary>Tab control whose panels are SuperTabControlPanels.</summary>
    public class SuperTabControl : TabbedControl<BaseItem>
    {
        public ItemCollection<BaseItem> Tabs => TabItems;
        public SuperTabControlBox ControlBox { get; } = new SuperTabControlBox();
        public ElementPadding ItemPadding { get; } = new ElementPadding();
        /// <summary>
        /// Only held: tabs cannot be dragged to a new place here, unlike in DotNetBar.
        /// </summary>
        public bool ReorderTabsEnabled { get; set; }
        public eSuperTabLayoutType TabLayoutType { get; set; }
        public eTabStripAlignment TabAlignment
        {
            get => Strip.Dock == DockStyle.Left ? eTabStripAlignment.Left : eTabStripAlignment.Top;
            set { Strip.Dock = value == eTabStripAlignment.Left ? DockStyle.Left : DockStyle.Top; Strip.FlowDirection = value == eTabStripAlignment.Left ? FlowDirection.TopDown : FlowDirection.LeftToRight; }
        }
        public int TabHorizontalSpacing { get; set; }
        public int TabVerticalSpacing { get; set; }
        public eSuperTabStyle TabStyle { get; set; }

        protected override Control PanelOf(BaseItem tab) => (tab as SuperTabItem)?.AttachedControl;
    }

    /// <summary>A tab of a SuperTabControl.</summary>
    public class SuperTabItem : ButtonItem
    {
        public Control AttachedControl { get; set; }
        public bool GlobalItem { get; set; }
    }

    /// <summary>The panel of a SuperTabItem.</summary>
    public class SuperTabControlPanel : Panel
    {
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public SuperTabItem TabItem { get; set; }
    }
}
