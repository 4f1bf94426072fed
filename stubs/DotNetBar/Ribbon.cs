// Stand-in for DevComponents DotNetBar (outside UI library no registry serves): ribbon forms, the ribbon with
// its tab strip, ribbon panels and ribbon bars. Plain WinForms: the ribbon is a strip of toggle buttons (one
// per tab) above the panels; the selected tab's panel is shown; a ribbon bar is a flow of its items' buttons
// over its title.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>A form that holds a ribbon: a plain form.</summary>
    public class Office2007RibbonForm : Form
    {
        private const int WM_NCACTIVATE = 0x86;

        /// <summary>Called when the frame is activated or deactivated; false swallows the message.</summary>
        protected virtual bool WindowsMessageNCActivate(ref Message m) => true;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_NCACTIVATE && !WindowsMessageNCActivate(ref m)) return;
            base.WndProc(ref m);
        }
    }

    /// <summary>A form with the Office 2007 look: a plain form.</summary>
    public class Office2007Form : Form
    {
    }

    /// <summary>Texts the ribbon shows in its own menus and dialogs.</summary>
    public class RibbonLocalization
    {
        public string MaximizeRibbonText { get; set; }
        public string MinimizeRibbonText { get; set; }
        public string QatAddItemText { get; set; }
        public string QatCustomizeMenuLabel { get; set; }
        public string QatCustomizeText { get; set; }
        public string QatDialogAddButton { get; set; }
        public string QatDialogCancelButton { get; set; }
        public string QatDialogCaption { get; set; }
        public string QatDialogCategoriesLabel { get; set; }
        public string QatDialogOkButton { get; set; }
        public string QatDialogPlacementCheckbox { get; set; }
        public string QatDialogRemoveButton { get; set; }
        public string QatPlaceAboveRibbonText { get; set; }
        public string QatPlaceBelowRibbonText { get; set; }
        public string QatRemoveItemText { get; set; }
    }

    /// <summary>The ribbon: a strip with the quick-access items and one button per tab, over the tabs' panels.</summary>
    public class RibbonControl : Control
    {
        private readonly FlowLayoutPanel _strip = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = false };
        private RibbonTabItem _selected;

        public RibbonControl()
        {
            Items = new SubItemsCollection(OnItemsChanged);
            QuickToolbarItems = new SubItemsCollection(OnItemsChanged);
            Controls.Add(_strip);
        }

        public SubItemsCollection Items { get; }
        public SubItemsCollection QuickToolbarItems { get; }
        public RibbonLocalization SystemText { get; } = new RibbonLocalization();
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool AutoExpand { get; set; }
        public bool CaptionVisible { get; set; }
        public Font KeyTipsFont { get; set; }
        public bool MdiSystemItemVisible { get; set; }
        public Rendering.eOffice2007ColorScheme Office2007ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public int TabGroupHeight { get; set; }
        public event EventHandler SelectedRibbonTabChanged;

        public RibbonTabItem SelectedRibbonTabItem
        {
            get => _selected;
            set => Select(value);
        }

        internal void Select(RibbonTabItem tab)
        {
            if (tab == _selected) return;
            _selected = tab;
            foreach (RibbonTabItem other in Items.OfType<RibbonTabItem>()) other.Checked = other == tab;
            ShowSelectedPanel();
            SelectedRibbonTabChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnItemsChanged()
        {
            SubItemsCollection.Show(_strip, QuickToolbarItems.Concat(Items));
            foreach (RibbonTabItem tab in Items.OfType<RibbonTabItem>()) tab.Ribbon = this;
            if (_selected == null || !Items.Contains(_selected))
            {
                RibbonTabItem first = Items.OfType<RibbonTabItem>().FirstOrDefault(t => t.Checked) ?? Items.OfType<RibbonTabItem>().FirstOrDefault();
                _selected = null;
                if (first != null) Select(first); else ShowSelectedPanel();
            }
        }

        internal void ShowSelectedPanel()
        {
            foreach (Control c in Controls)
                if (c is RibbonPanel panel) panel.Visible = _selected != null && _selected.Panel == panel;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control == _strip) return;
            _strip.SendToBack();
            ShowSelectedPanel();
        }
    }

    /// <summary>A tab of the ribbon: a toggle button that selects its panel.</summary>
    public class RibbonTabItem : ButtonItem
    {
        public RibbonTabItem()
        {
            CheckedChanged += (s, e) => { if (Checked) Ribbon?.Select(this); };
        }

        private RibbonPanel _panel;

        internal RibbonControl Ribbon { get; set; }
        public RibbonPanel Panel { get => _panel; set { _panel = value; Ribbon?.ShowSelectedPanel(); } }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Ribbon != null) Ribbon.Select(this); else Checked = true;
        }
    }

    /// <summary>The panel a ribbon tab shows.</summary>
    public class RibbonPanel : Panel
    {
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
    }

    public delegate void OverflowButtonEventHandler(object sender, OverflowButtonEventArgs e);

    public class OverflowButtonEventArgs : EventArgs
    {
    }

    /// <summary>A group of a ribbon panel: its items' buttons flow over its title.</summary>
    public class RibbonBar : Control
    {
        private readonly FlowLayoutPanel _items = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = true };
        private readonly Label _title = new Label { Dock = DockStyle.Bottom, Height = 15, TextAlign = ContentAlignment.MiddleCenter };
        private eOrientation _orientation;

        public RibbonBar()
        {
            Items = new SubItemsCollection(RecalcLayout);
            Controls.Add(_items);
            Controls.Add(_title);
        }

        public SubItemsCollection Items { get; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle BackgroundMouseOverStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyleMouseOver { get; } = new ElementStyle();
        public bool AutoOverflowEnabled { get; set; }
        public bool AutoSizeItems { get; set; }
        public bool CanCustomize { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }
        public string LicenseKey { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public eVerticalItemsAlignment VerticalItemAlignment { get; set; }
        public int ItemSpacing { get; set; }
        public event OverflowButtonEventHandler OverflowButtonSetup;

        public eOrientation LayoutOrientation
        {
            get => _orientation;
            set { _orientation = value; _items.FlowDirection = value == eOrientation.Vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight; }
        }

        public override string Text { get => base.Text; set { base.Text = value; _title.Text = value; } }

        /// <summary>Lays the items out again.</summary>
        public void RecalcLayout() => SubItemsCollection.Show(_items, Items);
    }
}
