using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace RalneVo.ClassLibraries
{
    public static partial class Utility
    {
        /// <summary>
        /// Reads the header of a .CNC program: a text file that starts with the lines
        /// "KEY=value" up to the first line "[PROGRAM]": COMMENT, L, H, S, OFFX, OFFY, OFFZ, OUTFIT,
        /// UNIT (0 mm, 1 inch), NPPS (numbers parted by ','), COMPBY (the optimize settings it was
        /// compiled with) and one "VAR#n=value;description" a variable. False when the file is missing.
        /// </summary>
        public static bool FileEvolutionInfo(string fileName, out string comment, out double l, out double h, out double s,
            out double offsetX, out double offsetY, out double offsetZ, out int outfit, out measureUnit unit,
            VariableList variables, out int[] npps, out string compiledBy)
        {
            comment = compiledBy = string.Empty;
            l = h = s = offsetX = offsetY = offsetZ = 0.0;
            outfit = 0;
            unit = measureUnit.Millimeter;
            npps = new int[0];
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return false;

            foreach (string line in File.ReadAllLines(fileName))
            {
                string text = line.Trim();
                if (text.StartsWith("[PROGRAM]", StringComparison.OrdinalIgnoreCase))
                    break;
                int eq = text.IndexOf('=');
                if (eq < 1)
                    continue;
                string key = text.Substring(0, eq).Trim().ToUpperInvariant();
                string value = text.Substring(eq + 1).Trim();
                switch (key)
                {
                    case "COMMENT": comment = value; break;
                    case "L": l = Conversion.StringToDouble(value); break;
                    case "H": h = Conversion.StringToDouble(value); break;
                    case "S": s = Conversion.StringToDouble(value); break;
                    case "OFFX": offsetX = Conversion.StringToDouble(value); break;
                    case "OFFY": offsetY = Conversion.StringToDouble(value); break;
                    case "OFFZ": offsetZ = Conversion.StringToDouble(value); break;
                    case "OUTFIT": outfit = Conversion.StringToInt(value); break;
                    case "UNIT": unit = Conversion.StringToInt(value) == 0 ? measureUnit.Millimeter : measureUnit.Inch; break;
                    case "COMPBY": compiledBy = value; break;
                    case "NPPS":
                        List<int> numbers = new List<int>();
                        foreach (string n in value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                            numbers.Add(Conversion.StringToInt(n));
                        npps = numbers.ToArray();
                        break;
                    default:
                        if (key.StartsWith("VAR#") && variables != null)
                        {
                            string[] parts = value.Split(new char[] { ';' }, 2);
                            Variable v = new Variable();
                            v.number = Conversion.StringToInt(key.Substring(4));
                            v.Value = parts[0];
                            v.Description = parts.Length > 1 ? parts[1] : string.Empty;
                            v.KindOf = Conversion.IsValidNumericValue(v.Value) ? enVarType.varREAL : enVarType.varSTRING;
                            variables.Add(v);
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// The measure unit of the product: MeasureUnit in the settings (0 mm, 1 inch)
        /// </summary>
        public static measureUnit GetMeasureUnit()
        {
            return TpaIni.GetIniLongInSection("TecnoPassAPerTe", "MeasureUnit", 0) == 0 ? measureUnit.Millimeter : measureUnit.Inch;
        }

        /// <summary>
        /// Length of the n-th tip holder of a tool unit, from the unit model (System\SimulModel\UnitModel\name.xml,
        /// attribute Length1, Length2, ... of its root); false when the unit or its length is missing
        /// </summary>
        public static bool GetToolUnit(string unitName, int n, out double length)
        {
            length = 0.0;
            if (string.IsNullOrEmpty(unitName))
                return false;
            string file = Path.Combine(Path.Combine(Path.Combine(TpaIni.GetDirSystem(), "SimulModel"), "UnitModel"), unitName + ".xml");
            if (!File.Exists(file))
                return false;
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            string value = doc.DocumentElement.GetAttribute("Length" + n);
            if (string.IsNullOrEmpty(value))
                return false;
            length = Conversion.StringToDouble(value);
            return true;
        }
    }
}
