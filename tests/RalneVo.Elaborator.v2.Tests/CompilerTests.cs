/*
 * Tests round trips of compiled piece data and the resequencing of works. Compile runs the example
 * program over the data folder beside the test binaries and fails with its error text if the run
 * does not succeed. The tests write the compiled rows to a binary file and read them back. They
 * write a three-point spline and then a one-point spline over the same file. They also resequence
 * the compiled works by a work number the piece lacks, within ten seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using RalneVo.ElabSpline.v2;
using RalneVo.PrinefenMath;
using Xunit;

namespace RalneVo.Elaborator.v2.Tests
{
    /// <summary>
    /// Shares the Example data collection with the elaborator tests, so xUnit never runs the two
    /// classes at the same time over the data folder.
    /// </summary>
    [Collection("Example data")]
    public class CompilerTests
    {
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        private static List<RecMxPezzoOut> Compile()
        {
            List<RecMxPezzoOut> rows;
            string error;
            Assert.True(ElaboratorExample.Program.Run(Data, Path.Combine(Data, "Albatros", "Prog", "EXAMPLE.CNC"), new StringWriter(), out rows, out error), error);
            return rows;
        }

        [Fact]
        public void SavedCompileReadsTheMillsProfileBackUnderItsSetUpRow()
        {
            List<RecMxPezzoOut> rows = Compile();
            ProgramInfo pgmInfo = new ProgramInfo();
            pgmInfo.pgmName = Path.Combine(Data, "Albatros", "Prog", "EXAMPLE.CNC");
            HeaderCompile header = new HeaderCompile();
            header.AssignHeader(new List<RecMxPezzoIn>(), pgmInfo);
            string file = Path.GetTempFileName();
            try
            {
                header.WriteMxPezzoOutBinary(file, rows);
                List<RecMxPezzoOut> read = new List<RecMxPezzoOut>();
                header.ReadMxPezzoOutBinary(file, read);
                Assert.Equal(rows.Select(r => r.CodOp).ToArray(), read.Select(r => r.CodOp).ToArray());
                // Row 8, the mill, reads back its profile under it: two rows of code 2412 and one
                // of 250.
                Assert.Equal(new[] { 2412, 2412, 250 }, read[8].profileList.Select(r => r.CodOp).ToArray());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ShorterSplineWrittenOverALongerOneReadsBackOnlyItsOwnPoints()
        {
            ArrayList spline = new ArrayList();
            for (int i = 0; i < 3; i++)
                spline.Add(new Punto5Assi { PointXYZ = new Point3D(i, 0, 0) });
            Header5Axis header = new Header5Axis();
            string file = Path.GetTempFileName();
            try
            {
                header.WriteSpline(spline, file);
                spline.RemoveRange(1, 2);
                // The second write puts one point over a file that held three. Reading up to ten
                // frames from frame 0 must give only that point, not the old trailing ones.
                header.WriteSpline(spline, file);
                ArrayList read = new ArrayList();
                header.ReadSplineFrame(file, 0, 10, read);
                Assert.Equal(1, read.Count);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ClientSequenceNamingAWorkThePieceLacksEndsWithAnError()
        {
            List<RecMxPezzoOut> rows = Compile();
            Optimize optimize = new Optimize();
            optimize._compiler.mxPezzoOut.AddRange(rows);
            // Order mode 4 is set so the client sequence is used, here the single work number 99,
            // which is not in the piece.
            optimize.pgmInfo.orderMode = 4;
            // The call runs on a task so the test can stop waiting after ten seconds, and the
            // result must then be false.
            Task<bool> resequence = Task.Run(() => optimize._compiler.ReSequenceWorks(new List<int> { 99 }));
            Assert.True(resequence.Wait(10000), "the resequencing never ends");
            Assert.False(resequence.Result);
        }
    }
}
