using System;
using System.Collections;
using System.Drawing;
using System.IO;
using RalneVo.OpenGL.v2;
using Xunit;

public class EntityTests
{
    [Fact]
    public void ArcBecomesChordsWithinTheChordalErrorFromStartToEnd()
    {
        OGLArc arc = new OGLArc(0, 0, 0, 10, 0, 90, new double[] { 0, 0, 1 }, Color.Red);
        arc.UpdateRefinement(0.01f);
        float[,] v = arc.Vertices;
        int last = v.GetLength(0) - 1;

        Assert.True(last > 1);
        Assert.Equal(10, v[0, 0], 4);
        Assert.Equal(0, v[0, 1], 4);
        Assert.Equal(0, v[last, 0], 4);
        Assert.Equal(10, v[last, 1], 4);
        for (int i = 0; i < last; i++)
        {
            // the middle of each chord lies no farther than the error inside the arc
            double mx = (v[i, 0] + v[i + 1, 0]) / 2, my = (v[i, 1] + v[i + 1, 1]) / 2;
            Assert.True(10 - Math.Sqrt(mx * mx + my * my) <= 0.0101);
        }

        float minX = float.MaxValue, minY = float.MaxValue, minZ = float.MaxValue;
        float maxX = float.MinValue, maxY = float.MinValue, maxZ = float.MinValue;
        arc.BoundingBox(ref minX, ref minY, ref minZ, ref maxX, ref maxY, ref maxZ);
        Assert.Equal(new float[] { 0, 0, 0, 10, 10, 0 }, new[] { minX, minY, minZ, maxX, maxY, maxZ }, new Near());
    }

    [Fact]
    public void DxfArcDrawnWithItsNormalDownIsMirrored()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "0\nSECTION\n2\nENTITIES\n0\nARC\n8\n0\n10\n5\n20\n0\n30\n0\n40\n5\n50\n0\n51\n90\n230\n-1\n0\nENDSEC\n0\nEOF\n");
        ArrayList entities = new ArrayList();

        Assert.True(new Dxf("0").ReadDXF(file, entities));
        File.Delete(file);
        OGLArc arc = Assert.IsType<OGLArc>(Assert.Single(entities));
        // centre (5,0) seen from below is (-5,0); the arc runs from (-10,0) to (-5,5)
        Assert.Equal(-5, arc.CenterX);
        Assert.Equal(-10, arc.Vertices[0, 0], 4);
        Assert.Equal(-5, arc.Vertices[arc.Vertices.GetLength(0) - 1, 0], 4);
        Assert.Equal(5, arc.Vertices[arc.Vertices.GetLength(0) - 1, 1], 4);
        Assert.False(new Dxf("0").ReadDXF(file, entities));
    }

    private class Near : System.Collections.Generic.IEqualityComparer<float>
    {
        public bool Equals(float a, float b) { return Math.Abs(a - b) < 1e-4; }
        public int GetHashCode(float f) { return 0; }
    }
}
