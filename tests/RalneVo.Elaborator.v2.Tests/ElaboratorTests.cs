/*
 * Tests the elaborator on the example piece. Compile runs the example program over the data folder
 * beside the test binaries, captures its log and error, and gives null rows when the run fails.
 * The tests check the compiled rows of the piece, the stroke error after the stored drill quote is
 * edited, and that the work time grows when the slot is lengthened. They also check quote
 * conversions on a side face. The tests that edit the stored file restore it in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalneVo.Elaborator.v2;
using RalneVo.PrinefenMath;
using Xunit;

namespace RalneVo.Elaborator.v2.Tests
{
    // the example's data folder is shared and rewritten: its tests run one at a time
    [Collection("Example data")]
    public class ElaboratorTests
    {
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        private static readonly string Piece = Path.Combine(Data, "Albatros", "Prog", "EXAMPLE.CNC");

        private static List<RecMxPezzoOut> Compile(string piece, out string error, out string log)
        {
            List<RecMxPezzoOut> rows;
            StringWriter writer = new StringWriter();
            bool ok = ElaboratorExample.Program.Run(Data, piece, writer, out rows, out error);
            log = writer.ToString();
            // Rows are dropped on failure, so callers check for null and read the error.
            return ok ? rows : null;
        }

        [Fact]
        public void ExamplePieceCompilesToLoadingSidesDrillMillAndEnd()
        {
            string error, log;
            List<RecMxPezzoOut> rows = Compile(Piece, out error, out log);

            // the CAD engine keeps its key check: Optimize stops there, the compile runs behind it
            Assert.Contains("OptimizeOnField refused", log);
            Assert.NotNull(rows);
            // The codes come in order: loading, six rows of code 2 for the sides, drill 81, mill
            // 89 and end 32000.
            Assert.Equal(new[] { 1, 2, 2, 2, 2, 2, 2, 81, 89, 32000 }, rows.Select(r => r.CodOp).ToArray());

            RecMxPezzoOut loading = rows[0];
            Assert.Equal(new[] { 800.0, 600.0, 18.0 }, new[] { loading.qX, loading.qY, loading.qZ });
            Assert.Equal(1, loading.Gint2);

            RecMxPezzoOut drill = rows[7];
            Assert.Equal(1, drill.Faccia);
            Assert.Equal(1, drill.T[0]);
            // The drill stands at X 100, Y 100, and qK carries its depth of -10.
            Assert.Equal(new[] { 100.0, 100.0, -10.0 }, new[] { drill.qX, drill.qY, drill.qK });
            Assert.Equal(4000, drill.RotMand);

            RecMxPezzoOut mill = rows[8];
            Assert.Equal(1, mill.Faccia);
            Assert.Equal(new[] { 200.0, 300.0 }, new[] { mill.qX, mill.qY });
            Assert.Equal(18000, mill.RotMand);
            Assert.Equal(new[] { 2412, 2412, 250 }, mill.profileList.Select(r => r.CodOp).ToArray());
            // The profile's first two rows end at (400, 0) and then (400, 150).
            Assert.Equal(new[] { 400.0, 0.0 }, new[] { mill.profileList[0].qX, mill.profileList[0].qY });
            Assert.Equal(new[] { 400.0, 150.0 }, new[] { mill.profileList[1].qX, mill.profileList[1].qY });
        }

        [Fact]
        public void DrillOutsideTheXStrokeStopsTheCompileWithTheQuoteAndTheStroke()
        {
            string stored = Path.Combine(Data, "Albatros", "System", "MXPEZZOIN.TXN");
            string original = File.ReadAllText(stored);
            try
            {
                // the hole moves to X = 3500, past the stroke of 3100 of the example machine
                File.WriteAllText(stored, original.Replace("81;1;1;1;0;0;0;0;0;0;1;1;0;1;0;8;0;0;0;0;0;0;0;0;0;100;", "81;1;1;1;0;0;0;0;0;0;1;1;0;1;0;8;0;0;0;0;0;0;0;0;0;3500;"));
                string error, log;
                List<RecMxPezzoOut> rows = Compile(Piece, out error, out log);
                Assert.Null(rows);
                // The error must name both the hole's quote and the machine's stroke.
                Assert.Contains("X=3500", error);
                Assert.Contains("3100", error);
            }
            finally
            {
                // The stored piece is put back even when an assert fails, since the other tests
                // read the same file.
                File.WriteAllText(stored, original);
            }
        }

        [Fact]
        public void WorkTimeOfThePieceGrowsWithTheLengthOfTheSlot()
        {
            string error, log;
            List<RecMxPezzoOut> rows = Compile(Piece, out error, out log);
            // Timing takes the technology through a static property, so it is set before the first
            // timing.
            Timing.Technology = new Technology(0, new RalneVo.ClassLibraries.PrinefenLanguage());
            double time = Timing.ComputeWorksTiming(rows);

            string stored = Path.Combine(Data, "Albatros", "System", "MXPEZZOIN.TXN");
            string original = File.ReadAllText(stored);
            try
            {
                // the slot's last line ends at Y = 580 instead of 450
                File.WriteAllText(stored, original.Replace(";600;450;-5;", ";600;580;-5;"));
                double longer = Timing.ComputeWorksTiming(Compile(Piece, out error, out log));
                // The first time must be above 5000, and the longer slot must add to it.
                Assert.True(time > 5000.0, "load and unload alone take 5 s: " + time);
                Assert.True(longer > time, longer + " <= " + time);
            }
            finally
            {
                File.WriteAllText(stored, original);
            }
        }

        [Fact]
        public void SideFaceTurnsLocalQuotesIntoPieceQuotesAndBack()
        {
            // face 4 of an 800 x 600 x 18 piece: local X along the piece's Y, local Y up, local Z out along +X
            Face face = new Face(new Point3D(800, 0, 0), new Point3D(800, 600, 0), new Point3D(800, 0, 18), false);
            Assert.Equal(4, face.GetSimilParassialFace());

            // Local (100, 9, -10) goes 100 along +Y, 9 up and 10 back along -X: (800 - 10, 0 +
            // 100, 0 + 9) = (790, 100, 9).
            Point3D p = face.LocalPointToAbsolutePoint(new Point3D(100, 9, -10));
            Assert.Equal(790.0, p.X, 6);
            Assert.Equal(100.0, p.Y, 6);
            Assert.Equal(9.0, p.Z, 6);

            // The reverse conversion must give back the local point, compared after rounding to
            // six places.
            Point3D back = face.AbsolutePointToLocalPoint(p);
            Assert.Equal(new[] { 100.0, 9.0, -10.0 }, new[] { Math.Round(back.X, 6), Math.Round(back.Y, 6), Math.Round(back.Z, 6) });

            // mirrored on X the face looks along -X: the similar face is 6
            Assert.Equal(6, face.GetMirrorXFace().GetSimilParassialFace());
        }
    }
}
