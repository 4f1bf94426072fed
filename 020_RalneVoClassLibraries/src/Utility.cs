using System;
using System.Drawing;
using System.IO;

namespace RalneVo.ClassLibraries
{
    public static partial class Utility
    {
        /// <summary>
        /// An image of the tecnology collection (System\Tecno\img), null when it has none of this name
        /// </summary>
        public static Image GetTecnoImage(string imageName)
        {
            string path = (TpaIni.GetDirTecno() + "\\img\\" + imageName.TrimStart('\\')).Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
                return null;
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
        }
    }
}
