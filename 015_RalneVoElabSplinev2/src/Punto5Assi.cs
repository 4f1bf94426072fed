/*
 * Represents a five-axis point: a Point3D for X, Y and Z, the rotary values A and B, and PosOrig.
 * The == operator compares with tolerances, and + and - work axis by axis. Read and Write use a
 * fixed binary layout. The same file declares the per-point Vel, Ac and TipoPunto record and the
 * enums for operative codes, point kinds and correction kinds.
 */
using System;
using RalneVo.PrinefenMath;
using System.IO;

namespace RalneVo.ElabSpline.v2
{
  public struct Punto5Assi
  {
    public Point3D PointXYZ;
    public double A;
    public double B;

    /// <summary>
    /// Kept by the copy constructor and by the binary format. == ignores it, and + and - always
    /// leave it 0 in their result.
    /// </summary>
    public int PosOrig;

    public Punto5Assi(Punto5Assi copyFrom)
    {
      PointXYZ = new Point3D(copyFrom.PointXYZ);
      A = copyFrom.A;
      B = copyFrom.B;
      PosOrig = copyFrom.PosOrig;
    }

    /// <summary>
    /// Points count as equal when their XYZ distance is below 0.0001 and A and B each differ by
    /// less than 0.001. This test is not transitive: with X at 0, 0.00006 and 0.00012, each
    /// neighbouring pair matches but the two ends do not.
    /// </summary>
    public static bool operator ==(Punto5Assi p1, Punto5Assi p2)
    {
      return Math.Abs(Point3D.DistanceFromPoint(p1.PointXYZ, p2.PointXYZ)) < 0.0001 &&
             Math.Abs(p1.A - p2.A) < 0.001 && Math.Abs(p1.B - p2.B) < 0.001;
    }
    public static bool operator !=(Punto5Assi p1, Punto5Assi p2)
    {
      return !(p1 == p2);
    }
    public static Punto5Assi operator +(Punto5Assi p1, Punto5Assi p2)
    {
      Punto5Assi result = new Punto5Assi();
      result.PointXYZ = p1.PointXYZ + p2.PointXYZ;
      result.A = p1.A + p2.A;
      result.B = p1.B + p2.B;
      return result;
    }
    public static Punto5Assi operator -(Punto5Assi p1, Punto5Assi p2)
    {
      Punto5Assi result = new Punto5Assi();
      result.PointXYZ = p1.PointXYZ - p2.PointXYZ;
      result.A = p1.A - p2.A;
      result.B = p1.B - p2.B;
      return result;
    }

    /// <summary>
    /// Reads X, Y, Z, A and B as doubles, then PosOrig as an Int32, 44 bytes in all, in the same
    /// order Write emits them, so the two methods must change together. Because Punto5Assi is a
    /// struct, calling Read on a copy, such as a List indexer result, leaves the stored point
    /// unchanged.
    /// </summary>
    public void Read(BinaryReader br)
    {
      PointXYZ.X = br.ReadDouble();
      PointXYZ.Y = br.ReadDouble();
      PointXYZ.Z = br.ReadDouble();
      A = br.ReadDouble();
      B = br.ReadDouble();
      PosOrig = br.ReadInt32();
    }

    public void Write(BinaryWriter bw)
    {
      bw.Write(PointXYZ.X);
      bw.Write(PointXYZ.Y);
      bw.Write(PointXYZ.Z);
      bw.Write(A);
      bw.Write(B);
      bw.Write(PosOrig);
    }
    public override bool Equals(object obj)
    {
      return base.Equals(obj);
    }
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }
    public override string ToString()
    {
      return "X=" + PointXYZ.X + ";Y=" + PointXYZ.Y +
             ";Z=" + PointXYZ.Z + ";A=" + A + ";B=" + B;
    }
  }

  struct DatiAggiuntiviPunto5Assi
  {
    public float Vel;
    public double Ac;

    public EnumTipoPoint TipoPunto;

    public DatiAggiuntiviPunto5Assi(DatiAggiuntiviPunto5Assi copyFrom)
    {
      Vel = copyFrom.Vel;
      Ac = copyFrom.Ac;
      TipoPunto = copyFrom.TipoPunto;
    }
  }

  public enum EnumOperativeCode
  {
    Rapido = 0,
    Linea = 1,
    ArcoCW = 2,
    ArcoCCW = 3,
    ForzaArresto = 9,
    IniziaCorrezione = 29,
    FinisciCorrezione = 40,
    Intestazione = 150,
    ForzaRaccordo = 910,
    RapidoTemporaneo = 1000,
    FineIso = -1
  }

  public enum EnumTipoPoint
  {
    NulloPerFinale,
    ArrestoPerFinale,
    Iniziale,
    Angoloso,
    Raccordo,
    Finale,
    Isolato,
    AngolosoForzato,
    Inv,
    FineMatrice
  }

  public enum EnumTipoCorrection
  {
    Nothing,
    NoCorrectedPoint,
    CorrectedPoint,
    ExternalAnglePoint
  }
}
