/*
 * Groups one DatiAsseRT for each axis X, Y, Z, A and B. The properties return struct copies, so a
 * change means reading the axis, editing the copy and assigning it back; AsseX.dsInt = v does not
 * compile.
 */
namespace RalneVo.ElabSpline.v2
{
  struct DatiAssiRT
  {
    private DatiAsseRT _AsseX;
    private DatiAsseRT _AsseY;
    private DatiAsseRT _AsseZ;
    private DatiAsseRT _AsseA;
    private DatiAsseRT _AsseB;
    public DatiAsseRT AsseX
    {
      get { return _AsseX; }
      set { _AsseX = value; }
    }
    public DatiAsseRT AsseY
    {
      get { return _AsseY; }
      set { _AsseY = value; }
    }
    public DatiAsseRT AsseZ
    {
      get { return _AsseZ; }
      set { _AsseZ = value; }
    }
    public DatiAsseRT AsseA
    {
      get { return _AsseA; }
      set { _AsseA = value; }
    }
    public DatiAsseRT AsseB
    {
      get { return _AsseB; }
      set { _AsseB = value; }
    }
  }
}
