// Example host for the Mx viewer: opens frmViewer as an MDI child on an Mx file and its layout XML.
// Usage: MxViewerExample.exe FILE.mx LAYOUT.xml
using System.Windows.Forms;
using System.Xml;
using RalneVo.MxViewer;

static class Program
{
    static void Main(string[] args)
    {
        var layout = new XmlDocument();
        layout.Load(args[1]);
        var host = new Form { IsMdiContainer = true, Text = "Mx Viewer", Width = 1000, Height = 600 };
        var viewer = new frmViewer(layout, args[0]) { MdiParent = host };
        frmViewer.formIsClosing += fileName => { };
        host.Load += (s, e) => { if (viewer.LoadMatrixFile()) viewer.Show(); };
        Application.Run(host);
    }
}
