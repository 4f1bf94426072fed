using System.Drawing;

namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Image helpers
    /// </summary>
    public static class ImageProcessing
    {
        /// <summary>
        /// A copy of the image drawn to the given size
        /// </summary>
        public static Bitmap StretchImage(Bitmap image, int width, int height)
        {
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
                g.DrawImage(image, 0, 0, width, height);
            return result;
        }
    }
}
