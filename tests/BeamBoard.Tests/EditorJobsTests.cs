// Issue 13: the panel program's graphic edits in the Editor tab (J7's pick, J8 grooves and windows):
// a right click on the panel preview picks the piece and builds its context menu, the menu's items open the program's own
// dialogs (answered here as a user would), and the result is saved in the panel program's XML.
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BeamBoard;
using Xunit;

namespace BeamBoard.Tests
{
    [Collection("BeamMainForm")]
    public class EditorJobsTests
    {
        private readonly MachineHarness mBoard;
        private int mStepBoxes;

        public EditorJobsTests(MachineHarness board)
        {
            mBoard = board;
        }

        private BeamMainForm Form
        {
            get { return mBoard.Form; }
        }

        private MainPreview Preview
        {
            get { return (MainPreview)MachineHarness.Field(Form._edt, "prev"); }
        }

        // J7, J8: the right click picks the panel; a groove added through frmInsSolchi's OK path lands in the panel XML,
        // repeated at its distance
        [Fact]
        public void GrooveIsAddedAndSavedInThePanel()
        {
            XmlDocument panel = EditAndSave("Groove.Xml", new[] { "cmsSolchi", "txtLarghezza=12", "txtProf=5", "txtQuota=300", "txtDistanza=100", "txtRipetizioni=2" });
            Assert.Equal(0, mStepBoxes);
            XmlNodeList grooves = panel.SelectNodes("/MAIN/PANEL/GROOVE");
            Assert.Equal(2, grooves.Count);
            Assert.Equal("300", ((XmlElement)grooves[0]).GetAttribute("QD"));
            Assert.Equal("412", ((XmlElement)grooves[1]).GetAttribute("QD"));
            Assert.Equal("5", ((XmlElement)grooves[1]).GetAttribute("Depth"));
            Assert.Equal("2", ((XmlElement)panel.SelectSingleNode("/MAIN/DRAW/PANEL/GROOVE")).GetAttribute("Ripetizioni"));
        }

        // J8: a window (cut-out) given through frmInsFinestre lands in the panel XML; the new panel keeps none of the
        // grooves of the one before
        [Fact]
        public void WindowIsAddedAndSavedInThePanel()
        {
            EditAndSave("Before.Xml", new[] { "cmsSolchi", "txtProf=5" });
            XmlDocument panel = EditAndSave("Window.Xml", new[] { "cmsFinestre", "txtLongitudinale=400", "txtTrasversale=300", "txtBordoDx=100", "txtBordoInf=150" });
            Assert.Null(panel.SelectSingleNode("//GROOVE"));
            XmlElement window = (XmlElement)panel.SelectSingleNode("/MAIN/PANEL/WINDOW");
            Assert.Equal(400, double.Parse(window.GetAttribute("QR")) - double.Parse(window.GetAttribute("QL")));
            Assert.Equal("150", window.GetAttribute("QD"));
            Assert.Equal("300", window.GetAttribute("DimY"));
            Assert.Equal("100", ((XmlElement)panel.SelectSingleNode("/MAIN/DRAW/PANEL/WINDOW")).GetAttribute("QL"));
        }

        // J8: a groove or window value that is no number is refused with its message, and the panel keeps none
        [Fact]
        public void GrooveAndWindowValuesThatAreNoNumbersAreRefused()
        {
            XmlDocument panel = EditAndSave("NoGroove.Xml", new[] { "cmsSolchi", "txtProf=deep" }, new[] { "cmsFinestre", "txtTrasversale=wide" });
            Assert.Equal(2, mStepBoxes);
            Assert.Null(panel.SelectSingleNode("//GROOVE"));
            Assert.Null(panel.SelectSingleNode("//WINDOW"));
        }

        /// <summary>A new panel in the Editor tab, a right click on it, each menu item answered with its fields, then Save;
        /// counts the messages that the dialogs show</summary>
        private XmlDocument EditAndSave(string name, params string[][] steps)
        {
            string dir = ProgramJobsTests.TempDir() + Path.DirectorySeparatorChar;
            mBoard.OnUi(() =>
            {
                Form.ribbonControl1.SelectedRibbonTabItem = Form.TabEditor;
                MachineHarness.Call(Form, "btnNew_Click", null, null);
                ProgramJobsTests.SavePanel(Form, dir, name, "2000");
                int boxes = mBoard.Boxes;
                foreach (string[] step in steps)
                {
                    RightClick();
                    ToolStripMenuItem item = (ToolStripMenuItem)MachineHarness.Field(Preview, step[0]);
                    Assert.Contains(item, ((ContextMenuStrip)MachineHarness.Field(Preview, "contextMenuStrip1")).Items.Cast<ToolStripItem>());
                    mBoard.Dialog = f => Answer(f, step);
                    try
                    {
                        item.PerformClick();
                    }
                    finally
                    {
                        mBoard.Dialog = null;
                    }
                }
                mStepBoxes = mBoard.Boxes - boxes;
                Form.btnSave_Click(null, null);
                Form.ribbonControl1.SelectedRibbonTabItem = Form.TabMachine;
            });
            XmlDocument panel = new XmlDocument();
            panel.Load(dir + name);
            return panel;
        }

        /// <summary>A right click in the middle of the panel preview, on the panel</summary>
        private void RightClick()
        {
            Control ogl = (Control)MachineHarness.Field(Preview, "ctrOGL");
            MachineHarness.Call(Preview, "ctrOGL_MouseUp", ogl, new MouseEventArgs(MouseButtons.Right, 1, ogl.Width / 2, ogl.Height / 2, 0));
        }

        /// <summary>Fills a dialog's fields (given after the menu item as "field=text") and presses its OK</summary>
        private static void Answer(Form dialog, string[] step)
        {
            for (int i = 1; i < step.Length; i++)
                ((Control)MachineHarness.Field(dialog, step[i].Split('=')[0])).Text = step[i].Split('=')[1];
            ((Button)MachineHarness.Field(dialog, "btnOk")).PerformClick();
        }
    }
}
