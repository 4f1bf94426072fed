/*
 * Draws text in OpenGL as outline glyphs built from a Windows font. The constructor records the
 * font size and calls BuildFont. BuildFont creates a GDI font on the window's device context and
 * turns character codes 0 to 255 into 256 consecutive display lists starting at fontbase. Print
 * scales by the requested or stored size and plays those lists, one per character byte. Display
 * lists belong to a GL context, so that context must be current both when building and when
 * printing.
 */
namespace RalneVo.CadPanel3d.v2
{
    using System;
    using System.Drawing;
    using Tao.OpenGl;
    using Tao.Platform.Windows;

    internal class GLFont
    {
        private IntPtr hDC;
        /// <summary>
        /// Receives the per-glyph metrics that wglUseFontOutlinesA writes for all 256 characters.
        /// </summary>
        private Gdi.GLYPHMETRICSFLOAT[] gmf = new Gdi.GLYPHMETRICSFLOAT[0x100];
        private int fontbase;
        private float fontSize;

        public GLFont(IntPtr handle, Font font)
        {
            this.fontSize = font.Size;
            this.KillFont();
            this.BuildFont(handle, font);
        }

        /// <summary>
        /// Multiplies in 64 bits before dividing, so number times numerator cannot overflow an int;
        /// the quotient is truncated toward zero.
        /// </summary>
        private int MulDiv(int number, int numerator, int denominator)
        {
            return (int) ((((long) number) * numerator) / denominator);
        }

        internal void Print(string text, float size)
        {
            if ((text != null) && (text.Length != 0))
            {
                // A size of zero falls back to the point size captured in the constructor.
                float scale = (size == 0f) ? this.fontSize : size;
                float width = 0f;
                float height = 0f;
                int index = 0;
                Gl.glPushMatrix();
                Gl.glScalef(scale, scale, scale);
                Gl.glTranslatef(-width / 2f, -height, 0f);
                // The list base is saved under the list attribute bit and restored by glPopAttrib,
                // so later glCallLists users are not offset by fontbase.
                Gl.glPushAttrib(Gl.GL_LIST_BIT);
                Gl.glListBase(this.fontbase);
                // Each char is cast to a byte, so only its low 8 bits pick the list; for example,
                // code 0x141 plays list fontbase plus 0x41.
                byte[] lists = new byte[text.Length];
                for (index = 0; index < text.Length; index++)
                {
                    lists[index] = (byte) text[index];
                }
                Gl.glCallLists(text.Length, Gl.GL_UNSIGNED_BYTE, lists);
                Gl.glPopAttrib();
                Gl.glPopMatrix();
            }
        }

        private void BuildFont(IntPtr handle, Font font)
        {
            this.hDC = User.GetDC(handle);
            // A negative height asks GDI for character height rather than cell height. For a font
            // with Height 16 and Size 12 this gives -(16*96/12) = -128.
            int height = -this.MulDiv(font.Height, 0x60, (int) font.Size);
            this.fontbase = Gl.glGenLists(0x100);
            IntPtr hfont = Gdi.CreateFont(height, 0, 0, 0, Gdi.FW_BOLD, font.Italic, font.Underline, font.Strikeout, Gdi.ANSI_CHARSET, Gdi.OUT_TT_PRECIS, Gdi.CLIP_DEFAULT_PRECIS, Gdi.ANTIALIASED_QUALITY, Gdi.FF_DONTCARE | Gdi.DEFAULT_PITCH, font.Name);
            IntPtr oldFont = Gdi.SelectObject(this.hDC, hfont);
            // On failure, the 256 lists reserved above are deleted. The font is still deselected
            // and the DC released below either way.
            if (!Wgl.wglUseFontOutlinesA(this.hDC, 0, 0x100, this.fontbase, 0f, 0f, Gdi.WGL_FONT_POLYGONS, this.gmf))
            {
                this.KillFont();
            }
            Gdi.SelectObject(this.hDC, oldFont);
            Gdi.DeleteObject(hfont);
            User.ReleaseDC(handle, this.hDC);
        }

        /// <summary>
        /// Frees the 256 lists only when fontbase is nonzero. In the constructor it is still zero,
        /// so that call does nothing.
        /// </summary>
        private void KillFont()
        {
            if (this.fontbase != 0)
            {
                Gl.glDeleteLists(this.fontbase, 0x100);
            }
        }
    }
}
