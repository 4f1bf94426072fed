// BeamBoard's start and its program jobs (program lists, panel programs and their cut sequence,
// settings) through the main window that Program.Main opens behind its key check; the key stand-in answers
// "no key", so list Open/Save stay disabled and the tests call the code behind those buttons.
using System;
using System.IO;
using System.Linq;
using System.Xml;
using BeamBoard;
using Xunit;

namespace BeamBoard.Tests
{
    [Collection("BeamMainForm")]
    public class ProgramJobsTests
    {
        private readonly MachineHarness mBoard;

        public ProgramJobsTests(MachineHarness board)
        {
            mBoard = board;
        }

        private BeamMainForm Form
        {
            get { return mBoard.Form; }
        }

        // The window is up with its tabs, the Lister tab shows the program lists, in the program's no-key mode
        [Fact]
        public void StartShowsTheListerTabInNoKeyMode()
        {
            mBoard.OnUi(() =>
            {
                Assert.True((bool)MachineHarness.Field(Form, "_loaded"), "Load did not run to its end");
                Assert.Equal(2, Program.AG_nChiave);
                Form.ribbonControl1.SelectedRibbonTabItem = Form.TabEditor;
                Form.ribbonControl1.SelectedRibbonTabItem = Form.TabMachine;
                foreach (DevComponents.DotNetBar.BaseItem tab in new DevComponents.DotNetBar.BaseItem[] { Form.TabMachine, Form.TabEditor,
                    Form.TabSynoptic, Form.TabDiagnostic, Form.tabForcing, Form.tabOptim, Form.tabManutenzione })
                    Assert.Contains(tab, Form.ribbonControl1.Items);
                Assert.True(Form._listsManager.Visible);
                Assert.False(Form.btnSaveList.Enabled, "list Save without a key");
                Assert.False(Form.tabOptim.Enabled, "Optimizer tab without a key");
            });
        }

        // A new list's first row, which names no program yet, stops the save; with panel programs in its rows
        // the list is saved as .xmlst, closed, and opened again with the same rows
        [Fact]
        public void ProgramListIsSavedClosedAndOpenedAgainWithItsRows()
        {
            string dir = TempDir() + Path.DirectorySeparatorChar;
            string list = dir + "Cuts.xmlst";
            string[] rows = new string[2];
            mBoard.OnUi(() =>
            {
                SavePanel(Form, dir, "P1.Xml", "2000");
                SavePanel(Form, dir, "P2.Xml", "1200");
                MachineHarness.Call(Form, "NewExeList");
                ListUserCtrl active = Form._listsManager.GetActiveList();
                Assert.False(active.SaveListAs(list));
                active.SetLine(1, "#161=" + dir + "P1.Xml");
                Assert.True(active.AddLine("#161=" + dir + "P2.Xml"));
                rows[0] = active.GetLine(1);
                rows[1] = active.GetLine(2);
                Assert.Contains("#168=1200;", rows[1]);
                Assert.True(active.SaveListAs(list));
                MachineHarness.Call(Form, "CloseExeList");
                Assert.Null(Form._listsManager.GetActiveList());
                Assert.False(Form._listsManager.Visible, "the empty lists control stays shown");
                MachineHarness.Call(Form, "OpenFileList", list);
                active = Form._listsManager.GetActiveList();
                Assert.Equal("Cuts.xmlst", active.Text);
                Assert.Equal(2, active.programList.RowCount);
                Assert.Equal(rows[0], active.GetLine(1));
                Assert.Equal(rows[1], active.GetLine(2));
                MachineHarness.Call(Form, "CloseExeList");
            });
        }

        // A program of the list that the machine runs is not overwritten
        [Fact]
        public void PanelOfTheRunningListIsNotOverwritten()
        {
            string dir = TempDir() + Path.DirectorySeparatorChar;
            int boxes = 0;
            mBoard.OnUi(() =>
            {
                SavePanel(Form, dir, "Run.Xml", "2000");
                MachineHarness.Call(Form, "NewExeList");
                ListUserCtrl active = Form._listsManager.GetActiveList();
                active.SetLine(1, "#161=" + dir + "Run.Xml");
                Form.AG_sSplitInPresa = "LISTER";
                Form.StartOk();
                Assert.True(active.programList.ListInStart);
                boxes = mBoard.Boxes;
                try
                {
                    Form._edt.txtLarg.Text = "1000";
                    Form.btnSave_Click(null, null);
                }
                finally
                {
                    Form.SetEndOk();
                    MachineHarness.Call(Form, "CloseExeList");
                }
            });
            Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 1), "no message of the refusal");
            Assert.Contains("L=\"2000\"", File.ReadAllText(dir + "Run.Xml"));
        }

        // The panel is saved in the panels folder; the cut sequence is refused without a key (527) and says so
        [Fact]
        public void PanelIsSavedAndItsCutSequenceRefusedWithoutKey()
        {
            string dir = TempDir() + Path.DirectorySeparatorChar;
            int boxes = mBoard.Boxes;
            mBoard.OnUi(() => SavePanel(Form, dir, "Door.Xml", "2000"));
            Assert.True(File.Exists(dir + "Door.Xml"));
            Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 1), "no message of the refused cut sequence");
            Assert.DoesNotContain(Directory.GetFiles(RalneVo.ClassLibraries.TpaIni.GetDirReport()), f => Path.GetFileName(f).ToUpperInvariant() == "DOOR.TXN");
        }

        // A panel wider than the machine's maximum is refused with its message and not written
        [Fact]
        public void PanelLargerThanTheMachineIsRefused()
        {
            string dir = TempDir() + Path.DirectorySeparatorChar;
            int boxes = mBoard.Boxes;
            mBoard.OnUi(() => SavePanel(Form, dir, "Wide.Xml", (double.Parse(Form.AG_sLarghezzaMaxPannello) + 1).ToString()));
            Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 1), "no message of the refusal");
            Assert.False(File.Exists(dir + "Wide.Xml"));
        }

        // A panel read again whose strip is cut by plain transverse cuts (ELEMENTNOSB, as an optimiser's sheet holds
        // them) is saved, as Regenerate saves it, with those pieces as the strip's ELEMENTs, which the cut sequence reads
        [Fact]
        public void PlainTransverseCutsAreSavedAsThePiecesOfTheirStrip()
        {
            string dir = TempDir() + Path.DirectorySeparatorChar;
            File.WriteAllText(dir + "Plain.Xml", "<MAIN><DIM L=\"2000\" H=\"1000\" T=\"18\" /><PIECESLIST /><DRAW><DIM L=\"2000\" H=\"1000\" T=\"18\" />"
                + "<DATA NumRepPan=\"1\" /><PANEL ID=\"01\" REP=\"1\" L=\"2000\" H=\"1000\"><STRIPE ID=\"0101\" REP=\"1\" L=\"2000\" H=\"400\">"
                + "<ELEMENTNOSB ID=\"010101\" REP=\"2\" L=\"300\" H=\"400\" /></STRIPE></PANEL></DRAW></MAIN>");
            mBoard.OnUi(() =>
            {
                Assert.True(Read(dir + "Plain.Xml"));
                int panels = 0, repeats = 0;
                Form._edt.SalvaPannelloXml(dir + "Plain.Xml", "", false, false, ref panels, ref repeats, false);
                NewPanel();
            });
            XmlDocument panel = new XmlDocument();
            panel.Load(dir + "Plain.Xml");
            Assert.Equal(new[] { "300", "300" }, panel.SelectNodes("/MAIN/PANEL/STRIPE/ELEMENT").Cast<XmlElement>().Select(e => e.GetAttribute("L")));
        }

        // A panel file that is no XML is not taken as read, and the editor's fields answer again after it: the panel's
        // read says it failed (its caller then clears the editor), and neither it nor the read of its labels stays reading
        [Fact]
        public void BrokenPanelFileIsNotTakenAsRead()
        {
            string file = Path.Combine(TempDir(), "Broken.Xml");
            File.WriteAllText(file, "<MAIN><DIM L=\"2000\"");
            bool read = true, reading = true, readingLabels = true;
            mBoard.OnUi(() =>
            {
                read = Read(file);
                reading = Form._edt.AG_bLettura;
                Form._edt.LeggePannelloXmlLabel(file, false, false);
                readingLabels = Form._edt.AG_bLettura;
                NewPanel();
            });
            Assert.False(read, "a broken panel is taken as read");
            Assert.False(reading, "the editor stays reading after the panel");
            Assert.False(readingLabels, "the editor stays reading after the labels");
        }

        /// <summary>Reads a panel program into the editor as Open does, drawing it</summary>
        private bool Read(string file)
        {
            string thickness = "", repetitions = "", optimised = "";
            bool groovesWindows = false;
            return Form._edt.LeggePannelloXml(file, true, false, false, false, ref thickness, ref repetitions, ref optimised, ref groovesWindows);
        }

        /// <summary>A new panel, as the Editor's New does, for the jobs that follow</summary>
        private void NewPanel()
        {
            Form._edt.AG_bModificaEditor = false;
            MachineHarness.Call(Form, "btnNew_Click", null, EventArgs.Empty);
        }

        // The settings written to BeamBoard.Xml are read back
        [Fact]
        public void SettingsAreReadBackAsWritten()
        {
            string file = Path.Combine(TempDir(), "BeamBoard.Xml");
            mBoard.OnUi(() =>
            {
                string before = Form.AG_strFileXml;
                Form.AG_strFileXml = file;
                try
                {
                    Form.AG_sLarghezzaPannello = "2440";
                    Form.AG_nTimerMain = 321;
                    Form.AG_bStampaEtichette = true;
                    MachineHarness.Call(Form, "ScriveXml");
                    Form.AG_sLarghezzaPannello = "0";
                    Form.AG_nTimerMain = 0;
                    Form.AG_bStampaEtichette = false;
                    object[] args = { null, false };
                    Form.GetType().GetMethod("LeggeXml", MachineHarness.Any).Invoke(Form, args);
                    Assert.False((bool)args[1]);
                }
                finally
                {
                    Form.AG_strFileXml = before;
                }
            });
            Assert.Equal("2440", Form.AG_sLarghezzaPannello);
            Assert.Equal(321, Form.AG_nTimerMain);
            Assert.True(Form.AG_bStampaEtichette);
        }

        /// <summary>Saves a panel program of the given width from the Editor tab, as its Save button does</summary>
        internal static void SavePanel(BeamMainForm Form, string dir, string name, string width)
        {
            Form.AG_sDirPannelli = dir;
            Form.AG_sDirPannelloEditor = "";
            Form.Text = "BeamBoard: " + name;
            Form._edt.txtLarg.Text = width;
            Form._edt.txtLung.Text = "1000";
            Form._edt.txtSpes.Text = "18";
            Form.btnSave_Click(null, null);
        }

        internal static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "BeamBoardTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
