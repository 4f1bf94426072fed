// Stand-in for the Tao OpenGL binding's Windows part (a renderer: a plain stand-in, not rebuilt). The GL
// control paints nothing of its own; the GDI/WGL font calls hand out handles and build no glyphs.
using System;
using System.Windows.Forms;

namespace Tao.Platform.Windows
{
    /// <summary>The control the previews draw into: a plain control that raises Paint and draws nothing itself.</summary>
    public class SimpleOpenGlControl : UserControl
    {
        public byte AccumBits { get; set; }
        public byte ColorBits { get; set; }
        public byte DepthBits { get; set; }
        public byte StencilBits { get; set; }
        public bool AutoCheckErrors { get; set; }
        public bool AutoFinish { get; set; }
        public bool AutoMakeCurrent { get; set; }
        public bool AutoSwapBuffers { get; set; }

        public void InitializeContexts() { }
        public void MakeCurrent() { }
        public void SwapBuffers() { }
    }

    /// <summary>GDI calls used to build GL fonts.</summary>
    public static class Gdi
    {
        public const int FW_BOLD = 700;
        public const int ANSI_CHARSET = 0;
        public const int OUT_TT_PRECIS = 4;
        public const int CLIP_DEFAULT_PRECIS = 0;
        public const int ANTIALIASED_QUALITY = 4;
        public const int FF_DONTCARE = 0;
        public const int DEFAULT_PITCH = 0;
        public const int WGL_FONT_POLYGONS = 1;

        /// <summary>Size of a glyph; the stand-in builds no glyphs, so they stay zero.</summary>
        public struct GLYPHMETRICSFLOAT
        {
            public float gmfBlackBoxY;
            public float gmfCellIncX;
        }

        private static int _nextHandle = 1;
        private static IntPtr _selected = IntPtr.Zero;

        public static IntPtr CreateFont(int height, int width, int escapement, int orientation, int weight, bool italic, bool underline,
            bool strikeOut, int charSet, int outputPrecision, int clipPrecision, int quality, int pitchAndFamily, string faceName)
            => new IntPtr(_nextHandle++);

        /// <summary>Selects the object and hands back the one selected before.</summary>
        public static IntPtr SelectObject(IntPtr hdc, IntPtr obj)
        {
            IntPtr old = _selected;
            _selected = obj;
            return old;
        }

        public static bool DeleteObject(IntPtr obj) => obj != IntPtr.Zero;
    }

    /// <summary>WGL font calls: the display lists stay empty.</summary>
    public static class Wgl
    {
        public static bool wglUseFontBitmapsA(IntPtr hdc, int first, int count, int listBase) => true;

        public static bool wglUseFontOutlinesA(IntPtr hdc, int first, int count, int listBase, float deviation, float extrusion, int format,
            Gdi.GLYPHMETRICSFLOAT[] glyphMetrics) => true;
    }

    /// <summary>User32 calls: the device context of a window is named by its handle, and nothing is held to release.</summary>
    public static class User
    {
        public static IntPtr GetDC(IntPtr windowHandle) => windowHandle;

        public static bool ReleaseDC(IntPtr windowHandle, IntPtr deviceContext) => true;
    }
}
