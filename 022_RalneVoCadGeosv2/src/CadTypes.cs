/*
 * The C-style geometry records of the CAD parts (lower-case fields), as 009, 015 and 017 read them.
 */
namespace RalneVo.CadGeos.v2
{
    /// <summary>Direction of an arc: the value that CAD_ARC3D.dir holds.</summary>
    public enum ArcType
    {
        ARCO_C_ORARIO = 0,
        ARCO_C_ANTIORARIO = 1
    }

    /// <summary>How GeoLinearizeArc reads its error: an absolute chord error, in the units of the arc.</summary>
    public enum ESPERROR
    {
        ESP_ERRASSOLUTO = 1
    }

    public enum CAD_ANGLE
    {
        CAD_ANGLE_GRAD,
        CAD_ROT_ZYX
    }

    public struct CAD_PNT2D
    {
        public double x;
        public double y;

        public CAD_PNT2D(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct CAD_PNT3D
    {
        public double x;
        public double y;
        public double z;

        public CAD_PNT3D(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public void PntReset()
        {
            x = 0;
            y = 0;
            z = 0;
        }
    }

    /// <summary>
    /// An arc in the XY plane from start to end around center, with a helix in Z from start.z to
    /// end.z; dir is an ArcType. The same start and end make a full turn.
    /// </summary>
    public struct CAD_ARC3D
    {
        public CAD_PNT3D start;
        public CAD_PNT3D end;
        public CAD_PNT2D center;
        public short dir;

        public CAD_ARC3D(CAD_PNT3D start, CAD_PNT3D end, CAD_PNT2D center, short dir)
        {
            this.start = start;
            this.end = end;
            this.center = center;
            this.dir = dir;
        }
    }

    /// <summary>An arc in space: its centre and radius.</summary>
    public struct CAD_ARCSPACE
    {
        public CAD_PNT3D center;
        public double radius;

        public void ArcReset()
        {
            center.PntReset();
            radius = 0;
        }
    }

    /// <summary>A face given by three points; sx is 1 for a left-handed face.</summary>
    public struct CAD_FACE3D
    {
        public short sx;
        public CAD_PNT3D p1;
        public CAD_PNT3D p2;
        public CAD_PNT3D p3;

        public CAD_FACE3D(short sx, CAD_PNT3D p1, CAD_PNT3D p2, CAD_PNT3D p3)
        {
            this.sx = sx;
            this.p1 = p1;
            this.p2 = p2;
            this.p3 = p3;
        }
    }
}
