// Stand-in for the Tao OpenGL binding (a renderer: a plain stand-in, not rebuilt). The Gl and Glu calls the
// previews make draw nothing. The transform state (viewport, matrix stacks), enable flags, list and texture
// names are kept, so that glGet*, glIsEnabled and gluUnProject answer from what the code set.
using System;
using System.Collections.Generic;

namespace Tao.OpenGl
{
    /// <summary>OpenGL functions and constants as called by the previews.</summary>
    public static class Gl
    {
        public const int GL_FALSE = 0;
        public const int GL_TRUE = 1;
        public const int GL_LINE_LOOP = 0x0002;
        public const int GL_SRC_ALPHA = 0x0302;
        public const int GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const int GL_DEPTH_TEST = 0x0B71;
        public const int GL_VIEWPORT = 0x0BA2;
        public const int GL_MODELVIEW_MATRIX = 0x0BA6;
        public const int GL_PROJECTION_MATRIX = 0x0BA7;
        public const int GL_BLEND = 0x0BE2;
        public const int GL_PERSPECTIVE_CORRECTION_HINT = 0x0C50;
        public const int GL_TEXTURE_2D = 0x0DE1;
        public const int GL_NICEST = 0x1102;
        public const int GL_UNSIGNED_BYTE = 0x1401;
        public const int GL_UNSIGNED_INT = 0x1405;
        public const int GL_DOUBLE = 0x140A;
        public const int GL_MODELVIEW = 0x1700;
        public const int GL_PROJECTION = 0x1701;
        public const int GL_FLAT = 0x1D00;
        public const int GL_SMOOTH = 0x1D01;
        public const int GL_MODULATE = 0x2100;
        public const int GL_TEXTURE_ENV_MODE = 0x2200;
        public const int GL_TEXTURE_ENV = 0x2300;
        public const int GL_LINEAR = 0x2601;
        public const int GL_LINEAR_MIPMAP_NEAREST = 0x2701;
        public const int GL_TEXTURE_MAG_FILTER = 0x2800;
        public const int GL_TEXTURE_MIN_FILTER = 0x2801;
        public const int GL_VERTEX_ARRAY = 0x8074;
        public const int GL_BGR_EXT = 0x80E0;
        public const int GL_DEPTH_BUFFER_BIT = 0x00000100;
        public const int GL_COLOR_BUFFER_BIT = 0x00004000;
        public const int GL_LIST_BIT = 0x00020000;

        /// <summary>
        /// Starts as zeros, while OpenGL sets the viewport to the window size when a context is
        /// first made current. Until glViewport runs, gluUnProject given this viewport answers
        /// GL_FALSE.
        /// </summary>
        private static readonly int[] Viewport = new int[4];
        /// <summary>
        /// These fields are static, so all controls share this state, which OpenGL keeps per
        /// context.
        /// </summary>
        private static readonly Stack<double[]> ModelView = new Stack<double[]>(new[] { Identity() });
        private static readonly Stack<double[]> Projection = new Stack<double[]>(new[] { Identity() });
        /// <summary>
        /// Starts empty, so glIsEnabled answers GL_FALSE until glEnable is called, though OpenGL
        /// starts with GL_DITHER enabled.
        /// </summary>
        private static readonly HashSet<int> Enabled = new HashSet<int>();
        private static Stack<double[]> _current = ModelView;
        private static int _nextList = 1;
        private static int _nextTexture = 1;

        private static double[] Identity() => new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };

        /// <summary>The product a·b of two column-major 4x4 matrices.</summary>
        internal static double[] Product(double[] a, double[] b)
        {
            var r = new double[16];
            for (int col = 0; col < 4; col++)
                for (int row = 0; row < 4; row++)
                {
                    double sum = 0;
                    for (int k = 0; k < 4; k++) sum += a[k * 4 + row] * b[col * 4 + k];
                    r[col * 4 + row] = sum;
                }
            return r;
        }

        /// <summary>Multiplies the current matrix by m, as OpenGL does.</summary>
        private static void Multiply(double[] m) => _current.Push(Product(_current.Pop(), m));

        public static void glViewport(int x, int y, int width, int height) { Viewport[0] = x; Viewport[1] = y; Viewport[2] = width; Viewport[3] = height; }
        /// <summary>
        /// Any mode but GL_PROJECTION selects the modelview stack, while OpenGL also has a texture
        /// stack and refuses unknown modes.
        /// </summary>
        public static void glMatrixMode(int mode) { _current = mode == GL_PROJECTION ? Projection : ModelView; }
        public static void glLoadIdentity() { _current.Pop(); _current.Push(Identity()); }
        public static void glPushMatrix() { _current.Push((double[])_current.Peek().Clone()); }
        /// <summary>
        /// The last matrix is kept without the GL_STACK_UNDERFLOW error that OpenGL records, and
        /// pushes have no depth limit here.
        /// </summary>
        public static void glPopMatrix() { if (_current.Count > 1) _current.Pop(); }

        public static void glOrtho(double left, double right, double bottom, double top, double zNear, double zFar)
        {
            // Equal bounds are not refused with GL_INVALID_VALUE as in OpenGL. The division puts
            // infinities or NaN into the current matrix.
            Multiply(new[]
            {
                2 / (right - left), 0, 0, 0,
                0, 2 / (top - bottom), 0, 0,
                0, 0, -2 / (zFar - zNear), 0,
                -(right + left) / (right - left), -(top + bottom) / (top - bottom), -(zFar + zNear) / (zFar - zNear), 1
            });
        }

        public static void glTranslated(double x, double y, double z) => Multiply(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, x, y, z, 1 });
        public static void glTranslatef(float x, float y, float z) => glTranslated(x, y, z);
        public static void glScalef(float x, float y, float z) => Multiply(new double[] { x, 0, 0, 0, 0, y, 0, 0, 0, 0, z, 0, 0, 0, 0, 1 });

        public static void glRotatef(float angle, float x, float y, float z)
        {
            double len = Math.Sqrt(x * x + y * y + z * z);
            if (len == 0) return;
            double a = angle * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a), ux = x / len, uy = y / len, uz = z / len;
            Multiply(new[]
            {
                ux * ux * (1 - c) + c, uy * ux * (1 - c) + uz * s, ux * uz * (1 - c) - uy * s, 0,
                ux * uy * (1 - c) - uz * s, uy * uy * (1 - c) + c, uy * uz * (1 - c) + ux * s, 0,
                ux * uz * (1 - c) + uy * s, uy * uz * (1 - c) - ux * s, uz * uz * (1 - c) + c, 0,
                0, 0, 0, 1
            });
        }

        public static void glGetDoublev(int pname, double[] parameters)
        {
            // Only these two matrices are answered, and in glGetIntegerv only GL_VIEWPORT. Other
            // names leave parameters unchanged, where OpenGL writes that state.
            double[] m = pname == GL_PROJECTION_MATRIX ? Projection.Peek() : pname == GL_MODELVIEW_MATRIX ? ModelView.Peek() : null;
            if (m != null) Array.Copy(m, parameters, Math.Min(16, parameters.Length));
        }

        public static void glGetIntegerv(int pname, int[] parameters)
        {
            if (pname == GL_VIEWPORT) Array.Copy(Viewport, parameters, Math.Min(4, parameters.Length));
        }

        public static void glEnable(int cap) => Enabled.Add(cap);
        public static void glDisable(int cap) => Enabled.Remove(cap);
        public static int glIsEnabled(int cap) => Enabled.Contains(cap) ? GL_TRUE : GL_FALSE;

        public static int glGenLists(int range)
        {
            int first = _nextList;
            // A negative range is not refused with GL_INVALID_VALUE as in OpenGL. Names are never
            // reused, since glDeleteLists does nothing here.
            _nextList += range;
            return first;
        }

        public static void glGenTextures(int n, out int textures) { textures = _nextTexture; _nextTexture += n; }

        // Drawing: nothing is drawn.
        public static void glDeleteLists(int list, int range) { }
        public static void glListBase(int listBase) { }
        public static void glCallLists(int n, int type, object lists) { }
        public static void glBegin(int mode) { }
        public static void glEnd() { }
        public static void glVertex3d(double x, double y, double z) { }
        public static void glTexCoord2d(double s, double t) { }
        public static void glColor3ub(byte red, byte green, byte blue) { }
        public static void glColor4ub(byte red, byte green, byte blue, byte alpha) { }
        public static void glClear(int mask) { }
        public static void glClearColor(float red, float green, float blue, float alpha) { }
        public static void glClearDepth(double depth) { }
        public static void glBlendFunc(int sfactor, int dfactor) { }
        public static void glBindTexture(int target, int texture) { }
        public static void glTexParameteri(int target, int pname, int param) { }
        public static void glTexEnvf(int target, int pname, float param) { }
        public static void glHint(int target, int mode) { }
        public static void glShadeModel(int mode) { }
        public static void glPushAttrib(int mask) { }
        public static void glPopAttrib() { }
        public static void glEnableClientState(int array) { }
        public static void glDisableClientState(int array) { }
        public static void glVertexPointer(int size, int type, int stride, object pointer) { }
        public static void glDrawElements(int mode, int count, int type, object indices) { }
        public static void glFinish() { }
    }

    /// <summary>GLU functions as called by the previews.</summary>
    public static class Glu
    {
        public const int GLU_TESS_BEGIN = 100100;
        public const int GLU_TESS_VERTEX = 100101;
        public const int GLU_TESS_END = 100102;

        /// <summary>Handle of a tessellator.</summary>
        public struct GLUtesselator
        {
            internal IntPtr Data;
        }

        private static int _nextTess = 1;

        public static GLUtesselator gluNewTess() => new GLUtesselator { Data = new IntPtr(_nextTess++) };

        public delegate void TessBeginCallback(int type);
        public delegate void TessVertexCallback(IntPtr vertexData);
        public delegate void TessEndCallback();

        // Tessellation and mipmaps: nothing is drawn.
        public static void gluTessCallback(GLUtesselator tess, int which, TessBeginCallback func) { }
        public static void gluTessCallback(GLUtesselator tess, int which, TessVertexCallback func) { }
        public static void gluTessCallback(GLUtesselator tess, int which, TessEndCallback func) { }
        public static void gluTessBeginPolygon(GLUtesselator tess, IntPtr data) { }
        public static void gluTessBeginContour(GLUtesselator tess) { }
        public static void gluTessVertex(GLUtesselator tess, double[] location, IntPtr data) { }
        public static void gluTessEndContour(GLUtesselator tess) { }
        public static void gluTessEndPolygon(GLUtesselator tess) { }
        public static int gluBuild2DMipmaps(int target, int internalFormat, int width, int height, int format, int type, IntPtr data) => 0;

        /// <summary>Maps window coordinates back to object coordinates through the given matrices and viewport.</summary>
        public static int gluUnProject(double winX, double winY, double winZ, double[] modelMatrix, double[] projMatrix, int[] viewport,
            out double objX, out double objY, out double objZ)
        {
            objX = objY = objZ = 0;
            double[] inv = Invert(Gl.Product(projMatrix, modelMatrix));
            // A zero viewport size gives GL_FALSE here, whereas GLU does not test it before
            // dividing by it.
            if (inv == null || viewport[2] == 0 || viewport[3] == 0) return Gl.GL_FALSE;
            double x = (winX - viewport[0]) * 2 / viewport[2] - 1, y = (winY - viewport[1]) * 2 / viewport[3] - 1, z = winZ * 2 - 1;
            double ox = inv[0] * x + inv[4] * y + inv[8] * z + inv[12];
            double oy = inv[1] * x + inv[5] * y + inv[9] * z + inv[13];
            double oz = inv[2] * x + inv[6] * y + inv[10] * z + inv[14];
            double ow = inv[3] * x + inv[7] * y + inv[11] * z + inv[15];
            if (ow == 0) return Gl.GL_FALSE;
            objX = ox / ow; objY = oy / ow; objZ = oz / ow;
            return Gl.GL_TRUE;
        }

        /// <summary>Inverse of a 4x4 matrix by Gauss-Jordan elimination; null when singular.</summary>
        private static double[] Invert(double[] m)
        {
            var a = new double[4, 8];
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++) a[r, c] = m[c * 4 + r];
                a[r, r + 4] = 1;
            }
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < 4; r++) if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col])) pivot = r;
                if (Math.Abs(a[pivot, col]) < 1e-12) return null;
                for (int c = 0; c < 8; c++) { double t = a[col, c]; a[col, c] = a[pivot, c]; a[pivot, c] = t; }
                double d = a[col, col];
                for (int c = 0; c < 8; c++) a[col, c] /= d;
                for (int r = 0; r < 4; r++)
                {
                    if (r == col || a[r, col] == 0) continue;
                    double f = a[r, col];
                    for (int c = 0; c < 8; c++) a[r, c] -= f * a[col, c];
                }
            }
            var inv = new double[16];
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++) inv[c * 4 + r] = a[r, c + 4];
            return inv;
        }
    }
}
