using System;
using System.Globalization;
using System.IO;

namespace RalneVo.ClassLibraries
{
    public static partial class Utility
    {
        /// <summary>
        /// Save status of a program file: it changes each time the file is saved (0 when the file is missing)
        /// </summary>
        public static bool FilePrinefenCadInfoSave(string path, out long status)
        {
            status = 0;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return false;
            status = File.GetLastWriteTimeUtc(path).Ticks;
            return true;
        }

        /// <summary>
        /// Information of a program file: its date; the dimensions, the angles, the variables and the unit of its
        /// header are read by the CAD system (StandardOptim's CadOptiClass), so here they stay empty
        /// </summary>
        public static bool FileEvolutionInfo(string path, out string lastUpdated, out double length, out double height, out double thickness,
            out double hAngle, out double vAngle, out double rAngle, out int numVars, out measureUnit unit, VariableList variables)
        {
            lastUpdated = string.Empty;
            length = height = thickness = hAngle = vAngle = rAngle = 0;
            numVars = 0;
            unit = measureUnit.Millimeter;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return false;
            lastUpdated = File.GetLastWriteTime(path).ToString(CultureInfo.InvariantCulture);
            numVars = variables == null ? 0 : variables.Count;
            return true;
        }
    }
}
