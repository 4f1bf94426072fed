// The Editor's cutting mode (Editor / Repetitive / Semi automatici), its 2D simulation and the step-through of a
// panel's cuts from the "Cuts" bar. Both read the panel's cut sequence <Report>\<panel>.Txn, which 010 refuses to write
// without the key (527): the tests write it with 010's own steps behind that check, on the program's cutter. The Editor enables
// Start when its grid holds cuts, but its grid tells cut types apart by the language table's texts, which are not in the repo
// (all empty: opening a panel with cuts loops in Editor.AggiornaTrasversali), so the tests enable Start as those cuts would.
using System;
using System.IO;
using BeamBoard;
using DevComponents.DotNetBar;
using Xunit;

namespace BeamBoard.Tests
{
    [Collection("BeamMainForm")]
    public class CuttingModeJobsTests
    {
        // a panel 2000 x 1000 x 18 with a 10 mm longitudinal trim, cut into two strips of 400 and 500
        private const string Strips = "<MAIN><DIM L=\"2000\" H=\"1000\" T=\"18\" /><DIMTRIMS PreCut=\"0\" LongCut=\"10\" TransvCut=\"0\" ZCut=\"0\" />"
            + "<DATA NumRepPan=\"1\" CutSpeed=\"50\" StripesSeq=\"1\" RepCuts=\"0\" /><PANEL ID=\"1\" L=\"2000\" H=\"1000\">"
            + "<STRIPE ID=\"2\" L=\"2000\" H=\"400\" /><STRIPE ID=\"3\" L=\"2000\" H=\"500\" /></PANEL></MAIN>";

        private readonly MachineHarness mBoard;

        public CuttingModeJobsTests(MachineHarness board)
        {
            mBoard = board;
        }

        private BeamMainForm Form
        {
            get { return mBoard.Form; }
        }

        // Semi automatici disables Open/Save and the panel size, and the simulation's Start/Hold/End become the machine's
        // commands; Repetitive and Editor give them back; the mode that is on stays on when clicked again
        [Fact]
        public void CuttingModeSemiAutomaticTurnsTheSimulationIntoMachineCommands()
        {
            mBoard.OnUi(() =>
            {
                object commands = MachineHarness.Field(Form, "_cmdList");
                try
                {
                    Click(Form.btnSemiAut);
                    Assert.Equal("2", Form.AG_sTagliRipetuti);
                    Assert.False(Form.btnOpen.Enabled || Form.btnSave.Enabled || Form.btnSaveAs.Enabled || Form._edt.txtLarg.Enabled);
                    Assert.Same(MachineHarness.Field(commands, "cmdStart"), Form.btnSimul5.Command);
                    Assert.Same(MachineHarness.Field(commands, "cmdHold"), Form.btnSimul5Pause.Command);
                    Assert.Same(MachineHarness.Field(commands, "cmdEnd"), Form.btnSimul5Stop.Command);
                    Click(Form.btnSemiAut);
                    Assert.True(Form.btnSemiAut.Checked && !Form.btnTagli.Checked);
                    Click(Form.btnTagliRip);
                    Assert.Equal("1", Form.AG_sTagliRipetuti);
                    Assert.True(Form.btnOpen.Enabled && Form.btnSave.Enabled && Form._edt.txtLarg.Enabled && !Form.btnSemiAut.Checked);
                    Assert.Null(Form.btnSimul5.Command);
                }
                finally
                {
                    Click(Form.btnTagli);
                }
                Assert.Equal("0", Form.AG_sTagliRipetuti);
                Assert.True(Form.btnTagli.Checked && !Form.btnTagliRip.Checked && Form.btnSave.Enabled);
                Assert.Null(Form.btnSimul5Stop.Command);
            });
        }

        // In semi-automatic mode, Start on the Editor tab writes the semi-automatic cuts file and starts the machine, whose
        // runtime confirms it; Start stays down until End, which the runtime confirms too
        [Fact]
        public void SemiAutomaticStartWritesTheCutsFileAndRunsTheMachineUntilEnd()
        {
            string cuts = Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirReport(), "TpaCutsAutom.xml");
            File.Delete(cuts);
            mBoard.OnTab(Form.TabEditor, () =>
            {
                mBoard.OnUi(() =>
                {
                    Click(Form.btnSemiAut);
                    Form.btnSimul5.Enabled = true;
                    Click(Form.btnSimul5);
                });
                try
                {
                    Assert.True(File.Exists(cuts));
                    Assert.True(mBoard.WaitFor(() => Form.btnStart.Checked), "the start was not confirmed");
                    mBoard.OnUi(() => Click(Form.btnSimul5));
                    Assert.True(Form.btnSimul5.Checked && Form.AG_bStartSemiAutomatici);
                    mBoard.OnUi(() => Click(Form.btnSimul5Stop));
                    Assert.True(mBoard.WaitFor(() => !Form.AG_bStartSemiAutomatici && !Form.btnStart.Checked), "the end was not confirmed");
                }
                finally
                {
                    mBoard.OnUi(() => Click(Form.btnTagli));
                }
            });
        }

        // The 2D simulation of a panel steps through the rows of its cut sequence; Pause keeps the row and Start goes on from
        // it, Stop ends the simulation and puts it back at the start
        [Fact]
        public void SimulationStepsThroughThePanelsCutsAndStopResetsIt()
        {
            string panel = PanelWithCutSequence("Simul.Xml");
            mBoard.OnTab(Form.TabEditor, () =>
            {
                int paused = 0;
                mBoard.OnUi(() =>
                {
                    Form.AG_sPannelloEditor = panel;
                    Form._edt.txtLarg.Text = "2000";
                    Form._edt.txtLung.Text = "1000";
                    Form._edt.txtSpes.Text = "18";
                    Form._edt.AG_bModificaEditor = false;
                    Form.AG_sStepSimulazione = "1";
                    Form.btnSimul5.Enabled = true;
                });
                Form.BeginInvoke(new Action(() => Click(Form.btnSimul5)));
                Assert.True(mBoard.WaitFor(() => Form._edt.AG_nRigaSimulazione >= 3 && Form._edt.prev._Simulazione), "the simulation does not advance");
                mBoard.OnUi(() => Click(Form.btnSimul5Pause));
                Assert.True(mBoard.WaitFor(() => !Form.btnSimul5.Checked), "the pause does not stop the simulation");
                mBoard.OnUi(() => paused = Form._edt.AG_nRigaSimulazione);
                Assert.True(paused >= 3);
                Form.BeginInvoke(new Action(() => Click(Form.btnSimul5)));
                Assert.True(mBoard.WaitFor(() => Form._edt.AG_nRigaSimulazione > paused), "the simulation does not go on from the pause");
                mBoard.OnUi(() => Click(Form.btnSimul5Stop));
                Assert.True(mBoard.WaitFor(() => !Form.btnSimul5.Checked && Form._edt.AG_nRigaSimulazione == 0 && !Form._edt.prev._Simulazione), "the stop does not reset the simulation");
                mBoard.OnUi(() => Click(Form.btnSimul5Stop));
            });
        }

        // Forward and Back on the "Cuts" bar move through the cuts of the list row's panel, and stop at its first and last cut
        [Fact]
        public void CutsForwardAndBackStopAtTheFirstAndLastCut()
        {
            string panel = PanelWithCutSequence("Steps.Xml");
            int rows = File.ReadAllLines(Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirReport(), "Steps.Txn")).Length;
            OnPanelRow(panel, () => mBoard.OnUi(() =>
            {
                int cut = 0, cuts = 0;
                for (; Form.btnCutsManForward.Enabled; cuts++)
                {
                    Click(Form.btnCutsManForward);
                    Assert.True(int.Parse(Form.txtCutsManIndex.Text) > cut, "Forward does not move on");
                    cut = int.Parse(Form.txtCutsManIndex.Text);
                    Assert.InRange(cut, 2, rows);
                }
                Assert.True(cuts >= 3, cuts + " cuts");
                for (; Form.btnCutsManBack.Enabled; cuts--)
                {
                    Click(Form.btnCutsManBack);
                    Assert.True(int.Parse(Form.txtCutsManIndex.Text) < cut, "Back does not move back");
                    cut = int.Parse(Form.txtCutsManIndex.Text);
                }
                Assert.True(cut >= 2 && cuts >= 1, "Back passes the first cut: " + cut);
                Assert.True(Form.btnCutsManForward.Enabled);
                Form.ResetCutsMan();
                Assert.Equal("0", Form.txtCutsManIndex.Text);
                Assert.False(Form.btnCutsManBack.Enabled);
            }));
        }

        // On a machine without the 3D simulator: Forward on the "Cuts" bar moves on past the first cut, and the cut loading
        // ends, so the execution poll may again put the cut index back
        [Fact]
        public void CutsForwardMovesOnWithoutThe3DSimulator()
        {
            string panel = PanelWithCutSequence("StepsNo3D.Xml");
            SimulatorCtrl simulator = Form._simul;
            mBoard.OnUi(() => Form._simul = null);
            try
            {
                OnPanelRow(panel, () => mBoard.OnUi(() =>
                {
                    Click(Form.btnCutsManForward);
                    int cut = int.Parse(Form.txtCutsManIndex.Text);
                    Click(Form.btnCutsManForward);
                    Assert.True(int.Parse(Form.txtCutsManIndex.Text) > cut, "Forward does not move on");
                    Assert.False(Form.AG_bLoadingCutsMan, "the cut loading does not end");
                }));
            }
            finally
            {
                mBoard.OnUi(() => Form._simul = simulator);
            }
        }

        // In 3D, the simulator begun behind its key check: Forward and Back on the "Cuts" bar move its scene with the cuts of a
        // 2400 x 1200 x 18 panel trimmed, then cut into strips 0101 and 0102 (its DATA with Rep="", one repetition): the panel on
        // the bench at the trim, each strip on the stack once its cut is shown, and off it again on Back, with nothing logged
        [Fact]
        public void CutsForwardAndBackStackThePiecesInThe3DScene()
        {
            const string Sizes = "<DIM L=\"2400\" H=\"1200\" T=\"18\" /><DIMTRIMS PreCut=\"0\" LongCut=\"10\" TransvCut=\"0\" ZCut=\"0\" />"
                + "<DATA NumRepPan=\"1\" Rep=\"\" CutSpeed=\"50\" StripesSeq=\"1\" RepCuts=\"0\" /><PANEL ID=\"01\" REP=\"1\" L=\"2400\" H=\"1200\">"
                + "<STRIPE ID=\"0101\" REP=\"1\" L=\"2400\" H=\"600\" /><STRIPE ID=\"0102\" REP=\"1\" L=\"2400\" H=\"550\" /></PANEL>";
            string panel = PanelWithCutSequence("Steps3D.Xml", "<MAIN>" + Sizes + "<DRAW>" + Sizes + "</DRAW></MAIN>");
            RalneVo.SelveZo.Simulator simulator = (RalneVo.SelveZo.Simulator)MachineHarness.Field(Form._simul, "Simul3D");
            mBoard.OnUi(() => MachineHarness.Call(simulator, "Inizializza"));
            Axddd.AxSimulation scene = (Axddd.AxSimulation)simulator.Controls[0];
            Func<string, string> at = piece => scene.GetBody(piece) == null ? "none"
                : "Z " + ((Axddd.AxSimulation.Matrix)((Axddd.AxSimulation.Body)scene.GetBody(piece)).GetAbsoluteTransform()).Values[11];
            Func<string> errors = () => File.Exists(Form.AG_sFileErrori) ? File.ReadAllText(Form.AG_sFileErrori) : "";
            int logged = errors().Length;
            try
            {
                mBoard.OnTab(Form.TabSimulator, () => OnPanelRow(panel, () => mBoard.OnUi(() =>
                {
                    Click(Form.btnCutsManForward);
                    Assert.Equal(new[] { "Z 0", "none", "none" }, new[] { at("Piece_01"), at("Piece_0101"), at("Piece_0102") });
                    Click(Form.btnCutsManForward);
                    Assert.Equal(new[] { "Z 0", "Z 0", "none" }, new[] { at("Piece_01"), at("Piece_0101"), at("Piece_0102") });
                    Click(Form.btnCutsManForward);
                    Assert.Equal(new[] { "Z 0", "Z 18" }, new[] { at("Piece_0101"), at("Piece_0102") });
                    Click(Form.btnCutsManBack);
                    Assert.Equal(new[] { "Z 0", "Z 0", "none" }, new[] { at("Piece_01"), at("Piece_0101"), at("Piece_0102") });
                })));
            }
            finally
            {
                // the simulator back behind its key check, as the program's start leaves it
                simulator.GetType().GetField("_loadingStatus", MachineHarness.Any).SetValue(simulator, RalneVo.SelveZo.Simulator.LoadingState.KeyNotFound);
            }
            Assert.DoesNotContain("CaricaMatricePezzo3D", errors().Substring(logged));
        }

        // Without the key: a panel has no cut sequence, so the simulation only asks to save it first and does not start,
        // and Forward on the "Cuts" bar asks the same and stays at no cut
        [Fact]
        public void WithoutCutSequenceSimulationAndCutsAskToSaveAndDoNotMove()
        {
            string dir = ProgramJobsTests.TempDir() + Path.DirectorySeparatorChar;
            int boxes = mBoard.Boxes;
            mBoard.OnTab(Form.TabEditor, () =>
            {
                mBoard.OnUi(() => ProgramJobsTests.SavePanel(Form, dir, "NoSeq.Xml", "2000"));
                Assert.True(mBoard.WaitFor(() => mBoard.Boxes > boxes), "no message of the refused cut sequence");
                boxes = mBoard.Boxes;
                mBoard.OnUi(() =>
                {
                    Form.btnSimul5.Enabled = true;
                    Click(Form.btnSimul5);
                });
                Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 1), "no question to save the panel");
                Assert.Equal(0, Form._edt.AG_nRigaSimulazione);
                Assert.False(Form._edt.prev._Simulazione);
                mBoard.OnUi(() => Click(Form.btnSimul5));
            });
            OnPanelRow(dir + "NoSeq.Xml", () =>
            {
                boxes = mBoard.Boxes;
                mBoard.OnUi(() => Click(Form.btnCutsManForward));
                Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 1), "no question to save the panel");
                Assert.Equal("0", Form.txtCutsManIndex.Text);
            });
        }

        /// <summary>Clicks a ribbon button as a user does: checks it if it checks on click, raises Click, runs its command</summary>
        private static void Click(ButtonItem button)
        {
            MachineHarness.Call(button, "PerformClick");
        }

        /// <summary>Opens a list of one row of the panel, makes the row the active one, as Ctrl+End in the list does, waits for the
        /// "Cuts" bar's Forward that the row enables, checks, and closes the list</summary>
        private void OnPanelRow(string panel, Action check)
        {
            mBoard.OnUi(() =>
            {
                MachineHarness.Call(Form, "NewExeList");
                Form._listsManager.GetActiveList().SetLine(1, "#161=" + panel);
                object rows = MachineHarness.Field(Form._listsManager.GetActiveList().programList, "progListCtrl");
                MachineHarness.Call(rows, "ProgList_KeyDown", rows, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.End | System.Windows.Forms.Keys.Control));
            });
            try
            {
                Assert.True(mBoard.WaitFor(() => Form.btnCutsManForward.Enabled), "Forward is not enabled by the panel row");
                check();
            }
            finally
            {
                mBoard.OnUi(() => MachineHarness.Call(Form, "CloseExeList"));
            }
        }

        /// <summary>Writes a panel program (two strips unless given) and its cut sequence, by 010's steps behind its key check on the program's cutter</summary>
        internal string PanelWithCutSequence(string name, string program = Strips)
        {
            string panel = Path.Combine(ProgramJobsTests.TempDir(), name);
            File.WriteAllText(panel, program);
            File.Delete(Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirReport(), Path.GetFileNameWithoutExtension(name) + ".Txn"));
            mBoard.OnUi(() =>
            {
                object cutter = Form.AG_Cutter, errors = MachineHarness.Field(cutter, "_gestError"), output = MachineHarness.Field(cutter, "_progOut");
                MachineHarness.Call(errors, "Initialize", panel);
                MachineHarness.Call(MachineHarness.Field(cutter, "_tecnoMac"), "CaricaParametriMacchina");
                MachineHarness.Call(MachineHarness.Field(cutter, "_progLoad"), "CaricaProgramma", panel);
                MachineHarness.Call(output, "Elabora");
                MachineHarness.Call(output, "Compila");
                MachineHarness.Call(output, "ScriviFileSuDisco", "2.0.0.0");
                Assert.Equal(0, (int)MachineHarness.Field(errors, "_numError"));
            });
            return panel;
        }
    }
}
