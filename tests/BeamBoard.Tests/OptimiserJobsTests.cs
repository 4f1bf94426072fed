// Optimising a cutting list and regenerating panel programs from the optimiser's output. The
// Optimizer tab is disabled without a key and the optimiser's CodeMeter licence check refuses, disabling Optimize: the
// tests call the code behind that button, with the optimiser's stand-in (stubs/Cowin) in the optimiser folder.
using System;
using System.IO;
using System.Windows.Forms;
using BeamBoard;
using Xunit;

namespace BeamBoard.Tests
{
    [Collection("BeamMainForm")]
    public class OptimiserJobsTests : IDisposable
    {
        private readonly MachineHarness mBoard;
        private bool mClear;

        public OptimiserJobsTests(MachineHarness board)
        {
            mBoard = board;
        }

        private BeamMainForm Form
        {
            get { return mBoard.Form; }
        }

        /// <summary>The editor is left empty, as before an optimised program was read into it, and an opened list's grids too</summary>
        public void Dispose()
        {
            mBoard.OnUi(() =>
            {
                Form._edt.ResetPannelloTagli();
                Form.AG_sOptim = "0";
                if (mClear)
                    Form.btnNuovoOttim_Click(null, EventArgs.Empty);
            });
        }

        // A sheet and two parts go to the optimiser, whose sheets come back as panel programs in a list
        [Fact]
        public void ListIsOptimisedAndTheSheetsAreImported()
        {
            string dir = Folders();
            int boxes = mBoard.Boxes;
            mBoard.OnUi(() =>
            {
                FillGrids("1", "4");
                Form.Ottimizzazione(dir + "Job.Csv", true);
            });
            Assert.Contains("Part;A;600;400;", File.ReadAllText(dir + "Job.Csv"));
            string sheet = dir + "Ardis" + Path.DirectorySeparatorChar + "Export" + Path.DirectorySeparatorChar + "Job_1.Xml";
            // the sheet as BeamBoard saved it again, its pieces named by the list
            Assert.Contains("Code=\"B\" L=\"1000\"", File.ReadAllText(sheet));
            Assert.Contains("Csv=\"Job.Csv\"", File.ReadAllText(sheet));
            Assert.Contains(sheet, File.ReadAllText(dir + "Lsx" + Path.DirectorySeparatorChar + "Job.Xmlst"));
            // the cut sequence refused without a key (527), then the count of programs made
            Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 2), "no message of the result");
        }

        // The grids refuse a row in a wrong form (249), a size of zero (350) or a quantity that is no integer (250)
        // before anything is saved; a list with no sheet to cut (337) and an optimiser that does not answer within the
        // wait (no program made) stop the optimisation
        [Fact]
        public void WrongRowsAndAnOptimiserThatDoesNotAnswerStopTheOptimisation()
        {
            string dir = Folders();
            int boxes = mBoard.Boxes;
            mBoard.OnUi(() =>
            {
                foreach (string[] cell in new string[][] { new[] { "Material", "1", "abc" }, new[] { "Material", "2", "0" }, new[] { "Part", "6", "2.5" } })
                {
                    FillGrids("1", "4");
                    DataGridView grid = cell[0] == "Material" ? Form._optimize.grdMaterial : Form._optimize.grdPart;
                    grid.Rows[0].Cells[int.Parse(cell[1])].Value = cell[2];
                    MachineHarness.Call(Form, "btnSalvaOttim_Click", null, EventArgs.Empty);
                    grid.CancelEdit();
                }
                FillGrids("0", "4");
                Form.Ottimizzazione(dir + "Empty.Csv", true);
            });
            Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 4), "the refusals were not all shown");
            Assert.False(File.Exists(dir + "Ardis" + Path.DirectorySeparatorChar + "Settings" + Path.DirectorySeparatorChar + "TPA_START.MCO"));
            // the optimiser cannot write its answer (its Data folder is a file); the wait is set to end at once
            File.WriteAllText(dir + "Ardis" + Path.DirectorySeparatorChar + "Data", "");
            int wait = Form.AG_nRitardoArdis2;
            mBoard.OnUi(() =>
            {
                Form.AG_nRitardoArdis2 = 0;
                FillGrids("1", "4");
                Form.Ottimizzazione(dir + "Late.Csv", true);
                Form.AG_nRitardoArdis2 = wait;
            });
            Assert.False(File.Exists(dir + "Lsx" + Path.DirectorySeparatorChar + "Late.Xmlst"));
            // the parts that no sheet holds (370), the count of programs made: none
            Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 6), "no message of the result");
        }

        // Each optimisation rewrites the optimiser's own settings (COWIN.INI in the user's application data), and
        // its blank lines stay single instead of doubling
        [Fact]
        public void OptimiserSettingsKeepTheirBlankLines()
        {
            string dir = Folders();
            // the path as the program joins it (its Ardis folder on Windows)
            string ini = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ardis\\COWIN.INI");
            string kept = File.Exists(ini) ? File.ReadAllText(ini) : null;
            string settings = "[Settings]" + Environment.NewLine + "Lang=ENG" + Environment.NewLine + Environment.NewLine + "[Preferences]" + Environment.NewLine + "Wizard=" + Environment.NewLine;
            Directory.CreateDirectory(Path.GetDirectoryName(ini));
            File.WriteAllText(ini, settings);
            try
            {
                mBoard.OnUi(() =>
                {
                    FillGrids("0", "4");
                    Form.Ottimizzazione(dir + "Ini.Csv", true);
                });
                Assert.Equal(settings, File.ReadAllText(ini));
            }
            finally
            {
                if (kept != null)
                    File.WriteAllText(ini, kept);
                else
                    File.Delete(ini);
            }
        }

        // An optimiser's sheet in the Export folder is chosen in the list of Regenerate and made a panel program
        // (its cut sequence refused without a key, 527) with its list; the count of programs is shown (265)
        [Fact]
        public void ExportedSheetIsRegeneratedWithItsList()
        {
            string dir = Folders();
            string export = dir + "Ardis" + Path.DirectorySeparatorChar + "Export" + Path.DirectorySeparatorChar;
            File.WriteAllText(export + "Reg_1.Xml", "<MAIN><DIM L=\"2800\" H=\"2070\" T=\"18\"/><DATA NumRepPan=\"1\" Rep=\"1\" CutSpeed=\"0\" " +
                "StripesSeq=\"0\" NoOverlap=\"0\" RearTrim=\"0\" RepCuts=\"0\" Optim=\"2\"/><DRAW><DIM L=\"2800\" H=\"2070\" T=\"18\"/>" +
                "<PANEL ID=\"1\" REP=\"1\" L=\"2800\" H=\"2070\"><STRIPE ID=\"2\" REP=\"1\" L=\"2800\" H=\"400\"><ELEMENT ID=\"3\" REP=\"4\" L=\"600\" H=\"400\">" +
                "<ELEMENTZ ID=\"4\" REP=\"1\" L=\"600\" H=\"400\"><ELEMENTW ID=\"5\" REP=\"1\" L=\"600\" H=\"400\"/></ELEMENTZ></ELEMENT></STRIPE></PANEL></DRAW></MAIN>");
            int boxes = mBoard.Boxes;
            int listed = 0;
            frmListaXml list = null;
            // Regenerate opens its list of the Export folder's programs; the one there is chosen and OK pressed
            mBoard.Form.BeginInvoke(new MethodInvoker(() => MachineHarness.Call(Form, "btnImport_Click", null, EventArgs.Empty)));
            Assert.True(mBoard.WaitFor(() => (list = Form.AG_frmListaXml1) != null && list.Visible), "Regenerate shows no list");
            mBoard.OnUi(() =>
            {
                listed = list.grdPezzi.Rows.Count;
                list.grdPezzi.Rows[0].Selected = true;
                MachineHarness.Call(list, "btnOk_Click", list, EventArgs.Empty);
                list.DialogResult = DialogResult.OK;
            });
            Assert.True(mBoard.WaitFor(() => Form.AG_frmListaXml1 == null), "the list did not close");
            Assert.Equal(1, listed);
            Assert.Contains("Csv=\"Reg.Csv\"", File.ReadAllText(export + "Reg_1.Xml"));
            Assert.Contains(export + "Reg_1.Xml", File.ReadAllText(dir + "Lsx" + Path.DirectorySeparatorChar + "Reg.Xmlst"));
            Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 2), "no message of the result");
        }

        // Open: each line of a list goes to the grid of its own tag, also where its text names another record (a
        // particle board, an extra shelf); a description with the customer alone after it keeps the description, and a
        // Tech line without the precut field stops none of the lines after it
        [Fact]
        public void OpenedListFillsEachGridFromItsOwnLines()
        {
            Optimize optimize = Open("Material;Particle board;2800;2070;18;1;0", "Part;A;600;400;0;Extra shelf - Smith;2", "Tech;4;2070",
                "Extra;X;300;200;0;Drawer - Jones;1");
            mBoard.OnUi(() =>
            {
                Assert.Equal(new[] { 2, 2, 2 }, new[] { optimize.grdMaterial.Rows.Count, optimize.grdPart.Rows.Count, optimize.grdExtraPart.Rows.Count });
                Assert.Equal(new object[] { "A", "Extra shelf", "Smith" }, new[] { optimize.grdPart.Rows[0].Cells[0].Value, optimize.grdPart.Rows[0].Cells[5].Value, optimize.grdPart.Rows[0].Cells[19].Value });
                Assert.Equal(new object[] { "X", "Drawer", "Jones" }, new[] { optimize.grdExtraPart.Rows[0].Cells[0].Value, optimize.grdExtraPart.Rows[0].Cells[5].Value, optimize.grdExtraPart.Rows[0].Cells[19].Value });
                Assert.Equal("4", optimize.grdTech.Rows[0].Cells[0].Value);
            });
        }

        // The smallest piece that the repeated cuts of an optimisation take off is found among all the extra parts,
        // each read with its own face, also where they are more than the parts
        [Fact]
        public void SmallestPieceCountsEveryExtraPart()
        {
            Open("Material;MDF;2800;2070;18;1;0", "Part;A;600;400;0", "Extra;E;700;500;0", "Extra;F;650;450;0", "Extra;G;100;120;0");
            mBoard.OnUi(() =>
            {
                double x, y;
                Assert.True(Form.TrovaDimensioneMinimaPezzoX(out x));
                Assert.True(Form.TrovaDimensioneMinimaPezzoY(out y));
                Assert.Equal(new[] { 100.0, 100.0 }, new[] { x, y });
            });
        }

        // Save As of the list, and Optimize, refuse a quantity that is no integer (250) in a row after the one
        // being checked, instead of stopping without a word
        [Fact]
        public void QuantityThatIsNoIntegerOnALaterPartIsRefused()
        {
            foreach (string handler in new[] { "btnSalvaOttim5_Click", "btnSalvaOttim_Click" })
            {
                int boxes = mBoard.Boxes;
                mBoard.OnUi(() =>
                {
                    FillGrids("1", "4");
                    Form._optimize.grdPart.Rows[1].Cells[6].Value = "2.5";
                    MachineHarness.Call(Form, handler, null, EventArgs.Empty);
                    Form._optimize.grdPart.CancelEdit();
                    Form._optimize.grdPart.Rows[1].Cells[6].Value = "2";
                });
                Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 1), "the quantity was not refused by " + handler);
            }
        }

        /// <summary>Opens a list of the given lines as Open on the Optimizer tab does; New empties the grids again after the test</summary>
        private Optimize Open(params string[] lines)
        {
            string list = Path.Combine(ProgramJobsTests.TempDir(), "Open.Csv");
            File.WriteAllLines(list, lines);
            mBoard.OnUi(() => Form.ApreOttimizzazione(list));
            mClear = true;
            return Form._optimize;
        }

        /// <summary>The panels folder with its Lsx folder, and an optimiser folder (its settings, Export, and the optimiser)
        /// named by the settings that BeamBoard.Xml holds; the optimiser's licence check has been made once</summary>
        private string Folders()
        {
            string dir = ProgramJobsTests.TempDir() + Path.DirectorySeparatorChar;
            string ardis = dir + "Ardis" + Path.DirectorySeparatorChar;
            foreach (string sub in new[] { "Lsx", "Ardis/Settings", "Ardis/Export" })
                Directory.CreateDirectory(dir + sub);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "COWIN.exe"), ardis + "COWIN.EXE");
            mBoard.OnUi(() =>
            {
                Form.AG_sDirPannelli = dir;
                Form.AG_sDirArdis = ardis + "Settings" + Path.DirectorySeparatorChar;
                Form.AG_sDirArdisConf = ardis;
                Form.AG_sDirArdisExport = ardis + "Export" + Path.DirectorySeparatorChar;
                if (Form.AG_bPrimaVoltaArdis)
                {
                    // without CodeMeter the check refuses and disables Optimize, as on the Optimizer tab
                    Assert.False((bool)typeof(BeamMainForm).GetMethod("VerificaChiaveArdis", MachineHarness.Any).Invoke(Form, null));
                    Assert.False(Form.btnSalvaOttim.Enabled);
                }
            });
            return dir;
        }

        /// <summary>One sheet 2800 x 2070 x 18 (of the given quantity), parts A 600 x 400 (of the given quantity) and B 1000 x 300, a 4 mm blade</summary>
        private void FillGrids(string sheets, string parts)
        {
            Optimize optimize = Form._optimize;
            Fill(optimize.grdMaterial, "MDF", "2800", "2070", "18", sheets);
            Fill(optimize.grdPart, "A", "", "600", "400", "0", "", parts);
            Fill(optimize.grdPart, "B", "", "1000", "300", "0", "", "2");
            Fill(optimize.grdTech, "4", "", "");
        }

        /// <summary>Writes a row as a user types it, in place of the one that an earlier test left (rows are not cleared:
        /// a grid whose cell a refusal left in edit fails to clear under Mono)</summary>
        private static void Fill(DataGridView grid, params string[] values)
        {
            int row = values[0] == "B" ? 1 : 0;
            while (grid.Rows.Count - 1 <= row)
                grid.Rows.Add();
            for (int column = 0; column < values.Length; column++)
                grid.Rows[row].Cells[column].Value = values[column];
        }
    }
}
