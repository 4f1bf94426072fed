// Stand-in for DevComponents DotNetBar (outside UI library no registry serves): docking. Plain WinForms: the
// dock sites are the docked panels the designer places, a bar shows the control of its dock container item.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Owner of the dock sites of a form; only remembers them.</summary>
    public class DotNetBarManager : Component
    {
        public delegate void PopupOpenEventHandler(object sender, PopupOpenEventArgs e);

        public DotNetBarManager() { }
        public DotNetBarManager(IContainer container) { container.Add(this); }

        public List<eShortcut> AutoDispatchShortcuts { get; } = new List<eShortcut>();
        public DockSite BottomDockSite { get; set; }
        public DockSite LeftDockSite { get; set; }
        public DockSite RightDockSite { get; set; }
        public DockSite TopDockSite { get; set; }
        public DockSite ToolbarBottomDockSite { get; set; }
        public DockSite ToolbarLeftDockSite { get; set; }
        public DockSite ToolbarRightDockSite { get; set; }
        public DockSite ToolbarTopDockSite { get; set; }
        public bool EnableFullSizeDock { get; set; }
        public string LicenseKey { get; set; }
        public Form ParentForm { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }

    /// <summary>A docked area of the form that holds bars.</summary>
    public class DockSite : Panel
    {
        public DocumentDockContainer DocumentDockContainer { get; set; }
    }

    /// <summary>Layout record of a dock site.</summary>
    public class DocumentBaseContainer { }

    public class DocumentDockContainer : DocumentBaseContainer
    {
        public DocumentDockContainer() { }
        public DocumentDockContainer(DocumentBaseContainer[] documents, eOrientation orientation) { }
    }

    public class DocumentBarContainer : DocumentBaseContainer
    {
        public DocumentBarContainer(Bar bar, int width, int height) { }
    }

    /// <summary>A docking bar: shows the controls of its dock container items, filling it.</summary>
    public class Bar : Control, ISupportInitialize
    {
        public Bar() { Items = new SubItemsCollection(OnItemsChanged); }

        public SubItemsCollection Items { get; }
        public bool AutoCreateCaptionMenu { get; set; }
        public bool CanAutoHide { get; set; }
        public bool CanDockBottom { get; set; }
        public bool CanDockLeft { get; set; }
        public bool CanDockRight { get; set; }
        public bool CanDockTab { get; set; }
        public bool CanDockTop { get; set; }
        public bool CanReorderTabs { get; set; }
        public bool CanUndock { get; set; }
        public bool CloseSingleTab { get; set; }
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        public eLayoutType LayoutType { get; set; }
        public bool ShowToolTips { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }

        private void OnItemsChanged()
        {
            foreach (BaseItem item in Items)
                if (item is DockContainerItem dock && dock.Control != null)
                {
                    dock.Control.Dock = DockStyle.Fill;
                    if (dock.Control.Parent != this) Controls.Add(dock.Control);
                }
        }

        public void BeginInit() { }
        public void EndInit() => OnItemsChanged();
    }

    /// <summary>The panel a dock container item carries.</summary>
    public class PanelDockContainer : Panel
    {
        public ItemStyle Style { get; } = new ItemStyle();
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
    }
}
