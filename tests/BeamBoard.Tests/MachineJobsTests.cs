// The machine jobs of BeamBoard (Start, Hold and End, following the row in execution, the laser, manual axes, forcing and its refusal, CNC messages,
// showing the CNC program, the diagnostic tab, scheduled maintenance, the 3D simulator's key check) against the GPL runtime stand-in.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BeamBoard;
using DevComponents.DotNetBar;
using Xunit;

namespace BeamBoard.Tests
{
    [CollectionDefinition("BeamMainForm")]
    public class BeamMainFormCollection : ICollectionFixture<MachineHarness>
    {
    }

    [Collection("BeamMainForm")]
    public class MachineJobsTests
    {
        private readonly MachineHarness mBoard;

        public MachineJobsTests(MachineHarness board)
        {
            mBoard = board;
        }

        private Synoptic5 Synoptic
        {
            get { return (Synoptic5)MachineHarness.Field(mBoard.Form, "_devicesAndMsg"); }
        }

        private SynopticPage Page
        {
            get { return (SynopticPage)Synoptic.synoptics[0]; }
        }

        // A step of the X axis in its axis window reaches the runtime, whose new position comes back on IpcQuote
        [Fact]
        public void AxisStepMovesTheAxisAndItsPositionComesBack()
        {
            AxisData x = Synoptic.modHash[0].axises[0];
            Assert.Equal("X", x.axis.Name);
            AxisControl window = (AxisControl)x.plancetta;
            double before = x.quotaT;
            mBoard.OnUi(() =>
            {
                ((RadioButton)MachineHarness.Field(window, "jogRb")).Checked = false;
                ((RadioButton)MachineHarness.Field(window, "assolRb")).Checked = false;
                ((Control)MachineHarness.Field(window, "stepCb")).Text = "25";
                MachineHarness.Call(window, "plus_Click", window, EventArgs.Empty);
            });
            Assert.True(mBoard.WaitFor(() => Math.Abs(x.quotaT - (before + 25)) < 1e-6), "position " + x.quotaT);
        }

        // On a machine whose decimal mark is a comma: the axis windows read their fields in the dot-decimal form of their step
        // list and defaults, so a step of 0.5 moves the axis 0.5, not 5 (the axis window, and the Manual tab's one, whose Start steps back)
        [Theory]
        [InlineData("plancetta", "stepCb", "plus_Click", 0.5)]
        [InlineData("plancetta2", "quotaNeg", "start_Click", -0.5)]
        public void AxisStepUnderACommaCultureMovesByTheDotDecimalStep(string window, string field, string click, double moves)
        {
            AxisData x = Synoptic.modHash[0].axises[0];
            object control = MachineHarness.Field(x, window);
            double before = x.quotaT;
            mBoard.OnUi(() =>
            {
                System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
                try
                {
                    ((RadioButton)MachineHarness.Field(control, "jogRb")).Checked = false;
                    ((RadioButton)MachineHarness.Field(control, "assolRb")).Checked = false;
                    ((Control)MachineHarness.Field(control, field)).Text = "0.5";
                    MachineHarness.Call(control, click, control, EventArgs.Empty);
                }
                finally
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            });
            Assert.True(mBoard.WaitFor(() => Math.Abs(x.quotaT - (before + moves)) < 1e-6), "position " + x.quotaT);
        }

        // A forcing key on a ribbon page toggles its device at the runtime, whose new value comes back on DeviceStatus
        [Fact]
        public void RibbonForcingKeyTogglesItsDevice()
        {
            ButtonItem key = mBoard.Form.btnTastiFunP1R1F6_Pagina1;
            Assert.Equal("3", key.Tag);
            RalneVo.DigitalSynoptic.v2.DeviceStruct saw = DeviceAt(3);
            bool before = saw.On;
            mBoard.OnUi(() => MachineHarness.Call(key, "OnClick", EventArgs.Empty));
            Assert.True(mBoard.WaitFor(() => saw.On != before), "the device did not change");
            mBoard.OnUi(() => MachineHarness.Call(key, "OnClick", EventArgs.Empty));
            Assert.True(mBoard.WaitFor(() => saw.On == before), "the device did not change back");
        }

        // Without an icon folder a ribbon forcing key shows its built-in icon, as its key on the forcing tab does
        [Fact]
        public void RibbonForcingKeyShowsItsBuiltInIconWithoutAnIconFolder()
        {
            Assert.False(Directory.Exists(mBoard.Form.AG_sDirIcone));
            Assert.NotNull(mBoard.Form._Forzature.btnTastiFunP1R1F6.Image);
            Assert.NotNull(mBoard.Form.btnTastiFunP1R1F6_Pagina1.Image);
        }

        // A key of the forcing tab is refused at password level 0 (the login stand-in's level) and sends nothing
        [Fact]
        public void ForcingKeyIsRefusedAtPasswordLevelZero()
        {
            Forzature forcing = mBoard.Form._Forzature;
            RalneVo.DigitalSynoptic.v2.DeviceStruct lights = DeviceAt(14);
            bool before = lights.On;
            int boxes = mBoard.Boxes;
            mBoard.OnUi(() => MachineHarness.Call(forcing.btnTastiFunP1R2F9, "OnClick", EventArgs.Empty));
            Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 1), "no refusal");
            System.Threading.Thread.Sleep(500);
            Assert.Equal(before, lights.On);
        }

        // Hold and End go to the runtime as STOP and END, and its answers (SetHoldOk, SetEndOk) set the machine state
        [Fact]
        public void HoldAndEndAreConfirmedByTheRuntime()
        {
            Hold();
            End();
        }

        // The window does not close while the machine is on hold
        [Fact]
        public void ClosingIsRefusedWhileTheMachineIsOnHold()
        {
            Hold();
            int boxes = mBoard.Boxes;
            mBoard.OnUi(() => mBoard.Form.Close());
            Assert.Equal(boxes + 1, mBoard.Boxes);
            Assert.True(mBoard.Form.Visible);
            End();
        }

        private void Hold()
        {
            BeamMainForm form = mBoard.Form;
            mBoard.OnUi(() => MachineHarness.Call(form, "cmdHold_Executed", form.btnHold, EventArgs.Empty));
            Assert.True(mBoard.WaitFor(() => form.btnHold.Checked), "the hold was not confirmed");
        }

        private void End()
        {
            BeamMainForm form = mBoard.Form;
            mBoard.OnUi(() => MachineHarness.Call(form, "cmdEnd_Executed", form.btnEnd, EventArgs.Empty));
            Assert.True(mBoard.WaitFor(() => !form.btnHold.Checked && !form.btnStart.Checked), "the end was not confirmed");
        }

        // Start of a list with a panel row goes to the runtime as START; its ON START answer (StartOk) puts the machine in start,
        // and the runtime, running the list, takes the row's data through SendListData
        [Fact]
        public void StartIsConfirmedAndTheRuntimeTakesTheListData()
        {
            RunList("Start.Xml", list =>
            {
                Assert.True(mBoard.WaitFor(() => mBoard.Form.btnStart.Checked && list.programList.ListInStart), "the start was not confirmed");
                Assert.True(mBoard.WaitFor(() => (mBoard.Gpl.RunProgram ?? "").EndsWith("Start.Xml")), "no list data");
            });
        }

        // The runtime sets the row in execution (SetExecRow), which is highlighted in the running list; when the machine's cut line
        // (device on AG_nRigaMatriceEsecuzioneTagli) moves, the preview follows with that row's panel (its cuts need the key's cut sequence)
        [Fact]
        public void RowInExecutionIsHighlightedAndThePreviewFollows()
        {
            BeamMainForm form = mBoard.Form;
            RunList("Exec.Xml", list =>
            {
                Assert.True(mBoard.WaitFor(() => list.GetExeRow() == 1 && list.programList.GetExeRow(1).executed), "the row in execution is not shown");
                MachineSets(form.AG_nRigaMatriceEsecuzioneTagli, 1.0);
                try
                {
                    Assert.True(mBoard.WaitFor(() => form._edt.AG_nRigaSimulazione == 1 && form.AG_sPannelloListe.EndsWith("Exec.Xml")), "the preview does not follow");
                }
                finally
                {
                    MachineSets(form.AG_nRigaMatriceEsecuzioneTagli, 0.0);
                }
            });
        }

        /// <summary>Starts a new list of one panel row (saved from the editor, unless a full path) from the Lister tab, checks it, then ends and closes it</summary>
        internal void RunList(string panel, Action<ListUserCtrl> check)
        {
            BeamMainForm form = mBoard.Form;
            string dir = ProgramJobsTests.TempDir() + Path.DirectorySeparatorChar;
            ListUserCtrl list = null;
            mBoard.OnUi(() =>
            {
                if (!Path.IsPathRooted(panel))
                    ProgramJobsTests.SavePanel(form, dir, panel, "2000");
                MachineHarness.Call(form, "NewExeList");
                list = form._listsManager.GetActiveList();
                list.SetLine(1, "#161=" + Path.Combine(dir, panel));
            });
            try
            {
                Assert.True(mBoard.WaitFor(() => form.btnStart.Enabled), "Start is not enabled by the panel row");
                mBoard.OnUi(() => MachineHarness.Call(form, "cmdStart_Executed", form.btnStart, EventArgs.Empty));
                check(list);
            }
            finally
            {
                End();
                mBoard.OnUi(() => MachineHarness.Call(form, "CloseExeList"));
            }
        }

        // The laser button (the machine file has a laser) sends LASER; the runtime's RED LASER ON answer checks it again
        [Fact]
        public void LaserIsConfirmedByTheRuntime()
        {
            BeamMainForm form = mBoard.Form;
            Assert.Equal("1", form.AG_sPresenzaLaser);
            mBoard.OnUi(() =>
            {
                // a click on the ribbon: the button checks itself, its command runs, then its Click handler unchecks it
                MachineHarness.Call(form.btnLaser, "PerformClick");
                Assert.False(form.btnLaser.Checked);
            });
            Assert.True(mBoard.WaitFor(() => form.btnLaser.Checked), "the laser was not confirmed");
        }

        // A message of the CNC program arrives through NewMessage and shows in the synoptic's message row, until the CNC removes it
        [Fact]
        public void CncMessageShowsInTheSynoptic()
        {
            Assert.True(mBoard.WaitForCnc("Notify", 30), "the board does not ask the CNC for its messages");
            Label[] rows = (Label[])MachineHarness.Field(Page, "messLabels");
            mBoard.Cnc.StandardInput.WriteLine("message 0 T1 12 Blade worn");
            Assert.True(mBoard.WaitFor(() => rows[0].Text == "Blade worn"));
            mBoard.Cnc.StandardInput.WriteLine("-message 0 T1 12");
            Assert.True(mBoard.WaitFor(() => rows[0].Text == "" && Page.messList.Count == 0));
        }

        // A message of the machine on IpcMessage whose last field fills all its bytes, with no NUL, still reaches the synoptic
        [Fact]
        public void MachineMessageWithAFullFieldReachesTheSynoptic()
        {
            byte[] fields = new byte[4 * 256];
            System.Text.Encoding.ASCII.GetBytes("0;13;0;0;1;0").CopyTo(fields, 0);
            System.Text.Encoding.ASCII.GetBytes("T1").CopyTo(fields, 256);
            System.Text.Encoding.ASCII.GetBytes("-1").CopyTo(fields, 512);
            System.Text.Encoding.ASCII.GetBytes(new string('x', 256)).CopyTo(fields, 768);
            short[] write = new short[fields.Length / 2];
            Buffer.BlockCopy(fields, 0, write, 0, fields.Length);
            RalneVo.ClassLibraries.GplIpc machine = new RalneVo.ClassLibraries.GplIpc(false);
            machine.SetName("0:IpcMessage");
            machine.SendData(1, ref write[0], write.Length);
            Assert.True(mBoard.WaitFor(() => Page.messList.Cast<Message>().Any(m => m.messNum == 13 && m.task == "T1")), "the message did not arrive");
            mBoard.OnUi(() => Page.ClearMessages(0));
        }

        // The CNC button shows and hides the CNC program's window
        [Fact]
        public void CncButtonShowsAndHidesTheCncProgram()
        {
            ButtonItem cnc = (ButtonItem)MachineHarness.Field(mBoard.Form, "btnMelvara");
            bool shown = false;
            mBoard.OnUi(() =>
            {
                MachineHarness.Call(mBoard.Form, "cmdMelvara_Executed", cnc, EventArgs.Empty);
                shown = cnc.Checked;
            });
            Assert.True(mBoard.WaitForCnc("Visible = " + shown, 10));
            Assert.Equal(shown, Program.CncOleInitialization.AlbatrosVisible);
        }

        // The machine raises the maintenance device, its button is enabled; OK with a note writes 0 back and logs the note,
        // with no password warning for a device on another line above the operator's level
        [Fact]
        public void MaintenanceDeviceEnablesItsButtonAndOkClearsIt()
        {
            Manutenzione maintenance = mBoard.Form._Manutenzione;
            mBoard.OnTab(mBoard.Form.tabManutenzione, () => Assert.True(mBoard.WaitFor(() => maintenance.AG_bManutenzioneLoad), "the maintenance tab does not open"));
            RalneVo.DigitalSynoptic.v2.DeviceStruct service = DeviceAt(71);
            MachineSets(71, 1.0);
            Assert.True(mBoard.WaitFor(() => service.On && maintenance.btnTastiManR1C1.Enabled, 40), "the maintenance button is not enabled");

            string log = Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirBin(), "Bin", "CfgMac.Dll");
            long logged = File.Exists(log) ? new FileInfo(log).Length : 0;
            mBoard.Dialog = dialog =>
            {
                frmManutenReport report = dialog as frmManutenReport;
                if (report == null)
                    return;
                ((Control)MachineHarness.Field(report, "txtQuota")).Text = "blade changed";
                ((Button)MachineHarness.Field(report, "btnOk")).PerformClick();
            };
            System.Reflection.FieldInfo level = typeof(RalneVo.DBConf.v2.Device).GetField("_passLevel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            level.SetValue(DeviceAt(60).Device, 5);
            int boxes = mBoard.Boxes;
            try
            {
                mBoard.OnUi(() => maintenance.btnTastiManR1C1_Click(maintenance.btnTastiManR1C1, EventArgs.Empty));
            }
            finally
            {
                mBoard.Dialog = null;
                level.SetValue(DeviceAt(60).Device, 0);
            }
            Assert.True(mBoard.WaitFor(() => !service.On && !maintenance.btnTastiManR1C1.Enabled), "the device was not cleared");
            Assert.Equal(boxes, mBoard.Boxes);
            Assert.Contains(";blade changed;", File.ReadAllText(log).Substring((int)logged));
        }

        // Maintenance refused: when the key's own device is above the operator's level, OK with a note sends no reset, so the note is not
        // logged as done and the key stays enabled
        [Fact]
        public void MaintenanceRefusedByPasswordLevelIsNotLoggedAsDone()
        {
            Manutenzione maintenance = mBoard.Form._Manutenzione;
            mBoard.OnTab(mBoard.Form.tabManutenzione, () => Assert.True(mBoard.WaitFor(() => maintenance.AG_bManutenzioneLoad), "the maintenance tab does not open"));
            RalneVo.DigitalSynoptic.v2.DeviceStruct service = DeviceAt(71);
            MachineSets(71, 1.0);
            Assert.True(mBoard.WaitFor(() => service.On && maintenance.btnTastiManR1C1.Enabled, 40), "the maintenance button is not enabled");

            string log = Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirBin(), "Bin", "CfgMac.Dll");
            long logged = File.Exists(log) ? new FileInfo(log).Length : 0;
            mBoard.Dialog = dialog =>
            {
                frmManutenReport report = dialog as frmManutenReport;
                if (report == null)
                    return;
                ((Control)MachineHarness.Field(report, "txtQuota")).Text = "belt checked";
                ((Button)MachineHarness.Field(report, "btnOk")).PerformClick();
            };
            // the poller, which would warn on every tick while the level is raised, is held for the click
            System.Reflection.FieldInfo level = typeof(RalneVo.DBConf.v2.Device).GetField("_passLevel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            System.Windows.Forms.Timer poller = (System.Windows.Forms.Timer)MachineHarness.Field(mBoard.Form, "timerMain");
            bool enabled = false;
            try
            {
                mBoard.OnUi(() =>
                {
                    poller.Stop();
                    level.SetValue(service.Device, 5);
                    maintenance.btnTastiManR1C1_Click(maintenance.btnTastiManR1C1, EventArgs.Empty);
                    enabled = maintenance.btnTastiManR1C1.Enabled;
                });
            }
            finally
            {
                mBoard.Dialog = null;
                mBoard.OnUi(() =>
                {
                    level.SetValue(service.Device, 0);
                    poller.Start();
                });
                MachineSets(71, 0.0);
            }
            Assert.True(enabled, "the refused key was disabled");
            Assert.DoesNotContain(";belt checked;", File.Exists(log) ? File.ReadAllText(log).Substring((int)logged) : "");
        }

        // A maintenance that the log file holds no line for yet is logged when the machine raises it, as when there is no file
        [Fact]
        public void MaintenanceNotYetInTheLogIsLoggedWhenRaised()
        {
            string log = Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirBin(), "Bin", "CfgMac.Dll");
            File.AppendAllText(log, "");
            string description = "Service " + Guid.NewGuid().ToString("N");
            int index = -1;
            BeamMainForm.stManutenzione key = new BeamMainForm.stManutenzione();
            mBoard.OnUi(() =>
            {
                for (index = 0; ((BeamMainForm.stManutenzione)mBoard.Form.AG_aManutenzione[index]).sNomeTasto != "btnTastiManR1C1"; index++) { }
                key = (BeamMainForm.stManutenzione)mBoard.Form.AG_aManutenzione[index];
                BeamMainForm.stManutenzione renamed = key;
                renamed.sDescr = description;
                mBoard.Form.AG_aManutenzione[index] = renamed;
                mBoard.Form.AG_dtR1C1 = DateTime.Now.AddHours(-1);
            });
            try
            {
                MachineSets(71, 1.0);
                Assert.True(mBoard.WaitFor(() => File.ReadAllText(log).Contains(";" + description + ";"), 40), "the raised maintenance was not logged");
            }
            finally
            {
                mBoard.OnUi(() => mBoard.Form.AG_aManutenzione[index] = key);
                MachineSets(71, 0.0);
            }
        }

        // Without the hardware key the code keeps its 3D bit and tab, and the simulator's own key check refuses to load
        [Fact]
        public void SimulatorRefusesToLoadWithoutKey()
        {
            Assert.True(Program.AG_bChiave3D);
            Assert.Contains(mBoard.Form.TabSimulator, mBoard.Form.ribbonControl1.Items);
            RalneVo.SelveZo.Simulator simulator = (RalneVo.SelveZo.Simulator)MachineHarness.Field(mBoard.Form._simul, "Simul3D");
            Assert.Equal(RalneVo.SelveZo.Simulator.LoadingState.KeyNotFound, simulator.LoadingStatus);
        }

        // The diagnostic tab shows the CNC's diagnostic viewer, opened on its workspace
        [Fact]
        public void DiagnosticTabShowsTheDiagnosticViewer()
        {
            MelvaraDiagnostic diagnostic = mBoard.Form._melvaraDiagn;
            mBoard.OnTab(mBoard.Form.TabDiagnostic, () => Assert.True(mBoard.WaitFor(() => diagnostic.Visible), "the diagnostic tab does not open"));
            Assert.IsType<AxInterop.TpaDiagnoseLib.AxTpaDiagnose>(Assert.Single(diagnostic.Controls.Cast<Control>()));
        }

        /// <summary>The machine itself sets a device, on the runtime's DeviceWrite channel</summary>
        internal static void MachineSets(int matrixLine, double value)
        {
            RalneVo.ClassLibraries.GplIpc machine = new RalneVo.ClassLibraries.GplIpc(false);
            machine.SetName("0:DeviceWrite");
            short[] write = new short[6];
            Buffer.BlockCopy(BitConverter.GetBytes(matrixLine), 0, write, 0, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(value), 0, write, 4, 8);
            machine.SendData(1, ref write[0], write.Length);
        }

        private RalneVo.DigitalSynoptic.v2.DeviceStruct DeviceAt(int matrixLine)
        {
            foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct device in Page.digitalSynoptic1.synoptDevices)
                if (device.Device.MatrixLine == matrixLine)
                    return device;
            throw new InvalidOperationException("no device on line " + matrixLine);
        }
    }
}
