/*
 * Holds the minimum and maximum of each axis X, Y, Z, A and B, plus profileLength, as public
 * fields. The copy constructor copies all eleven fields one by one, which matches a plain struct
 * assignment.
 */
namespace RalneVo.ElabSpline.v2
{
  public struct IngombriProfilo5Ax
  {
    public double minX;
    public double minY;
    public double minZ;
    public double minA;
    public double minB;
    public double maxX;
    public double maxY;
    public double maxZ;
    public double maxA;
    public double maxB;
    public double profileLength;

    public IngombriProfilo5Ax(IngombriProfilo5Ax copyFrom)
    {
      minX = copyFrom.minX;
      minY = copyFrom.minY;
      minZ = copyFrom.minZ;
      minA = copyFrom.minA;
      minB = copyFrom.minB;
      maxX = copyFrom.maxX;
      maxY = copyFrom.maxY;
      maxZ = copyFrom.maxZ;
      maxA = copyFrom.maxA;
      maxB = copyFrom.maxB;
      profileLength = copyFrom.profileLength;
    }
  }
}
