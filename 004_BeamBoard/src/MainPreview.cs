/*
 * A Windows Forms user control that draws a preview of a piece, its clamps and a list of cut
 * records (MxRecord) through a Tao OpenGL control. The constructor builds the control, creates the
 * GL context, builds outline-font display lists on the control's GDI device context, sets default
 * colours, forces '.' as the decimal separator on the current thread and loads textures. Callers
 * then call SetFrameDimensions5 (or the older SetFrameDimensions) to rebuild the piece and clamp
 * Piece objects held in fields, and SetRifiliLama to store trim and blade values. Colour, texture
 * and selection setters store a value and invalidate the GL control so the next paint uses it.
 * CalcolaTagliSucc sums the repetitions and quotes of a run of records that share one cut type.
 */
namespace BeamBoard
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using System.Globalization;
    using Tao.Platform.Windows;
    using Tao.OpenGl;
    using System.Drawing.Text;
    using System.Runtime.InteropServices;
    using System.Drawing.Imaging; // Agg 23/02/2015

    public partial class MainPreview : UserControl
    {
        private const int MARGINE_VIEWPORT = 30;
        private const double NO_SCALA = 1.0f;

        internal const int TEXT_PIECE_OK        = 0;
        internal const int TEXT_PIECE_CUTTABLE  = 1;
        internal const int TEXT_TO_LOAD         = 2;
        internal const int DEFSIZE              = 1024;

        /// <summary>
        /// GDI device context of ctrOGL, taken in the constructor with User.GetDC and passed to
        /// BuildFont so the font is selected into the same surface that OpenGL draws on.
        /// </summary>
        public IntPtr _hDC;
        private System.Drawing.RectangleF viewportRect;

        /// <summary>
        /// Cut records kept for drawing; SetFrameDimensions5 empties _mxExec when a new frame is
        /// set, while the 3D and 2D lists are left unchanged there.
        /// </summary>
        public List<MxRecord> _mxExec   = new List<MxRecord>();
        public List<MxRecord> _mxExec3D = new List<MxRecord>();
        public List<MxRecord> _mxExec2D = new List<MxRecord>();

        double _x;  // Agg 23/02/2015
        double _y;  // Agg 23/02/2015

        /// <summary>
        /// Written only through RowSelectedId, which ignores the value until _mxLoaded is true.
        /// </summary>
        int _rowSelectedId;

        System.Drawing.Color _backColor;
        System.Drawing.Color _pieceOkColor;
        System.Drawing.Color _pieceOkEdgeColor;
        System.Drawing.Color _pieceOkHighlightColor;

        System.Drawing.Color _piecePinzeOkColor;
        System.Drawing.Color _piecePinzeOkEdgeColor;
        System.Drawing.Color _piecePinzeOkHighlightColor;

        System.Drawing.Color _pieceSolchiOkColor;
        System.Drawing.Color _pieceSolchiOkEdgeColor;
        System.Drawing.Color _pieceSolchiOkHighlightColor;

        System.Drawing.Color _pieceFinestreOkColor;
        System.Drawing.Color _pieceFinestreOkEdgeColor;
        System.Drawing.Color _pieceFinestreOkHighlightColor;

        System.Drawing.Color _pieceRifiliOkColor;
        System.Drawing.Color _pieceRifiliOkEdgeColor;
        System.Drawing.Color _pieceRifiliOkHighlightColor;

        System.Drawing.Color _pieceOkFontColor;

        System.Drawing.Color _pieceDumpColor;
        System.Drawing.Color _pieceDumpEdgeColor;
        System.Drawing.Color _pieceDumpHighlightColor;
        System.Drawing.Color _pieceDumpFontColor;

        /// <summary>
        /// Set to true only at the end of the constructor's try block, so it stays false if any
        /// step before it throws.
        /// </summary>
        private bool _loaded;
        private bool _mxLoaded;
        public bool _Simulazione = false;
        public string sInfoPrelievoIDPezzo;
        public byte bTipoPrelievoScarico = 0;
        public bool bRefresh;
        public bool bTagliMultipli = false;
        public double AG_dQuotaYRifilo = 0;
        public double AG_dQuotaYResiduo = 0;
        public int nPezzoEliminato; // Agg 28/06/2016
        public double dQuotaPezzoEliminato = 0; // Agg 28/06/2016

        /// <summary>
        /// Drawing scale; the NO_SCALA constant is 1.0, the float literal 1.0f converting to the
        /// double exactly.
        /// </summary>
        double _scale;  

        /// <summary>
        /// Set to true by both SetFrameDimensions methods once the frame length, height and piece
        /// are stored.
        /// </summary>
        bool _dimensionFrameSet;

        /// <summary>
        /// Frame extent: the length equals the piece length, while the height adds 50 below the
        /// piece height, so a piece 200 high gives 250.
        /// </summary>
        double _lengthTotalFrame;
        double _heightTotalFrame;

        Piece _piece;
        /// <summary>
        /// One slot per clamp point passed in, filled from index 0 upward; slots for clamps that
        /// are filtered out stay null, so readers must skip null entries.
        /// </summary>
        Piece[] _piecePinze;

        Piece _pieceRifiloCodaX;
        Piece _pieceRifiloCodaY;

        public string AG_sRifiloPretaglio;
        public string AG_sRifiloLongitudinale;
        public string AG_sRifiloTrasversale;
        public string AG_sRifiloZeta;
        public string AG_sSpessoreLama;
        public string AG_sSolcoLarghezza;
        public string AG_sSolcoProf;
        public string AG_sSolcoCorrez;
        public string AG_sFinestraCorrez;
        public double AG_dSpessore;
        public Editor _edt;

        int AG_nIndiceTagli;

        public bool AG_Residuo;
        public double AG_dLungBox;
        public double AG_dAltBox;
        public bool AG_bTagli;
        public BeamMainForm BeamMainForm1;
        public Point AG_posPrec = new Point(0, 0);

        /// <summary>
        /// Static, so every MainPreview instance shares it; the constructor writes this.Font.Size
        /// here and the last instance built decides the value.
        /// </summary>
        internal static float _fontSize;
        public FunzioniGlobali Funzioni;
        public double AG_dLimite;
        public double AG_dLimiteX;
        public double AG_dLimiteY;
        public double AG_dLimitePrec;
        public double AG_dLimitePrecX;
        public double AG_dLimitePrecY;
        public Font AG_fontLabel;
        internal float ViewportAspect;
        public int AG_nX;
        public int AG_nY;

        #region "sim5"

        double dAppo5 = 0;
        int nAppo5 = 0;

        public int AG_nTrasversale = 1;

        double XMin5 = 0.0F;
        double XMax5 = 0.0F;

        double YMin5 = 0.0F;
        double YMax5 = 0.0F;

        CuttingType CutType5 = CuttingType.Pretaglio;

        Piece Piece5 = new Piece();

        #endregion

        private System.ComponentModel.IContainer components;
        public Tao.Platform.Windows.SimpleOpenGlControl ctrOGL;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem cmsSolchi;
        private System.Windows.Forms.ToolStripMenuItem cmsFinestre;
        private System.Windows.Forms.ToolStripMenuItem cmsEtichette;
        private System.Windows.Forms.ToolStripMenuItem cmsEliminaTaglio;
        private System.Windows.Forms.ToolStripMenuItem cmsModificaTaglio;
        private System.Windows.Forms.ToolStripMenuItem tsSolchi;
        public System.Windows.Forms.ToolStripMenuItem tsTagli;

        public ToolTip tpResiduo = new ToolTip();
        /// <summary>
        /// Shows the residue tooltip at client coordinates nX, nY of the GL control rather than of
        /// this user control.
        /// </summary>
        public void SetTooltipResiduo(string sTag, int nX, int nY)
        {
            this.tpResiduo.Show(sTag, ctrOGL, nX, nY);
        }
        public void SetTooltipResiduoHide()
        {
            this.tpResiduo.Hide(ctrOGL);
        }

        /// <summary>
        /// Each ScriveDebug call writes only when AG_bDebug is on, and its second argument numbers
        /// the step reached, so a log shows how far construction got. Any exception is caught and
        /// logged at Error level, which leaves the control partly built.
        /// </summary>
        public MainPreview(BeamMainForm BeamMainForm5)
        {
            try
            {
                this.BeamMainForm1 = BeamMainForm5;
                if (BeamMainForm1.AG_bDebug)
                {
                    BeamMainForm1.Funzioni.ScriveDebug("MainPreview", 1, 0, "", "", "", System.Convert.ToInt16(TIPI_DEBUG.Liv1), BeamMainForm1.AG_sLingua, false);
                }
                if (BeamMainForm1.AG_bDebug)
                {
                    BeamMainForm1.Funzioni.ScriveDebug("MainPreview", 2, 0, "", "", "", System.Convert.ToInt16(TIPI_DEBUG.Liv1), BeamMainForm1.AG_sLingua, false);
                }
                // Must run before anything touches ctrOGL, since the designer code creates that
                // control.
                InitializeComponent();
                if (BeamMainForm1.AG_bDebug)
                {
                    BeamMainForm1.Funzioni.ScriveDebug("MainPreview", 3, 0, "", "", "", System.Convert.ToInt16(TIPI_DEBUG.Liv1), BeamMainForm1.AG_sLingua, false);
                }
                this.Funzioni = new FunzioniGlobali();
                // Creates the OpenGL rendering context; glGenLists in BuildFont below needs a GL
                // context to exist.
                this.ctrOGL.InitializeContexts();
                if (BeamMainForm1.AG_bDebug)
                {
                    BeamMainForm1.Funzioni.ScriveDebug("MainPreview", 4, 0, "", "", "", System.Convert.ToInt16(TIPI_DEBUG.Liv1), BeamMainForm1.AG_sLingua, false);
                }
                // With automatic make-current and buffer swapping off, the painting code has to
                // make the context current and swap buffers itself.
                this.ctrOGL.AutoMakeCurrent = false;
                this.ctrOGL.AutoSwapBuffers = false;
                this.ctrOGL.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.ctrOGL_MouseWheel);
                // The device context is taken from the GL control's own window handle, so that
                // handle must already exist at this point.
                this._hDC = User.GetDC(this.ctrOGL.Handle);  // Recupero handle del dispositivo GDI e gli passo e lo memorizzo

                if (BeamMainForm1.AG_bDebug)
                {
                    BeamMainForm1.Funzioni.ScriveDebug("MainPreview", 5, 0, "", "", "", System.Convert.ToInt16(TIPI_DEBUG.Liv1), BeamMainForm1.AG_sLingua, false);
                }
                BuildFont(this._hDC, BeamMainForm1.AG_fontBarraMessaggi);
                if (BeamMainForm1.AG_bDebug)
                {
                    BeamMainForm1.Funzioni.ScriveDebug("MainPreview", 6, 0, "", "", "", System.Convert.ToInt16(TIPI_DEBUG.Liv1), BeamMainForm1.AG_sLingua, false);
                }
                // Captured after InitializeComponent so it holds the control's own font size.
                _fontSize = this.Font.Size;
                // Slots are indexed by the TEXT_ constants; both paths are built under the system
                // directory returned by TpaIni.GetDirSystem and read later by LoadGLTextures.
                _textureFileName[MainPreview.TEXT_PIECE_OK] = RalneVo.ClassLibraries.TpaIni.GetDirSystem() + @"\TEXTURE\Woods2_Orizz.jpg";
                _textureFileName[MainPreview.TEXT_PIECE_CUTTABLE] = RalneVo.ClassLibraries.TpaIni.GetDirSystem() + @"\TEXTURE\Woods1_Orizz.jpg";
                if (BeamMainForm1.AG_bDebug)
                {
                    BeamMainForm1.Funzioni.ScriveDebug("MainPreview", 7, 0, "", "", "", System.Convert.ToInt16(TIPI_DEBUG.Liv1), BeamMainForm1.AG_sLingua, false);
                }
                this._backColor = System.Drawing.Color.White;
                this._pieceOkColor = System.Drawing.Color.Orange;
                this._pieceOkEdgeColor = System.Drawing.Color.Black;
                this._pieceOkHighlightColor = System.Drawing.Color.Blue;
                this._pieceOkFontColor = System.Drawing.Color.Black;

                this._piecePinzeOkColor = System.Drawing.Color.DarkRed;
                this._piecePinzeOkEdgeColor = System.Drawing.Color.Black;
                this._piecePinzeOkHighlightColor = System.Drawing.Color.DarkRed;

                this._pieceSolchiOkColor = System.Drawing.Color.Lime;
                this._pieceSolchiOkEdgeColor = System.Drawing.Color.Black;
                this._pieceSolchiOkHighlightColor = System.Drawing.Color.Blue;

                this._pieceFinestreOkColor = System.Drawing.Color.Yellow;
                this._pieceFinestreOkEdgeColor = System.Drawing.Color.Black;
                this._pieceFinestreOkHighlightColor = System.Drawing.Color.Blue;

                this._pieceRifiliOkColor = System.Drawing.Color.Red;
                this._pieceRifiliOkEdgeColor = System.Drawing.Color.Black;
                this._pieceRifiliOkHighlightColor = System.Drawing.Color.Blue;

                this._pieceDumpColor = System.Drawing.Color.Goldenrod;
                this._pieceDumpEdgeColor = System.Drawing.Color.Black;
                this._pieceDumpHighlightColor = System.Drawing.Color.DarkBlue;
                this._pieceDumpFontColor = System.Drawing.Color.Black;

                // The current culture is read-only, so a clone is changed and put back on the
                // thread. From then on every number formatted or parsed on this thread uses '.'
                // and no grouping: 1234.5 formats as "1234.5", never "1.234,5".
                System.Globalization.CultureInfo c = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
                c.NumberFormat.NumberDecimalSeparator = ".";
                c.NumberFormat.NumberGroupSeparator = "";
                System.Threading.Thread.CurrentThread.CurrentCulture = c;

                if (BeamMainForm1.AG_bDebug)
                {
                    BeamMainForm1.Funzioni.ScriveDebug("MainPreview", 8, 0, "", "", "", System.Convert.ToInt16(TIPI_DEBUG.Liv1), BeamMainForm1.AG_sLingua, false);
                }
                // Runs after the texture paths are filled, since it reads _textureFileName.
                LoadGLTextures();
                this._loaded = true;
                this._Simulazione = false;
                this.sInfoPrelievoIDPezzo = "";
                this.bTipoPrelievoScarico = 0;
                this.AG_dQuotaYRifilo = 0;
                this.AG_dQuotaYResiduo = 0;
                if (BeamMainForm1.AG_bDebug)
                {
                    BeamMainForm1.Funzioni.ScriveDebug("MainPreview", 9, 0, "", "", "", System.Convert.ToInt16(TIPI_DEBUG.Liv1), BeamMainForm1.AG_sLingua, false);
                }
                this.ctrOGL.Tag = "";
                this.tpResiduo.Active = true;
                // Delays are in milliseconds: one second before the first show and half a second
                // between reshows.
                this.tpResiduo.InitialDelay = 1000;// 1 secondo
                this.tpResiduo.ReshowDelay = 500; // 0.5 secondo
            }
            catch (Exception ex)
            {
                // BeamMainForm1 is assigned first in the try block, so the handler can still reach
                // its logger even when a later step failed.
                BeamMainForm1.Funzioni.ScriveDebug("MainPreview", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", System.Convert.ToInt16(TIPI_DEBUG.Error), BeamMainForm1.AG_sLingua, false);
            }
        }
        private void ctrOGL_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Write-only; like the setters below, it stores the value and invalidates ctrOGL so the
        /// next paint uses it.
        /// </summary>
        public Color BackgroundColor
        {
            set
            {
                this._backColor = value;
                this.ctrOGL.Invalidate();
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
                this._pieceOkColor = value;
                this.ctrOGL.Invalidate();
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
                this._pieceOkEdgeColor = value;
                this.ctrOGL.Invalidate();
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
                this._pieceOkHighlightColor = value;
                this.ctrOGL.Invalidate();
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
                this._pieceOkFontColor = value;
                this.ctrOGL.Invalidate();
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
                this._pieceDumpColor = value;
                this.ctrOGL.Invalidate();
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
                this._pieceDumpEdgeColor = value;
                this.ctrOGL.Invalidate();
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
                this._pieceDumpHighlightColor = value;
                this.ctrOGL.Invalidate();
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
                this.ctrOGL.Invalidate();
            }
        }

        /// <summary>
        /// The setter only stores the path and invalidates the control; the texture read from the
        /// old path stays in use unless LoadGLTextures runs again.
        /// </summary>
        public string PieceOkTexturePathFile
        {
            get
            {
                return _textureFileName[MainPreview.TEXT_PIECE_OK];
            }
            set
            {
                _textureFileName[MainPreview.TEXT_PIECE_OK] = value;
                this.ctrOGL.Invalidate();
            }
        }

        public string PieceDumpTexturePathFile
        {
            get
            {
                return _textureFileName[MainPreview.TEXT_PIECE_CUTTABLE]; // Agg 27/07/2015 avevo usato TEXT_TO_LOAD che e' per MainTaglio 
            }
            set
            {
                _textureFileName[MainPreview.TEXT_PIECE_CUTTABLE] = value; // Agg 27/07/2015
                this.ctrOGL.Invalidate();
            }
        }

        /// <summary>
        /// Values that arrive before _mxLoaded is true are dropped, not kept for later.
        /// </summary>
        public int RowSelectedId
        {
            set
            {
                if (_mxLoaded)
                {
                    this._rowSelectedId = value;

                    this.ctrOGL.Invalidate();
                }
            }
        }

        #region Construction & Destruction

        /// <summary>
        /// Queues a repaint of the GL control; nothing is drawn synchronously here.
        /// </summary>
        public void ReDrawAll()
        {
            this.ctrOGL.Invalidate();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Widens to long before multiplying so number * numerator cannot overflow int, then
        /// truncates back: MulDiv(16, 96, 12) = 1536 / 12 = 128. A zero denominator throws
        /// DivideByZeroException.
        /// </summary>
        internal static int MulDiv(int number, int numerator, int denominator)
        {
            return (int)((long)number * (long)numerator / denominator);
        }

        //
        // Build a font from Sytem.Drawing.Font
        //  (adapted from  OpenGL(R) superBible - p. 300-301).
        //
        internal static void BuildFont(IntPtr hDC, System.Drawing.Font f)
        {
            // GDI reads a negative height as a character height rather than a cell height. With
            // f.Height 16 and f.Size 12 this gives -(16 * 96 / 12) = -128; a size below 1
            // truncates to 0 and the division throws.
            int height = -MulDiv(f.Height, 96 /*pixel for inc */, (int)f.Size);

            // Reserves 256 consecutive display list names; character code c is later drawn by
            // calling list _fontBase + c.
            _fontBase = Gl.glGenLists(256); // Storage For 256 Display Lists
            // The weight is always FW_BOLD, whatever f.Bold says, while italic, underline,
            // strikeout and face name come from f.
            IntPtr hFont = Gdi.CreateFont( // Create The Font
                height,				// Height Of Font
                0, // Width Of Font
                0,  // Angle Of Escapement
                0,// Orientation Angle
                Gdi.FW_BOLD,// Font Weight
                f.Italic, // Italic
                f.Underline, // Underline
                f.Strikeout, // Strikeout
                Gdi.ANSI_CHARSET,// Character Set Identifier
                Gdi.OUT_TT_PRECIS, // Output Precision
                Gdi.CLIP_DEFAULT_PRECIS, // Clipping Precision
                Gdi.ANTIALIASED_QUALITY, // Output Quality
                Gdi.FF_DONTCARE | Gdi.DEFAULT_PITCH, // Family And Pitch
                f.Name); // Font Name
            // Only the font selected into hDC is turned into outlines, so the previous font is
            // saved here and restored below.
            IntPtr hOldFont = Gdi.SelectObject(hDC, hFont);							// Selects The Font We Want
            // Builds filled polygon outlines for character codes 0 to 255 with zero deviation and
            // zero depth, so the glyphs are flat; per-glyph metrics go into the gmf buffer.
            Wgl.wglUseFontOutlinesA(hDC, // Select The Current DC
                0, // Starting Character
                256, // Number Of Display Lists To Build
                _fontBase, // Starting Display Lists
                0.0f, // Deviation From The True Outlines
                0.0f, // Font Thickness In The Z Direction
                Gdi.WGL_FONT_POLYGONS, // Use Polygons, Not Lines
                gmf); // Address Of Buffer To Recieve Data
            // Restores the DC and frees the GDI font; the display lists already hold the glyph
            // geometry, so text drawing does not need the font any more.
            Gdi.SelectObject(hDC, hOldFont);
            Gdi.DeleteObject(hFont);							// Delete The Font
        }

        #region Metodi che impostano in memoria le dimensioni del frame e del pezzo

        #region Metodo obsoleto

        /// <summary>
        /// Unlike SetFrameDimensions5, this leaves _mxExec and the earlier piece in place until
        /// they are overwritten, and passes true for the tenth Piece argument in both clamp
        /// branches.
        /// </summary>
        public void SetFrameDimensions(double Length, double Height, double dSpessore, bool bAllineaSx, Point[] pinze)
        {
            // per ora usiamo 50 mm di altezza sotto al piano

            _heightTotalFrame = Height + 50;

            _lengthTotalFrame = Length;

            _dimensionFrameSet = true;

            AG_dSpessore = dSpessore;

            // The whole clamp array goes to the main piece as well as being turned into separate
            // clamp pieces below.
            _piece = new Piece(Length, Height, true, false, false, _pieceOkColor, PieceOkEdgeColor, _pieceOkHighlightColor, pinze);

            _piecePinze = null;
            // Offset that moves the last clamp onto the piece end. With Length 3000 and clamps at
            // 500, 1500 and 3500 it is 500. An empty but non-null array makes the last-index
            // lookup throw.
            double dLenPzCont = 0F;
            if (pinze != null)
            {
                _piecePinze = new Piece[pinze.Length];
                dLenPzCont = pinze[pinze.Length - 1].X - Length;
            }

            int nContPz = 0;

            // Right-aligned: clamps are taken from last to first, so slot 0 holds the last clamp.
            // A clamp is kept only if X exceeds the offset and becomes a box 25 wide ending at X
            // minus the offset. In the example above, 3500 gives 2975 to 3000, 1500 gives 975 to
            // 1000, and 500 is skipped.
            if (!bAllineaSx)
            {
                if (pinze != null)
                {
                    for (int i = pinze.Length - 1; i >= 0; i--)
                    {
                        if (pinze[i].X > dLenPzCont)
                        {
                            // Every clamp box spans from 25 below the piece height to 50 above it,
                            // reaching the top of the extended frame.
                            Piece oPz = new Piece(
                                pinze[i].X - dLenPzCont - 25.0,
                                pinze[i].X - dLenPzCont,
                                Height - 25.0,
                                Height + 50.0,
                                "", 0, 0,
                                CuttingType.NoTagli,
                                false,
                                true,
                                false,
                                _piecePinzeOkColor,
                                _piecePinzeOkEdgeColor,
                                _piecePinzeOkHighlightColor);
                            _piecePinze[nContPz++] = oPz;
                        }
                    }
                }
            }
            else
            {
                // Left-aligned: clamps keep their own X and become a box from X to X + 25. A clamp
                // is kept while X - 25 < Length, so with Length 3000 a clamp at 3020 is kept and
                // its box 3020 to 3045 lies beyond the piece end.
                if (pinze != null)
                {
                    for (int i = 0; i < pinze.Length; i++)
                    {
                        if ((pinze[i].X - 25) < Length)
                        {
                            Piece oPz = new Piece(
                                pinze[i].X,
                                pinze[i].X + 25,
                                Height - 25.0,
                                Height + 50.0,
                                "", 0, 0,
                                CuttingType.NoTagli,
                                false,
                                true,
                                false,
                                _piecePinzeOkColor,
                                _piecePinzeOkEdgeColor,
                                _piecePinzeOkHighlightColor);
                            _piecePinze[nContPz++] = oPz;
                        }
                    }
                }
            }
            // Only queues a repaint, while SetFrameDimensions5 forces one at once.
            this.ctrOGL.Invalidate();
        }

        #endregion

        #region Metodo simulazione Attuale

        /// <summary>
        /// Clears the previous piece, clamps and _mxExec records before building, so nothing from
        /// an earlier frame survives. Apart from that and the repaint, it matches
        /// SetFrameDimensions except that left-aligned clamps get false as the tenth Piece
        /// argument.
        /// </summary>
        public void SetFrameDimensions5(double Length, double Height, double dSpessore, bool bAllineaSx, Point[] pinze)
        {
            // Clear
            _piece = null;
            _piecePinze = null;
            _mxExec.Clear();

            // per ora usiamo 50 mm di altezza sotto al piano
            _heightTotalFrame = Height + 50; 
            _lengthTotalFrame = Length;

            _dimensionFrameSet = true;

            AG_dSpessore = dSpessore;

            _piece = new Piece(Length, Height, true, false, false, _pieceOkColor, PieceOkEdgeColor, _pieceOkHighlightColor, pinze);

            _piecePinze = null;
            double dLenPzCont = 0;
            if (pinze != null)
            {
                _piecePinze = new Piece[pinze.Length];
                // Same offset as in SetFrameDimensions: the last clamp X minus Length, with the
                // same failure on an empty non-null array.
                dLenPzCont = pinze[pinze.Length - 1].X - Length;
            }

            int nContPz = 0;

            if (!bAllineaSx)
            {
                if (pinze != null)
                {
                    // Iterates backwards, so the clamp pieces are stored in reverse order of the
                    // input array.
                    for (int i = pinze.Length - 1; i >= 0; i--)
                    {
                        if (pinze[i].X > dLenPzCont)
                        {
                            Piece oPz = new Piece(
                                pinze[i].X - dLenPzCont - 25.0,
                                pinze[i].X - dLenPzCont,
                                Height - 25.0,
                                Height + 50.0,
                                "", 0, 0,
                                CuttingType.NoTagli,
                                false,
                                true,
                                false,
                                _piecePinzeOkColor,
                                _piecePinzeOkEdgeColor,
                                _piecePinzeOkHighlightColor);
                            _piecePinze[nContPz++] = oPz;
                        }
                    }
                }
            }
            else
            {
                if (pinze != null)
                {
                    for (int i = 0; i < pinze.Length; i++)
                    {
                        // A clamp is kept while its start minus 25 is still left of the piece end.
                        if ((pinze[i].X - 25) < Length)
                        {
                            Piece oPz = new Piece(
                                pinze[i].X,
                                pinze[i].X + 25,
                                Height - 25.0,
                                Height + 50.0,
                                "", 0, 0,
                                CuttingType.NoTagli,
                                false,
                                false, // Agg 06/05/2016 punti coda=false,
                                false,
                                _piecePinzeOkColor,
                                _piecePinzeOkEdgeColor,
                                _piecePinzeOkHighlightColor);
                            _piecePinze[nContPz++] = oPz;
                        }
                    }
                }
            }

            // Update paints any pending invalid region, Refresh invalidates and repaints at once,
            // and Invalidate queues one more paint, so the new frame shows before this method
            // returns.
            this.ctrOGL.Update();
            this.ctrOGL.Refresh();
            this.ctrOGL.Invalidate();
        }

        /// <summary>
        /// Values are stored as the strings received, with no parsing or checking here.
        /// </summary>
        public void SetRifiliLama( string sRifiloPretaglio, string sRifiloLongitudinale, string sRifiloTrasversale, string sRifiloZeta, string sSpessoreLama, string sSolcoLarghezza, string sSolcoProf, string sSolcoCorrez, string sFinestraCorrez)
        {
            this.AG_sRifiloPretaglio = sRifiloPretaglio;
            this.AG_sRifiloLongitudinale = sRifiloLongitudinale;
            this.AG_sRifiloTrasversale = sRifiloTrasversale;
            this.AG_sRifiloZeta = sRifiloZeta;

            // In the stand-up configuration the pretaglio and zeta trims are forced to "0"
            // whatever the caller passed.
            if (Program.AG_bBeamBoardStandUp)
            {
                // Rifilo pretaglio e rifilo zeta a 0
                this.AG_sRifiloPretaglio = "0";
                this.AG_sRifiloZeta = "0";
            }

            this.AG_sSpessoreLama = sSpessoreLama;
            this.AG_sSolcoLarghezza = sSolcoLarghezza;
            this.AG_sSolcoProf = sSolcoProf;
            this.AG_sSolcoCorrez = sSolcoCorrez;
            this.AG_sFinestraCorrez = sFinestraCorrez;
        }
        #endregion
        #endregion

        /// <summary>
        /// Calcolo tagli per simulazione grafica
        /// </summary>
        public void CalcolaTagliSucc(
            ref List<MxRecord> NewMx,
            int nIndice,
            ref int nTagliTot,
            ref double dQuoteTot,
            ref int nTagliTot5,
            ref double dQuoteTot5
            )
        {
            // Found turns true at nIndice and never turns false again, so counting and the stop
            // test apply only from nIndice onward. Totals are added to the caller's values, not
            // reset, and an empty NewMx leaves them unchanged.
            bool Found = false; 
            // Makes the backward walk over earlier records run only once, on the first match.
            bool bFlagTagliMultipli = true;
            for (int i = 0; i < NewMx.Count; ++i)
            {
                if (nIndice == i)
                {
                    Found = true;
                }

                // Uses non-short-circuit &, so both sides are evaluated for every i, including
                // NewMx[nIndice], which throws when nIndice is out of range in a non-empty list.
                // At i == nIndice the types match by definition, so the selected record is always
                // counted.
                if (NewMx[nIndice].CutType == NewMx[i].CutType & Found == true)
                {
                    // Aggiunge Tagli anteriori

                    if (nIndice > 0 & bFlagTagliMultipli == true)
                    {
                        // Walks back from the record before nIndice and adds earlier records of
                        // the same type to the *5 totals only. It stops at the first record for
                        // which TaglioInferiore5(selected type, record type) is true.
                        for (int j = nIndice - 1; j >= (0); j--)
                        {
                            if (TaglioInferiore5(NewMx[nIndice].CutType, NewMx[j].CutType) == true)
                            {
                                break;
                            }
                            if ( NewMx[nIndice].CutType == NewMx[j].CutType)
                            {
                                nTagliTot5 = nTagliTot5 + NewMx[j]._rep;
                                dQuoteTot5 = dQuoteTot5 + NewMx[j]._quote * NewMx[j]._rep;
                            }
                        }

                        bFlagTagliMultipli = false;
                    }

                    // Forward matches go into both total pairs; a record adds _rep to the count
                    // and _quote * _rep to the quote sum, so _rep 3 and _quote 250 add 3 and 750.
                    nTagliTot = nTagliTot + NewMx[i]._rep;
                    dQuoteTot = dQuoteTot + NewMx[i]._quote * NewMx[i]._rep;

                    nTagliTot5 = nTagliTot5 + NewMx[i]._rep;
                    dQuoteTot5 = dQuoteTot5 + NewMx[i]._quote * NewMx[i]._rep;
                }

                // The stop test runs after the record has been summed, so a matching record that
                // also satisfies TaglioInferiore5 is counted before the loop ends. Example with
                // types A, A, B, A, nIndice 1, TaglioInferiore5(A, B) true and (A, A) false: the
                // backward walk adds record 0 to the *5 totals and the forward pass adds record 1
                // to both pairs. It then stops at record 2, so record 3 is never counted.
                if ( TaglioInferiore5(NewMx[nIndice].CutType, NewMx[i].CutType) == true & Found == true)
                {
                    break;
                }
            }
        }

        #endregion

    }
}
