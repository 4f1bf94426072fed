// The production report that the machine's reports write, clear-all of the CNC messages and the
// exit of BeamBoard, against the GPL runtime stand-in.
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BeamBoard;
using Xunit;

namespace BeamBoard.Tests
{
    [Collection("BeamMainForm")]
    public class ReportExitJobsTests
    {
        private readonly MachineHarness mBoard;

        public ReportExitJobsTests(MachineHarness board)
        {
            mBoard = board;
        }

        // The machine's power device, then the row that the machine runs (SetExecRow) and the list's end, are written to the
        // day's report <Report>\BeamBoard_Report_yyyymmdd.Xml. The row's program is reported once the machine's cut line moves
        // (AG_bXmlReportProgramma), where the preview also starts and, wanting the cut sequence that needs the key, ends the list:
        // the test sets that flag as the cut line does.
        [Fact]
        public void MachineReportsAreWrittenToTheDaysReport()
        {
            BeamMainForm form = mBoard.Form;
            Assert.EndsWith("BeamBoard_Report_" + DateTime.Now.ToString("yyyyMMdd") + ".Xml", form.AG_strFileXmlReport);
            string panel = "Report" + DateTime.Now.Ticks + ".Xml";
            // a list that an earlier test ran with the power off left its row as the report's: the code resets it only when
            // the report closes a program under a power
            mBoard.OnUi(() => form.AG_nXmlReportRigaEsecuzione = form.AG_nXmlReportRigaRipetizEsecuzione = 0);
            MachineJobsTests.MachineSets(form.AG_nRigaMatriceXmlReportPower, 1.0);
            try
            {
                Assert.True(InReport("/Machine/On[last()]/Power[last()][Start and not(End)]"), "no power start");
                new MachineJobsTests(mBoard).RunList(panel, list =>
                {
                    Assert.True(mBoard.WaitFor(() => list.GetExeRow() == 1), "no row in execution");
                    mBoard.OnUi(() => form.AG_bXmlReportProgramma = true);
                    Assert.True(InReport("/Machine/On[last()]/Power[last()]/List[last()][Start]/Program[contains(Name,'" + panel + "') and Start and Code]"), "no program start");
                });
                Assert.True(InReport("/Machine/On[last()]/Power[last()]/List[last()][End]/Program[contains(Name,'" + panel + "')]/End"), "no program and list end");
            }
            finally
            {
                MachineJobsTests.MachineSets(form.AG_nRigaMatriceXmlReportPower, 0.0);
            }
            Assert.True(InReport("/Machine/On[last()]/Power[last()]/End"), "no power end");
        }

        // A lost day's report is taken back from its backup before the start adds its On; the load purges the error and
        // warning logs older than the days kept, and keeps the others
        [Fact]
        public void ReportComesBackFromItsBackupAndOldLogsArePurged()
        {
            BeamMainForm form = mBoard.Form;
            string dir = Path.GetDirectoryName(form.AG_strFileXmlReport);
            string old = Path.Combine(dir, "BeamBoard_Errori_old.Txt"), recent = Path.Combine(dir, "BeamBoard_Avvisi_recent.Txt");
            File.WriteAllText(old, "");
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-form.AG_nGiorniPuliziaReport - 2));
            File.WriteAllText(recent, "");
            XmlDocument backup = new XmlDocument();
            mBoard.OnUi(() =>
            {
                File.Copy(form.AG_strFileXmlReport, form.AG_strFileXmlReportBackup, true);
                backup.Load(form.AG_strFileXmlReportBackup);
                File.Delete(form.AG_strFileXmlReport);
                MachineHarness.Call(form, "ScriveXmlReportOnStart");
                form.PuliziaReport();
            });
            XmlDocument report = new XmlDocument();
            report.Load(form.AG_strFileXmlReport);
            Assert.Equal(backup.SelectNodes("/Machine/On").Count + 1, report.SelectNodes("/Machine/On").Count);
            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
            File.Delete(recent);
        }

        private bool InReport(string path)
        {
            return mBoard.WaitFor(() =>
            {
                XmlDocument report = new XmlDocument();
                report.Load(mBoard.Form.AG_strFileXmlReport);
                return report.SelectSingleNode(path) != null;
            });
        }

        // The message window's Clear, for messages, cycle errors and system errors in turn, sends the runtime CLEAR MESSAGE,
        // CLEAR ERRCYCLE and CLEAR SYSTEMERROR
        [Fact]
        public void ClearAllReachesTheRuntime()
        {
            Synoptic5 synoptic = (Synoptic5)MachineHarness.Field(mBoard.Form, "_devicesAndMsg");
            MessageControl window = (MessageControl)MachineHarness.Field(synoptic.synPageList[0], "messPage");
            RadioButton[] kinds = { window.messageRb, window.cycleRb, window.systemRb };
            int[] commands = { 1024, 2048, 3072 };
            for (int i = 0; i < kinds.Length; i++)
            {
                mBoard.OnUi(() =>
                {
                    kinds[i].Checked = true;
                    MachineHarness.Call(window, "clear_Click", window, EventArgs.Empty);
                });
                Assert.True(mBoard.WaitFor(() => mBoard.Gpl.LastCommand == commands[i]), kinds[i].Name + " was not sent");
            }
        }

        // Exit asks to save a changed panel (message 60), then the closed window writes its settings and sends the runtime CLOSE.
        // The shared window stays up for the other tests: its own FormClosing runs from Exit, a handler of the test then
        // cancels the close, and the FormClosed handler runs as the close would run it, with the CNC connection kept.
        [Fact]
        public void ExitAsksToSaveThePanelThenSavesTheSettingsAndClosesTheRuntime()
        {
            BeamMainForm form = mBoard.Form;
            string file = Path.Combine(ProgramJobsTests.TempDir(), "BeamBoard.Xml");
            int boxes = mBoard.Boxes;
            int height = 0;
            mBoard.OnUi(() =>
            {
                string settings = form.AG_strFileXml;
                RalneVo.OptiCutter.v2.ElaCutter cutter = form.AG_Cutter;
                bool connected = form._albatrosConnection;
                FormClosingEventHandler cancel = (s, e) => e.Cancel = true;
                form.AG_strFileXml = file;
                MachineHarness.Call(form, "btnNew_Click", null, null);
                form._edt.AG_bModificaEditor = true;
                form._albatrosConnection = false;
                form.FormClosing += cancel;
                try
                {
                    Assert.False(form.AG_bSpegnePC);
                    MachineHarness.Call(form, "btnUscita_Click", form, EventArgs.Empty);
                    height = ((Control)MachineHarness.Field(form, "dockSite4")).Height;
                    MachineHarness.Call(form, "BeamMainForm_FormClosed", form, new FormClosedEventArgs(CloseReason.UserClosing));
                }
                finally
                {
                    form.FormClosing -= cancel;
                    form.AG_strFileXml = settings;
                    form.AG_Cutter = cutter;
                    form._edt.AG_bModificaEditor = false;
                    form._albatrosConnection = connected;
                    form.AG_bUscita = form.AG_bFormClosing = form._devicesAndMsgTaglioManuale.AG_bFormClosing = false;
                }
            });
            Assert.Equal(boxes + 1, mBoard.Boxes);
            XmlDocument saved = new XmlDocument();
            saved.Load(file);
            Assert.Equal(height.ToString(), saved.SelectSingleNode("/Opzioni/AltezzaAssiDispositivi/@Valore").Value);
            Assert.Equal(form.Width.ToString(), saved.SelectSingleNode("/Opzioni/Width/@Valore").Value);
            Assert.True(mBoard.WaitFor(() => mBoard.Gpl.LastCommand == -1), "CLOSE was not sent");
        }
    }
}
