using System;
using RalneVo.PrinefenMath;
using Xunit;

namespace RalneVo.PrinefenMath.Tests
{
    public class HeadSolverTests
    {
        private static void Uguale(double atteso, double valore)
        {
            Assert.True(Math.Abs(atteso - valore) < 1e-9, "expected " + atteso + ", got " + valore);
        }

        private static void UgualeVettore(Vector3D atteso, Vector3D valore)
        {
            Uguale(atteso.X, valore.X);
            Uguale(atteso.Y, valore.Y);
            Uguale(atteso.Z, valore.Z);
        }

        [Theory]
        [InlineData(30, 45)]
        [InlineData(30, 135)]
        [InlineData(60, -135)]
        [InlineData(90, -45)]
        public void CBHeadFindsCInItsQuadrant(double gradiB, double gradiC)
        {
            double b = Angle.DegreesToRadian(gradiB), c = Angle.DegreesToRadian(gradiC);
            Vector3D versore = Angle.GetVersorFromCBAxis(b, c);
            // The tool leans by B towards the direction C points to.
            UgualeVettore(new Vector3D(Math.Sin(b) * Math.Cos(c), Math.Sin(b) * Math.Sin(c), Math.Cos(b)), versore);
            double b2, c2;
            Angle.GetCBAxisFromVector(versore, out b2, out c2);
            Uguale(gradiB, Angle.RadianToDegrees(b2));
            Uguale(gradiC, Angle.RadianToDegrees(c2));
            double[] bc = Angle.GetCBAxisFromVector(new Vector3D(versore.X * 3, versore.Y * 3, versore.Z * 3));
            Uguale(b2, bc[0]);
            Uguale(c2, bc[1]);
        }

        [Fact]
        public void PrismHeadGivesBothTiltsThatPointTheTool()
        {
            double prisma = Angle.DegreesToRadian(45);
            double a1, c1, a2, c2;
            // A 45 degree prism lies the tool flat at A 180: along +Y needs C 90.
            Angle.Get2SolCAAxisPrismaFromVector(new Vector3D(0, 1, 0), prisma, out a1, out c1, out a2, out c2);
            Uguale(180, Angle.RadianToDegrees(a1));
            Uguale(90, Angle.RadianToDegrees(c1));

            Vector3D versore = Angle.GetVersorFromCAAxisPrisma(Angle.DegreesToRadian(70), Angle.DegreesToRadian(-120), prisma);
            Angle.Get2SolCAAxisPrismaFromVector(versore, prisma, out a1, out c1, out a2, out c2);
            Uguale(70, Angle.RadianToDegrees(a1));
            Uguale(-120, Angle.RadianToDegrees(c1));
            Uguale(-70, Angle.RadianToDegrees(a2));
            UgualeVettore(versore, Angle.GetVersorFromCAAxisPrisma(a2, c2, prisma));
            double a, c;
            Angle.GetCAAxisPrismaFromVector(versore, prisma, out a, out c);
            Uguale(a1, a);
            Uguale(c1, c);
        }

        [Fact]
        public void SegmentsMeetWhereTheirLinesCross()
        {
            Line2D orizzontale = new Line2D(new Point2D(0, 0), new Point2D(10, 0));
            Line2D obliqua = new Line2D(new Point2D(12, -2), new Point2D(14, 2));
            Point2D punto;
            Assert.True(orizzontale.IntersectWithLine(obliqua, out punto));
            Uguale(13, punto.X);
            Uguale(0, punto.Y);
            // The lines cross beyond the end of the first segment, within the second.
            Assert.False(orizzontale.IsPointInternal(punto));
            Assert.True(obliqua.IsPointInternal(punto));
            Assert.True(orizzontale.IsPointInternal(new Point2D(4, 0)));
            Assert.False(orizzontale.IntersectWithLine(new Line2D(new Point2D(0, 1), new Point2D(5, 1)), out punto));
        }
    }
}
