// Following the machine's cuts in the panel's cut sequence <Report>\<panel>.Txn while a list runs, with the
// automatic label of each piece whose cut the machine reports and its entry in the day's production report, against
// the GPL runtime stand-in. The cut sequence is written by 010's own steps behind its key check.
using System;
using System.IO;
using System.Xml;
using BeamBoard;
using Xunit;

namespace BeamBoard.Tests
{
    [Collection("BeamMainForm")]
    public class FollowingJobsTests
    {
        /// <summary>A panel of two strips, as the editor saves it: at the top for the cutter and the label reader, and under DRAW, the
        /// drawing the editor reads back; the first is piece P1 of the pieces list, with its label</summary>
        private const string Sizes = "<DIM L=\"2000\" H=\"1000\" T=\"18\" /><DIMTRIMS PreCut=\"0\" LongCut=\"10\" TransvCut=\"0\" ZCut=\"0\" />"
            + "<DATA NumRepPan=\"1\" CutSpeed=\"50\" StripesSeq=\"1\" RepCuts=\"0\" />";
        private const string Strips = "<PANEL ID=\"01\" REP=\"1\" L=\"2000\" H=\"1000\"><STRIPE ID=\"0101\" REP=\"1\" L=\"2000\" H=\"400\"><LABEL Code=\"P1\" Rep=\"1\" /></STRIPE>"
            + "<STRIPE ID=\"0102\" REP=\"1\" L=\"2000\" H=\"500\" /></PANEL>";
        private const string Pieces = "<MAIN>" + Sizes + "<PIECESLIST><PIECE Code=\"P1\" L=\"2000\" H=\"400\" Descr=\"Door\" /></PIECESLIST>" + Strips
            + "<DRAW>" + Sizes + Strips + "</DRAW></MAIN>";

        private readonly MachineHarness mBoard;

        public FollowingJobsTests(MachineHarness board)
        {
            mBoard = board;
        }

        // With label printing on, the machine's cut line reaching the unload of piece 0101 prints its label: the print
        // file is the template filled with the piece of the pieces list that the panel's label names
        [Fact]
        public void LabelIsPrintedForThePieceWhoseCutTheMachineReports()
        {
            string print = Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirSystem(), "Print", "STAMPA.TXT");
            File.Delete(print);
            bool before = mBoard.Form.AG_bStampaEtichette;
            mBoard.Form.AG_bStampaEtichette = true;
            try
            {
                CutPiece("Labels", () => Assert.True(mBoard.WaitFor(() => File.Exists(print)), "no label printed"));
            }
            finally
            {
                mBoard.Form.AG_bStampaEtichette = before;
            }
            string[] label = File.ReadAllLines(print);
            Assert.Contains(label, line => line.EndsWith(" P1"));
            Assert.Contains(label, line => line.EndsWith(" 2000 x 400 x 18"));
            Assert.Contains(label, line => line.EndsWith(" Door"));
        }

        // A label whose edge is no number (its material alone) cannot fill the print file, and its regeneration says so,
        // so that the label printing does not print the file of the label before it
        [Fact]
        public void LabelWithAnEdgeThatIsNoNumberReportsThatItsPrintFileFailed()
        {
            string template = Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirSystem(), "Print", "Print_Layout.Txt");
            string print = Path.Combine(ProgramJobsTests.TempDir(), "STAMPA.TXT"), error = null;
            System.Collections.ArrayList pieces = new System.Collections.ArrayList();
            mBoard.OnUi(() => mBoard.Form.RigeneraFileComandiStampa(print, template, "P1", "2000", "400", "18", "Door", "", "ABS", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "Panel", ref pieces, out error));
            Assert.NotEqual("", error);
        }

        // Under the machine's power, the program that the cut line starts gets, for the piece whose cut the machine
        // reports, a Piece entry in the day's report with its size and repetitions
        [Fact]
        public void PieceWhoseCutTheMachineReportsIsWrittenToTheDaysReport()
        {
            BeamMainForm form = mBoard.Form;
            string program = "";
            mBoard.OnUi(() => form.AG_nXmlReportRigaEsecuzione = form.AG_nXmlReportRigaRipetizEsecuzione = 0);
            MachineJobsTests.MachineSets(form.AG_nRigaMatriceXmlReportPower, 1.0);
            try
            {
                program = CutPiece("Report", () => { });
            }
            finally
            {
                MachineJobsTests.MachineSets(form.AG_nRigaMatriceXmlReportPower, 0.0);
            }
            XmlDocument report = new XmlDocument();
            report.Load(form.AG_strFileXmlReport);
            XmlNode piece = report.SelectSingleNode("/Machine/On[last()]/Power[last()]/List[last()]/Program[contains(Name,'" + program + "')]/Piece");
            Assert.NotNull(piece);
            Assert.Equal("P1", piece.Attributes["Name"].Value);
            Assert.Equal("2000;400;18;", piece.Attributes["Dimensions"].Value);
            Assert.Equal("1", piece.Attributes["Repetitions"].Value);
        }

        // The machine's cut line in a panel without its cut sequence (the editor's save, refused without the key) says so
        // and ends the list
        [Fact]
        public void CutLineWithoutTheCutSequenceEndsTheList()
        {
            BeamMainForm form = mBoard.Form;
            new MachineJobsTests(mBoard).RunList("NoSequence" + DateTime.Now.Ticks + ".Xml", list =>
            {
                Assert.True(mBoard.WaitFor(() => list.GetExeRow() == 1), "no row in execution");
                int boxes = mBoard.Boxes;
                MachineJobsTests.MachineSets(form.AG_nRigaMatriceEsecuzioneTagli, 1.0);
                try
                {
                    Assert.True(mBoard.WaitFor(() => mBoard.Boxes == boxes + 1), "no message of the missing cut sequence");
                    Assert.True(mBoard.WaitFor(() => !list.programList.ListInStart), "the list goes on");
                }
                finally
                {
                    MachineJobsTests.MachineSets(form.AG_nRigaMatriceEsecuzioneTagli, 0.0);
                }
            });
        }

        /// <summary>Runs a list of the pieces panel with its cut sequence; the machine's cut line goes to the sequence's first line,
        /// then to the unload of piece 0101, and the check runs. The machine has no 3D option, where the 2D following does this.
        /// Gives the panel's file name.</summary>
        private string CutPiece(string name, Action check)
        {
            BeamMainForm form = mBoard.Form;
            string panel = new CuttingModeJobsTests(mBoard).PanelWithCutSequence(name + DateTime.Now.Ticks + ".Xml", Pieces);
            string[] sequence = File.ReadAllLines(Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirReport(), Path.GetFileNameWithoutExtension(panel) + ".Txn"));
            int unload = Array.FindIndex(sequence, line => line.StartsWith("40;1;0;") && line.Split(';')[15] == "101") + 1;
            Assert.True(unload > 2, "no unload of the piece in the cut sequence");
            bool with3D = Program.AG_bChiave3D;
            Program.AG_bChiave3D = false;
            try
            {
                new MachineJobsTests(mBoard).RunList(panel, list =>
                {
                    Assert.True(mBoard.WaitFor(() => list.GetExeRow() == 1), "no row in execution");
                    MachineJobsTests.MachineSets(form.AG_nRigaMatriceEsecuzioneTagli, 1.0);
                    try
                    {
                        Assert.True(mBoard.WaitFor(() => form._edt.AG_nRigaSimulazione == 1 && form.AG_sPannelloListe == panel), "the preview does not follow");
                        MachineJobsTests.MachineSets(form.AG_nRigaMatriceEsecuzioneTagli, unload);
                        Assert.True(mBoard.WaitFor(() => form._edt.AG_nRigaSimulazione == unload), "the cut line is not followed");
                        check();
                    }
                    finally
                    {
                        MachineJobsTests.MachineSets(form.AG_nRigaMatriceEsecuzioneTagli, 0.0);
                    }
                });
            }
            finally
            {
                Program.AG_bChiave3D = with3D;
            }
            return Path.GetFileName(panel);
        }
    }
}
