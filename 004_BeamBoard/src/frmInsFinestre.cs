/*
 * Collects the size and position of one rectangular cut and previews it in an OpenGL panel. The
 * constructors, or the caller through the AG_ fields, supply starting values, and Load writes them
 * into the text boxes while AG_bPrimaVolta blocks the change handlers. After that, each edit calls
 * AggiungeUnSolco, which parses the fields, rebuilds mx and _mxExec, and repaints. The Paint
 * handler calls ReDraw, which fits the frame from SetFrameDimensions to the control and draws it
 * with every piece of each _mxExec record. On OK the parsed values are copied back into the AG_
 * fields for the caller to read.
 */
namespace BeamBoard
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using Tao.OpenGl;
    using Tao.Platform.Windows;
    using RalneVo.ClassLibraries;

    /// <summary>
    /// Hosts both the input controls and the OpenGL preview, so GL state, textures and font display
    /// lists live alongside the dialog's data fields.
    /// </summary>
    public class frmInsFinestre : Form
    {
        /// <summary>
        /// Only queues a repaint; the drawing itself happens later in ctrOGLSolchi_Paint through
        /// ReDraw.
        /// </summary>
        public void ReDrawAll()
        {
            ctrOGLSolchi.Invalidate();
        }

        /// <summary>
        /// Must run before the frame appears, because only this method sets _dimensionFrameSet,
        /// which RiduzioneInScala and ReDraw check before using the frame size or _piece.
        /// </summary>
        public void SetFrameDimensions(double Length, double Height, bool bAllineaSx, Point[] pinze)
        {
            // The extra 50 affects only the box used for fitting and centring, not the drawn
            // piece; for example, Height 1000 gives a fit height of 1050 while _piece is still
            // built 1000 high.
            _heightTotalFrame = Height + 50;
            _lengthTotalFrame = Length;
            _dimensionFrameSet = true;
            // _piece becomes the frame drawn first in ReDraw, and AggiungeUnSolco also hands it to
            // the MxRecord constructors.
            _piece = new Piece(Length, Height, true, false, false, _pieceOkColor, PieceOkEdgeColor, _pieceOkHighlightColor, pinze);
            ctrOGLSolchi.Invalidate();
        }
        /// <summary>
        /// Tries three locations in a fixed order and loads the first one that exists: the name as
        /// given, then Data under the working directory, then Data two levels up. Returns null for
        /// a null or empty name, or when none of the three exists.
        /// </summary>
        private static Bitmap LoadBMP(string fileName)
        {
            if (fileName == null || fileName == string.Empty)
            {
                return (Bitmap)null;
            }
            string sAnalisi = string.Format(@"Data{0}{1}", Path.DirectorySeparatorChar, fileName);
            // For "a.jpg" on Windows, the format yields "..\..\Data\a.jpg", with {0} as ".." and
            // {1} as the separator.
            string sAnalisi1 = string.Format(@"{0}{1}{0}{1}Data{1}{2}", @"..", Path.DirectorySeparatorChar, fileName);
            if (!File.Exists(fileName) && !File.Exists(sAnalisi) && !File.Exists(sAnalisi1))
            {
                return (Bitmap)null;
            }
            if (System.IO.File.Exists(fileName))
            {
                return new Bitmap(fileName);
            }
            else
            {
                if (File.Exists(sAnalisi))
                {
                    return new Bitmap(sAnalisi);
                }
                else
                {
                    if (File.Exists(sAnalisi1))
                    {
                        return new Bitmap(sAnalisi1);
                    }
                }
            }
            return (Bitmap)null;
        }
        /// <summary>
        /// Loads the two texture files into GL texture names stored in the static texture array. A
        /// GL context must be current, which is why the constructors call this only after
        /// InitializeContexts.
        /// </summary>
        private static void LoadGLTextures()
        {
            if (_textureFileName == null)
            {
                return;
            }
            for (int i = 0; i < 2; i++)
            {
                //Get the texture from a file and bind it to the current texture. 
                //Bind is like '.begin' - all changes to textures now affect this texture                
                using (Bitmap bmpAnalisi = LoadBMP(_textureFileName[i]))
                {
                    // Returning instead of continuing means that a missing first file also leaves
                    // the second slot without a generated texture name.
                    if (bmpAnalisi == null)
                    {
                        return;
                    }
                    // The flip reverses the row order, because GDI+ stores the top row first while
                    // OpenGL texture coordinates start at the bottom.
                    bmpAnalisi.RotateFlip(RotateFlipType.Rotate180FlipX);
                    Rectangle rectAnalisi = new Rectangle(0, 0, bmpAnalisi.Width, bmpAnalisi.Height);
                    // Locking as 24bppRgb lays the bytes out in blue, green, red order, which is
                    // why the upload below uses GL_BGR_EXT.
                    BitmapData bitmapDataAnalisi = bmpAnalisi.LockBits(rectAnalisi,
                    ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    // Create a texture handle. texturehandle carrier 'corpo' for texture
                    Gl.glGenTextures(1, out texture[i]);
                    // bind that handle. Bind = begin define texture
                    Gl.glBindTexture(Gl.GL_TEXTURE_2D, texture[i]);
                    // Modulate multiplies the texture by the current vertex colour, so a piece
                    // colour tints the wood image.
                    Gl.glTexEnvf(Gl.GL_TEXTURE_ENV, Gl.GL_TEXTURE_ENV_MODE, Gl.GL_MODULATE);
                    // The minifying filter samples mipmap levels, so the image is uploaded with
                    // gluBuild2DMipmaps rather than a single level; GLU also rescales
                    // non-power-of-two sizes while building them.
                    Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR_MIPMAP_NEAREST);
                    Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
                    Glu.gluBuild2DMipmaps(Gl.GL_TEXTURE_2D, 3, bmpAnalisi.Width, bmpAnalisi.Height,
                        Gl.GL_BGR_EXT, Gl.GL_UNSIGNED_BYTE, bitmapDataAnalisi.Scan0);
                    // The bitmap must stay locked until gluBuild2DMipmaps has copied the pixels
                    // from Scan0.
                    bmpAnalisi.UnlockBits(bitmapDataAnalisi);
                    bmpAnalisi.Dispose();
                }
            }
        }
        /// <summary>
        /// Sets alpha blending so translucent colours mix with what is already drawn, along with
        /// flat shading and a depth test that clears to the far value 1.0.
        /// </summary>
        private void GL_Init()
        {
            Gl.glEnable(Gl.GL_BLEND);
            Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
            Gl.glShadeModel(Gl.GL_FLAT);

            Gl.glClearDepth(1.0f);
            Gl.glEnable(Gl.GL_DEPTH_TEST);

            Gl.glHint(Gl.GL_PERSPECTIVE_CORRECTION_HINT, Gl.GL_NICEST);
        }

        /// <summary>
        /// Maps a window position to object coordinates on the near plane (depth 0) using the
        /// matrices and viewport currently set. Y is in OpenGL window coordinates, which count up
        /// from the bottom edge.
        /// </summary>
        private void UnProject(double X, double Y, out double retX, out double retY)
        {
            double[] modelview = new double[16];
            double[] projection = new double[16];
            int[] viewport = new int[4];

            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, modelview);
            Gl.glGetDoublev(Gl.GL_PROJECTION_MATRIX, projection);
            Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);
            double z;
            Glu.gluUnProject(X, Y, 0, modelview, projection, viewport, out retX, out retY, out z);
        }

        /// <summary>
        /// Rebuilds the projection so that one GL unit is one pixel, centred on the control. It
        /// also resets the modelview matrix, which ReDraw relies on each frame so that its
        /// translation does not pile up.
        /// </summary>
        private void GL_Resize(int Width, int Height)
        {
            if (!_loaded)
            {
                return;
            }
            // Until the constructor or the control's Load sets _loaded, this is skipped so no GL
            // calls are made before the context exists.
            Gl.glViewport(0, 0, Width, Height);
            _scale = RiduzioneInScala(Width, Height);
            viewportRect = new RectangleF(0f, 0f, (float)Width, (float)Height);
            ViewportAspect = (float)Width / (float)Height;
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glLoadIdentity();
            // The integer division truncates toward zero; a 249-pixel width gives -124 to 124. The
            // Z range of ±200 bounds the depth of anything drawn.
            Gl.glOrtho((-Width) / 2, Width / 2, (-Height) / 2, Height / 2, -200, 200);
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glLoadIdentity();
        }

        /// <summary>
        /// Returns pixels per frame unit. It divides the usable space along the frame's longer side
        /// by that side's length, then lowers the factor in steps of 0.001 until the other side
        /// fits too. Without a frame size it returns NO_SCALA.
        /// </summary>
        private double RiduzioneInScala(int Width, int Height)
        {
            double dAnalisiScala = 1;
            if (_dimensionFrameSet)
            {
                if (_lengthTotalFrame >= _heightTotalFrame)
                {
                    // Example: in a 249 x 297 control with a 3000 x 1050 frame, this gives (249 -
                    // 30) / 3000 = 0.073; the height then needs 76.65 px of the 267 available, so
                    // the loop below never runs.
                    dAnalisiScala = (Width - MARGINE_VIEWPORT) / _lengthTotalFrame;
                }
                else
                {
                    dAnalisiScala = (Height - MARGINE_VIEWPORT) / _heightTotalFrame;
                }
                // The loop covers frames whose shorter side still overflows. Example: a 500 x 300
                // viewport with a 1000 x 990 frame starts at 0.47, where the height needs 465.3 px
                // of 270. About 198 steps bring it to roughly 0.272, where 990 x 0.272 = 269.28
                // fits.
                while ((_lengthTotalFrame * dAnalisiScala) > (Width - MARGINE_VIEWPORT) || (_heightTotalFrame * dAnalisiScala) > (Height - MARGINE_VIEWPORT))
                {
                    dAnalisiScala = dAnalisiScala - 0.001;
                }
            }
            else
            {
                dAnalisiScala = NO_SCALA;
            }
            return dAnalisiScala;
        }
        /// <summary>
        /// Redraws the whole scene on each paint: clear, refit the projection to the control's
        /// current size, centre the frame, then draw the frame followed by every trim piece and
        /// every window piece of each record. Later pieces are drawn over earlier ones.
        /// </summary>
        private void ReDraw()
        {
            try
            {
                if (!_loaded)
                {
                    return;
                }
                // Colour channels are converted from 0–255 to the 0–1 range that glClearColor
                // expects.
                Gl.glClearColor(_backColor.R / 255f, _backColor.G / 255f, _backColor.B / 255f, _backColor.A / 255f);
                Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
                // Calling the resize on every frame keeps the scale in step with the control size
                // and with any frame size set since the last paint.
                GL_Resize(ctrOGLSolchi.Width, ctrOGLSolchi.Height);
                if (_dimensionFrameSet)
                {
                    // The ortho projection has its origin at the centre, so shifting by half the
                    // scaled frame centres the frame. With 3000 x 1050 at 0.073, the shift is
                    // (-109.5, -38.3).
                    Gl.glTranslated((-_lengthTotalFrame * _scale) / 2d, (-_heightTotalFrame * _scale) / 2d, 0.0f);
                    // The push and pop stop any matrix change made inside Piece.Draw from carrying
                    // over to the next paint.
                    Gl.glPushMatrix();
                    _piece.Draw(_scale);
                    foreach (MxRecord dataMx in _mxExec)
                    {
                        foreach (Piece itemPiece in dataMx.PieceRifili)
                        {
                            itemPiece.Draw(_scale);
                        }
                        foreach (Piece itemPiece in dataMx.PieceFinestre)
                        {
                            itemPiece.Draw(_scale);
                        }
                    }
                    Gl.glPopMatrix();
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box rather than thrown out of the paint handler.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Sets the initial projection before marking the view as loaded; the constructors have
        /// already set _loaded.
        /// </summary>
        private void ctrOGLSolchi_Load(object sender, EventArgs e)
        {
            GL_Resize(ctrOGLSolchi.Width, ctrOGLSolchi.Height);
            _loaded = true;
        }
        /// <summary>
        /// The constructors and the designer switch off the control's automatic context handling,
        /// finishing and buffer swapping, so this handler does each step itself around ReDraw.
        /// Without MakeCurrent, the GL calls would go to whatever context is current.
        /// </summary>
        private void ctrOGLSolchi_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Ensure we are in the right context.
            if (ctrOGLSolchi.AutoMakeCurrent == false)
            {
                ctrOGLSolchi.MakeCurrent();
            }
            ReDraw();
            if (ctrOGLSolchi.AutoFinish == false)
            {
                Gl.glFinish();
            }
            if (ctrOGLSolchi.AutoSwapBuffers == false)
            {
                ctrOGLSolchi.SwapBuffers();
            }
        }
        /// <summary>
        /// Default setup with zero dimensions and no box size. InitializeContexts must come before
        /// GetDC, BuildFont and LoadGLTextures, since display lists and textures need a live GL
        /// context.
        /// </summary>
        public frmInsFinestre()
        {
            InitializeComponent();
            AG_dQIn = 0;
            AG_dQFin = 0;
            AG_dQBaseT = 0;
            AG_dAlt = 0;
            AG_dCorrez = 0;
            AG_bCentraOriz = false;
            AG_bCentraVert = false;
            AG_bAutoCorrez = 0;
            AG_bElimina = false;

            Funzioni = new FunzioniGlobali();
            AG_bPrimaVolta = true;
            // Turning off the automatic flags here and in the designer makes ctrOGLSolchi_Paint
            // responsible for MakeCurrent and SwapBuffers.
            ctrOGLSolchi.InitializeContexts();
            ctrOGLSolchi.AutoMakeCurrent = false;
            ctrOGLSolchi.AutoSwapBuffers = false;

            // The device context of the GL control is what the font display lists are built on.
            _hDC = User.GetDC(ctrOGLSolchi.Handle);
            frmInsSolchi.BuildFont(_hDC, Font);
            _fontSize = Font.Size;
            // The texture paths are static, so the most recent constructor sets them for every
            // instance.
            _textureFileName[0] = TpaIni.GetDirSystem() + @"\TEXTURE\Woods2_Orizz.jpg";
            _textureFileName[1] = TpaIni.GetDirSystem() + @"\TEXTURE\Woods1_Orizz.jpg";
            _backColor = Color.White;
            _pieceOkColor = Color.Orange;
            _pieceOkEdgeColor = Color.Black;
            _pieceOkHighlightColor = Color.Blue;
            _pieceOkFontColor = Color.Black;

            _piecePinzeOkColor = Color.DarkRed;
            _piecePinzeOkEdgeColor = Color.Black;
            _piecePinzeOkHighlightColor = Color.DarkRed;

            _pieceSolchiOkColor = Color.Lime;
            _pieceSolchiOkEdgeColor = Color.Black;
            _pieceSolchiOkHighlightColor = Color.Blue;

            _pieceFinestreOkColor = Color.Yellow;
            _pieceFinestreOkEdgeColor = Color.Black;
            _pieceFinestreOkHighlightColor = Color.Blue;

            _pieceRifiliOkColor = Color.Red;
            _pieceRifiliOkEdgeColor = Color.Black;
            _pieceRifiliOkHighlightColor = Color.Blue;

            _pieceDumpColor = Color.Goldenrod;
            _pieceDumpEdgeColor = Color.Black;
            _pieceDumpHighlightColor = Color.DarkBlue;
            _pieceDumpFontColor = Color.Black;
            CultureInfo myCIclone = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            myCIclone.NumberFormat.NumberDecimalSeparator = ".";
            myCIclone.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture = myCIclone;

            LoadGLTextures();
            _loaded = true;
        }
        /// <summary>
        /// Same setup as the default constructor, but it seeds the cut values and box size, and the
        /// centring flags, from the caller. A zero length and height are later replaced in Load by
        /// half of dLungBox and dAltBox.
        /// </summary>
        public frmInsFinestre(double dQIn, double dQFin, double dQBaseT, double dAlt, double dCorrez, bool bCentraOriz, bool bCentraVert, double dLungBox, double dAltBox)
        {
            InitializeComponent();
            AG_dQIn = dQIn;
            AG_dQFin = dQFin;
            AG_dQBaseT = dQBaseT;
            AG_dAlt = dAlt;
            AG_dCorrez = dCorrez;
            AG_bCentraOriz = bCentraOriz;
            AG_bCentraVert = bCentraVert;
            AG_dLungBox = dLungBox;
            AG_dAltBox = dAltBox;
            AG_bAutoCorrez = 0;

            Funzioni = new FunzioniGlobali();
            AG_bPrimaVolta = true;
            ctrOGLSolchi.InitializeContexts();
            ctrOGLSolchi.AutoMakeCurrent = false;
            ctrOGLSolchi.AutoSwapBuffers = false;

            _hDC = User.GetDC(ctrOGLSolchi.Handle);
            frmInsSolchi.BuildFont(_hDC, Font);
            _fontSize = Font.Size;
            _textureFileName[0] = TpaIni.GetDirSystem() + @"\TEXTURE\Woods2_Orizz.jpg";
            _textureFileName[1] = TpaIni.GetDirSystem() + @"\TEXTURE\Woods1_Orizz.jpg";
            _backColor = Color.White;
            _pieceOkColor = Color.Orange;
            _pieceOkEdgeColor = Color.Black;
            _pieceOkHighlightColor = Color.Blue;
            _pieceOkFontColor = Color.Black;

            _piecePinzeOkColor = Color.DarkRed;
            _piecePinzeOkEdgeColor = Color.Black;
            _piecePinzeOkHighlightColor = Color.DarkRed;

            _pieceSolchiOkColor = Color.Lime;
            _pieceSolchiOkEdgeColor = Color.Black;
            _pieceSolchiOkHighlightColor = Color.Blue;

            _pieceFinestreOkColor = Color.Yellow;
            _pieceFinestreOkEdgeColor = Color.Black;
            _pieceFinestreOkHighlightColor = Color.Blue;

            _pieceRifiliOkColor = Color.Red;
            _pieceRifiliOkEdgeColor = Color.Black;
            _pieceRifiliOkHighlightColor = Color.Blue;

            _pieceDumpColor = Color.Goldenrod;
            _pieceDumpEdgeColor = Color.Black;
            _pieceDumpHighlightColor = Color.DarkBlue;
            _pieceDumpFontColor = Color.Black;
            CultureInfo myCIclone = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            myCIclone.NumberFormat.NumberDecimalSeparator = ".";
            myCIclone.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture = myCIclone;

            LoadGLTextures();
            _loaded = true;
        }
        /// <summary>
        /// Checks the five numeric fields in order and stops at the first that does not parse, with
        /// message 249 and AG_bErrore set. The button's DialogResult is OK, so the dialog still
        /// closes with OK, and AG_bErrore is the only sign of a parse failure here.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                double dAnalisi;
                if (double.TryParse(txtLongitudinale.Text, out dAnalisi))
                {
                    dAnalisi = Convert.ToDouble(txtLongitudinale.Text);
                }
                else
                {
                    string ss249 = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out ss249);
                    MessageBox.Show(ss249, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }
                if (double.TryParse(txtTrasversale.Text, out dAnalisi))
                {
                    dAnalisi = Convert.ToDouble(txtTrasversale.Text);
                }
                else
                {
                    string ss249 = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out ss249);
                    MessageBox.Show(ss249, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }
                if (double.TryParse(txtCorrezione.Text, out dAnalisi))
                {
                    dAnalisi = Convert.ToDouble(txtCorrezione.Text);
                }
                else
                {
                    string ss249 = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out ss249);
                    MessageBox.Show(ss249, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }
                if (double.TryParse(txtBordoDx.Text, out dAnalisi))
                {
                    dAnalisi = Convert.ToDouble(txtBordoDx.Text);
                }
                else
                {
                    string ss249 = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out ss249);
                    MessageBox.Show(ss249, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }
                if (double.TryParse(txtBordoInf.Text, out dAnalisi))
                {
                    dAnalisi = Convert.ToDouble(txtBordoInf.Text);
                }
                else
                {
                    string ss249 = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out ss249);
                    MessageBox.Show(ss249, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }
                // Stores the end position rather than the length. For example, BordoDx 100 and
                // Longitudinale 500 give AG_dQIn 100 and AG_dQFin 600; Load reverses this by
                // showing AG_dQFin - AG_dQIn.
                AG_dQIn = Convert.ToDouble(txtBordoDx.Text);
                AG_dQFin = AG_dQIn + Convert.ToDouble(txtLongitudinale.Text);
                AG_dQBaseT = Convert.ToDouble(txtBordoInf.Text);
                AG_dAlt = Convert.ToDouble(txtTrasversale.Text);
                AG_dCorrez = Convert.ToDouble(txtCorrezione.Text);
                AG_bCentraOriz = chkCentraOriz.Checked;
                AG_bCentraVert = chkCentraVert.Checked;
                // The automatic-correction flag is kept as a byte, 1 when checked and 0 otherwise.
                if (chkCorrezAutom.Checked)
                {
                    AG_bAutoCorrez = 1;
                }
                else
                {
                    AG_bAutoCorrez = 0;
                }
            }
            catch (System.Exception excep)
            {
                // Exceptions are logged through ScriveDebug instead of being shown; the AG_ fields
                // assigned before the failure keep their new values.
                BeamMainForm1.Funzioni.ScriveDebug("InsFinestre", 1, 0, "btnOk_Click-" + excep.Message.ToString() + excep.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Localises every caption from numbered resource strings and fills the fields from the AG_
        /// values. BeamMainForm1 must be assigned before the form is shown, because the language is
        /// read from it. AG_bPrimaVolta stays true throughout, so the TextChanged handlers do not
        /// rebuild while the boxes are filled.
        /// </summary>
        private void frmInsLavorazione_Load(object sender, EventArgs e)
        {
            if(BeamMainForm1 != null)
            { 
                Funzioni.frmMain1 = BeamMainForm1;
            }
            string sDescriz = "";
            Funzioni.RisorsaStringa(132, BeamMainForm1.AG_sLingua, out sDescriz);
            Text = sDescriz;           
            Funzioni.RisorsaStringa(105, BeamMainForm1.AG_sLingua, out sDescriz);
            tabConfigurazione.Tabs[0].Text = sDescriz;
            Funzioni.RisorsaStringa(129, BeamMainForm1.AG_sLingua, out sDescriz);
            gpDim.Text = sDescriz;
            Funzioni.RisorsaStringa(122, BeamMainForm1.AG_sLingua, out sDescriz);
            lblLongitudinale.Text = sDescriz;
            Funzioni.RisorsaStringa(123, BeamMainForm1.AG_sLingua, out sDescriz);
            lblTrasversale.Text = sDescriz;
            Funzioni.RisorsaStringa(124, BeamMainForm1.AG_sLingua, out sDescriz);
            lblCorrezione.Text = sDescriz;
            Funzioni.RisorsaStringa(130, BeamMainForm1.AG_sLingua, out sDescriz);
            gpPos.Text = sDescriz;            
            Funzioni.RisorsaStringa(125, BeamMainForm1.AG_sLingua, out sDescriz);
            lblBordoDx.Text = sDescriz;
            Funzioni.RisorsaStringa(126, BeamMainForm1.AG_sLingua, out sDescriz);
            lblBordoInf.Text = sDescriz;
            Funzioni.RisorsaStringa(127, BeamMainForm1.AG_sLingua, out sDescriz);
            chkCentraOriz.Text = sDescriz;
            Funzioni.RisorsaStringa(128, BeamMainForm1.AG_sLingua, out sDescriz);
            chkCentraVert.Text = sDescriz;
            Funzioni.RisorsaStringa(298, BeamMainForm1.AG_sLingua, out sDescriz);
            chkCorrezAutom.Text = sDescriz;
            Funzioni.RisorsaStringa(240, BeamMainForm1.AG_sLingua, out sDescriz);
            btnAnnulla.Text = sDescriz;
            Funzioni.RisorsaStringa(201, BeamMainForm1.AG_sLingua, out sDescriz);
            btnElimina.Text = sDescriz;
            // The minimum is twice the correction, so a correction of 5 gives " (min: 10)". The
            // Validating handlers read this number back from the label text, so the "(min: " and
            // ")" markers must stay exactly as written.
            lblLongitudinale.Text += " (min: " + (AG_dCorrez * 2).ToString() + ")" ;
            lblTrasversale.Text += " (min: " + (AG_dCorrez * 2).ToString() + ")";
            tabConfigurazione.TabFont = Font;
            tabConfigurazione.SelectedTabFont = Font;
            // Both length and height are compared against zero with a 0.001 tolerance argument.
            // For an empty cut, the defaults become half the box: a 2000 x 1200 box gives length
            // 1000 and height 600, starting at 0. AG_dQBaseT is left as passed.
            if (Funzioni.Uguale(AG_dQFin - AG_dQIn, 0, 0.001) && Funzioni.Uguale(AG_dAlt, 0, 0.001))
            {
                AG_dQIn = 0;
                AG_dQFin = AG_dLungBox / 2;
                AG_dAlt = AG_dAltBox / 2;
            }
            txtBordoDx.Text = AG_dQIn.ToString();
            txtLongitudinale.Text = (AG_dQFin - AG_dQIn).ToString(); 
            txtBordoInf.Text = AG_dQBaseT.ToString();
            txtTrasversale.Text = AG_dAlt.ToString();
            txtCorrezione.Text = AG_dCorrez.ToString();
            chkCentraOriz.Checked = AG_bCentraOriz;
            chkCentraVert.Checked = AG_bCentraVert;
            if (AG_bAutoCorrez == 1)
            {
                chkCorrezAutom.Checked = true;
            }
            else
            {
                chkCorrezAutom.Checked = false;
            }
            // The designer creates this check box disabled, and it becomes editable only when the
            // main form's AG_sLamaMotorizzata is "0".
            if(BeamMainForm1.AG_sLamaMotorizzata == "0")
            { 
                chkCorrezAutom.Enabled = true;
            }
            // One explicit rebuild is needed because the change events were ignored while loading.
            // The flag is cleared only afterwards, so that later edits trigger rebuilds.
            AggiungeUnSolco();
            AG_bPrimaVolta = false;
        }

        private void superTabControlPanel1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The records drawn by ReDraw. AggiungeUnSolco replaces this with a new list on each
        /// successful rebuild, so references held from before go stale.
        /// </summary>
        public System.Collections.Generic.List<MxRecord> _mxExec = new List<MxRecord>();
        
        /// <summary>
        /// These four strings are passed unchanged into the MxRecord built for _mxExec.
        /// </summary>
        public string AG_sRifiloPretaglio = "0";
        public string AG_sRifiloLongitudinale = "0";
        public string AG_sRifiloTrasversale = "0";
        public string AG_sRifiloZeta = "0";
        public string AG_sTooltip = "";

        /// <summary>
        /// The text box holds "Name;Size", for example "Arial;9". When both parts are present, the
        /// dialog opens preselected with that font, and the choice is written back in the same
        /// format. With an empty box, nothing happens.
        /// </summary>
        private void btnFontFamigliaAlt_Click(object sender, EventArgs e)
        {
            if (txtFontFamigliaAlt.Text != "")
            {
                string[] sAnalisi = txtFontFamigliaAlt.Text.Split(';');
                if (sAnalisi.Length >= 2)
                {
                    // The size is parsed with the thread culture that the constructor set, so
                    // "8.25" reads correctly.
                    fontDialog1.Font = new Font(sAnalisi[0], (float)Convert.ToDouble(sAnalisi[1]));
                }
                if (fontDialog1.ShowDialog() == DialogResult.OK)
                {
                    txtFontFamigliaAlt.Text = fontDialog1.Font.Name + ";" + fontDialog1.Font.SizeInPoints;
                }
            }
        }

        private void chkInterr_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void lblCorr_Click(object sender, EventArgs e)
        {

        }

        private void txtCorr_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Slot 0 backs PieceOkTexturePathFile and slot 1 backs PieceDumpTexturePathFile;
        /// LoadGLTextures reads both in that order.
        /// </summary>
        private static string[] _textureFileName = new string[2];

        /// <summary>
        /// The first display list id reserved by BuildFont. It is static, so each call replaces it
        /// for every instance.
        /// </summary>
        internal static int _fontBase = 0;
        /// <summary>
        /// GL texture names filled by LoadGLTextures, with index i coming from _textureFileName[i].
        /// </summary>
        internal static int[] texture = new int[2];


        /// <summary>
        /// This setter and the colour setters below only store the value and request a repaint.
        /// </summary>
        public Color BackgroundColor
        {
            set
            {
                _backColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        public Color PieceOkColor
        {
            get
            {
                return _pieceOkColor;
            }
            set
            {
                _pieceOkColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        public Color PieceOkEdgeColor
        {
            get
            {
                return _pieceOkEdgeColor;
            }
            set
            {
                _pieceOkEdgeColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        public Color PieceOkHighlitColor
        {
            get
            {
                return _pieceOkHighlightColor;
            }
            set
            {
                _pieceOkHighlightColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }
        public Color PieceOkFontColor
        {
            get
            {
                return _pieceOkFontColor;
            }
            set
            {
                _pieceOkFontColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        public Color PieceDumpColor
        {
            get
            {
                return _pieceDumpColor;
            }
            set
            {
                _pieceDumpColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        public Color PieceDumpEdgeColor
        {
            get
            {
                return _pieceDumpEdgeColor;
            }
            set
            {
                _pieceDumpEdgeColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        public Color PieceDumpHighlitColor
        {
            get
            {
                return _pieceDumpHighlightColor;
            }
            set
            {
                _pieceDumpHighlightColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }
        public Color PieceDumpFontColor
        {
            get
            {
                return _pieceDumpFontColor;
            }
            set
            {
                _pieceDumpFontColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        /// <summary>
        /// Changing this path after construction only triggers a repaint, because textures are
        /// loaded from these paths only in the constructors.
        /// </summary>
        public string PieceOkTexturePathFile
        {
            get
            {
                return _textureFileName[0];
            }
            set
            {
                _textureFileName[0] = value;
                ctrOGLSolchi.Invalidate();
            }
        }
        public string PieceDumpTexturePathFile
        {
            get
            {
                return _textureFileName[1];
            }
            set
            {
                _textureFileName[1] = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        /// <summary>
        /// Ignored until AggiungeUnSolco has finished a rebuild. Each rebuild first resets the
        /// selection to int.MaxValue.
        /// </summary>
        public int RowSelectedId
        {
            set
            {
                if (_mxLoaded)
                {
                    _rowSelectedId = value;
                    ctrOGLSolchi.Invalidate();
                }
            }
        }

        /// <summary>
        /// Reserves 96 consecutive display lists and fills them with bitmap glyphs for character
        /// codes 32 to 127, using a bold (weight 700) GDI font sized from f.Height. Character c is
        /// drawn with list _fontBase + c - 32. The previous GDI object is restored before the
        /// temporary font is deleted.
        /// </summary>
        internal static void BuildFont(IntPtr hDC, Font f)
        {
            _fontBase = Gl.glGenLists(96);
            IntPtr ipanalisi = Gdi.CreateFont(-f.Height, 0, 0, 0, 700, false, false, false, 0, 4, 0, 4, 0, f.Name);
            IntPtr ip1analisi = Gdi.SelectObject(hDC, ipanalisi);
            Wgl.wglUseFontBitmapsA(hDC, 32, 96, _fontBase);
            Gdi.SelectObject(hDC, ip1analisi);
            Gdi.DeleteObject(ipanalisi);
        }

        /// <summary>
        /// Taken from the GL control with GetDC in the constructors and used to build the font
        /// bitmaps.
        /// </summary>
        private IntPtr _hDC;
        /// <summary>
        /// Both this and ViewportAspect are refreshed by GL_Resize on every paint.
        /// </summary>
        private RectangleF viewportRect;
        private double _x;
        private double _y;
        private int _rowSelectedId;

        private Color _backColor;
        
        private Color _pieceOkColor;
        private Color _pieceOkEdgeColor;
        private Color _pieceOkHighlightColor;
        private Color _piecePinzeOkColor;
        private Color _piecePinzeOkEdgeColor;
        private Color _piecePinzeOkHighlightColor;
        private Color _pieceSolchiOkColor;
        private Color _pieceSolchiOkEdgeColor;
        private Color _pieceSolchiOkHighlightColor;
        private Color _pieceFinestreOkColor;
        private Color _pieceFinestreOkEdgeColor;
        private Color _pieceFinestreOkHighlightColor;
        private Color _pieceRifiliOkColor;
        private Color _pieceRifiliOkEdgeColor;
        private Color _pieceRifiliOkHighlightColor;
        private Color _pieceOkFontColor;

        private Color _pieceDumpColor;
        private Color _pieceDumpEdgeColor;
        private Color _pieceDumpHighlightColor;
        private Color _pieceDumpFontColor;
         
        /// <summary>
        /// Gates GL_Resize and ReDraw so no drawing happens before setup.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// True only after AggiungeUnSolco has filled _mxExec; RowSelectedId checks it.
        /// </summary>
        private bool _mxLoaded;
        /// <summary>
        /// Pixels per frame unit, from RiduzioneInScala and passed to every Piece.Draw call.
        /// </summary>
        private double _scale;

        /// <summary>
        /// Set only by SetFrameDimensions; while false the scale is NO_SCALA and ReDraw draws
        /// nothing but the background.
        /// </summary>
        private bool _dimensionFrameSet;
        private double _lengthTotalFrame;
        private double _heightTotalFrame;

        /// <summary>
        /// Subtracted once from each viewport dimension before fitting, which leaves about 15
        /// pixels on each side once the frame is centred.
        /// </summary>
        private const int MARGINE_VIEWPORT = 30;
        private const double NO_SCALA = 1;
        internal const int TEXT_PIECE_OK = 0;
        internal const int TEXT_PIECE_CUTTABLE = 1;
        internal const int TEXT_TO_LOAD = 2;
        internal const int DEFSIZE = 1024;
        /// <summary>
        /// The frame piece: drawn first in ReDraw, and the starting value of both piece references
        /// passed to MxRecord.
        /// </summary>
        private Piece _piece;
        private Piece[] _piecePinze;

        /// <summary>
        /// Rebuilds the single preview record from the current field texts. Any unparsable field
        /// makes it return silently, leaving the last preview in place, and a length or height of
        /// zero leaves _mxExec untouched. The correction falls back to AG_dCorrez when its box does
        /// not parse.
        /// </summary>
        private void AggiungeUnSolco()
        {
            try
            {
                double dAnalisi;
                if (!double.TryParse(txtLongitudinale.Text, out dAnalisi))
                {
                    return;
                }
                if (!double.TryParse(txtTrasversale.Text, out dAnalisi))
                {
                    return;
                }
                if (!double.TryParse(txtBordoDx.Text, out dAnalisi))
                {
                    return;
                }
                if (!double.TryParse(txtBordoInf.Text, out dAnalisi))
                {
                    return;
                }
                bool bAnalisi = false;
                if (chkCentraOriz.Checked)
                {
                    bAnalisi = true;
                }

                bool bAnalisi1 = false;
                if (chkCentraVert.Checked)
                {
                    bAnalisi1 = true;
                }

                // The right-edge value is read even when horizontal centring is checked and its
                // box is disabled; the centring flags travel to MxRecord alongside it.
                double dQIn = Convert.ToDouble(txtBordoDx.Text);
                double dQFin = dQIn + Convert.ToDouble(txtLongitudinale.Text);
                double dQBaseT = Convert.ToDouble(txtBordoInf.Text);
                double dAlt = Convert.ToDouble(txtTrasversale.Text);
                double dCorrez;
                if (!double.TryParse(txtCorrezione.Text, out dCorrez))
                {
                    dCorrez = AG_dCorrez;
                }
                if (!Funzioni.Uguale(Convert.ToDouble(txtLongitudinale.Text), 0, 0.001) &&
                    !Funzioni.Uguale(Convert.ToDouble(txtTrasversale.Text), 0, 0.001))
                {
                    // A new list is assigned instead of clearing the old one, and the selection is
                    // reset, so ReDraw never mixes records from an earlier rebuild.
                    _mxExec = new List<MxRecord>();
                    _rowSelectedId = int.MaxValue;
                    _mxLoaded = false;
                    double dLungBase = AG_dLungBox;
                    double dAltBase = AG_dAltBox;
                    double dLungAnalisi = AG_dLungBox;
                    double dAltAnalisi = AG_dAltBox;
                    if (chkCorrezAutom.Checked)
                    {
                        AG_bAutoCorrez = 1;
                    }
                    else
                    {
                        AG_bAutoCorrez = 0;
                    }

                    int IdAnalisi = 1;
                    string sAnalisi = "0";
                    CuttingType Tipo = CuttingType.Pretaglio;
                    double dAngolo = 0;
                    int nEsecLavorazione = 1;
                    // The previous mx list is emptied before being replaced, so anyone still
                    // holding it sees it empty.
                    if(mx != null)
                    { 
                        mx.Clear();
                    }
                    mx = new List<MxRecord>();
                    int nPrioritaFinestra = 0;
                    double dLarghezzaSolco = 0;
                    int nFinestreModPosizione = 0;
                    double dFinestreAltezzaBase = 0;
                    Piece PieceRifilo = new Piece();
                    Piece PieceFinestra = new Piece();
                    // Both references start as the frame piece and are passed by ref, so the
                    // MxRecord constructor can replace them; the second constructor then receives
                    // whatever they point to after that call.
                    PieceRifilo = _piece;
                    PieceFinestra = _piece;

                    // The first record is a Pretaglio cut with id 1 and angle 0, built from the
                    // raw positions. BeamMainForm1 and its _edt must be set, since the trim value
                    // is read from them.
                    MxRecord mxRec = new MxRecord(IdAnalisi, Tipo, dAngolo, nEsecLavorazione, "", 1,
                        dQIn, dQFin, dQBaseT, dAlt, dCorrez, bAnalisi, bAnalisi1,
                        AG_dLungBox, AG_dAltBox, AG_bAutoCorrez, BeamMainForm1._edt.AG_nRifiloCoda, nFinestreModPosizione,
                        dFinestreAltezzaBase, nPrioritaFinestra, dLarghezzaSolco,
                        ref PieceRifilo,
                        ref PieceFinestra);
                    mx.Add(mxRec);

                    // Wraps mx[0] into the drawable record along with box sizes, blade and trim
                    // strings, and every colour set. _mxExec is passed in before this record is
                    // added, so the constructor sees the list without it.
                    _mxExec.Add(new MxRecord(mx[0],null, _mxExec, 0,sAnalisi,
                        dLungBase, dAltBase, AG_dSpessore, dLungAnalisi, dAltAnalisi, AG_sRifiloPretaglio, AG_sRifiloLongitudinale, AG_sRifiloTrasversale, AG_sRifiloZeta,
                        AG_sSpessoreLama, BeamMainForm1._edt.AG_nRifiloCoda, nFinestreModPosizione,
                        dFinestreAltezzaBase, nPrioritaFinestra, dLarghezzaSolco,
                        PieceRifilo,
                        PieceFinestra, _pieceDumpColor, _pieceDumpEdgeColor, _pieceDumpFontColor, _pieceDumpHighlightColor,
                        _pieceOkColor, _pieceOkEdgeColor, _pieceOkFontColor, _pieceOkHighlightColor, _pieceSolchiOkColor,
                        _pieceSolchiOkEdgeColor, _pieceSolchiOkHighlightColor, _pieceFinestreOkColor, _pieceFinestreOkEdgeColor,
                        _pieceFinestreOkHighlightColor, _pieceRifiliOkColor, _pieceRifiliOkEdgeColor, _pieceRifiliOkHighlightColor));

                    // Invalidate alone would wait for the message loop, whereas Refresh paints at
                    // once so the preview follows each keystroke.
                    ctrOGLSolchi.Invalidate();
                    ctrOGLSolchi.Refresh();

                    // Set only after the rebuild succeeds, so RowSelectedId stays ignored if a
                    // constructor threw.
                    _mxLoaded = true;
                }
            }
            catch (System.Exception excep)
            {
                // Any exception from the rebuild is shown to the user; _mxLoaded stays false and
                // _mxExec keeps the new, possibly empty, list.
                MessageBox.Show(excep.Message);
            }
        }

        /// <summary>
        /// This and the three handlers below rebuild on every text change once loading is over.
        /// txtCorrezione has no such handler, so a new correction is picked up only when another
        /// field changes.
        /// </summary>
        private void txtLongitudinale_TextChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
            {
                return;
            }
            AggiungeUnSolco();
        }

        private void txtTrasversale_TextChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
            {
                return;
            }
            AggiungeUnSolco();
        }

        private void txtBordoDx_TextChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
            {
                return;
            }
            AggiungeUnSolco();
        }

        private void txtBordoInf_TextChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
            {
                return;
            }
            AggiungeUnSolco();
        }
        /// <summary>
        /// Checking horizontal centring disables the right-edge input but keeps its text, which
        /// AggiungeUnSolco still parses. Skipped while loading, so a flag loaded as checked leaves
        /// the box enabled.
        /// </summary>
        private void chkCentraOriz_CheckedChanged(object sender, EventArgs e)
        {
            if(AG_bPrimaVolta)
            {
                return;
            }
            if (chkCentraOriz.Checked)
            {
                lblBordoDx.Enabled = false;
                txtBordoDx.Enabled = false;
            }
            else
            {
                lblBordoDx.Enabled = true;
                txtBordoDx.Enabled = true;
            }
            AggiungeUnSolco();
        }

        private void chkCentraVert_CheckedChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
            {
                return;
            }
            if (chkCentraVert.Checked)
            {
                lblBordoInf.Enabled = false;
                txtBordoInf.Enabled = false;
            }
            else
            {
                lblBordoInf.Enabled = true;
                txtBordoInf.Enabled = true;
            }
            AggiungeUnSolco();
        }

        /// <summary>
        /// Asks for confirmation with message 245 and records the choice in AG_bElimina. The button
        /// has no DialogResult, so the form stays open until OK or Cancel is pressed.
        /// </summary>
        private void btnElimina_Click(object sender, EventArgs e)
        {
            string sAnalisi = "";
            Funzioni.RisorsaStringa(245, BeamMainForm1.AG_sLingua, out sAnalisi);
            if (MessageBox.Show(sAnalisi, "BeamBoard", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
            {
                AG_bElimina = true;
            }
        }

        /// <summary>
        /// Rejects text that does not parse, then reads the minimum back from the label. For
        /// "Longitudinale (min: 10)", the text after the marker is "10)" and ")" is at index 2, so
        /// the minimum is 10; entering 8 shows message 247. Setting e.Cancel keeps focus in the
        /// box.
        /// </summary>
        private void txtLongitudinale_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double dAnalisi;
                if (double.TryParse(txtLongitudinale.Text, out dAnalisi))
                {
                    dAnalisi = Convert.ToDouble(txtLongitudinale.Text);
                }
                else
                {
                    string ss249 = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out ss249);
                    MessageBox.Show(ss249, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
                int nAnalisi = lblLongitudinale.Text.IndexOf("(min: ");
                // The check needs the marker after the start of the label, so a label with no
                // caption text before it skips the minimum check.
                if (nAnalisi > 0)
                {
                    string sMin = lblLongitudinale.Text.Substring(nAnalisi + ("(min: ").Length);
                    nAnalisi = sMin.IndexOf(")");
                    if (nAnalisi > 0)
                    {
                        sMin = sMin.Substring(0, nAnalisi).Trim();
                        // The minimum was written with ToString under the same thread culture, so
                        // it parses back to the same number.
                        double dMin = Convert.ToDouble(sMin);
                        if (Convert.ToDouble(txtLongitudinale.Text) < dMin)
                        {
                            string ss247 = "";
                            Funzioni.RisorsaStringa(247, BeamMainForm1.AG_sLingua, out ss247);
                            MessageBox.Show(ss247, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (System.Exception excep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsFinestre", 1, 0, "txtLongitudinale_Validating-" + excep.Message.ToString() + excep.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Same two-step check as the length: parse first, then the label minimum, so the height
        /// also cannot fall below twice the correction.
        /// </summary>
        private void txtTrasversale_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double dAnalisi;
                if (double.TryParse(txtTrasversale.Text, out dAnalisi))
                {
                    dAnalisi = Convert.ToDouble(txtTrasversale.Text);
                }
                else
                {
                    string ss249 = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out ss249);
                    MessageBox.Show(ss249, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
                int nAnalisi = lblTrasversale.Text.IndexOf("(min: ");
                if (nAnalisi > 0)
                {
                    string sMin = lblTrasversale.Text.Substring(nAnalisi + ("(min: ").Length);
                    nAnalisi = sMin.IndexOf(")");
                    if (nAnalisi > 0)
                    {
                        sMin = sMin.Substring(0, nAnalisi).Trim();
                        double dMin = Convert.ToDouble(sMin);
                        if (Convert.ToDouble(txtTrasversale.Text) < dMin)
                        {
                            string ss247 = "";
                            Funzioni.RisorsaStringa(247, BeamMainForm1.AG_sLingua, out ss247);
                            MessageBox.Show(ss247, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (System.Exception excep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsFinestre", 1, 0, "txtTrasversale_Validating-" + excep.Message.ToString() + excep.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Only checks that the correction parses. It has no minimum, and because it has no
        /// TextChanged handler it does not rebuild the preview.
        /// </summary>
        private void txtCorrezione_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double dAnalisi;
                if (double.TryParse(txtCorrezione.Text, out dAnalisi))
                {
                    dAnalisi = Convert.ToDouble(txtCorrezione.Text);
                }
                else
                {
                    string ss249 = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out ss249);
                    MessageBox.Show(ss249, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
            }
            catch (System.Exception excep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsFinestre", 1, 0, "txtCorrezione_Validating-" + excep.Message.ToString() + excep.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Parse check only; a failure keeps focus in the box through e.Cancel.
        /// </summary>
        private void txtBordoDx_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double dAnalisi;
                if (double.TryParse(txtBordoDx.Text, out dAnalisi))
                {
                    dAnalisi = Convert.ToDouble(txtBordoDx.Text);
                }
                else
                {
                    string ss249 = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out ss249);
                    MessageBox.Show(ss249, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
            }
            catch (System.Exception excep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsFinestre", 1, 0, "txtBordoDx_Validating-" + excep.Message.ToString() + excep.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Parse check only, like the right-edge box.
        /// </summary>
        private void txtBordoInf_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double dAnalisi;
                if (double.TryParse(txtBordoInf.Text, out dAnalisi))
                {
                    dAnalisi = Convert.ToDouble(txtBordoInf.Text);
                }
                else
                {
                    string ss249 = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out ss249);
                    MessageBox.Show(ss249, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
            }
            catch (System.Exception excep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsFinestre", 1, 0, "txtBordoInf_Validating-" + excep.Message.ToString() + excep.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Builds and wires the controls. OK and Cancel carry DialogResult values and are the
        /// Accept and Cancel buttons, so Enter and Escape close the form. The GL control starts
        /// with automatic finish, current-context and swap switched off. Its Load and Paint, every
        /// check box and every text box except the correction box (TextChanged) are bound to the
        /// handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInsFinestre));
            this.btnOk = new DevComponents.DotNetBar.ButtonX();
            this.btnAnnulla = new DevComponents.DotNetBar.ButtonX();
            this.tabConfigurazione = new DevComponents.DotNetBar.SuperTabControl();
            this.tabPanelGlobali = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.chkCorrezAutom = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.ctrOGLSolchi = new Tao.Platform.Windows.SimpleOpenGlControl();
            this.gpPos = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.chkCentraVert = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkCentraOriz = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblBordoInf = new DevComponents.DotNetBar.LabelX();
            this.txtBordoInf = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblBordoDx = new DevComponents.DotNetBar.LabelX();
            this.txtBordoDx = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.gpDim = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.lblCorrezione = new DevComponents.DotNetBar.LabelX();
            this.txtCorrezione = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblTrasversale = new DevComponents.DotNetBar.LabelX();
            this.txtTrasversale = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblLongitudinale = new DevComponents.DotNetBar.LabelX();
            this.txtLongitudinale = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.tabGlobali = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel1 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.gpFont = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.txtAltezzaRibbon = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtAltezzaBarraMessaggi = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblAltezzaRibbon = new DevComponents.DotNetBar.LabelX();
            this.lblAltezzaBarraMessaggi = new DevComponents.DotNetBar.LabelX();
            this.btnFontFamigliaAlt = new DevComponents.DotNetBar.ButtonX();
            this.lblFontFamigliaAlt = new DevComponents.DotNetBar.LabelX();
            this.txtFontFamigliaAlt = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.superTabControlPanel8 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.tabProduzione = new DevComponents.DotNetBar.SuperTabItem();
            this.fldDirettori = new System.Windows.Forms.FolderBrowserDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.btnElimina = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.tabConfigurazione)).BeginInit();
            this.tabConfigurazione.SuspendLayout();
            this.tabPanelGlobali.SuspendLayout();
            this.gpPos.SuspendLayout();
            this.gpDim.SuspendLayout();
            this.superTabControlPanel1.SuspendLayout();
            this.gpFont.SuspendLayout();
            this.SuspendLayout();

            this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(319, 430);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);

            this.btnAnnulla.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAnnulla.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnulla.Location = new System.Drawing.Point(411, 430);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(75, 23);
            this.btnAnnulla.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAnnulla.TabIndex = 3;
            this.btnAnnulla.Text = "Annulla";

            this.tabConfigurazione.ControlBox.CloseBox.Name = "";
            this.tabConfigurazione.ControlBox.MenuBox.Name = "";
            this.tabConfigurazione.ControlBox.Name = "";
            this.tabConfigurazione.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.tabConfigurazione.ControlBox.MenuBox,
            this.tabConfigurazione.ControlBox.CloseBox});
            this.tabConfigurazione.Controls.Add(this.tabPanelGlobali);
            this.tabConfigurazione.Controls.Add(this.superTabControlPanel1);
            this.tabConfigurazione.Controls.Add(this.superTabControlPanel8);
            this.tabConfigurazione.Location = new System.Drawing.Point(12, 12);
            this.tabConfigurazione.Name = "tabConfigurazione";
            this.tabConfigurazione.ReorderTabsEnabled = true;
            this.tabConfigurazione.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabConfigurazione.SelectedTabIndex = 0;
            this.tabConfigurazione.Size = new System.Drawing.Size(566, 403);
            this.tabConfigurazione.TabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabConfigurazione.TabIndex = 0;
            this.tabConfigurazione.TabLayoutType = DevComponents.DotNetBar.eSuperTabLayoutType.MultiLine;
            this.tabConfigurazione.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.tabGlobali});
            this.tabConfigurazione.Text = "superTabControl1";

            this.tabPanelGlobali.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.tabPanelGlobali.Controls.Add(this.chkCorrezAutom);
            this.tabPanelGlobali.Controls.Add(this.ctrOGLSolchi);
            this.tabPanelGlobali.Controls.Add(this.gpPos);
            this.tabPanelGlobali.Controls.Add(this.gpDim);
            this.tabPanelGlobali.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPanelGlobali.Location = new System.Drawing.Point(0, 25);
            this.tabPanelGlobali.Name = "tabPanelGlobali";
            this.tabPanelGlobali.Size = new System.Drawing.Size(566, 378);
            this.tabPanelGlobali.TabIndex = 1;
            this.tabPanelGlobali.TabItem = this.tabGlobali;

            this.chkCorrezAutom.BackColor = System.Drawing.Color.Transparent;
            this.chkCorrezAutom.BackgroundStyle.Class = "";
            this.chkCorrezAutom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkCorrezAutom.Enabled = false;
            this.chkCorrezAutom.Location = new System.Drawing.Point(17, 341);
            this.chkCorrezAutom.Name = "chkCorrezAutom";
            this.chkCorrezAutom.Size = new System.Drawing.Size(257, 23);
            this.chkCorrezAutom.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkCorrezAutom.TabIndex = 109;
            this.chkCorrezAutom.Text = "Calcolo automatico correzione";

            this.ctrOGLSolchi.AccumBits = ((byte)(0));
            this.ctrOGLSolchi.AutoCheckErrors = false;
            this.ctrOGLSolchi.AutoFinish = false;
            this.ctrOGLSolchi.AutoMakeCurrent = false;
            this.ctrOGLSolchi.AutoSwapBuffers = false;
            this.ctrOGLSolchi.BackColor = System.Drawing.Color.Crimson;
            this.ctrOGLSolchi.ColorBits = ((byte)(32));
            this.ctrOGLSolchi.DepthBits = ((byte)(16));
            this.ctrOGLSolchi.Location = new System.Drawing.Point(303, 28);
            this.ctrOGLSolchi.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ctrOGLSolchi.Name = "ctrOGLSolchi";
            this.ctrOGLSolchi.Size = new System.Drawing.Size(249, 297);
            this.ctrOGLSolchi.StencilBits = ((byte)(0));
            this.ctrOGLSolchi.TabIndex = 101;
            this.ctrOGLSolchi.Load += new System.EventHandler(this.ctrOGLSolchi_Load);
            this.ctrOGLSolchi.Paint += new System.Windows.Forms.PaintEventHandler(this.ctrOGLSolchi_Paint);

            this.gpPos.BackColor = System.Drawing.Color.Transparent;
            this.gpPos.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpPos.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpPos.Controls.Add(this.chkCentraVert);
            this.gpPos.Controls.Add(this.chkCentraOriz);
            this.gpPos.Controls.Add(this.lblBordoInf);
            this.gpPos.Controls.Add(this.txtBordoInf);
            this.gpPos.Controls.Add(this.lblBordoDx);
            this.gpPos.Controls.Add(this.txtBordoDx);
            this.gpPos.Location = new System.Drawing.Point(17, 162);
            this.gpPos.Name = "gpPos";
            this.gpPos.Size = new System.Drawing.Size(272, 163);
            this.gpPos.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpPos.Style.BackColorGradientAngle = 90;
            this.gpPos.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpPos.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpPos.Style.BorderBottomWidth = 1;
            this.gpPos.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpPos.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpPos.Style.BorderLeftWidth = 1;
            this.gpPos.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpPos.Style.BorderRightWidth = 1;
            this.gpPos.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpPos.Style.BorderTopWidth = 1;
            this.gpPos.Style.Class = "";
            this.gpPos.Style.CornerDiameter = 4;
            this.gpPos.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpPos.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpPos.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpPos.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpPos.StyleMouseDown.Class = "";
            this.gpPos.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpPos.StyleMouseOver.Class = "";
            this.gpPos.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpPos.TabIndex = 9;
            this.gpPos.Text = "Posizione";

            this.chkCentraVert.BackColor = System.Drawing.Color.Transparent;
            this.chkCentraVert.BackgroundStyle.Class = "";
            this.chkCentraVert.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkCentraVert.Location = new System.Drawing.Point(5, 106);
            this.chkCentraVert.Name = "chkCentraVert";
            this.chkCentraVert.Size = new System.Drawing.Size(241, 23);
            this.chkCentraVert.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkCentraVert.TabIndex = 100;
            this.chkCentraVert.Text = "Centratura verticale";
            this.chkCentraVert.CheckedChanged += new System.EventHandler(this.chkCentraVert_CheckedChanged);

            this.chkCentraOriz.BackColor = System.Drawing.Color.Transparent;
            this.chkCentraOriz.BackgroundStyle.Class = "";
            this.chkCentraOriz.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkCentraOriz.Location = new System.Drawing.Point(5, 77);
            this.chkCentraOriz.Name = "chkCentraOriz";
            this.chkCentraOriz.Size = new System.Drawing.Size(241, 23);
            this.chkCentraOriz.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkCentraOriz.TabIndex = 99;
            this.chkCentraOriz.Text = "Centratura orizzontale";
            this.chkCentraOriz.CheckedChanged += new System.EventHandler(this.chkCentraOriz_CheckedChanged);

            this.lblBordoInf.BackColor = System.Drawing.Color.Transparent;
            this.lblBordoInf.BackgroundStyle.Class = "";
            this.lblBordoInf.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblBordoInf.Location = new System.Drawing.Point(3, 41);
            this.lblBordoInf.Name = "lblBordoInf";
            this.lblBordoInf.Size = new System.Drawing.Size(162, 25);
            this.lblBordoInf.TabIndex = 98;
            this.lblBordoInf.Text = "Bordo inferiore";

            this.txtBordoInf.Border.Class = "TextBoxBorder";
            this.txtBordoInf.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtBordoInf.Location = new System.Drawing.Point(171, 41);
            this.txtBordoInf.Name = "txtBordoInf";
            this.txtBordoInf.Size = new System.Drawing.Size(75, 20);
            this.txtBordoInf.TabIndex = 97;
            this.txtBordoInf.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBordoInf.TextChanged += new System.EventHandler(this.txtBordoInf_TextChanged);
            this.txtBordoInf.Validating += new System.ComponentModel.CancelEventHandler(this.txtBordoInf_Validating);

            this.lblBordoDx.BackColor = System.Drawing.Color.Transparent;
            this.lblBordoDx.BackgroundStyle.Class = "";
            this.lblBordoDx.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblBordoDx.Location = new System.Drawing.Point(3, 15);
            this.lblBordoDx.Name = "lblBordoDx";
            this.lblBordoDx.Size = new System.Drawing.Size(162, 25);
            this.lblBordoDx.TabIndex = 73;
            this.lblBordoDx.Text = "Bordo destro";

            this.txtBordoDx.Border.Class = "TextBoxBorder";
            this.txtBordoDx.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtBordoDx.Location = new System.Drawing.Point(171, 15);
            this.txtBordoDx.Name = "txtBordoDx";
            this.txtBordoDx.Size = new System.Drawing.Size(75, 20);
            this.txtBordoDx.TabIndex = 72;
            this.txtBordoDx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBordoDx.TextChanged += new System.EventHandler(this.txtBordoDx_TextChanged);
            this.txtBordoDx.Validating += new System.ComponentModel.CancelEventHandler(this.txtBordoDx_Validating);

            this.gpDim.BackColor = System.Drawing.Color.Transparent;
            this.gpDim.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpDim.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpDim.Controls.Add(this.lblCorrezione);
            this.gpDim.Controls.Add(this.txtCorrezione);
            this.gpDim.Controls.Add(this.lblTrasversale);
            this.gpDim.Controls.Add(this.txtTrasversale);
            this.gpDim.Controls.Add(this.lblLongitudinale);
            this.gpDim.Controls.Add(this.txtLongitudinale);
            this.gpDim.Location = new System.Drawing.Point(17, 17);
            this.gpDim.Name = "gpDim";
            this.gpDim.Size = new System.Drawing.Size(272, 127);
            this.gpDim.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpDim.Style.BackColorGradientAngle = 90;
            this.gpDim.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpDim.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpDim.Style.BorderBottomWidth = 1;
            this.gpDim.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpDim.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpDim.Style.BorderLeftWidth = 1;
            this.gpDim.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpDim.Style.BorderRightWidth = 1;
            this.gpDim.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpDim.Style.BorderTopWidth = 1;
            this.gpDim.Style.Class = "";
            this.gpDim.Style.CornerDiameter = 4;
            this.gpDim.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpDim.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpDim.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpDim.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpDim.StyleMouseDown.Class = "";
            this.gpDim.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpDim.StyleMouseOver.Class = "";
            this.gpDim.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpDim.TabIndex = 8;
            this.gpDim.Text = "Dimensioni";

            this.lblCorrezione.BackColor = System.Drawing.Color.Transparent;
            this.lblCorrezione.BackgroundStyle.Class = "";
            this.lblCorrezione.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblCorrezione.Location = new System.Drawing.Point(3, 67);
            this.lblCorrezione.Name = "lblCorrezione";
            this.lblCorrezione.Size = new System.Drawing.Size(162, 25);
            this.lblCorrezione.TabIndex = 100;
            this.lblCorrezione.Text = "Correzione";

            this.txtCorrezione.Border.Class = "TextBoxBorder";
            this.txtCorrezione.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtCorrezione.Location = new System.Drawing.Point(171, 67);
            this.txtCorrezione.Name = "txtCorrezione";
            this.txtCorrezione.Size = new System.Drawing.Size(75, 20);
            this.txtCorrezione.TabIndex = 99;
            this.txtCorrezione.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCorrezione.Validating += new System.ComponentModel.CancelEventHandler(this.txtCorrezione_Validating);

            this.lblTrasversale.BackColor = System.Drawing.Color.Transparent;
            this.lblTrasversale.BackgroundStyle.Class = "";
            this.lblTrasversale.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblTrasversale.Location = new System.Drawing.Point(3, 41);
            this.lblTrasversale.Name = "lblTrasversale";
            this.lblTrasversale.Size = new System.Drawing.Size(162, 25);
            this.lblTrasversale.TabIndex = 98;
            this.lblTrasversale.Text = "Trasversale";

            this.txtTrasversale.Border.Class = "TextBoxBorder";
            this.txtTrasversale.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtTrasversale.Location = new System.Drawing.Point(171, 41);
            this.txtTrasversale.Name = "txtTrasversale";
            this.txtTrasversale.Size = new System.Drawing.Size(75, 20);
            this.txtTrasversale.TabIndex = 97;
            this.txtTrasversale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTrasversale.TextChanged += new System.EventHandler(this.txtTrasversale_TextChanged);
            this.txtTrasversale.Validating += new System.ComponentModel.CancelEventHandler(this.txtTrasversale_Validating);

            this.lblLongitudinale.BackColor = System.Drawing.Color.Transparent;
            this.lblLongitudinale.BackgroundStyle.Class = "";
            this.lblLongitudinale.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblLongitudinale.Location = new System.Drawing.Point(3, 15);
            this.lblLongitudinale.Name = "lblLongitudinale";
            this.lblLongitudinale.Size = new System.Drawing.Size(162, 25);
            this.lblLongitudinale.TabIndex = 73;
            this.lblLongitudinale.Text = "Longitudinale";

            this.txtLongitudinale.Border.Class = "TextBoxBorder";
            this.txtLongitudinale.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtLongitudinale.Location = new System.Drawing.Point(171, 15);
            this.txtLongitudinale.Name = "txtLongitudinale";
            this.txtLongitudinale.Size = new System.Drawing.Size(75, 20);
            this.txtLongitudinale.TabIndex = 72;
            this.txtLongitudinale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLongitudinale.TextChanged += new System.EventHandler(this.txtLongitudinale_TextChanged);
            this.txtLongitudinale.Validating += new System.ComponentModel.CancelEventHandler(this.txtLongitudinale_Validating);

            this.tabGlobali.AttachedControl = this.tabPanelGlobali;
            this.tabGlobali.GlobalItem = false;
            this.tabGlobali.Name = "tabGlobali";
            this.tabGlobali.Text = "Impostazioni";

            this.superTabControlPanel1.Controls.Add(this.gpFont);
            this.superTabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel1.Location = new System.Drawing.Point(0, 0);
            this.superTabControlPanel1.Name = "superTabControlPanel1";
            this.superTabControlPanel1.Size = new System.Drawing.Size(566, 403);
            this.superTabControlPanel1.TabIndex = 0;
            this.superTabControlPanel1.Click += new System.EventHandler(this.superTabControlPanel1_Click);

            this.gpFont.BackColor = System.Drawing.Color.Transparent;
            this.gpFont.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpFont.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpFont.Controls.Add(this.txtAltezzaRibbon);
            this.gpFont.Controls.Add(this.txtAltezzaBarraMessaggi);
            this.gpFont.Controls.Add(this.lblAltezzaRibbon);
            this.gpFont.Controls.Add(this.lblAltezzaBarraMessaggi);
            this.gpFont.Controls.Add(this.btnFontFamigliaAlt);
            this.gpFont.Controls.Add(this.lblFontFamigliaAlt);
            this.gpFont.Controls.Add(this.txtFontFamigliaAlt);
            this.gpFont.Location = new System.Drawing.Point(17, 19);
            this.gpFont.Name = "gpFont";
            this.gpFont.Size = new System.Drawing.Size(535, 190);
            this.gpFont.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpFont.Style.BackColorGradientAngle = 90;
            this.gpFont.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpFont.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFont.Style.BorderBottomWidth = 1;
            this.gpFont.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpFont.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFont.Style.BorderLeftWidth = 1;
            this.gpFont.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFont.Style.BorderRightWidth = 1;
            this.gpFont.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFont.Style.BorderTopWidth = 1;
            this.gpFont.Style.Class = "";
            this.gpFont.Style.CornerDiameter = 4;
            this.gpFont.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpFont.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpFont.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpFont.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpFont.StyleMouseDown.Class = "";
            this.gpFont.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpFont.StyleMouseOver.Class = "";
            this.gpFont.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpFont.TabIndex = 8;
            this.gpFont.Text = "Font";

            this.txtAltezzaRibbon.Border.Class = "TextBoxBorder";
            this.txtAltezzaRibbon.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtAltezzaRibbon.Location = new System.Drawing.Point(451, 43);
            this.txtAltezzaRibbon.Name = "txtAltezzaRibbon";
            this.txtAltezzaRibbon.Size = new System.Drawing.Size(75, 20);
            this.txtAltezzaRibbon.TabIndex = 24;
            this.txtAltezzaRibbon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            this.txtAltezzaBarraMessaggi.Border.Class = "TextBoxBorder";
            this.txtAltezzaBarraMessaggi.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtAltezzaBarraMessaggi.Location = new System.Drawing.Point(171, 43);
            this.txtAltezzaBarraMessaggi.Name = "txtAltezzaBarraMessaggi";
            this.txtAltezzaBarraMessaggi.Size = new System.Drawing.Size(75, 20);
            this.txtAltezzaBarraMessaggi.TabIndex = 23;
            this.txtAltezzaBarraMessaggi.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            this.lblAltezzaRibbon.BackColor = System.Drawing.Color.Transparent;
            this.lblAltezzaRibbon.BackgroundStyle.Class = "";
            this.lblAltezzaRibbon.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblAltezzaRibbon.Location = new System.Drawing.Point(276, 43);
            this.lblAltezzaRibbon.Name = "lblAltezzaRibbon";
            this.lblAltezzaRibbon.Size = new System.Drawing.Size(162, 25);
            this.lblAltezzaRibbon.TabIndex = 22;
            this.lblAltezzaRibbon.Text = "Altezza ribbon";

            this.lblAltezzaBarraMessaggi.BackColor = System.Drawing.Color.Transparent;
            this.lblAltezzaBarraMessaggi.BackgroundStyle.Class = "";
            this.lblAltezzaBarraMessaggi.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblAltezzaBarraMessaggi.Location = new System.Drawing.Point(3, 43);
            this.lblAltezzaBarraMessaggi.Name = "lblAltezzaBarraMessaggi";
            this.lblAltezzaBarraMessaggi.Size = new System.Drawing.Size(162, 25);
            this.lblAltezzaBarraMessaggi.TabIndex = 19;
            this.lblAltezzaBarraMessaggi.Text = "Altezza riga griglia";

            this.btnFontFamigliaAlt.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnFontFamigliaAlt.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnFontFamigliaAlt.Location = new System.Drawing.Point(451, 12);
            this.btnFontFamigliaAlt.Name = "btnFontFamigliaAlt";
            this.btnFontFamigliaAlt.Size = new System.Drawing.Size(75, 23);
            this.btnFontFamigliaAlt.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnFontFamigliaAlt.TabIndex = 13;
            this.btnFontFamigliaAlt.Text = "Sfoglia ....";
            this.btnFontFamigliaAlt.Click += new System.EventHandler(this.btnFontFamigliaAlt_Click);

            this.lblFontFamigliaAlt.BackColor = System.Drawing.Color.Transparent;
            this.lblFontFamigliaAlt.BackgroundStyle.Class = "";
            this.lblFontFamigliaAlt.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFontFamigliaAlt.Location = new System.Drawing.Point(3, 12);
            this.lblFontFamigliaAlt.Name = "lblFontFamigliaAlt";
            this.lblFontFamigliaAlt.Size = new System.Drawing.Size(162, 25);
            this.lblFontFamigliaAlt.TabIndex = 6;
            this.lblFontFamigliaAlt.Text = "Font messaggi";

            this.txtFontFamigliaAlt.Border.Class = "TextBoxBorder";
            this.txtFontFamigliaAlt.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFontFamigliaAlt.Location = new System.Drawing.Point(171, 12);
            this.txtFontFamigliaAlt.Name = "txtFontFamigliaAlt";
            this.txtFontFamigliaAlt.Size = new System.Drawing.Size(274, 20);
            this.txtFontFamigliaAlt.TabIndex = 5;

            this.superTabControlPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel8.Location = new System.Drawing.Point(0, 0);
            this.superTabControlPanel8.Name = "superTabControlPanel8";
            this.superTabControlPanel8.Size = new System.Drawing.Size(566, 403);
            this.superTabControlPanel8.TabIndex = 0;

            this.tabProduzione.GlobalItem = false;
            this.tabProduzione.Name = "tabProduzione";
            this.tabProduzione.Text = "Produzione";

            this.btnElimina.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnElimina.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnElimina.Location = new System.Drawing.Point(503, 430);
            this.btnElimina.Name = "btnElimina";
            this.btnElimina.Size = new System.Drawing.Size(75, 23);
            this.btnElimina.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnElimina.TabIndex = 5;
            this.btnElimina.Text = "Elimina";
            this.btnElimina.Click += new System.EventHandler(this.btnElimina_Click);

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new System.Drawing.Size(590, 469);
            this.Controls.Add(this.btnElimina);
            this.Controls.Add(this.tabConfigurazione);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInsFinestre";
            this.Text = "Finestre";
            this.Load += new System.EventHandler(this.frmInsLavorazione_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabConfigurazione)).EndInit();
            this.tabConfigurazione.ResumeLayout(false);
            this.tabPanelGlobali.ResumeLayout(false);
            this.gpPos.ResumeLayout(false);
            this.gpDim.ResumeLayout(false);
            this.superTabControlPanel1.ResumeLayout(false);
            this.gpFont.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The host form providing language, resource strings, debug logging, blade type and editor
        /// settings; nearly every handler dereferences it.
        /// </summary>
        public BeamMainForm BeamMainForm1;
        /// <summary>
        /// True from construction until the end of Load; while true, the TextChanged and
        /// CheckedChanged handlers return at once.
        /// </summary>
        public bool AG_bPrimaVolta;
        
        /// <summary>
        /// Start position of the cut along the length; the end is AG_dQFin, so length is AG_dQFin -
        /// AG_dQIn.
        /// </summary>
        public double AG_dQIn;
        public double AG_dQFin;
        /// <summary>
        /// Offset from the bottom edge, taken from txtBordoInf.
        /// </summary>
        public double AG_dQBaseT;
        public double AG_dAlt;
        /// <summary>
        /// Correction value; twice this number becomes the minimum for length and height shown in
        /// the labels.
        /// </summary>
        public double AG_dCorrez;
        public bool AG_bCentraOriz;
        public bool AG_bCentraVert;
        /// <summary>
        /// 1 when automatic correction is checked, otherwise 0.
        /// </summary>
        public byte AG_bAutoCorrez;
        /// <summary>
        /// Set only by confirming in btnElimina_Click; never cleared by this form.
        /// </summary>
        public bool AG_bElimina;
        /// <summary>
        /// Box size from the second constructor. Load uses half of it as the default cut size, and
        /// AggiungeUnSolco passes it to both MxRecord constructors.
        /// </summary>
        public double AG_dLungBox;
        public double AG_dAltBox;
        /// <summary>
        /// Passed as the blade thickness string into the drawable MxRecord.
        /// </summary>
        public string AG_sSpessoreLama = "0";
        public string AG_sSolcoLarghezza = "0";
        public string AG_sSolcoProf = "0";
        public string AG_sFinestraCorrez = "0";
        /// <summary>
        /// Set when btnOk_Click finds a field that does not parse.
        /// </summary>
        public bool AG_bErrore;

        /// <summary>
        /// Thickness passed into the drawable MxRecord.
        /// </summary>
        public double AG_dSpessore;
        public Editor _edt;

        /// <summary>
        /// Holds the raw record built by AggiungeUnSolco, whose first entry feeds the drawable
        /// record in _mxExec.
        /// </summary>
        public List<MxRecord> mx;



        private int AG_nIndiceTagli;
        /// <summary>
        /// Point size of the form font at construction; static, so shared across instances.
        /// </summary>
        internal static float _fontSize;
        /// <summary>
        /// Created in each constructor and linked to BeamMainForm1 in Load, before its resource
        /// strings are used.
        /// </summary>
        public FunzioniGlobali Funzioni;
        internal float ViewportAspect;

        public int AG_nX;
        public int AG_nY;

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonX btnOk;
        private DevComponents.DotNetBar.ButtonX btnAnnulla;
        private DevComponents.DotNetBar.SuperTabControl tabConfigurazione;
        private DevComponents.DotNetBar.SuperTabItem tabProduzione;
        private DevComponents.DotNetBar.SuperTabControlPanel tabPanelGlobali;
        private DevComponents.DotNetBar.SuperTabItem tabGlobali;
        private System.Windows.Forms.FolderBrowserDialog fldDirettori;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel8;
        private DevComponents.DotNetBar.Controls.GroupPanel gpDim;
        private DevComponents.DotNetBar.LabelX lblLongitudinale;
        private DevComponents.DotNetBar.Controls.TextBoxX txtLongitudinale;
        private DevComponents.DotNetBar.Controls.GroupPanel gpFont;
        private DevComponents.DotNetBar.Controls.TextBoxX txtAltezzaRibbon;
        private DevComponents.DotNetBar.Controls.TextBoxX txtAltezzaBarraMessaggi;
        private DevComponents.DotNetBar.LabelX lblAltezzaRibbon;
        private DevComponents.DotNetBar.LabelX lblAltezzaBarraMessaggi;
        private DevComponents.DotNetBar.ButtonX btnFontFamigliaAlt;
        private DevComponents.DotNetBar.LabelX lblFontFamigliaAlt;
        private DevComponents.DotNetBar.Controls.TextBoxX txtFontFamigliaAlt;
        private DevComponents.DotNetBar.LabelX lblTrasversale;
        private DevComponents.DotNetBar.Controls.TextBoxX txtTrasversale;
        private DevComponents.DotNetBar.LabelX lblCorrezione;
        private DevComponents.DotNetBar.Controls.TextBoxX txtCorrezione;
        private DevComponents.DotNetBar.Controls.GroupPanel gpPos;
        private DevComponents.DotNetBar.LabelX lblBordoInf;
        private DevComponents.DotNetBar.Controls.TextBoxX txtBordoInf;
        private DevComponents.DotNetBar.LabelX lblBordoDx;
        private DevComponents.DotNetBar.Controls.TextBoxX txtBordoDx;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkCentraVert;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkCentraOriz;
        private DevComponents.DotNetBar.ButtonX btnElimina;
        /// <summary>
        /// The preview surface; its size drives the viewport and scale on every paint.
        /// </summary>
        private Tao.Platform.Windows.SimpleOpenGlControl ctrOGLSolchi;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkCorrezAutom;

    }
}
