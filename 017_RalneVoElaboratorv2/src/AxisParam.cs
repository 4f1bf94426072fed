using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using RalneVo.ClassLibraries;
using RalneVo.DBConf.v2;

namespace RalneVo.Elaborator.v2
{
    /// <summary>
    /// The strokes, speeds and ramps of the axes of one group (head) of a machine, and the tests of
    /// the quotes against the strokes. A failed test leaves in ExtraLimitInfo the quote and the stroke.
    /// </summary>
    public class AxisParam
    {
        public int machineID;
        public int group;
        public Machine.MachineType machineType;
        public int toolMin;
        public int toolMax;

        public double limXneg, limXpos;
        public double limYneg, limYpos;
        public double limY2neg, limY2pos;
        public double limZneg, limZpos;
        public double limZ2neg, limZ2pos;
        public double limAneg, limApos;
        public double limCneg, limCpos;
        public double limBackMachineY, limBackMachineZ;

        public float velMaxX, velMaxY, velMaxZ, velMaxA, velMaxC;
        public float accMaxX, accMaxY, accMaxZ, accMaxA, accMaxC;
        public float decMaxX, decMaxY, decMaxZ, decMaxA, decMaxC;
        public float velMaxiX, velMaxiY, velMaxiZ, velMaxiA, velMaxiC;
        public float acciMaxX, acciMaxY, acciMaxZ, acciMaxA, acciMaxC;
        public float velMaxInterp, accInterp, decInterp;

        private string _extraLimitInfo = string.Empty;

        public string ExtraLimitInfo
        {
            get { return _extraLimitInfo; }
        }

        public void ClearExtraLimitData()
        {
            _extraLimitInfo = string.Empty;
        }

        public bool TestLimiteX(double x)
        {
            return Test("X", x, limXneg, limXpos);
        }

        public bool TestLimiteY(double y)
        {
            return Test("Y", y, limYneg, limYpos);
        }

        public bool TestLimiteZ(double z)
        {
            return TestLimiteZ(z, false);
        }

        /// <summary>
        /// Z is tested on the stroke of Z, joined to the stroke of the second Z axis where that is enabled
        /// </summary>
        public bool TestLimiteZ(double z, bool enableZ2)
        {
            if (enableZ2 && limZ2pos > limZ2neg)
                return Test("Z", z, Math.Min(limZneg, limZ2neg), Math.Max(limZpos, limZ2pos));
            return Test("Z", z, limZneg, limZpos);
        }

        public bool TestLimiteA(double a)
        {
            return Test("A", a, limAneg, limApos);
        }

        public bool TestLimiteC(double c)
        {
            return Test("C", c, limCneg, limCpos);
        }

        /// <summary>
        /// The head, headHeight over the tool tip at z, must stay over the piece and its vices (minHeight)
        /// </summary>
        public bool TestLimitZHead(double headHeight, double minHeight, double z)
        {
            if (headHeight <= 0.0 || z + headHeight >= minHeight)
                return true;
            _extraLimitInfo = string.Format(CultureInfo.InvariantCulture, " (Z={0:0.###} + {1:0.###} < {2:0.###})", z, headHeight, minHeight);
            return false;
        }

        /// <summary>
        /// A tool (length, diameter) at y, z must not reach the back of the machine (limBackMachineY, limBackMachineZ)
        /// </summary>
        public bool TestCollisionBackMachine(double y, double z, double toolLength, double toolDiameter, ProgramInfo pgmInfo, ref bool skipNextError)
        {
            if (limBackMachineY == 0.0 || limBackMachineZ == 0.0)
                return true;
            if (y + toolDiameter / 2.0 <= limBackMachineY || z >= limBackMachineZ + toolLength)
                return true;
            _extraLimitInfo = string.Format(CultureInfo.InvariantCulture, " (Y={0:0.###} Z={1:0.###})", y, z);
            return false;
        }

        private bool Test(string axis, double value, double min, double max)
        {
            if (value >= min - 0.001 && value <= max + 0.001)
                return true;
            _extraLimitInfo = string.Format(CultureInfo.InvariantCulture, " ({0}={1:0.###} [{2:0.###} ; {3:0.###}])", axis, value, min, max);
            return false;
        }

        internal static AxisParam Read(XmlElement e)
        {
            AxisParam p = new AxisParam();
            p.machineID = (int)Number(e, "ID");
            p.group = Math.Max(1, (int)Number(e, "Group"));
            p.toolMin = (int)Number(e, "ToolMin");
            p.toolMax = (int)Number(e, "ToolMax");
            if (e.HasAttribute("Type"))
                p.machineType = (Machine.MachineType)Enum.Parse(typeof(Machine.MachineType), e.GetAttribute("Type"), true);
            foreach (System.Reflection.FieldInfo f in typeof(AxisParam).GetFields())
            {
                if (f.FieldType == typeof(double) && e.HasAttribute(f.Name))
                    f.SetValue(p, Number(e, f.Name));
                else if (f.FieldType == typeof(float) && e.HasAttribute(f.Name))
                    f.SetValue(p, (float)Number(e, f.Name));
            }
            return p;
        }

        private static double Number(XmlElement e, string name)
        {
            return e.HasAttribute(name) ? Conversion.StringToDouble(e.GetAttribute(name)) : 0.0;
        }
    }

    /// <summary>
    /// The axis limits of the machines of the line, one AxisParam a machine group, read from
    /// AxisLimits.xml in the Tecno directory
    /// </summary>
    public class AxisLimits
    {
        private readonly List<AxisParam> _limits = new List<AxisParam>();
        private AxisParam _actual;

        public bool Load()
        {
            _limits.Clear();
            _actual = null;
            string file = Path.Combine(PrinefenIni.GetDirTecno(), "AxisLimits.xml");
            if (!File.Exists(file))
                return false;
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlNode n in doc.DocumentElement.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                if (e != null && e.Name == "Machine")
                    _limits.Add(AxisParam.Read(e));
            }
            return _limits.Count > 0;
        }

        public int Count
        {
            get { return _limits.Count; }
        }

        /// <summary>
        /// The limits of the machine group that holds the tool position; null if none holds it
        /// </summary>
        public AxisParam GetToolLimitsFromPosition(int toolPos)
        {
            foreach (AxisParam p in _limits)
            {
                if (toolPos >= p.toolMin && toolPos <= p.toolMax)
                    return _actual = p;
            }
            return null;
        }

        public AxisParam GetMachineLimits(int machineID)
        {
            return GetMachineLimits(machineID, 1);
        }

        public AxisParam GetMachineLimits(int machineID, int group)
        {
            foreach (AxisParam p in _limits)
            {
                if (p.machineID == machineID && p.group == group)
                    return _actual = p;
            }
            return null;
        }

        /// <summary>
        /// The limits last asked for, else those of the first machine
        /// </summary>
        public AxisParam GetActualLimits()
        {
            if (_actual == null && _limits.Count > 0)
                _actual = _limits[0];
            return _actual;
        }
    }
}
