// The pieces list of a panel with its free parameters ("Pieces" on the Editor tab), and its labels
// printed from the pieces list, through the dialogs that the main window opens; the dialogs are answered as a user would.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BeamBoard;
using Xunit;

namespace BeamBoard.Tests
{
    [Collection("BeamMainForm")]
    public class PiecesJobsTests
    {
        private readonly MachineHarness mBoard;

        public PiecesJobsTests(MachineHarness board)
        {
            mBoard = board;
        }

        private BeamMainForm Form
        {
            get { return mBoard.Form; }
        }

        private static readonly string PrintDir = Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirSystem(), "Print");

        // In a panel cut in a strip, a piece's description and first parameter edited in the pieces list and its
        // parameters dialog are saved with the panel and read back from it, by the editor's save and open (the panel file
        // steps of Save and Open: Save's AggiornaTrasversali tells cut types apart by their language texts, which are not
        // in the repo). The piece has no size of its own, so the save keeps it on the strip's final cut.
        [Fact]
        public void PiecesListAndItsParametersAreSavedWithThePanelAndReadBack()
        {
            string dir = ProgramJobsTests.TempDir() + Path.DirectorySeparatorChar;
            Assert.True(Form.AG_bPieceParameters, "the piece parameters are not defined");
            Assert.Equal(15, Form.AG_aPiecesParam.Count);
            mBoard.Dialog = dialog =>
            {
                if (dialog is frmListaPezziParam param)
                {
                    param.grdPezzi.Rows[0].Cells[1].Value = "Oak";
                    ((Button)MachineHarness.Field(param, "btnOk")).PerformClick();
                }
                else if (dialog is frmListaPezzi list)
                {
                    list.grdPezzi.Rows[0].Cells[4].Value = "Door";
                    MachineHarness.Call(list, "btnParam_Click", null, EventArgs.Empty);
                    ((Button)MachineHarness.Field(list, "btnOk")).PerformClick();
                }
            };
            ArrayList read = null;
            try
            {
                mBoard.OnUi(() =>
                {
                    string thickness = "", repetitions = "", optimised = "";
                    bool groovesWindows = false;
                    int panels = 0, repeats = 0;
                    File.WriteAllText(dir + "Strip.Xml", Panel);
                    Assert.True(Form._edt.LeggePannelloXml(dir + "Strip.Xml", true, false, false, false, ref thickness, ref repetitions, ref optimised, ref groovesWindows));
                    Editor.stPezzo piece = Piece("P1");
                    piece.AG_sLunghezza = piece.AG_sAltezza = "0";
                    Form._edt.AG_aPezzi = new ArrayList { piece };
                    MachineHarness.Call(Form, "btnTabPezzi_Click", null, EventArgs.Empty);
                    Form._edt.SalvaPannelloXml(dir + "Pieces.Xml", "", false, false, ref panels, ref repeats, false);
                    Form._edt.AG_aPezzi = new ArrayList();
                    Assert.True(Form._edt.LeggePannelloXml(dir + "Pieces.Xml", false, false, false, false, ref thickness, ref repetitions, ref optimised, ref groovesWindows));
                    read = new ArrayList(Form._edt.AG_aPezzi);
                });
            }
            finally
            {
                mBoard.Dialog = null;
                // a new panel, as the Editor's New does, for the jobs that follow
                mBoard.OnUi(() =>
                {
                    Form._edt.AG_bModificaEditor = false;
                    MachineHarness.Call(Form, "btnNew_Click", null, EventArgs.Empty);
                });
            }
            Editor.stPezzo p1 = Assert.Single(read.Cast<Editor.stPezzo>(), p => p.AG_sCodice == "P1");
            Assert.Equal("Door", p1.AG_sDescr);
            Assert.Equal("Oak", p1.AG_sParam1);
            Assert.Equal("", p1.AG_sParam2);
        }

        // A code that another piece of the list already has, in any case, is refused with its message; without the
        // definitions of the piece parameters the parameters button stays off
        [Fact]
        public void PiecesListRefusesARepeatedCodeAndOffersNoParametersWithoutTheirDefinitions()
        {
            int boxes = mBoard.Boxes;
            bool refused = false, parameters = true;
            mBoard.Dialog = dialog =>
            {
                if (dialog is frmListaPezzi list)
                {
                    parameters = ((Control)MachineHarness.Field(list, "btnParam")).Enabled;
                    list.grdPezzi.Rows.Add("P2");
                    DataGridViewCellValidatingEventArgs code = (DataGridViewCellValidatingEventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs),
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { 0, 1, "p1" }, null);
                    MachineHarness.Call(list, "grdPezzi_CellValidating", list.grdPezzi, code);
                    refused = code.Cancel;
                    ((Button)MachineHarness.Field(list, "btnAnnulla")).PerformClick();
                }
            };
            bool defined = Form.AG_bPieceParameters;
            try
            {
                mBoard.OnUi(() =>
                {
                    Form.AG_bPieceParameters = false;
                    Form._edt.AG_aPezzi = new ArrayList { Piece("P1") };
                    MachineHarness.Call(Form, "btnTabPezzi_Click", null, EventArgs.Empty);
                });
            }
            finally
            {
                mBoard.Dialog = null;
                Form.AG_bPieceParameters = defined;
            }
            Assert.True(refused, "a repeated code is taken");
            Assert.False(parameters, "parameters without their definitions");
            Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 1), "no message of the repeated code");
        }

        // Sizes enabled in the pieces list itself, while the setting is off, are kept with the size the user gives
        [Fact]
        public void PiecesListKeepsTheSizeGivenWithSizesEnabledInTheList()
        {
            bool before = Form.AG_bAbilitaDimLabel;
            string length = null;
            mBoard.Dialog = dialog =>
            {
                if (dialog is frmListaPezzi list)
                {
                    ((CheckBox)MachineHarness.Field(list, "chkAbilitaDimLabel")).Checked = true;
                    list.grdPezzi.Rows[0].Cells[2].Value = "600";
                    ((Button)MachineHarness.Field(list, "btnOk")).PerformClick();
                    length = ((Editor.stPezzo)Form._edt.AG_aPezzi[0]).AG_sLunghezza;
                }
            };
            try
            {
                mBoard.OnUi(() =>
                {
                    Form.AG_bAbilitaDimLabel = false;
                    Form._edt.AG_aPezzi = new ArrayList { Piece("P1") };
                    MachineHarness.Call(Form, "btnTabPezzi_Click", null, EventArgs.Empty);
                });
            }
            finally
            {
                mBoard.Dialog = null;
                Form.AG_bAbilitaDimLabel = before;
            }
            Assert.Equal("600", length);
        }

        // A formula of a piece's nine parameters A to I takes each of them, F, G and I as well as the others
        [Fact]
        public void FormulaTakesEveryParameterOfThePiece()
        {
            string formula = "A+F+G*I";
            double value;
            Assert.True(Program.Funzioni.VariabiliFormula(ref formula, "2000", "1000", "0", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9"));
            Assert.True(Program.Funzioni.CalcolaFunzione(formula, out value), formula);
            Assert.Equal(70, value);
        }

        // A bracket whose value is negative keeps its sign after a plus or a minus, as after a times
        [Fact]
        public void FormulaKeepsTheSignOfANegativeBracket()
        {
            foreach (string[] pair in new[] { new[] { "10-(3-5)", "12" }, new[] { "1+6*(7-9)", "-11" } })
            {
                string formula = pair[0];
                double value;
                Assert.True(Program.Funzioni.CercaParentesi(ref formula));
                Assert.True(Program.Funzioni.CalcolaFunzione(formula, out value), formula);
                Assert.Equal(double.Parse(pair[1]), value);
            }
        }

        // The selected piece's label is printed once: the print file is the template filled for that piece
        [Fact]
        public void LabelOfTheSelectedPieceFillsThePrintFile()
        {
            string print = Path.Combine(PrintDir, "STAMPA.TXT");
            File.Delete(print);
            Assert.True(PrintFromPiecesList(list => list.grdPezzi.Rows[0].Selected = true), "no print button with label printing on");
            string[] label = File.ReadAllLines(print);
            Assert.Contains(label, line => line.EndsWith(" P1"));
            Assert.Contains(label, line => line.EndsWith(" 500 x 300 x 18"));
            Assert.Contains(label, line => line.EndsWith(" Door"));
            Assert.Contains(label, line => line.EndsWith(" Oak"));
            Assert.DoesNotContain(label, line => line.Contains("$("));
        }

        // No piece selected says so; a template that is missing says so and prints nothing; a piece the panel does not
        // hold prints nothing; with the machine's Print.Bat the file that it copies is filled, and its start under this
        // system's shell fails without stopping the program
        [Fact]
        public void LabelPrintingRefusesWhatTheCodeChecks()
        {
            string print = Path.Combine(PrintDir, "STAMPA.TXT");
            string template = Path.Combine(PrintDir, "Print_Layout.Txt");
            File.Delete(print);
            int boxes = mBoard.Boxes;
            PrintFromPiecesList(list => list.grdPezzi.ClearSelection());
            Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 1), "no message that no piece is selected");
            Assert.False(File.Exists(print));

            bool printed = true;
            File.Move(template, template + ".away");
            try
            {
                boxes = mBoard.Boxes;
                mBoard.OnUi(() => printed = Print("P1"));
                Assert.False(printed);
                Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 1), "no message of the missing template");
            }
            finally
            {
                File.Move(template + ".away", template);
            }
            mBoard.OnUi(() => printed = Print("P9"));
            Assert.False(printed);
            Assert.False(File.Exists(print));

            string copied = Path.Combine(ProgramJobsTests.TempDir(), "Print.Txt");
            string bat = Path.Combine(PrintDir, "Print.Bat");
            File.WriteAllText(bat, "COPY " + copied + " \"\\\\labels\\printer\"\r\n");
            try
            {
                mBoard.OnUi(() => printed = Print("P1"));
            }
            finally
            {
                File.Delete(bat);
            }
            Assert.Contains(File.ReadAllLines(copied), line => line.EndsWith(" P1"));
            Assert.False(File.Exists(print));
        }

        /// <summary>Opens the pieces list of a panel holding piece P1, selects rows and prints, answering one copy; says whether
        /// the print button was on</summary>
        private bool PrintFromPiecesList(Action<frmListaPezzi> select)
        {
            bool before = Form.AG_bStampaEtichette, enabled = false;
            mBoard.Dialog = dialog =>
            {
                if (dialog is frmStampaEtichette copies)
                {
                    copies.txtQuota.Text = "1";
                    ((Button)MachineHarness.Field(copies, "btnOk")).PerformClick();
                }
                else if (dialog is frmListaPezzi list)
                {
                    enabled = ((Control)MachineHarness.Field(list, "btnStampa")).Enabled;
                    select(list);
                    MachineHarness.Call(list, "btnStampa_Click", null, EventArgs.Empty);
                    ((Button)MachineHarness.Field(list, "btnAnnulla")).PerformClick();
                }
            };
            try
            {
                mBoard.OnUi(() =>
                {
                    Form.AG_bStampaEtichette = true;
                    Form._edt.AG_aPezzi = new ArrayList { Piece("P1") };
                    Form._edt.txtSpes.Text = "18";
                    MachineHarness.Call(Form, "btnTabPezzi_Click", null, EventArgs.Empty);
                });
            }
            finally
            {
                mBoard.Dialog = null;
                Form.AG_bStampaEtichette = before;
            }
            return enabled;
        }

        /// <summary>Prints one label of a piece code from a panel holding piece P1, as the pieces list does</summary>
        private bool Print(string code)
        {
            Form._edt.AG_aPezzi = new ArrayList { Piece("P1") };
            return Form._edt.StampaEtichetta5(code, 18, "", "500", "300", "Door", "", "", "", "", "", "", "", "", "", "", "");
        }

        /// <summary>A panel cut in one strip of 300 and one piece of 500 in it</summary>
        private const string Panel = "<MAIN><DIM L=\"2000\" H=\"1000\" T=\"18\" /><PIECESLIST /><DRAW><DIM L=\"2000\" H=\"1000\" T=\"18\" />"
            + "<DIMTRIMS PreCut=\"8\" LongCut=\"10\" TransvCut=\"5\" ZCut=\"2\" /><DATA NumRepPan=\"1\" /><PANEL ID=\"01\" REP=\"1\" L=\"2000\" H=\"1000\">"
            + "<STRIPE ID=\"0101\" REP=\"1\" L=\"2000\" H=\"300\"><ELEMENT ID=\"010101\" REP=\"1\" L=\"500\" H=\"300\" /></STRIPE></PANEL></DRAW></MAIN>";

        private static Editor.stPezzo Piece(string code)
        {
            Editor.stPezzo piece = new Editor.stPezzo();
            piece.Resetta();
            piece.AG_sCodice = code;
            piece.AG_sLunghezza = "500";
            piece.AG_sAltezza = "300";
            piece.AG_sDescr = "Door";
            piece.AG_sParam1 = "Oak";
            return piece;
        }
    }
}
