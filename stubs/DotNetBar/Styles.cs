// Stand-in for DevComponents DotNetBar (outside UI library no registry serves): the style objects, enums
// and small services that the forms set. Styles only hold what is set; the stand-in draws with plain WinForms looks.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eCornerType { Square, Rounded }
    public enum eDotNetBarStyle { Office2007, Windows7, StyleManagerControlled }
    public enum eStyle { Office2003, Office2007Black, Windows7 }
    public enum eColorSchemePart { BarBackground, ItemBorder, ItemPressedText, PanelBackground, PanelBackground2, PanelBorder, PanelText }
    public enum eStyleBorderType { Solid }
    public enum eBorderType { SingleLine }
    public enum eBorderSide { Left = 1, Right = 2, Bottom = 8 }
    public enum eButtonColor { OrangeWithBackground, BlueWithBackground }
    public enum eStyleTextAlignment { Near, Center }
    public enum eButtonTextAlignment { Left }
    public enum eImagePosition { Left, Top }
    public enum eOrientation { Horizontal, Vertical }
    public enum eVerticalItemsAlignment { Top, Middle }
    public enum eHorizontalItemsAlignment { Right }
    public enum eButtonStyle { ImageAndText }
    public enum eItemAlignment { Far }
    public enum eHotTrackingStyle { Image }
    public enum eGrabHandleStyle { ResizeHandle }
    public enum eLayoutType { DockContainer }
    public enum eTabStripAlignment { Top, Left }
    public enum eTabStripStyle { VS2005Dock, Office2007Document }
    public enum eTabLayoutType { FixedWithNavigationBox }
    public enum eSuperTabStyle { OneNote2007 }
    public enum eSuperTabLayoutType { MultiLine }
    public enum eShortcut
    {
        F1 = Keys.F1, Del = Keys.Delete, Ins = Keys.Insert,
        CtrlA = Keys.Control | Keys.A, CtrlC = Keys.Control | Keys.C, CtrlV = Keys.Control | Keys.V,
        CtrlX = Keys.Control | Keys.X, CtrlY = Keys.Control | Keys.Y, CtrlZ = Keys.Control | Keys.Z
    }

    /// <summary>Look of an element (background, border, text placement), as set by the designer code.</summary>
    public class ElementStyle
    {
        public string Class { get; set; } = "";
        public eCornerType CornerType { get; set; }
        public int CornerDiameter { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public int BorderTopWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderBottomWidth { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
    }

    /// <summary>A colour given directly or by a part of the colour scheme.</summary>
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>Look of a panel (tab panel, dock panel).</summary>
    public class ItemStyle
    {
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public eBorderSide BorderSide { get; set; }
        public int GradientAngle { get; set; }
        public StringAlignment Alignment { get; set; }
    }

    /// <summary>Application-wide look; only remembered.</summary>
    public class StyleManager : System.ComponentModel.Component
    {
        public StyleManager(System.ComponentModel.IContainer container) { container.Add(this); }
        public eStyle ManagerStyle { get; set; }
    }

    /// <summary>Message box: the standard one.</summary>
    public static class MessageBoxEx
    {
        /// <summary>
        /// Shows the standard WinForms message box, whereas DotNetBar's MessageBoxEx draws its own
        /// box in the current style.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
    }
}

namespace DevComponents.DotNetBar.Rendering
{
    public enum eOffice2007ColorScheme { Silver }
}
