// Stand-in for DevComponents DotNetBar (outside UI library no registry serves): the items (buttons, text boxes,
// containers) that bars and ribbons hold. An item is a component; the bar that holds it shows it through a
// plain WinForms control that the item makes when it is laid out (a button for a ButtonItem).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>A list of items that tells its owner when it changes.</summary>
    public class ItemCollection<T> : Collection<T> where T : BaseItem
    {
        private readonly Action _changed;

        public ItemCollection(Action changed) { _changed = changed; }

        public void AddRange(T[] items)
        {
            foreach (T item in items) Items.Add(item);
            _changed?.Invoke();
        }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); _changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); _changed?.Invoke(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); _changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); _changed?.Invoke(); }
    }

    /// <summary>Items of a bar or container.</summary>
    public class SubItemsCollection : ItemCollection<BaseItem>
    {
        public SubItemsCollection(Action changed) : base(changed) { }

        /// <summary>Puts the views of the items into a host panel, in order.</summary>
        internal static void Show(Control host, IEnumerable<BaseItem> items)
        {
            host.SuspendLayout();
            host.Controls.Clear();
            foreach (BaseItem item in items)
            {
                Control view = item.GetView();
                if (view != null) host.Controls.Add(view);
            }
            host.ResumeLayout(true);
        }
    }

    /// <summary>Base of every item.</summary>
    [ToolboxItem(false)]
    public class BaseItem : Component
    {
        internal static readonly ToolTip ToolTips = new ToolTip();
        private string _text = "";
        private bool _visible = true;
        private bool _enabled = true;
        private string _tooltip = "";
        private Control _view;

        public BaseItem() { SubItems = new SubItemsCollection(OnSubItemsChanged); }

        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public bool CanCustomize { get; set; } = true;
        public AccessibleRole AccessibleRole { get; set; }
        public SubItemsCollection SubItems { get; }
        public event EventHandler Click;

        public virtual string Text { get => _text; set { _text = value ?? ""; UpdateView(); } }
        public bool Visible { get => _visible; set { _visible = value; UpdateView(); } }
        public bool Enabled { get => _enabled; set { _enabled = value; UpdateView(); } }
        public string Tooltip { get => _tooltip; set { _tooltip = value ?? ""; UpdateView(); } }

        internal Control GetView()
        {
            if (_view == null || _view.IsDisposed)
            {
                _view = CreateView();
                UpdateView();
            }
            return _view;
        }

        protected Control View => _view;

        protected virtual Control CreateView() => null;

        protected virtual void UpdateView()
        {
            if (_view == null) return;
            _view.Text = _text;
            _view.Visible = _visible;
            _view.Enabled = _enabled;
            ToolTips.SetToolTip(_view, _tooltip);
        }

        protected virtual void OnSubItemsChanged() { }

        internal void RaiseClick() => OnClick(EventArgs.Empty);

        protected virtual void OnClick(EventArgs e) => Click?.Invoke(this, e);

        /// <summary>Runs the delegate on the thread of the item's control.</summary>
        public object Invoke(Delegate method, params object[] args)
        {
            if (_view != null && _view.IsHandleCreated && _view.InvokeRequired) return _view.Invoke(method, args);
            return method.DynamicInvoke(args);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _view != null) _view.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A button: shown as a push button that stays down (and blue) while Checked; with neither text nor image it shows its Name.</summary>
    public class ButtonItem : BaseItem
    {
        private bool _checked;
        private Image _image;
        private eImagePosition _imagePosition;
        private Color _foreColor = Color.Empty;
        private bool _fontBold;
        private bool _pulsing;

        internal event EventHandler CheckedChanged;

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                UpdateView();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public Image Image { get => _image; set { _image = value; UpdateView(); } }
        public eImagePosition ImagePosition { get => _imagePosition; set { _imagePosition = value; UpdateView(); } }
        public Color ForeColor { get => _foreColor; set { _foreColor = value; UpdateView(); } }
        public bool FontBold { get => _fontBold; set { _fontBold = value; UpdateView(); } }
        /// <summary>
        /// In this stub these properties are only stored and nothing reads them, so setting them
        /// leaves the button's look unchanged. In DotNetBar they take part in how the item is
        /// drawn.
        /// </summary>
        public bool HotFontBold { get; set; }
        public Color HotForeColor { get; set; }
        public Size ImageFixedSize { get; set; }
        public int ImagePaddingHorizontal { get; set; }
        public int ImagePaddingVertical { get; set; }
        public bool Stretch { get; set; }
        public eButtonStyle ButtonStyle { get; set; }
        public bool AutoCheckOnClick { get; set; }
        public bool AutoExpandOnClick { get; set; }
        public eItemAlignment ItemAlignment { get; set; }
        public eButtonColor ColorTable { get; set; }
        public eHotTrackingStyle HotTrackingStyle { get; set; }
        public int SubItemsExpandWidth { get; set; }
        public bool ShowSubItems { get; set; } = true;
        public Command Command { get; set; }
        public bool StopPulseOnMouseOver { get; set; }

        /// <summary>Draws attention to the item (an orange button) until StopPulse.</summary>
        public void Pulse() => Pulse(0);
        public void Pulse(int count) { _pulsing = true; UpdateView(); }
        public void StopPulse() { _pulsing = false; UpdateView(); }

        /// <summary>
        /// In this stub each ButtonItem gets its own WinForms CheckBox, shown as a push button,
        /// which is placed in the host panel. In DotNetBar an item is not a control: the bar or
        /// container that holds it paints it.
        /// </summary>
        protected override Control CreateView()
        {
            var button = new CheckBox { Appearance = Appearance.Button, AutoCheck = false, AutoSize = true, Margin = new Padding(1), TextAlign = ContentAlignment.MiddleCenter };
            button.Click += (s, e) => PerformClick();
            return button;
        }

        protected override void UpdateView()
        {
            base.UpdateView();
            if (!(View is CheckBox button)) return;
            if (Text.Length == 0 && _image == null) button.Text = Name;
            button.Checked = _checked;
            button.Image = _image;
            button.ImageAlign = ContentAlignment.MiddleCenter;
            button.TextImageRelation = _imagePosition == eImagePosition.Top ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            if (!_foreColor.IsEmpty) button.ForeColor = _foreColor;
            button.BackColor = _pulsing ? Color.Orange : _checked ? Color.LightSkyBlue : SystemColors.Control;
            button.UseVisualStyleBackColor = !_pulsing && !_checked;
            if (_fontBold != button.Font.Bold) button.Font = new Font(button.Font, _fontBold ? FontStyle.Bold : FontStyle.Regular);
        }

        /// <summary>What a click does: check, run the Command, raise Click, open the sub items.</summary>
        internal void PerformClick()
        {
            if (!Enabled) return;
            if (AutoCheckOnClick) Checked = !Checked;
            Command?.Execute(this);
            RaiseClick();
            if (ShowSubItems && SubItems.Count > 0 && View != null) ShowSubItemsMenu();
        }

        private void ShowSubItemsMenu()
        {
            var menu = new ContextMenuStrip();
            foreach (BaseItem sub in SubItems)
            {
                if (!sub.Visible) continue;
                BaseItem item = sub;
                var entry = new ToolStripMenuItem(item.Text) { Enabled = item.Enabled, Checked = (item as ButtonItem)?.Checked ?? false, Image = (item as ButtonItem)?.Image };
                entry.Click += (s, e) => { if (item is ButtonItem b) b.PerformClick(); else item.RaiseClick(); };
                menu.Items.Add(entry);
            }
            menu.Closed += (s, e) => View.BeginInvoke(new Action(menu.Dispose));
            menu.Show(View, new Point(0, View.Height));
        }
    }

    /// <summary>Start button of the ribbon; its popup is the backstage tab control.</summary>
    public class Office2007StartButton : ButtonItem
    {
        private bool _popupOpen;

        public SuperTabControl BackstageTab { get; set; }
        public event DotNetBarManager.PopupOpenEventHandler PopupOpen;
        public event EventHandler PopupClose;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (_popupOpen) ClosePopup(); else Popup(0, 0);
        }

        /// <summary>Shows the backstage over the form.</summary>
        public void Popup(int x, int y)
        {
            PopupOpen?.Invoke(this, new PopupOpenEventArgs());
            _popupOpen = true;
            Checked = true;
            if (BackstageTab != null)
            {
                BackstageTab.Visible = true;
                BackstageTab.BringToFront();
                Form form = BackstageTab.FindForm();
                if (!BackstageTab.IsHandleCreated && form != null) form.Shown += RaiseBackstage;
            }
        }

        /// <summary>A backstage opened before the form had windows is put on top again once the form is shown.</summary>
        private void RaiseBackstage(object sender, EventArgs e)
        {
            ((Form)sender).Shown -= RaiseBackstage;
            if (!_popupOpen) return;
            BackstageTab.SendToBack();
            BackstageTab.BringToFront();
        }

        public void ClosePopup()
        {
            if (!_popupOpen) return;
            _popupOpen = false;
            Checked = false;
            if (BackstageTab != null) BackstageTab.Visible = false;
            PopupClose?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A caption and a text box.</summary>
    public class TextBoxItem : BaseItem
    {
        private readonly TextBox _box = new TextBox();
        private readonly Label _caption = new Label { AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };

        public string Caption { get => _caption.Text; set => _caption.Text = value; }
        public int TextBoxWidth { get => _box.Width; set => _box.Width = value; }
        public Color WatermarkColor { get; set; }
        public ContentAlignment WatermarkImageAlignment { get; set; }
        public override string Text { get => _box.Text; set => _box.Text = value; }

        protected override Control CreateView()
        {
            var panel = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = new Padding(1) };
            panel.Controls.Add(_caption);
            panel.Controls.Add(_box);
            return panel;
        }

        protected override void UpdateView()
        {
            if (View == null) return;
            View.Visible = Visible;
            View.Enabled = Enabled;
            ToolTips.SetToolTip(_box, Tooltip);
        }
    }

    /// <summary>Holds items side by side or one under the other.</summary>
    public class ItemContainer : BaseItem
    {
        private eOrientation _orientation;
        private bool _multiLine;

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eOrientation LayoutOrientation { get => _orientation; set { _orientation = value; UpdateView(); } }
        public bool MultiLine { get => _multiLine; set { _multiLine = value; UpdateView(); } }
        public int ItemSpacing { get; set; }
        public eHorizontalItemsAlignment HorizontalItemAlignment { get; set; }
        public Size MinimumSize { get; set; }

        protected override Control CreateView() => new FlowLayoutPanel { AutoSize = true, Margin = new Padding(1) };

        protected override void UpdateView()
        {
            if (!(View is FlowLayoutPanel panel)) return;
            panel.Visible = Visible;
            panel.Enabled = Enabled;
            panel.FlowDirection = _orientation == eOrientation.Vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            panel.WrapContents = _multiLine;
            if (!MinimumSize.IsEmpty) panel.MinimumSize = MinimumSize;
            SubItemsCollection.Show(panel, SubItems);
        }

        protected override void OnSubItemsChanged() => UpdateView();
    }

    /// <summary>A gallery: a container of a given size that scrolls.</summary>
    public class GalleryContainer : ItemContainer
    {
        public Size DefaultSize { get; set; }
        public bool EnableGalleryPopup { get; set; }
        public bool PopupUsesStandardScrollbars { get; set; }

        protected override void UpdateView()
        {
            base.UpdateView();
            if (View == null || DefaultSize.IsEmpty) return;
            View.AutoSize = false;
            ((ScrollableControl)View).AutoScroll = true;
            View.Size = DefaultSize;
        }
    }

    /// <summary>Item of a docking bar that carries a control.</summary>
    public class DockContainerItem : BaseItem
    {
        public Control Control { get; set; }
    }

    /// <summary>A command: items that point at it run it when clicked.</summary>
    public class Command : Component
    {
        public event EventHandler Executed;

        /// <summary>Raises Executed with the item that invoked it as sender.</summary>
        internal void Execute(object source) => Executed?.Invoke(source, EventArgs.Empty);
    }

    public class PopupOpenEventArgs : EventArgs
    {
    }
}
