// Stand-in for Infragistics.Win.UltraWinToolbars (third-party control, not served by any registry):
// a toolbars manager that builds a WinForms MenuStrip/ToolStrip for each toolbar in the dock areas of
// its form. Tools in toolbars and menus are instances of the manager's root tools with the same key,
// whose shared properties (caption, image, shortcut, enabled, checked) they show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition { Top, Bottom, Left, Right, Floating }

    public enum GrabHandleStyle { Default, None, Office2000, Office2003, VisualStudio2005 }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        public ToolBase Tool { get; private set; }
    }

    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private bool _initializing;

        public UltraToolbarsManager()
        {
            Tools = new ToolsCollection(this);
            Toolbars = new ToolbarsCollection(this);
            OptionSets = new OptionSetsCollection();
        }

        public UltraToolbarsManager(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }

        public event ToolClickEventHandler ToolClick;

        /// <summary>The root tools, which hold the shared properties of every instance.</summary>
        public ToolsCollection Tools { get; private set; }

        public ToolbarsCollection Toolbars { get; private set; }

        public OptionSetsCollection OptionSets { get; private set; }

        public Control DockWithinContainer { get; set; }

        public int DesignerFlags { get; set; }

        public int ShowFullMenusDelay { get; set; }

        public void BeginInit()
        {
            _initializing = true;
        }

        /// <summary>Builds the strips once the form has laid out its dock areas and tools.</summary>
        public void EndInit()
        {
            _initializing = false;
            Build();
        }

        internal void Build()
        {
            if (_initializing || DockWithinContainer == null)
                return;
            foreach (Control c in DockWithinContainer.Controls)
            {
                var area = c as UltraToolbarsDockArea;
                if (area != null && area.ToolbarsManager == this)
                    area.Fill(Toolbars);
            }
        }

        internal ToolBase Root(ToolBase tool)
        {
            ToolBase root = Tools[tool.Key];
            return root ?? tool;
        }

        internal void OnToolClick(ToolBase tool)
        {
            var state = tool as StateButtonTool;
            if (state != null)
            {
                OptionSet set = OptionSets[state.OptionSetKey];
                if (!state.Checked || set == null || set.AllowAllUp)
                    state.Checked = !state.Checked;
            }
            if (ToolClick != null)
                ToolClick(this, new ToolClickEventArgs(tool));
        }

        /// <summary>Unchecks the other root tools of the option set of a tool just checked.</summary>
        internal void CheckedInSet(StateButtonTool checkedTool)
        {
            if (string.IsNullOrEmpty(checkedTool.OptionSetKey))
                return;
            foreach (ToolBase t in Tools)
            {
                var other = t as StateButtonTool;
                if (other != null && other.Key != checkedTool.Key && other.OptionSetKey == checkedTool.OptionSetKey)
                    other.Checked = false;
            }
        }
    }

    public class OptionSet
    {
        public OptionSet(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }

        /// <summary>Whether the checked tool of the set can be unchecked, leaving none checked.</summary>
        public bool AllowAllUp { get; set; }
    }

    public class OptionSetsCollection
    {
        private readonly List<OptionSet> _sets = new List<OptionSet>();

        public OptionSet this[string key]
        {
            get { return _sets.Find(s => s.Key == key); }
        }

        public void Add(OptionSet set)
        {
            _sets.Add(set);
        }
    }

    public class UltraToolbarsDockArea : Panel
    {
        private DockedPosition _dockedPosition;

        public UltraToolbarsDockArea()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        public UltraToolbarsManager ToolbarsManager { get; set; }

        public DockedPosition DockedPosition
        {
            get { return _dockedPosition; }
            set
            {
                _dockedPosition = value;
                Dock = value == DockedPosition.Left ? DockStyle.Left
                    : value == DockedPosition.Right ? DockStyle.Right
                    : value == DockedPosition.Bottom ? DockStyle.Bottom
                    : DockStyle.Top;
            }
        }

        /// <summary>Puts here, row by row, a strip for each toolbar docked on this side.</summary>
        internal void Fill(ToolbarsCollection toolbars)
        {
            Controls.Clear();
            var mine = new List<UltraToolbar>();
            foreach (UltraToolbar t in toolbars)
                if (t.DockedPosition == _dockedPosition)
                    mine.Add(t);
            mine.Sort((a, b) => a.DockedRow != b.DockedRow ? a.DockedRow.CompareTo(b.DockedRow) : a.DockedColumn.CompareTo(b.DockedColumn));
            bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
            var rows = new List<FlowLayoutPanel>();
            int lastRow = int.MinValue;
            foreach (UltraToolbar t in mine)
            {
                if (t.DockedRow != lastRow)
                {
                    var row = new FlowLayoutPanel();
                    row.AutoSize = true;
                    row.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                    row.WrapContents = false;
                    row.FlowDirection = vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
                    row.Dock = vertical ? DockStyle.Left : DockStyle.Top;
                    row.Margin = Padding.Empty;
                    rows.Add(row);
                    lastRow = t.DockedRow;
                }
                ToolStrip strip = t.CreateStrip(vertical);
                // The width is taken from the parent once, when the strips are built, so the
                // toolbar does not follow later resizes of the form. Infragistics keeps such a
                // toolbar stretched across its row.
                if (t.Settings.FillEntireRow == DefaultableBoolean.True && !vertical)
                    strip.Width = Math.Max(strip.PreferredSize.Width, Parent == null ? 0 : Parent.ClientSize.Width);
                rows[rows.Count - 1].Controls.Add(strip);
            }
            for (int i = rows.Count - 1; i >= 0; i--)
                Controls.Add(rows[i]);
        }
    }

    public class ToolbarsCollection : IEnumerable
    {
        private readonly UltraToolbarsManager _manager;
        private readonly List<UltraToolbar> _toolbars = new List<UltraToolbar>();

        internal ToolbarsCollection(UltraToolbarsManager manager)
        {
            _manager = manager;
        }

        public void AddRange(UltraToolbar[] toolbars)
        {
            foreach (UltraToolbar t in toolbars)
            {
                t.Manager = _manager;
                _toolbars.Add(t);
            }
            _manager.Build();
        }

        public IEnumerator GetEnumerator()
        {
            return _toolbars.GetEnumerator();
        }
    }

    public class ToolbarSettings
    {
        /// <summary>
        /// The Allow settings are stored but never read in this stub, so users can never customize,
        /// redock, float or hide a toolbar whatever they say. In Infragistics these settings permit
        /// or forbid those actions.
        /// </summary>
        public DefaultableBoolean AllowCustomize { get; set; }

        public DefaultableBoolean AllowDockBottom { get; set; }

        public DefaultableBoolean AllowDockLeft { get; set; }

        public DefaultableBoolean AllowDockRight { get; set; }

        public DefaultableBoolean AllowDockTop { get; set; }

        public DefaultableBoolean AllowFloating { get; set; }

        public DefaultableBoolean AllowHiding { get; set; }

        public DefaultableBoolean FillEntireRow { get; set; }

        public GrabHandleStyle GrabHandleStyle { get; set; }
    }

    public class UltraToolbar
    {
        public UltraToolbar(string key)
        {
            Key = key;
            Text = key;
            Settings = new ToolbarSettings();
            Tools = new ToolsCollection(null);
        }

        public string Key { get; private set; }

        public string Text { get; set; }

        public ToolbarSettings Settings { get; private set; }

        public ToolsCollection Tools { get; private set; }

        public bool IsMainMenuBar { get; set; }

        public DockedPosition DockedPosition { get; set; }

        public int DockedRow { get; set; }

        public int DockedColumn { get; set; }

        /// <summary>
        /// Stored only: no floating window is ever made in this stub. A toolbar docked as Floating
        /// shows only in a dock area whose own position is Floating, and that area docks at the
        /// top.
        /// </summary>
        public Point FloatingLocation { get; set; }

        public Size FloatingSize { get; set; }

        internal UltraToolbarsManager Manager { get; set; }

        internal ToolStrip CreateStrip(bool vertical)
        {
            ToolStrip strip = IsMainMenuBar ? new MenuStrip() : new ToolStrip();
            strip.Text = Text;
            strip.Dock = DockStyle.None;
            strip.AutoSize = true;
            // Every style but None shows the same WinForms grip, whereas Infragistics draws a
            // different grab handle for each style.
            strip.GripStyle = Settings.GrabHandleStyle == GrabHandleStyle.None ? ToolStripGripStyle.Hidden : ToolStripGripStyle.Visible;
            if (vertical)
                strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            foreach (ToolBase t in Tools)
            {
                if (t.InstanceProps.IsFirstInGroup && strip.Items.Count > 0)
                    strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(t.CreateItem(Manager, !IsMainMenuBar));
            }
            return strip;
        }
    }

    public class ToolsCollection : IEnumerable
    {
        private readonly UltraToolbarsManager _manager;
        private readonly List<ToolBase> _tools = new List<ToolBase>();

        internal ToolsCollection(UltraToolbarsManager manager)
        {
            _manager = manager;
        }

        /// <summary>The tool with that key, or null.</summary>
        public ToolBase this[string key]
        {
            get { return _tools.Find(t => t.Key == key); }
        }

        public void AddRange(ToolBase[] tools)
        {
            foreach (ToolBase t in tools)
            {
                if (_manager != null)
                    t.Manager = _manager;
                _tools.Add(t);
            }
            if (_manager != null)
                _manager.Build();
        }

        public IEnumerator GetEnumerator()
        {
            return _tools.GetEnumerator();
        }
    }

    public class AppearancesSmall
    {
        private Appearance _appearance;

        internal event EventHandler Changed;

        public Appearance Appearance
        {
            get { return _appearance; }
            set
            {
                if (_appearance != null)
                    _appearance.Changed -= OnChanged;
                _appearance = value;
                if (value != null)
                    value.Changed += OnChanged;
                OnChanged(this, EventArgs.Empty);
            }
        }

        private void OnChanged(object sender, EventArgs e)
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>What every instance of a tool shows: kept on the root tool.</summary>
    public class SharedProps
    {
        private string _caption;
        private Shortcut _shortcut;
        private bool _enabled = true;

        internal SharedProps()
        {
            AppearancesSmall = new AppearancesSmall();
            AppearancesSmall.Changed += (s, e) => OnChanged();
        }

        internal event EventHandler Changed;

        public AppearancesSmall AppearancesSmall { get; private set; }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; OnChanged(); }
        }

        public Shortcut Shortcut
        {
            get { return _shortcut; }
            set { _shortcut = value; OnChanged(); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; OnChanged(); }
        }

        internal void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    public class InstanceProps
    {
        public bool IsFirstInGroup { get; set; }
    }

    public abstract class ToolBase
    {
        private readonly SharedProps _sharedProps = new SharedProps();

        protected ToolBase(string key)
        {
            Key = key;
            InstanceProps = new InstanceProps();
        }

        public string Key { get; private set; }

        public InstanceProps InstanceProps { get; private set; }

        /// <summary>The root tool's shared properties once the tool belongs to a manager.</summary>
        public SharedProps SharedProps
        {
            get { return Root._sharedProps; }
        }

        internal UltraToolbarsManager Manager { get; set; }

        internal ToolBase Root
        {
            get { return Manager == null ? this : Manager.Root(this); }
        }

        /// <summary>The strip item for this instance: a button on a toolbar, an item in a menu.</summary>
        internal virtual ToolStripItem CreateItem(UltraToolbarsManager manager, bool onToolbar)
        {
            Manager = manager;
            ToolStripItem item = onToolbar ? (ToolStripItem)new ToolStripButton() : new ToolStripMenuItem();
            item.Click += (s, e) => manager.OnToolClick(this);
            SharedProps shared = SharedProps;
            EventHandler show = (s, e) => Show(item, onToolbar);
            shared.Changed += show;
            item.Disposed += (s, e) => shared.Changed -= show;
            Show(item, onToolbar);
            return item;
        }

        internal virtual void Show(ToolStripItem item, bool onToolbar)
        {
            SharedProps shared = SharedProps;
            string caption = shared.Caption ?? Key;
            Image image = shared.AppearancesSmall.Appearance == null ? null : shared.AppearancesSmall.Appearance.ImageAsBitmap();
            item.Text = caption;
            item.Image = image;
            item.Enabled = shared.Enabled;
            item.ToolTipText = caption;
            if (onToolbar)
                item.DisplayStyle = image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
            var menuItem = item as ToolStripMenuItem;
            // The shortcut goes only on menu items, so a tool that sits only on toolbars answers
            // no key in this stub. Infragistics has the manager handle a tool's shortcut wherever
            // the tool sits.
            if (menuItem != null && shared.Shortcut != Shortcut.None)
                menuItem.ShortcutKeys = (Keys)shared.Shortcut;
        }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key)
            : base(key)
        {
        }
    }

    public class StateButtonTool : ToolBase
    {
        private bool _checked;

        public StateButtonTool(string key)
            : this(key, string.Empty)
        {
        }

        public StateButtonTool(string key, string optionSetKey)
            : base(key)
        {
            OptionSetKey = optionSetKey;
        }

        public string OptionSetKey { get; set; }

        /// <summary>Kept on the root tool, so that every instance shows it.</summary>
        public bool Checked
        {
            get
            {
                var root = Root as StateButtonTool;
                return root != null && root != this ? root.Checked : _checked;
            }
            set
            {
                var root = Root as StateButtonTool;
                if (root != null && root != this)
                {
                    root.Checked = value;
                    return;
                }
                _checked = value;
                if (value && Manager != null)
                    Manager.CheckedInSet(this);
                SharedProps.OnChanged();
            }
        }

        internal override void Show(ToolStripItem item, bool onToolbar)
        {
            base.Show(item, onToolbar);
            var button = item as ToolStripButton;
            if (button != null)
                button.Checked = Checked;
            var menuItem = item as ToolStripMenuItem;
            if (menuItem != null)
                menuItem.Checked = Checked;
        }
    }

    public class PopupMenuTool : ToolBase
    {
        public PopupMenuTool(string key)
            : base(key)
        {
            Tools = new ToolsCollection(null);
        }

        /// <summary>The tools of the menu (those of the root menu tool are shown).</summary>
        public ToolsCollection Tools { get; private set; }

        internal override ToolStripItem CreateItem(UltraToolbarsManager manager, bool onToolbar)
        {
            Manager = manager;
            ToolStripDropDownItem item = onToolbar ? (ToolStripDropDownItem)new ToolStripDropDownButton() : new ToolStripMenuItem();
            var root = (PopupMenuTool)Root;
            foreach (ToolBase t in root.Tools)
            {
                if (t.InstanceProps.IsFirstInGroup && item.DropDownItems.Count > 0)
                    item.DropDownItems.Add(new ToolStripSeparator());
                item.DropDownItems.Add(t.CreateItem(manager, false));
            }
            SharedProps shared = SharedProps;
            EventHandler show = (s, e) => Show(item, onToolbar);
            shared.Changed += show;
            item.Disposed += (s, e) => shared.Changed -= show;
            Show(item, onToolbar);
            return item;
        }
    }
}
