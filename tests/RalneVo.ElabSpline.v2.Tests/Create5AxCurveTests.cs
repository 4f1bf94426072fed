using System;
using System.Collections;
using System.IO;
using System.Threading;
using RalneVo.ElabSpline.v2;
using RalneVo.PrinefenMath;
using Xunit;

namespace RalneVo.ElabSpline.v2.Tests
{
    public class Create5AxCurveTests : IDisposable
    {
        // A C/B head goes down to the piece, mills a line and a half circle (G3 round (50,20), radius
        // 20), then a line back along Y 40 while C turns to 90 and B to 30.
        private const string Programma =
            "; small 5-axis program\n" +
            "G0 X0 Y0 Z20 C0 B0 F30000\n" +
            "G1 Z0 F6000\n" +
            "G1 X50\n" +
            "G3 X50 Y40 I0 J20\n" +
            "G1 X0 Y40 C90 B30\n" +
            "M02\n";

        private readonly string _File = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_File);
        }

        private Create5AxCurve NuovoGeneratore(string programma)
        {
            File.WriteAllText(_File, programma);
            Create5AxCurve generatore = new Create5AxCurve();
            generatore.TecnologiaTesta = EnumTecnoTesta.NormaleCB;
            // Tool 100 long, 20 wide, 50 from nose to fulcrum, head offset (Disassamento1) 10.
            generatore.DatiUtensile = new Utensile(100, 20, 50, 0, 10, 0, 0, 0, 0, 0, 0);
            // X, Y, Z: 1000 mm/s2, 60 m/min; A and B without limits.
            DatiAsse lineare = new DatiAsse(1000, 1000, 60, 60);
            generatore.DatiDinamiciAssi = new DatiAssi(lineare, lineare, lineare, new DatiAsse(), new DatiAsse());
            return generatore;
        }

        private static void Uguale(double atteso, double valore)
        {
            Assert.True(Math.Abs(atteso - valore) < 1e-6, "expected " + atteso + ", got " + valore);
        }

        [Fact]
        public void IsoProgramGivesCentrePathAndSplineTable()
        {
            Create5AxCurve generatore = NuovoGeneratore(Programma);

            ArrayList centri;
            Assert.True(generatore.GetMxCenterFromFile(_File, out centri));
            // Rapid, 2 lines, the arc in 16 chords (error 0.1 on radius 20), the last line, the end.
            Assert.Equal(21, centri.Count);
            RowIsoProfile rapido = (RowIsoProfile)centri[0];
            Assert.Equal(EnumOperativeCode.Rapido, rapido.Cod);
            Uguale(30, rapido.F);
            RowIsoProfile metaArco = (RowIsoProfile)centri[10];
            Uguale(70, metaArco.PointXYZ.X);
            Uguale(20, metaArco.PointXYZ.Y);
            RowIsoProfile ultima = (RowIsoProfile)centri[19];
            Uguale(90, ultima.A);
            Uguale(30, ultima.B);
            // C 90, B 30: the tool leans towards +Y.
            Uguale(0, ultima.VectIJK.X);
            Uguale(0.5, ultima.VectIJK.Y);
            Uguale(Math.Sqrt(3) / 2, ultima.VectIJK.Z);
            Uguale(20 + 50 + Math.PI * 20 * 16 * Math.Sin(Math.PI / 32) / (Math.PI / 2) + 50, generatore.IngombriCentriFresa.profileLength);
            Uguale(70, generatore.IngombriCentriFresa.maxX);

            Assert.True(generatore.Create5AxTab(_File));
            Assert.Equal(4, generatore.RealTimeCalculated);
            ArrayList tabella = generatore.TabellaFinale;
            // Fulcrum = centre + (100 + 50) * versor + 10 * (-sin C, cos C, 0).
            Punto5Assi primo = (Punto5Assi)tabella[0];
            Uguale(0, primo.PointXYZ.X);
            Uguale(10, primo.PointXYZ.Y);
            Uguale(170, primo.PointXYZ.Z);
            Punto5Assi fine = (Punto5Assi)tabella[tabella.Count - 1];
            Uguale(-10, fine.PointXYZ.X);
            Uguale(40 + 75, fine.PointXYZ.Y);
            Uguale(150 * Math.Sqrt(3) / 2, fine.PointXYZ.Z);
            Uguale(90, fine.A);
            Uguale(30, fine.B);
            // Down 20 mm at 6 m/min (0.4 mm a 4 ms step) with 1000 mm/s2: 25 steps speeding up over
            // 5 mm, 25 steps at speed, 25 slowing down to the corner, where the table stops.
            Uguale(170 - 0.5 * 1000 * 0.004 * 0.004, ((Punto5Assi)tabella[1]).PointXYZ.Z);
            Uguale(165, ((Punto5Assi)tabella[25]).PointXYZ.Z);
            Uguale(155, ((Punto5Assi)tabella[50]).PointXYZ.Z);
            Uguale(150, ((Punto5Assi)tabella[75]).PointXYZ.Z);
            Uguale(0.008, ((Punto5Assi)tabella[76]).PointXYZ.X);
            // No step goes faster than the feed, and the spline stays on the circle.
            for (int i = 1; i < tabella.Count; i++)
            {
                Punto5Assi p0 = (Punto5Assi)tabella[i - 1];
                Punto5Assi p1 = (Punto5Assi)tabella[i];
                Assert.True(p1.PointXYZ.DistanceFromPoint(p0.PointXYZ) <= 0.4 + 1e-9, "step " + i);
                if (p1.PointXYZ.X > 52 && p1.A == 0)
                    Assert.True(Math.Abs(Point2D.DistanceFromPoint(new Point2D(p1.PointXYZ.X, p1.PointXYZ.Y - 10), new Point2D(50, 20)) - 20) < 0.1, "row " + i);
            }
        }

        [Fact]
        public void ArcsTurnTheWayTheirCodeSays()
        {
            Create5AxCurve generatore = NuovoGeneratore(Programma.Replace("G3", "G2"));
            ArrayList centri;
            Assert.True(generatore.GetMxCenterFromFile(_File, out centri));
            RowIsoProfile metaArco = (RowIsoProfile)centri[10];
            Uguale(30, metaArco.PointXYZ.X);
            Uguale(20, metaArco.PointXYZ.Y);
        }

        [Fact]
        public void MirrorXMirrorsArcsToo()
        {
            Create5AxCurve generatore = NuovoGeneratore(Programma);
            generatore.MirrorX = true;
            ArrayList centri;
            Assert.True(generatore.GetMxCenterFromFile(_File, out centri));
            // The half circle round (-50,20), from (-50,0) to (-50,40), bulges towards -X.
            RowIsoProfile metaArco = (RowIsoProfile)centri[10];
            Uguale(-70, metaArco.PointXYZ.X);
            Uguale(20, metaArco.PointXYZ.Y);
        }

        [Fact]
        public void EveryCommentOfALineIsSkipped()
        {
            Create5AxCurve generatore = NuovoGeneratore("G0 X0 Y0 Z0 C0 B0 F30000\nG1 X20 F6000 (first) (Y5)\nM02\n");
            ArrayList centri;
            Assert.True(generatore.GetMxCenterFromFile(_File, out centri));
            RowIsoProfile linea = (RowIsoProfile)centri[1];
            Uguale(20, linea.PointXYZ.X);
            Uguale(0, linea.PointXYZ.Y);
        }

        [Fact]
        public void G9ForcesAStopOnAStraightPath()
        {
            const string senzaArresto = "G0 X0 Y0 Z0 C0 B0 F30000\nG1 X20 F6000\nG1 X40\nM02\n";
            foreach (bool arresto in new[] { false, true })
            {
                Create5AxCurve generatore = NuovoGeneratore(arresto ? senzaArresto.Replace("G1 X20", "G1 X20 G9") : senzaArresto);
                Assert.True(generatore.Create5AxTab(_File));
                int inMezzo = generatore.TabellaFinale.Count / 2;
                Punto5Assi p0 = (Punto5Assi)generatore.TabellaFinale[inMezzo - 1];
                Punto5Assi p1 = (Punto5Assi)generatore.TabellaFinale[inMezzo];
                // Without G9 the head runs through X 20 at 0.4 mm a step; with it, it stops there.
                Assert.Equal(arresto ? 0.008 : 0.4, p1.PointXYZ.X - p0.PointXYZ.X, 6);
                if (arresto)
                    Uguale(20, p1.PointXYZ.X);
            }
        }

        private const string Parete = "G1 X50 Y0 P-1 Q-1 R0\nG1 X45 Y5\nG1 X40 Y10\nG1 X35 Y15\nG1 X30 Y20\nG1 X20 Y30\nG1 X10 Y40\n";

        // With G29 a 20 mm tool runs 10 mm off a floor along X (normal +Y) into a 45 degree inner corner
        // and back up the wall X + Y = corner (normal -X -Y): the centres overshoot the corner in a loop,
        // cut where they cross the floor's last segment, the one before it, or a floor point that a wall
        // point meets.
        [Theory]
        [InlineData("G1 X50 Y0\n" + Parete, 50)]
        [InlineData("G1 X30 Y0\nG1 X50 Y0\n" + Parete, 50)]
        [InlineData("G1 X20 Y0\nG1 X44.14213562 Y0\nG1 X44.14213562 Y0 P-1 Q-1 R0\nG1 X34.14213562 Y10\n" +
            "G1 X27.07106781 Y17.07106781\nG1 X17.07106781 Y27.07106781\nG1 X7.07106781 Y37.07106781\n", 44.14213562)]
        public void LoopOfToolCentresInAnAcuteInnerCornerIsCutWhereItCrosses(string profilo, double angolo)
        {
            Create5AxCurve generatore = NuovoGeneratore("G0 X0 Y0 Z20 C0 B0 F30000\nG1 Z0 F6000\nG29\nG1 X0 Y0 P0 Q1 R0\n" + profilo + "G40\nM02\n");
            bool fatto = false;
            Thread calcolo = new Thread(() => fatto = generatore.Create5AxTab(_File));
            calcolo.IsBackground = true;
            calcolo.Start();
            Assert.True(calcolo.Join(10000) && fatto, "no table within 10 s");
            foreach (Punto5Assi p in generatore.TabellaFinale)
            {
                // Fulcrum = centre + (0, 10, 150): the centre keeps 10 off the floor and off the wall.
                double x = p.PointXYZ.X, y = p.PointXYZ.Y - 10;
                Assert.True(x < 1 || y > 10 - 1e-6, "floor at " + x + ", " + y);
                Assert.True(x + y < angolo - 10 * Math.Sqrt(2) + 1e-6, "wall at " + x + ", " + y);
            }
        }

        [Fact]
        public void LatheHeadLeansTowardsItsCAxisInDegrees()
        {
            Create5AxCurve generatore = NuovoGeneratore("G0 X0 Y0 Z0 A0 B30 F30000\nG1 X10 F6000\nM02\n");
            generatore.TecnologiaTesta = EnumTecnoTesta.TornioInterpolato;
            generatore.DatiUtensile = new Utensile(100, 20, 50, 0, 0, 0, 0, 0, 0, 0, 0);
            generatore.ValAsseCPerTornioInterpolato = 90;
            Assert.True(generatore.Create5AxTab(_File));
            // C 90, B 30: the fulcrum is 150 up the tool, which leans towards +Y.
            Punto5Assi primo = (Punto5Assi)generatore.TabellaFinale[0];
            Uguale(0, primo.PointXYZ.X);
            Uguale(75, primo.PointXYZ.Y);
            Uguale(150 * Math.Sqrt(3) / 2, primo.PointXYZ.Z);
        }
    }
}
