// The panel program's graphic edits in the Editor tab (cuts and their pick, grooves and windows, labels):
// a right click on the panel preview picks the piece and builds its context menu, the menu's items open the program's own
// dialogs (answered here as a user would), and the result is saved in the panel program's XML.
using System.Drawing;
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
        private bool mStepOpen;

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

        // The right click picks the panel; a groove added through frmInsSolchi's OK path lands in the panel XML,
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

        // A window (cut-out) given through frmInsFinestre lands in the panel XML; the new panel keeps none of the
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

        // A groove or window value that is no number is refused with its message, and the panel keeps none
        [Fact]
        public void GrooveAndWindowValuesThatAreNoNumbersAreRefused()
        {
            XmlDocument panel = EditAndSave("NoGroove.Xml", new[] { "cmsSolchi", "txtProf=deep" }, new[] { "cmsFinestre", "txtTrasversale=wide" });
            Assert.Equal(2, mStepBoxes);
            Assert.Null(panel.SelectSingleNode("//GROOVE"));
            Assert.Null(panel.SelectSingleNode("//WINDOW"));
        }

        // A cut chosen from the preview's Tagli menu and given through frmInsTagli lands in the panel XML; a right click
        // on its strip offers Modifica taglio, which moves it, and Elimina taglio, which takes it away
        [Fact]
        public void CutIsAddedChangedAndDeletedInThePanel()
        {
            XmlDocument[] panels = OnPanelWithCut("Cut.Xml", "txtQuota=400", "txtRipetizioni=2",
                new[] { "cmsModificaTaglio", "txtQuota=300" }, new[] { "cmsEliminaTaglio" });
            Assert.Equal(new[] { "400", "400" }, Strips(panels[0]));
            Assert.Equal("2", ((XmlElement)panels[0].SelectSingleNode("/MAIN/DRAW/PANEL/STRIPE")).GetAttribute("REP"));
            Assert.Equal(new[] { "300", "300" }, Strips(panels[1]));
            Assert.Empty(Strips(panels[2]));
        }

        // A cut position over the maximum that frmInsTagli shows "(max: ...)" is refused with its message, and the
        // dialog stays open until the user gives it up; the panel keeps no cut
        [Fact]
        public void CutOverTheMaximumIsRefused()
        {
            XmlDocument[] panels = OnPanelWithCut("Over.Xml", "txtQuota=100000", "txtRipetizioni=1");
            Assert.True(mStepOpen, "the dialog closes on a refused position");
            Assert.Equal(1, mStepBoxes);
            Assert.Empty(Strips(panels[0]));
        }

        // Labels given through frmInsEtichette to the two strips of a repeated cut land in the panel XML, each as its own
        // piece's LABEL (two codes of one size stay two), and in its pieces list; labels given again with a count that is
        // no number leave the cut's labels as they were
        [Fact]
        public void LabelsAreGivenToPiecesAndSavedInThePanel()
        {
            XmlDocument[] panels = OnPanelWithCut("Label.Xml", "txtQuota=380", "txtRipetizioni=2", new[] { "cmsEtichette", "grdEtichette=SHELF-A,SHELF-B" },
                new[] { "cmsEtichette", "grdEtichette=SHELF-C,SHELF-D*two" });
            Assert.Equal("SHELF-A", ((XmlElement)panels[1].SelectSingleNode("/MAIN/PANEL/STRIPE[@ID='0101']/LABEL")).GetAttribute("Code"));
            Assert.Equal("SHELF-B", ((XmlElement)panels[1].SelectSingleNode("/MAIN/PANEL/STRIPE[@ID='0102']/LABEL")).GetAttribute("Code"));
            Assert.NotNull(panels[1].SelectSingleNode("/MAIN/PIECESLIST/PIECE[@Code='SHELF-A']"));
            Assert.NotNull(panels[1].SelectSingleNode("/MAIN/PIECESLIST/PIECE[@Code='SHELF-B']"));
            Assert.Equal(new[] { "SHELF-A", "SHELF-B" }, panels[2].SelectNodes("/MAIN/PANEL/STRIPE/LABEL").Cast<XmlElement>().Select(l => l.GetAttribute("Code")).ToArray());
        }

        // A panel saved with a repeated pre-cut is read again when the Editor tab opens on it, and its pre-cuts are adjusted
        // (the drawing rebuilt; the rest panel that the save wrote leaves no length to add, so the saved program stays) without
        // an error in the day's error file
        [Fact]
        public void SavedPreCutsAreAdjustedWhenThePanelIsReadAgain()
        {
            string dir = ProgramJobsTests.TempDir() + Path.DirectorySeparatorChar;
            string saved = null, log = null;
            mBoard.OnUi(() =>
            {
                Form.ribbonControl1.SelectedRibbonTabItem = Form.TabEditor;
                MachineHarness.Call(Form, "btnNew_Click", null, null);
                ProgramJobsTests.SavePanel(Form, dir, "PreCut.Xml", "2000");
                RightClick();
                string preCut;
                Form.Funzioni.RisorsaStringa(21, Form.AG_sLingua, out preCut);
                ToolStripMenuItem cuts = (ToolStripMenuItem)MachineHarness.Field(Preview, "tsTagli");
                Step(cuts.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == preCut), new[] { "", "txtQuota=600", "txtRipetizioni=2" });
                saved = Save(dir, "PreCut.Xml").OuterXml;
                Form.ribbonControl1.SelectedRibbonTabItem = Form.TabMachine;
                string before = File.Exists(Form.AG_sFileErrori) ? File.ReadAllText(Form.AG_sFileErrori) : "";
                Form.ribbonControl1.SelectedRibbonTabItem = Form.TabEditor;
                log = (File.Exists(Form.AG_sFileErrori) ? File.ReadAllText(Form.AG_sFileErrori) : "").Substring(before.Length);
                MachineHarness.Call(Form, "btnNew_Click", null, null);
                Form.ribbonControl1.SelectedRibbonTabItem = Form.TabMachine;
            });
            XmlDocument panel = new XmlDocument();
            panel.LoadXml(saved);
            Assert.Equal("2", ((XmlElement)panel.SelectSingleNode("/MAIN/DRAW/PANEL[@L='600']")).GetAttribute("REP"));
            Assert.DoesNotContain("AggiustaPretagli", log);
            panel.Load(dir + "PreCut.Xml");
            Assert.Equal(saved, panel.OuterXml);
            Assert.False(File.Exists(dir + "PreCut.Xml_Copia"));
        }

        // A panel read again whose transverse cuts each go over two strips, group after group (the last group cut twice), is
        // previewed (rear trim on) with each strip next to the one before and each cut on its own strips, their rests the right way round
        [Fact]
        public void TransverseCutsOverSeveralStripsArePreviewedOnTheirOwnStrips()
        {
            string file = Path.Combine(ProgramJobsTests.TempDir(), "Groups.Xml");
            string Strip(string id, int width, params string[] cuts) => "<STRIPE ID=\"" + id + "\" REP=\"1\" L=\"2000\" H=\"" + width + "\">"
                + string.Concat(cuts.Select((cut, i) => "<ELEMENTNOSB ID=\"" + id + "0" + (i + 1) + "\" REP=\"1\" L=\"" + cut + "\" H=\"" + width + "\" />")) + "</STRIPE>";
            File.WriteAllText(file, "<MAIN><DIM L=\"2000\" H=\"1000\" T=\"18\" /><PIECESLIST /><DRAW><DIM L=\"2000\" H=\"1000\" T=\"18\" />"
                + "<DIMTRIMS PreCut=\"8\" LongCut=\"10\" TransvCut=\"5\" ZCut=\"2\" /><DATA NumRepPan=\"1\" RearTrim=\"1\" /><PANEL ID=\"01\" REP=\"1\" L=\"2000\" H=\"1000\">"
                + Strip("0101", 200) + Strip("0102", 100, "500") + Strip("0103", 150) + Strip("0104", 120, "700")
                + Strip("0105", 100) + Strip("0106", 80, "600", "300") + "</PANEL></DRAW></MAIN>");
            string[] rows = null;
            bool rightWayRound = false;
            mBoard.OnUi(() =>
            {
                string thickness = "", repetitions = "", optimised = "";
                bool groovesWindows = false;
                Form.ribbonControl1.SelectedRibbonTabItem = Form.TabEditor;
                try
                {
                    Assert.True(Form._edt.LeggePannelloXml(file, true, false, false, false, ref thickness, ref repetitions, ref optimised, ref groovesWindows));
                    System.Collections.Generic.List<MxRecord> mx = (System.Collections.Generic.List<MxRecord>)MachineHarness.Field(Preview, "_mxExec");
                    double y = mx[0].PieceOk[0].YMin;
                    rows = mx.Select(m => m.CutType.ToString()[0] + " " + (m.PieceOk[0].YMin - y) + "-" + (m.PieceOk[0].YMax - y)).ToArray();
                    rightWayRound = mx.All(m => m.Residue.Last().XMin <= m.Residue.Last().XMax);
                }
                finally
                {
                    Form._edt.AG_bModificaEditor = false;
                    MachineHarness.Call(Form, "btnNew_Click", null, null);
                    Form.ribbonControl1.SelectedRibbonTabItem = Form.TabMachine;
                }
            });
            Assert.Equal(new[] { "L 0-200", "L 204-304", "T 0-200", "T 204-304", "L 308-458", "L 462-582", "T 308-458", "T 462-582",
                "L 586-686", "L 690-770", "T 586-686", "T 690-770", "T 586-686", "T 690-770" }, rows);
            Assert.True(rightWayRound, "a rest of a strip is turned inside out");
        }

        // A panel program opened and saved again completes its pieces list from its labels: a piece that has no
        // size yet takes its strip's, and the piece of a label that the list lacks is added, though the label before it has its own
        [Fact]
        public void OpenedPanelCompletesItsPiecesFromItsLabels()
        {
            XmlDocument panel = OpenAndSave("<PIECESLIST><PIECE Code=\"DOOR\" L=\"\" H=\"\" /></PIECESLIST><PANEL ID=\"01\" L=\"2000\" H=\"1000\">"
                + "<STRIPE ID=\"0101\" L=\"2000\" H=\"300\"><LABEL Code=\"DOOR\" Rep=\"1\" /></STRIPE>"
                + "<STRIPE ID=\"0102\" L=\"2000\" H=\"300\"><LABEL Code=\"SHELF\" Rep=\"1\" /></STRIPE></PANEL>",
                "<STRIPE ID=\"0101\" REP=\"2\" L=\"2000\" H=\"300\"><LABEL Code=\"DOOR\" Rep=\"1\" /></STRIPE>");
            foreach (string code in new[] { "DOOR", "SHELF" })
            {
                XmlElement piece = (XmlElement)panel.SelectSingleNode("/MAIN/PIECESLIST/PIECE[@Code='" + code + "']");
                Assert.True(piece != null, "no piece " + code);
                Assert.Equal("2000", piece.GetAttribute("L"));
                Assert.Equal("300", piece.GetAttribute("H"));
            }
            Assert.Equal("SHELF", ((XmlElement)panel.SelectSingleNode("/MAIN/PANEL/STRIPE[@ID='0102']/LABEL")).GetAttribute("Code"));
        }

        // Labels whose piece the list holds in another size only get a new piece for each size, each with its own code
        [Fact]
        public void LabelsOfSizesThatThePiecesListLacksGetAPieceEach()
        {
            string Strip(string id, string height) => "<STRIPE ID=\"" + id + "\" REP=\"1\" L=\"2000\" H=\"" + height + "\"><LABEL Code=\"DOOR\" Rep=\"1\" /></STRIPE>";
            string strips = Strip("0101", "300") + Strip("0102", "400") + Strip("0103", "200");
            XmlDocument panel = OpenAndSave("<PIECESLIST><PIECE Code=\"DOOR\" L=\"2000\" H=\"300\" /></PIECESLIST><PANEL ID=\"01\" L=\"2000\" H=\"1000\">" + strips + "</PANEL>", strips);
            foreach (XmlElement strip in panel.SelectNodes("/MAIN/PANEL/STRIPE").Cast<XmlElement>())
            {
                string code = ((XmlElement)strip.SelectSingleNode("LABEL")).GetAttribute("Code");
                Assert.Equal(strip.GetAttribute("H"), ((XmlElement)panel.SelectSingleNode("/MAIN/PIECESLIST/PIECE[@Code='" + code + "']")).GetAttribute("H"));
            }
        }

        // The two W cuts of a Z cut, each with its label, keep their numbers and their own labels when the panel program
        // is opened and saved again
        [Fact]
        public void WCutsKeepTheirNumbersAndLabelsWhenThePanelIsSavedAgain()
        {
            XmlDocument panel = OpenAndSave("<PIECESLIST><PIECE Code=\"WA\" L=\"200\" H=\"100\" /><PIECE Code=\"WB\" L=\"150\" H=\"100\" /></PIECESLIST>",
                "<STRIPE ID=\"0101\" REP=\"1\" L=\"2000\" H=\"300\"><ELEMENT ID=\"010101\" REP=\"1\" L=\"500\" H=\"300\">"
                + "<ELEMENTZ ID=\"01010101\" REP=\"1\" L=\"500\" H=\"100\">"
                + "<ELEMENTW ID=\"0101010101\" REP=\"1\" L=\"200\" H=\"100\"><LABEL Code=\"WA\" Rep=\"1\" /></ELEMENTW>"
                + "<ELEMENTW ID=\"0101010102\" REP=\"1\" L=\"150\" H=\"100\"><LABEL Code=\"WB\" Rep=\"1\" /></ELEMENTW></ELEMENTZ></ELEMENT></STRIPE>");
            XmlElement[] cuts = panel.SelectNodes("/MAIN/DRAW/PANEL/STRIPE/ELEMENT/ELEMENTZ/ELEMENTW").Cast<XmlElement>().ToArray();
            Assert.Equal(new[] { "0101010101", "0101010102" }, cuts.Select(w => w.GetAttribute("ID")).ToArray());
            Assert.Equal(new[] { "WA", "WB" }, cuts.Select(w => w.SelectSingleNode("LABEL") is XmlElement label ? label.GetAttribute("Code") : "").ToArray());
        }

        // Grooves and windows under an ELEMENTW, an ELEMENTZ and an ELEMENT keep each its own values when a panel program
        // read again gets its leftover panel added
        [Fact]
        public void GroovesAndWindowsKeepTheirOwnValuesWhenThePreCutsAreAdjusted()
        {
            string file = Path.Combine(ProgramJobsTests.TempDir(), "Grooves.Xml");
            string Two(string tag, int num) => "<" + tag + " Num=\"" + num + "\" QD=\"" + num * 10 + "\" /><" + tag + " Num=\"" + (num + 1) + "\" QD=\"" + (num + 1) * 10 + "\" />";
            File.WriteAllText(file, "<MAIN><DIM L=\"2000\" H=\"1000\" T=\"18\" /><DRAW><PANEL ID=\"01\" REP=\"2\" L=\"600\" H=\"1000\"><STRIPE ID=\"0101\" REP=\"1\" L=\"600\" H=\"300\">"
                + "<ELEMENT ID=\"010101\" REP=\"1\" L=\"500\" H=\"300\"><ELEMENTZ ID=\"01010101\" REP=\"1\" L=\"500\" H=\"100\">"
                + "<ELEMENTW ID=\"0101010101\" REP=\"1\" L=\"200\" H=\"100\">" + Two("GROOVE", 1) + "</ELEMENTW>" + Two("WINDOW", 3) + "</ELEMENTZ>"
                + Two("GROOVE", 5) + "</ELEMENT></STRIPE></PANEL></DRAW></MAIN>");
            mBoard.OnUi(() => Form._edt.AggiustaPretagli(file));
            XmlDocument panel = new XmlDocument();
            panel.Load(file);
            Assert.Equal(new[] { "1 10", "2 20", "3 30", "4 40", "5 50", "6 60" },
                panel.SelectNodes("//GROOVE|//WINDOW").Cast<XmlElement>().Select(g => g.GetAttribute("Num") + " " + g.GetAttribute("QD")).ToArray());
        }

        // A depth trim given with Enter that leaves no room for the W cuts of a Z cut is refused with its message, and the
        // depth trim is marked wrong, not the transverse one
        [Fact]
        public void DepthTrimWithNoRoomForTheWCutsIsRefused()
        {
            string file = Path.Combine(ProgramJobsTests.TempDir(), "DepthTrim.Xml");
            File.WriteAllText(file, "<MAIN><DIM L=\"2000\" H=\"1000\" T=\"18\" /><DRAW><DIM L=\"2000\" H=\"1000\" T=\"18\" /><DIMTRIMS PreCut=\"8\" LongCut=\"10\" TransvCut=\"5\" ZCut=\"2\" />"
                + "<DATA NumRepPan=\"1\" RepCuts=\"0\" /><PANEL ID=\"01\" REP=\"1\" L=\"2000\" H=\"1000\"><STRIPE ID=\"0101\" REP=\"1\" L=\"2000\" H=\"300\"><ELEMENT ID=\"010101\" REP=\"1\" L=\"500\" H=\"300\">"
                + "<ELEMENTZ ID=\"01010101\" REP=\"1\" L=\"500\" H=\"100\"><ELEMENTW ID=\"0101010101\" REP=\"3\" L=\"200\" H=\"100\" /></ELEMENTZ></ELEMENT></STRIPE></PANEL></DRAW></MAIN>");
            bool depth = false, transverse = true;
            int boxes = 0;
            mBoard.OnUi(() =>
            {
                string thickness = "", repetitions = "", optimised = "";
                bool groovesWindows = false;
                Form.ribbonControl1.SelectedRibbonTabItem = Form.TabEditor;
                try
                {
                    Assert.True(Form._edt.LeggePannelloXml(file, true, false, false, false, ref thickness, ref repetitions, ref optimised, ref groovesWindows));
                    ((TextBox)MachineHarness.Field(Form._edt, "txtRifiloZeta")).Text = "2";
                    boxes = mBoard.Boxes;
                    MachineHarness.Call(Form._edt, "txtRifiloZeta_KeyUp", null, new KeyEventArgs(Keys.Return));
                    boxes = mBoard.Boxes - boxes;
                    depth = Form._edt.AG_bRifiloZeta;
                    transverse = Form._edt.AG_bRifiloTrasversale;
                }
                finally
                {
                    Form._edt.AG_bEnter = false;
                    Form._edt.AG_bModificaEditor = false;
                    MachineHarness.Call(Form, "btnNew_Click", null, null);
                    Form.ribbonControl1.SelectedRibbonTabItem = Form.TabMachine;
                }
            });
            Assert.Equal(1, boxes);
            Assert.True(depth, "the depth trim is not marked wrong");
            Assert.False(transverse, "the transverse trim is marked wrong");
        }

        /// <summary>A panel program of 2000 x 1000 (the given top elements, then a drawing of the given strips) opened as the
        /// Editor's Open does after its file dialog, then saved as the Editor's Save writes it; gives the saved XML</summary>
        private XmlDocument OpenAndSave(string top, string strips)
        {
            string dir = ProgramJobsTests.TempDir() + Path.DirectorySeparatorChar, file = dir + "Opened.Xml";
            File.WriteAllText(file, "<MAIN><DIM L=\"2000\" H=\"1000\" T=\"18\" />" + top + "<DRAW><DIM L=\"2000\" H=\"1000\" T=\"18\" />"
                + "<DIMTRIMS PreCut=\"8\" LongCut=\"10\" TransvCut=\"5\" ZCut=\"2\" /><DATA NumRepPan=\"1\" /><PANEL ID=\"01\" REP=\"1\" L=\"2000\" H=\"1000\">"
                + strips + "</PANEL></DRAW></MAIN>");
            mBoard.OnUi(() =>
            {
                string thickness = "", repetitions = "", optimised = "";
                bool groovesWindows = false;
                int panels = 0, repeats = 0;
                Form.AG_sDirPannelli = dir;
                Form.ribbonControl1.SelectedRibbonTabItem = Form.TabEditor;
                try
                {
                    Assert.True(Form._edt.LeggePannelloXml(file, true, false, false, true, ref thickness, ref repetitions, ref optimised, ref groovesWindows));
                    Form._edt.AggiornaTrasversali();
                    Form._edt.LeggePannelloXmlLabel(file, false, true);
                    Form._edt.SettaTagliRip();
                    Form.AG_bRicorsivo = true;
                    Form._edt.ShowIDPezzi();
                    Form.AG_bRicorsivo = false;
                    Form._edt.SalvaPannelloXml(file, "", false, false, ref panels, ref repeats, false);
                }
                finally
                {
                    Form._edt.AG_bModificaEditor = false;
                    MachineHarness.Call(Form, "btnNew_Click", null, null);
                    Form.ribbonControl1.SelectedRibbonTabItem = Form.TabMachine;
                }
            });
            XmlDocument panel = new XmlDocument();
            panel.Load(file);
            return panel;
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

        /// <summary>A new panel on a window tall enough to show it, a cut of the preview's Tagli menu (its longitudinal cut,
        /// message 22) answered with the given fields, then Save; then each step on the first strip of the panel, each
        /// followed by Save. Gives the panel XML of each Save.</summary>
        private XmlDocument[] OnPanelWithCut(string name, string quota, string repetitions, params string[][] stripSteps)
        {
            string dir = ProgramJobsTests.TempDir() + Path.DirectorySeparatorChar;
            XmlDocument[] panels = new XmlDocument[stripSteps.Length + 1];
            mStepOpen = false;
            mBoard.OnUi(() =>
            {
                Size before = Form.Size;
                Form.Size = new Size(1270, 1000);
                try
                {
                    Form.ribbonControl1.SelectedRibbonTabItem = Form.TabEditor;
                    MachineHarness.Call(Form, "btnNew_Click", null, null);
                    ProgramJobsTests.SavePanel(Form, dir, name, "2000");
                    RightClick();
                    string longitudinal;
                    Form.Funzioni.RisorsaStringa(22, Form.AG_sLingua, out longitudinal);
                    ToolStripMenuItem cuts = (ToolStripMenuItem)MachineHarness.Field(Preview, "tsTagli");
                    int boxes = mBoard.Boxes;
                    Step(cuts.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == longitudinal), new[] { "", quota, repetitions });
                    mStepBoxes = mBoard.Boxes - boxes;
                    panels[0] = Save(dir, name);
                    for (int i = 0; i < stripSteps.Length; i++)
                    {
                        RightClickOnFirstStrip();
                        Step((ToolStripItem)MachineHarness.Field(Preview, stripSteps[i][0]), stripSteps[i]);
                        panels[i + 1] = Save(dir, name);
                    }
                }
                finally
                {
                    // a new panel again: the cut edits disabled the laser until then
                    MachineHarness.Call(Form, "btnNew_Click", null, null);
                    Form.ribbonControl1.SelectedRibbonTabItem = Form.TabMachine;
                    Form.Size = before;
                }
            });
            return panels;
        }

        /// <summary>Clicks a menu item of the preview, answering its dialog with the step's fields</summary>
        private void Step(ToolStripItem item, string[] step)
        {
            Assert.True(item.Owner != null && item.Owner.Items.Contains(item), "the menu does not offer " + item.Name);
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

        private XmlDocument Save(string dir, string name)
        {
            Form.btnSave_Click(null, null);
            XmlDocument panel = new XmlDocument();
            panel.Load(dir + name);
            return panel;
        }

        /// <summary>The widths of the panel's strips</summary>
        private static string[] Strips(XmlDocument panel)
        {
            return panel.SelectNodes("/MAIN/PANEL/STRIPE").Cast<XmlElement>().Select(s => s.GetAttribute("H")).ToArray();
        }

        /// <summary>A right click on the middle of the first strip as the preview draws it, found through its own projection</summary>
        private void RightClickOnFirstStrip()
        {
            Control ogl = (Control)MachineHarness.Field(Preview, "ctrOGL");
            ogl.Refresh();
            Piece strip = ((System.Collections.Generic.List<MxRecord>)MachineHarness.Field(Preview, "_mxExec")).First(m => m.PieceOk.Count > 0).PieceOk[0];
            double[] origin = UnProject(0, 0), unit = UnProject(100, 100);
            double x = ((strip._verticeXMinMax[0] + strip._verticeXMinMax[1]) / 2 - origin[0]) * 100 / (unit[0] - origin[0]);
            double y = ((strip._verticeYMinMax[0] + strip._verticeYMinMax[1]) / 2 - origin[1]) * 100 / (unit[1] - origin[1]);
            MachineHarness.Call(Preview, "ctrOGL_MouseUp", ogl, new MouseEventArgs(MouseButtons.Right, 1, (int)x, ogl.Height - (int)y, 0));
        }

        private double[] UnProject(double x, double y)
        {
            object[] args = { x, y, 0.0, 0.0 };
            typeof(MainPreview).GetMethod("UnProject", MachineHarness.Any).Invoke(Preview, args);
            return new[] { (double)args[2], (double)args[3] };
        }

        /// <summary>Fills a dialog's fields (given after the menu item as "field=text"; a grid takes the texts, split at ',',
        /// in its first column, each with its count after a '*') and presses its OK; a dialog that stays open is given up with
        /// its cancel button</summary>
        private void Answer(Form dialog, string[] step)
        {
            for (int i = 1; i < step.Length; i++)
            {
                Control field = (Control)MachineHarness.Field(dialog, step[i].Split('=')[0]);
                string[] texts = step[i].Split('=')[1].Split(',');
                if (field is DataGridView grid)
                    for (int row = 0; row < texts.Length; row++)
                    {
                        grid.Rows[row].Cells[0].Value = texts[row].Split('*')[0];
                        if (texts[row].Contains("*"))
                            grid.Rows[row].Cells[2].Value = texts[row].Split('*')[1];
                    }
                else
                    field.Text = step[i].Split('=')[1];
            }
            ((Button)MachineHarness.Field(dialog, "btnOk")).PerformClick();
            mStepOpen = dialog.Visible;
            if (mStepOpen)
                ((Button)MachineHarness.Field(dialog, "btnAnnulla")).PerformClick();
        }
    }
}
