/*
 * Groups one DatiAsse value for each of the axes X, Y, Z, A and B into a single value type. The
 * copy constructor fills each field through the matching property, and Clone goes through that
 * constructor, so the result equals a plain struct assignment.
 */
namespace RalneVo.ElabSpline.v2
{
  public struct DatiAssi
  {
    private DatiAsse _X;
    private DatiAsse _Y;
    private DatiAsse _Z;
    private DatiAsse _A;
    private DatiAsse _B;
    public DatiAsse AsseX
    {
      get { return _X; }
      set { _X = value; }
    }
    public DatiAsse AsseY
    {
      get { return _Y; }
      set { _Y = value; }
    }
    public DatiAsse AsseZ
    {
      get { return _Z; }
      set { _Z = value; }
    }
    public DatiAsse AsseA
    {
      get { return _A; }
      set { _A = value; }
    }
    public DatiAsse AsseB
    {
      get { return _B; }
      set { _B = value; }
    }

    public DatiAssi(DatiAsse x, DatiAsse y, DatiAsse z, DatiAsse a, DatiAsse b)
    {
      _X = x;
      _Y = y;
      _Z = z;
      _A = a;
      _B = b;
    }
    public DatiAssi(DatiAssi copyFrom)
    {
      _X = copyFrom.AsseX;
      _Y = copyFrom.AsseY;
      _Z = copyFrom.AsseZ;
      _A = copyFrom.AsseA;
      _B = copyFrom.AsseB;
    }
    public DatiAssi Clone()
    {
      return new DatiAssi(this);
    }
  }
}
