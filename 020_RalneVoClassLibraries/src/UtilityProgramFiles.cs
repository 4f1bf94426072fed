using System;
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
        /// The header of a .CNC program without its NPPS and COMPBY entries
        /// </summary>
        public static bool FileEvolutionInfo(string path, out string comment, out double length, out double height, out double thickness,
            out double offsetX, out double offsetY, out double offsetZ, out int outfit, out measureUnit unit, VariableList variables)
        {
            int[] npps;
            string compiledBy;
            return FileEvolutionInfo(path, out comment, out length, out height, out thickness, out offsetX, out offsetY, out offsetZ,
                out outfit, out unit, variables, out npps, out compiledBy);
        }
    }
}
