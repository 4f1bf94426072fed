/*
 * Lets the user edit a list of groove records and preview the current one in an OpenGL control.
 * The caller sets BeamMainForm1, fills AG_aRecord and AG_nRec, and calls SetFrameDimensions before
 * showing the form. On load the current record is copied into the controls. Each later edit runs
 * AggiungeUnSolco, which reads the controls, writes the values back into AG_aRecord[AG_nRec] and
 * rebuilds the single MxRecord in _mxExec that ctrOGLSolchi_Paint draws over the frame piece.
 * AG_bPrimaVolta mutes every change handler while the code fills controls itself. Ok validates and
 * stores the current record, and the caller reads AG_bErrore and AG_bElimina afterwards.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;


using Tao.OpenGl;
using Tao.Platform.Windows;

using RalneVo.ClassLibraries;

namespace BeamBoard
{
    public partial class frmInsSolchi : Form
    {
        #region Parametri globali

        // Le impostazioni devono essere comunicate al controllo
        #region Impostazioni
        private static string[] _textureFileName = new string[2];
        /// <summary>
        /// First of the 96 display lists made by BuildFont. It is static, so every instance of the
        /// form shares it and each constructor overwrites it.
        /// </summary>
        internal static int _fontBase = 0;
        /// <summary>
        /// GL texture names made by LoadGLTextures, one slot for each entry of _textureFileName. A
        /// slot keeps 0 when its image, or an earlier one, could not be loaded.
        /// </summary>
        internal static int[] texture = new int[2];
        internal static float _fontSize;
        internal const int TEXT_PIECE_OK = 0;			// OK
        internal const int TEXT_PIECE_CUTTABLE = 1;		// Pezzo tagliabile
        internal const int TEXT_TO_LOAD = 2;	    	// Pezzo da caricar
        internal const int DEFSIZE = 1024;
        #endregion

        /// <summary>
        /// The order matters here. InitializeComponent creates ctrOGLSolchi, its GL context must
        /// exist before any font list or texture is made, and _loaded is set last so that no resize
        /// or redraw runs on a half-built form.
        /// </summary>
        public frmInsSolchi()
        {
            InitializeComponent();
            Funzioni = new FunzioniGlobali();
            AG_bElimina = false;
            // Stays true until frmInsLavorazione_Load ends, so the TextChanged and CheckedChanged
            // handlers ignore the values the code sets while the form is being built.
            AG_bPrimaVolta = true;

            ctrOGLSolchi.InitializeContexts();
            // Automatic make-current and buffer swapping are off, so ctrOGLSolchi_Paint does both
            // itself before and after drawing.
            ctrOGLSolchi.AutoMakeCurrent = false;
            ctrOGLSolchi.AutoSwapBuffers = false;
            // Device context of the GL control, kept because BuildFont needs one to select a GDI
            // font into.
            _hDC = User.GetDC(ctrOGLSolchi.Handle);

            BuildFont(_hDC, Font);
            _fontSize = Font.Size;

            // The texture paths are built from the directory PrinefenIni.GetDirSystem returns.
            // They go into a static array, so they replace the paths of any other instance.
            _textureFileName[0] = PrinefenIni.GetDirSystem() + "\\TEXTURE\\Woods2_Orizz.jpg";
            _textureFileName[1] = PrinefenIni.GetDirSystem() + "\\TEXTURE\\Woods1_Orizz.jpg";

            _backColor = Color.White;

            // Vecchi colori
            _pieceOkColor = Color.Orange;
            _pieceOkEdgeColor = System.Drawing.Color.Black;
            _pieceOkHighlightColor = Color.Blue;
            _pieceOkFontColor = Color.Black;

            // Nuovi colori
            _piecePinzeOkColor = Color.DarkRed;
            _piecePinzeOkEdgeColor = System.Drawing.Color.Black;
            _piecePinzeOkHighlightColor = Color.DarkRed;

            _pieceSolchiOkColor = Color.Lime;
            _pieceSolchiOkEdgeColor = System.Drawing.Color.Black;
            _pieceSolchiOkHighlightColor = Color.Blue;

            _pieceFinestreOkColor = Color.Yellow;
            _pieceFinestreOkEdgeColor = System.Drawing.Color.Black;
            _pieceFinestreOkHighlightColor = Color.Blue;

            _pieceRifiliOkColor = Color.Red;
            _pieceRifiliOkEdgeColor = System.Drawing.Color.Black;
            _pieceRifiliOkHighlightColor = Color.Blue;

            // Coda
            _pieceDumpColor = Color.Goldenrod;
            _pieceDumpEdgeColor = System.Drawing.Color.Black;
            _pieceDumpHighlightColor = Color.DarkBlue;
            _pieceDumpFontColor = System.Drawing.Color.Black;

            // The culture is cloned because the thread's current culture may be read-only. With
            // "." as decimal separator and no group separator, every TryParse, Convert and
            // ToString on this thread treats "12.5" as 12.5 and prints 1234.5 as "1234.5". The
            // setting stays on the thread after the form closes.
            CultureInfo ci = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            ci.NumberFormat.NumberDecimalSeparator = ".";
            ci.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture = ci;

            // Needs the GL context created above, because glGenTextures and gluBuild2DMipmaps act
            // on the current context.
            LoadGLTextures();

            // Starts empty. The caller must add at least one stRecord and set AG_nRec before the
            // form loads, because Load and AggiungeUnSolco index AG_aRecord[AG_nRec].
            AG_aRecord = new ArrayList();

            // Allows GL_Resize and ReDraw to run from now on.
            _loaded = true;

        }

        /// <summary>
        /// Does the same GL, font, texture, colour and culture setup as the parameterless
        /// constructor. It creates no AG_aRecord, so the caller must assign one before the form
        /// loads.
        /// </summary>
        public frmInsSolchi(byte bOrient, double dQIn, double dQFin, double dQBaseT, double dProf, double dLarg,
                            byte bInterr, double dCorrez, double dLungBox, double dAltBox,
                            double dOffsetSx, double dOffsetDx, byte bAutoCorrez)
        {
            InitializeComponent();
            Funzioni = new FunzioniGlobali();
            AG_bElimina = false;
            AG_bPrimaVolta = true;

            ctrOGLSolchi.InitializeContexts();
            ctrOGLSolchi.AutoMakeCurrent = false;
            ctrOGLSolchi.AutoSwapBuffers = false;
            _hDC = User.GetDC(ctrOGLSolchi.Handle);

            BuildFont(_hDC, Font);
            _fontSize = Font.Size;

            _textureFileName[0] = PrinefenIni.GetDirSystem() + "\\TEXTURE\\Woods2_Orizz.jpg";
            _textureFileName[1] = PrinefenIni.GetDirSystem() + "\\TEXTURE\\Woods1_Orizz.jpg";

            _backColor = Color.White;

            // Vecchi colori
            _pieceOkColor = Color.Orange;
            _pieceOkEdgeColor = System.Drawing.Color.Black;
            _pieceOkHighlightColor = Color.Blue;
            _pieceOkFontColor = Color.Black;

            // Nuovi colori
            _piecePinzeOkColor = Color.DarkRed;
            _piecePinzeOkEdgeColor = System.Drawing.Color.Black;
            _piecePinzeOkHighlightColor = Color.DarkRed;

            _pieceSolchiOkColor = Color.Lime;
            _pieceSolchiOkEdgeColor = System.Drawing.Color.Black;
            _pieceSolchiOkHighlightColor = Color.Blue;

            _pieceFinestreOkColor = Color.Yellow;
            _pieceFinestreOkEdgeColor = System.Drawing.Color.Black;
            _pieceFinestreOkHighlightColor = Color.Blue;

            _pieceRifiliOkColor = Color.Red;
            _pieceRifiliOkEdgeColor = System.Drawing.Color.Black;
            _pieceRifiliOkHighlightColor = Color.Blue;

            // Coda
            _pieceDumpColor = Color.Goldenrod;
            _pieceDumpEdgeColor = System.Drawing.Color.Black;
            _pieceDumpHighlightColor = Color.DarkBlue;
            _pieceDumpFontColor = System.Drawing.Color.Black;

            CultureInfo ci = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            ci.NumberFormat.NumberDecimalSeparator = ".";
            ci.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture = ci;

            LoadGLTextures();


            _loaded = true;

        }

        /// <summary>
        /// Write-only. ReDraw reads the value as the clear colour at the next paint, which
        /// Invalidate requests.
        /// </summary>
        public Color BackgroundColor
        {
            set
            {
                _backColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        /// <summary>
        /// Color is a struct, so SetFrameDimensions and AggiungeUnSolco copy this value into the
        /// Piece and MxRecord objects they build. The Invalidate alone repaints those objects with
        /// the colour they were given; the new colour shows only after they are rebuilt.
        /// </summary>
        public Color PieceOkColor
        {
            get { return _pieceOkColor; }
            set
            {
                _pieceOkColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        public Color PieceOkEdgeColor
        {
            get { return _pieceOkEdgeColor; }
            set
            {
                _pieceOkEdgeColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        public Color PieceOkHighlitColor
        {
            get { return _pieceOkHighlightColor; }
            set
            {
                _pieceOkHighlightColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        public Color PieceOkFontColor
        {
            get { return _pieceOkFontColor; }
            set
            {
                _pieceOkFontColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        /// <summary>
        /// Like the piece colours, the dump colours are copied into _mxExec only when
        /// AggiungeUnSolco next runs.
        /// </summary>
        public Color PieceDumpColor
        {
            get { return _pieceDumpColor; }
            set
            {
                _pieceDumpColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        public Color PieceDumpEdgeColor
        {
            get { return _pieceDumpEdgeColor; }
            set
            {
                _pieceDumpEdgeColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        public Color PieceDumpHighlitColor
        {
            get { return _pieceDumpHighlightColor; }
            set
            {
                _pieceDumpHighlightColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        public Color PieceDumpFontColor
        {
            get { return _pieceDumpFontColor; }
            set
            {
                _pieceDumpFontColor = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        /// <summary>
        /// Changes only the stored path. texture[] is filled only by LoadGLTextures, which runs
        /// only from the constructors, so this does not reload the image.
        /// </summary>
        public string PieceOkTexturePathFile
        {
            get { return _textureFileName[0]; }
            set
            {
                _textureFileName[0] = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        /// <summary>
        /// Scarto
        /// </summary>
        public string PieceDumpTexturePathFile
        {
            get { return _textureFileName[1]; }
            set
            {
                _textureFileName[1] = value;
                ctrOGLSolchi.Invalidate();
            }
        }

        /// <summary>
        /// The value is dropped while _mxLoaded is false, which holds from construction until the
        /// first AggiungeUnSolco that passes its width check, and during each rebuild.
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
        #endregion

        #region Routine di creazione del font
        /// <summary>
        /// Makes bitmap display lists for characters 32 to 127, one per list starting at _fontBase.
        /// For example, character 'A' (65) ends up at list _fontBase + 33. A GL context must be
        /// current when this runs.
        /// </summary>
        internal static void BuildFont(IntPtr hDC, Font f)
        {
            _fontBase = Gl.glGenLists(96);
            // A negative height asks GDI for a character height of f.Height pixels, not a cell
            // height. Weight 700 is bold.
            IntPtr exfont = Gdi.CreateFont(-(f.Height), 0, 0, 0, 700, false, false, false, 0, 4, 0, 4, 0, f.Name);
            IntPtr oldfont = Gdi.SelectObject(hDC, exfont);
            // Renders 96 glyphs starting at code 32 from the font now selected into hDC.
            Wgl.wglUseFontBitmapsA(hDC, 32, 96, _fontBase);
            // The previous font is selected back before the new one is deleted, because GDI should
            // not delete a font that is still selected into a DC.
            Gdi.SelectObject(hDC, oldfont);
            Gdi.DeleteObject(exfont);
        }
        #endregion

        #region Variabili
        // Variabili esportate
        public BeamMainForm BeamMainForm1;
        /// <summary>
        /// Holds boxed stRecord values. Casting an item back gives a copy, so any change must be
        /// stored again with AG_aRecord[index] = station.
        /// </summary>
        public ArrayList AG_aRecord;
        /// <summary>
        /// Index of the record shown in the controls. Every handler that reads AG_aRecord[AG_nRec]
        /// needs it to be in range.
        /// </summary>
        public int AG_nRec;
        /// <summary>
        /// Set to true only when the user confirms btnElimina. The form never acts on it, so the
        /// caller reads it after the dialog closes.
        /// </summary>
        public bool AG_bElimina;
        /// <summary>
        /// While true, every field and check handler returns at once. Load clears it at its end,
        /// and btnSucc and btnPrec set it around their control filling.
        /// </summary>
        public bool AG_bPrimaVolta;
        /// <summary>
        /// Of these form-level values, only AG_dLarg, AG_dDistanza, AG_dProf and AG_nRipetizioni
        /// are read here, by btnInserRec, as the defaults for a new record. AG_nRecord is passed on
        /// to the MxRecord.
        /// </summary>
        public byte AG_bOrient;
        public double AG_dQIn;
        public double AG_dQFin;
        public double AG_dQBaseT;
        public double AG_dProf;
        public double AG_dLarg;
        public double AG_dDistanza;
        public int AG_nRipetizioni;
        public int AG_nRecord;
        public byte AG_bInterr;
        public double AG_dCorrez;
        public double AG_dLungBox;
        public double AG_dAltBox;
        public double AG_dOffsetSx;
        public double AG_dOffsetDx;
        public byte AG_bAutoCorrez;
        /// <summary>
        /// Set by btnOk_Click when a field fails to parse. btnOk still closes the dialog, because
        /// its DialogResult is OK, so the caller must check this flag.
        /// </summary>
        public bool AG_bErrore;
        /// <summary>
        /// Rebuilt by each AggiungeUnSolco that passes its width check; it holds one MxRecord for
        /// the current record.
        /// </summary>
        public List<MxRecord> mx;
        /// <summary>
        /// What ReDraw draws over the frame. It is replaced by a new list with one MxRecord built
        /// from mx[0] plus the colours.
        /// </summary>
        public List<MxRecord> _mxExec = new List<MxRecord>();

        // Variabili privite    			
        private const int MARGINE_VIEWPORT = 30;

        private IntPtr _hDC;

        /// <summary>
        /// Both this and ViewportAspect are recomputed from the control size in each GL_Resize,
        /// which means at each paint.
        /// </summary>
        private RectangleF viewportRect;
        internal float ViewportAspect;

        private const double NO_SCALA = 1.0;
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
        /// Indica che il controllo è caricato e quindi si può disegnare
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// Indica che il Mx è stato caricato 
        /// </summary>
        private bool _mxLoaded = false;
        /// <summary>
        /// Pixels per model unit, computed by RiduzioneInScala. It stays at 1.0 until
        /// SetFrameDimensions has run.
        /// </summary>
        private double _scale;
        /// <summary>
        /// False until SetFrameDimensions runs. Until then ReDraw only clears the control and the
        /// scale is 1.0.
        /// </summary>
        private bool _dimensionFrameSet;
        private double _lengthTotalFrame;
        /// <summary>
        /// The frame height plus 50, so the scale leaves 50 model units of extra height.
        /// </summary>
        private double _heightTotalFrame;
        /// <summary>
        /// The frame piece from SetFrameDimensions. ReDraw draws it first, and AggiungeUnSolco
        /// passes it as ptMin and ptMax.
        /// </summary>
        private Piece _piece;
        private Piece[] _piecePinze;
        public string AG_sSpessoreLama;
        /// <summary>
        /// Passed unchanged, as strings, to the MxRecord that feeds the preview; "0" unless the
        /// caller sets them.
        /// </summary>
        public string AG_sRifiloPretaglio = "0";
        public string AG_sRifiloLongitudinale = "0";
        public string AG_sRifiloTrasversale = "0";
        public string AG_sRifiloZeta = "0";
        public double AG_dSpessore;
        public Editor _edt;
        private int AG_nIndiceTagli;

        public string AG_sSolcoLarghezza;
        public string AG_sSolcoProf;
        public string AG_sFinestraCorrez;

        public string AG_sTooltip = "";
        public FunzioniGlobali Funzioni;
        public int AG_nX;
        public int AG_nY;
        #endregion

        #region Gestione dimensione della finestra
        /// <summary>
        /// Checks eight fields in a fixed order and stops at the first one that fails. Only when
        /// all parse does it rebuild the current record from the controls. Exceptions are logged
        /// through ScriveDebug, not shown to the user.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // TryParse is used only to test the text. Each parsed value is read again later
                // with Convert.
                double dTestDouble = 0.0;
                int nTestInt = 0;

                if (Double.TryParse(txtLarghezza.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtLarghezza.Text);
                else
                {
                    string sMsg = "";
                    // The message comes from RisorsaStringa with id 249, in
                    // BeamMainForm1.AG_sLingua, for every decimal field; the repetitions field
                    // uses 250 instead.
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // AG_bErrore is the only sign of failure the caller gets, since btnOk's
                    // DialogResult closes the dialog after this handler returns.
                    AG_bErrore = true;
                    return;
                }

                if (Double.TryParse(txtDistanza.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtDistanza.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }

                if (Double.TryParse(txtProf.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtProf.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }

                // Repetitions must be a whole number: "3" passes, while "3.0" fails
                // Int32.TryParse.
                if (Int32.TryParse(txtRipetizioni.Text, out nTestInt))
                    nTestInt = System.Convert.ToInt32(txtRipetizioni.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }

                // Qbaset
                if (Double.TryParse(txtQuota.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtQuota.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }

                // Correzione
                if (Double.TryParse(txtCorr.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtCorr.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }

                // OffsetDx
                if (Double.TryParse(txtOffsetDx.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtOffsetDx.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }

                // OffsetSx
                if (Double.TryParse(txtOffsetSx.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtOffsetSx.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bErrore = true;
                    return;
                }

                // stRecord is a value type, so this is a copy. The record changes only through the
                // assignment at the end of the try block.
                stRecord station = (stRecord)AG_aRecord[AG_nRec];

                // Immagazzino gli offset
                station.AG_dOffsetSx = System.Convert.ToDouble(txtOffsetSx.Text);
                station.AG_dOffsetDx = System.Convert.ToDouble(txtOffsetDx.Text);
                // Without an interruption both offsets are forced to 0, so a horizontal groove
                // runs the full box length from 0 to AG_dLungBox.
                if (!chkInterr.Checked)
                {
                    station.AG_dOffsetSx = 0.0;
                    station.AG_dOffsetDx = 0.0;
                }
                // If neither radio button is checked, the record keeps the orientation it had.
                if (rbOrizz.Checked)
                    station.AG_bOrient = 0;
                else if (rbVerticale.Checked)
                    station.AG_bOrient = 1;

                // Quote
                if (station.AG_bOrient == 0)
                {
                    // Horizontal case: the groove runs along the length, for example LungBox 2000,
                    // OffsetSx 100, OffsetDx 50 gives QIn 50 and QFin 1900. The quota becomes the
                    // base coordinate and the width is taken from the text box.
                    station.AG_dQIn = station.AG_dOffsetDx;
                    station.AG_dQFin = station.AG_dLungBox - station.AG_dOffsetSx;
                    station.AG_dQBaseT = System.Convert.ToDouble(txtQuota.Text);
                    station.AG_dLarg = System.Convert.ToDouble(txtLarghezza.Text);
                }
                else if (station.AG_bOrient == 1)
                {
                    // Vertical case: for example quota 300 and width 10 give QIn 300 and QFin 310.
                    // The base is OffsetSx, and the stored width is AltBox minus both offsets, for
                    // example 600 − 0 − 0 = 600.
                    station.AG_dQIn = System.Convert.ToDouble(txtQuota.Text);
                    station.AG_dQFin = station.AG_dQIn + System.Convert.ToDouble(txtLarghezza.Text);
                    station.AG_dQBaseT = station.AG_dOffsetSx;
                    station.AG_dLarg = station.AG_dAltBox - station.AG_dOffsetDx - station.AG_dOffsetSx;

                }
                // Profondità
                station.AG_dProf = System.Convert.ToDouble(txtProf.Text);
                // Interruzione
                if (chkInterr.Checked)
                {
                    station.AG_bInterr = 1;
                }
                else
                {
                    station.AG_bInterr = 0;
                }
                if (chkCorrezAutom.Checked)
                {
                    station.AG_bAutoCorrez = 1;
                }
                else
                {
                    station.AG_bAutoCorrez = 0;
                }
                // The correction is stored even when txtCorr is disabled because the groove is not
                // interrupted.
                station.AG_dCorrez = System.Convert.ToDouble(txtCorr.Text);
                station.AG_dDistanza = System.Convert.ToDouble(txtDistanza.Text);
                station.AG_nRipetizioni = System.Convert.ToInt32(txtRipetizioni.Text);
                // Writes the changed copy back into the list; without this line nothing would be
                // saved.
                AG_aRecord[AG_nRec] = station;
            } catch (Exception exep)
            {
                // Any exception is only logged. The dialog still closes with OK, and AG_bErrore is
                // not set in this path.
                BeamMainForm1.Funzioni.ScriveDebug("InsSolchi", 1, 0,
                                    "btnOk_Click-" + exep.Message.ToString() + exep.StackTrace.ToString(),
                                    "", "",
                                    0,
                                    BeamMainForm1.AG_sLingua,
                                    false);
            }
        }
        #endregion

        #region Gestione viewport

            #region Caricamento texture
        /// <summary>
        /// Carica il file BMP e lo converte in una bitmap
        /// </summary>
        /// <param name="fileName">Percorso del file</param>
        /// <returns>Bitmap se tutto ok, altrimenti nullo</returns>
        private static Bitmap LoadBMP(string fileName)
        {
            // Looks for the file in three places, in this order: the path as given, Data under the
            // current directory, then Data two levels above it. For "x.jpg" that means "x.jpg",
            // "Data\x.jpg", "..\..\Data\x.jpg". It returns null for a null or empty name or when
            // none of them exists.
            if (fileName == null || fileName == string.Empty)
                return null;

            string file2 = String.Format(@"Data{0}{1}", Path.DirectorySeparatorChar, fileName);

            string file1 = String.Format(@"..{0}..{0}Data{0}{1}",
                Path.DirectorySeparatorChar, fileName);
            
            if (!File.Exists(fileName) && !File.Exists(file1) && !File.Exists(file2))
                return null;

            if (File.Exists(fileName))
            {
                return new Bitmap(fileName);
            }
            else
            {
                if (File.Exists(file2))
                {
                    return new Bitmap(file2);
                }
                else
                {
                    if(File.Exists(file1))
                    {
                        return new Bitmap(file1);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Carica le texture 
        /// </summary>
        private static void LoadGLTextures()
        {
            Bitmap image;
            // Returns before touching GL when the static path array is missing.
            if (_textureFileName == null)
                return;
            for (int ntext = 0; ntext < 2; ntext++)
            {
                // Stops at the first image that cannot be found, so that slot and every later one
                // keep texture name 0.
                image = LoadBMP(_textureFileName[ntext]);
                if (image == null)
                    return;                
                // Rotate180FlipX is the same as a vertical flip. It turns the top-down rows of the
                // bitmap into the bottom-up order GL expects.
                image.RotateFlip(RotateFlipType.Rotate180FlipX);
                // Impostazioni per Mipmap building
                // Carica il bitmap delle texture
                Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
                // Format24bppRgb keeps bytes in blue-green-red order, which is why the upload uses
                // GL_BGR_EXT. GDI+ pads each row to 4 bytes, which matches GL's default unpack
                // alignment.
                BitmapData bitmapdata = image.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                // Genera le texture
                Gl.glGenTextures(1, out texture[ntext]);
                // Crea le mipmap
                Gl.glBindTexture(Gl.GL_TEXTURE_2D, texture[ntext]);
                // Modulate multiplies the texture by the current colour, so a piece colour tints
                // the wood image.
                Gl.glTexEnvf(Gl.GL_TEXTURE_ENV, Gl.GL_TEXTURE_ENV_MODE, Gl.GL_MODULATE);
                // Minifying picks the nearest mipmap level and filters linearly within it;
                // magnifying filters linearly.
                Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR_MIPMAP_NEAREST);
                Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
                // Builds the whole mipmap chain from the locked pixels. GLU rescales sizes that
                // are not powers of two before building it.
                Glu.gluBuild2DMipmaps(Gl.GL_TEXTURE_2D, 3, image.Width, image.Height, Gl.GL_BGR_EXT, Gl.GL_UNSIGNED_BYTE, bitmapdata.Scan0);
                // Unlock bitmap
                image.UnlockBits(bitmapdata);
                // The pixels have already been copied into GL by this point, so the bitmap can be
                // released.
                image.Dispose();
            }    
        }
            #endregion

            #region Funzioni principali di OpenGL
        /// <summary>
        /// Turns on alpha blending, flat shading and depth testing, and sets the depth clear value
        /// to 1.0.
        /// </summary>
        private void GL_Init()
        {
            Gl.glEnable(Gl.GL_BLEND);
            Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
            Gl.glShadeModel(Gl.GL_FLAT);
            Gl.glClearDepth(1.0);
            Gl.glEnable(Gl.GL_DEPTH_TEST);         
            Gl.glHint(Gl.GL_PERSPECTIVE_CORRECTION_HINT, Gl.GL_NICEST);
        }

        /// <summary>
        /// Maps a window point at depth 0 back to model coordinates using the matrices and viewport
        /// now current. X and Y are GL window coordinates, with the origin at the bottom left.
        /// </summary>
        private void UnProject(double X, double Y, out double retX, out double retY)
        {
            double[] mvMatrix = new double[16];
            double[] projMatrix = new double[16];
            int[] viewport = new int[4];
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, mvMatrix);
            Gl.glGetDoublev(Gl.GL_PROJECTION_MATRIX, projMatrix);
            Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);
            double z;
            Glu.gluUnProject(X, Y, 0.0, mvMatrix, projMatrix, viewport, out retX, out retY, out z);
        }

        /// <summary>
        /// Only asks for a repaint; the drawing happens later in ctrOGLSolchi_Paint.
        /// </summary>
        public void ReDrawAll()
        {
            ctrOGLSolchi.Invalidate();
        }
        

        #endregion


        // Esegue   11/05/2007         Revisionato   11/05/2007
        public void SetFrameDimensions(double Length, double Height, bool bAllineaSx, Point[] pinze)
        {
            // Adds 50 to the height so the scale leaves room above the frame. For example Height
            // 400 gives _heightTotalFrame 450.
            _heightTotalFrame = Height + 50;
            _lengthTotalFrame = Length;
            _dimensionFrameSet = true;
            // Uses the colours current at this moment; later colour property changes do not reach
            // this piece until this method runs again.
            _piece = new Piece(Length, Height, true, false, false, _pieceOkColor, PieceOkEdgeColor, _pieceOkHighlightColor, pinze);
            ctrOGLSolchi.Invalidate();
        }

        #region Gestione del viewport

        /// <summary>
        /// Does nothing before the constructor or the control's Load has set _loaded. Otherwise it
        /// sets the viewport and the scale and resets both matrices.
        /// </summary>
        private void GL_Resize(int Width, int Height)
        {
            // Return if not loaded
            if (!_loaded)
                return;
            Gl.glViewport(0, 0, Width, Height);
            // The scale must be recomputed here because the control size and the frame size can
            // both change between paints.
            _scale = RiduzioneInScala(Width, Height);
            viewportRect = new RectangleF(0.0f, 0.0f, (float)Width, (float)Height);
            ViewportAspect = (float)Width / (float)Height;
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            // The projection is an orthographic box centred on the origin, one unit per pixel.
            // Integer division truncates, so width 261 gives −130 to 130. The z range is −200 to
            // 200.
            Gl.glLoadIdentity();
            // Gestione 2D
            Gl.glOrtho(-Width / 2, Width / 2, -Height / 2, Height / 2, -200, 200);
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            // Resetting the modelview here stops ReDraw's glTranslated from adding up across
            // paints.
            Gl.glLoadIdentity();
        }
        // 11/05/2007 - Il vettore deve essere proporzionato a seconda della dimensione del viewport
        // 14/05/2007 - Deve fornire la riduzione in scala per il disegno.

        private double RiduzioneInScala(int Width, int Height)
        {
            // Fits the frame inside the control less a 30-pixel margin. The first guess is based
            // on the longer side, then the loop shrinks it in steps of 0.001 until both sides fit.
            // It returns 1.0 when no frame has been set.
            double lRetVal = 1.0;
            if (_dimensionFrameSet)
            {
                // Example with a 260×192 control: the usable size is 230×162. With frame 1000×450
                // the length wins, so 230/1000 = 0.23. Both sides then fit (230 ≤ 230 and 103.5 ≤
                // 162) and the loop does not run.
                lRetVal =
                    (_lengthTotalFrame >= _heightTotalFrame) ?
                    (Width - MARGINE_VIEWPORT) / _lengthTotalFrame :
                    (Height - MARGINE_VIEWPORT) / _heightTotalFrame;
                // Example where the first guess is too big: frame 500×450 in the same control
                // gives 230/500 = 0.46, but 450×0.46 = 207 > 162. The loop steps down about a
                // hundred times, to roughly 0.36.
                while (_lengthTotalFrame * lRetVal > (Width - MARGINE_VIEWPORT) ||
                    _heightTotalFrame * lRetVal > (Height - MARGINE_VIEWPORT))
                {
                    lRetVal -= 0.001;
                }
            }
            else
            {
                lRetVal = 1.0;
            }
            return lRetVal;
        }
        #endregion

        /// <summary>
        /// Clears the control, sets the projection and scale again, and draws the frame and then
        /// the pieces in _mxExec. Any exception is shown in a message box.
        /// </summary>
        private void ReDraw()
        {
            try 
            {
                if (!_loaded)
                    return;
                // image 
                Gl.glClearColor(_backColor.R / 255.0f, _backColor.G / 255.0f, _backColor.B / 255.0f, _backColor.A / 255.0f);
                Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
                // Called every time because the control size can change, and because it resets the
                // modelview matrix before the translation below.
                GL_Resize(ctrOGLSolchi.Width, ctrOGLSolchi.Height);
                if (_dimensionFrameSet)
                {
                    // Moves the origin so the scaled frame is centred. With length 1000, height
                    // 450 and scale 0.23, it shifts by −115 and −51.75.
                    Gl.glTranslated(-(((_lengthTotalFrame) * _scale) / 2),
                                    -((_heightTotalFrame * _scale) / 2),
                                    0.0);

                    Gl.glPushMatrix();

                    // The frame is drawn first, then the trim pieces and the groove pieces of each
                    // MxRecord, each at the same scale.
                    _piece.Draw(_scale);
                    foreach (MxRecord mxRec in _mxExec)
                    {
                        foreach (Piece pie in mxRec.PieceRifili)
                        {
                            pie.Draw(_scale);
                        }
                        foreach (Piece pie in mxRec.PieceSolchi)
                        {
                            pie.Draw(_scale);
                        }
                    }
                    Gl.glPopMatrix();
                }
            } catch (Exception exep)
            {
                MessageBox.Show(exep.Message);
            }
        }
        #endregion

        #region Eventi del controllo
        /// <summary>
        /// Sets the viewport for the first time and allows drawing. It does not depend on
        /// SetFrameDimensions, because the scale falls back to 1.0.
        /// </summary>
        private void ctrOGLSolchi_Load(object sender, EventArgs e)
        {
            GL_Resize(ctrOGLSolchi.Width, ctrOGLSolchi.Height);
            _loaded = true;
        }

        /// <summary>
        /// The order matters. The context must be made current before ReDraw issues GL calls, and
        /// the buffers are swapped only after glFinish has waited for the drawing to complete.
        /// </summary>
        private void ctrOGLSolchi_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (!ctrOGLSolchi.AutoMakeCurrent)
            {
                // Needed because the constructor turned AutoMakeCurrent off.
                ctrOGLSolchi.MakeCurrent();
            }

            ReDraw();

            if (!ctrOGLSolchi.AutoFinish)
            {
                Gl.glFinish();
            }

            if (!ctrOGLSolchi.AutoSwapBuffers)
            {
                // Without this swap nothing appears, because the constructor turned
                // AutoSwapBuffers off.
                ctrOGLSolchi.SwapBuffers();
            }
        }
        #endregion

        // Caricamento testi e dati del record corrente
        private void frmInsLavorazione_Load(object sender, EventArgs e)
        {
            // BeamMainForm1 must be set before the form is shown: the lines below read
            // BeamMainForm1.AG_sLingua whether or not this check passes.
            if (BeamMainForm1 != null)
                Funzioni.frmMain1 = BeamMainForm1;
            string sMsg = "";
            // Each label, group and button text is replaced by the string RisorsaStringa returns
            // for a fixed id in the current language.
            Funzioni.RisorsaStringa(131, BeamMainForm1.AG_sLingua, out sMsg);
            this.Text = sMsg;
            Funzioni.RisorsaStringa(105, BeamMainForm1.AG_sLingua, out sMsg);
            tabConfigurazione.Tabs[0].Text = sMsg;
            Funzioni.RisorsaStringa(106, BeamMainForm1.AG_sLingua, out sMsg);
            gpDirezione.Text = sMsg;
            Funzioni.RisorsaStringa(107, BeamMainForm1.AG_sLingua, out sMsg);
            rbOrizz.Text = sMsg;
            Funzioni.RisorsaStringa(108, BeamMainForm1.AG_sLingua, out sMsg);
            rbVerticale.Text = sMsg;
            Funzioni.RisorsaStringa(109, BeamMainForm1.AG_sLingua, out sMsg);
            gpOffset.Text = sMsg;
            Funzioni.RisorsaStringa(16, BeamMainForm1.AG_sLingua, out sMsg);
            lblQuota.Text = sMsg;
            Funzioni.RisorsaStringa(110, BeamMainForm1.AG_sLingua, out sMsg);
            gpParam.Text = sMsg;
            Funzioni.RisorsaStringa(111, BeamMainForm1.AG_sLingua, out sMsg);
            lblLarghezza.Text = sMsg;
            Funzioni.RisorsaStringa(112, BeamMainForm1.AG_sLingua, out sMsg);
            lblDistanza.Text = sMsg;
            Funzioni.RisorsaStringa(113, BeamMainForm1.AG_sLingua, out sMsg);
            lblProf.Text = sMsg;
            Funzioni.RisorsaStringa(114, BeamMainForm1.AG_sLingua, out sMsg);
            lblRipetizioni.Text = sMsg;
            Funzioni.RisorsaStringa(115, BeamMainForm1.AG_sLingua, out sMsg);
            btnEliminaRec.Text = sMsg;
            Funzioni.RisorsaStringa(116, BeamMainForm1.AG_sLingua, out sMsg);
            btnInserRec.Text = sMsg;
            Funzioni.RisorsaStringa(117, BeamMainForm1.AG_sLingua, out sMsg);
            lblRec.Text = sMsg;
            Funzioni.RisorsaStringa(297, BeamMainForm1.AG_sLingua, out sMsg);
            gpInterruzione.Text = sMsg;
            Funzioni.RisorsaStringa(118, BeamMainForm1.AG_sLingua, out sMsg);
            chkInterr.Text = sMsg;
            Funzioni.RisorsaStringa(119, BeamMainForm1.AG_sLingua, out sMsg);
            lblCorr.Text = sMsg;
            Funzioni.RisorsaStringa(121, BeamMainForm1.AG_sLingua, out sMsg);
            lblOffsetSx.Text = sMsg;
            Funzioni.RisorsaStringa(120, BeamMainForm1.AG_sLingua, out sMsg);
            lblOffsetDx.Text = sMsg;
            Funzioni.RisorsaStringa(298, BeamMainForm1.AG_sLingua, out sMsg);
            chkCorrezAutom.Text = sMsg;
            Funzioni.RisorsaStringa(240, BeamMainForm1.AG_sLingua, out sMsg);
            btnAnnulla.Text = sMsg;
            Funzioni.RisorsaStringa(201, BeamMainForm1.AG_sLingua, out sMsg);
            btnElimina.Text = sMsg;

            // Uses the form's own font, so the tabs follow the form instead of the font set in the
            // designer.
            tabConfigurazione.TabFont = this.Font;
            tabConfigurazione.SelectedTabFont = this.Font;

            // Inizializzazione del record solco
            stRecord station;

            // With an empty AG_aRecord the controls show a default stRecord: horizontal, with
            // every value 0.
            station = new stRecord();
            if (AG_aRecord.Count > 0)
            {
                station = (stRecord)AG_aRecord[AG_nRec];
            }
            // A value other than 0 or 1 leaves both radio buttons as the designer set them. The
            // handlers fired here do nothing because AG_bPrimaVolta is still true.
            if (station.AG_bOrient == 0)
            {
                rbOrizz.Checked = true;
            }
            else if (station.AG_bOrient == 1)
            {
                rbVerticale.Checked = true;
            }

            // This reverses the mapping in btnOk_Click. Horizontal shows QBaseT and Larg; vertical
            // shows QIn and QFin − QIn. For example a vertical record with QIn 300 and QFin 310
            // shows quota 300 and width 10.
            if (station.AG_bOrient == 0)
            {
                txtQuota.Text = station.AG_dQBaseT.ToString();
                txtLarghezza.Text = station.AG_dLarg.ToString();
            }
            else if (station.AG_bOrient == 1)
            {
                txtQuota.Text = station.AG_dQIn.ToString();
                txtLarghezza.Text = (station.AG_dQFin - station.AG_dQIn).ToString();
            }

            txtProf.Text = station.AG_dProf.ToString();
            txtCorr.Text = station.AG_dCorrez.ToString();
            txtDistanza.Text = station.AG_dDistanza.ToString();
            txtRipetizioni.Text = station.AG_nRipetizioni.ToString();
            txtOffsetSx.Text = station.AG_dOffsetSx.ToString();
            txtOffsetDx.Text = station.AG_dOffsetDx.ToString();
            if (station.AG_bInterr == 1)
            {
                chkInterr.Checked = true;
            }
            else
            {
                chkInterr.Checked = false;
            }
            // The offset and correction fields are usable only when the groove is interrupted;
            // chkInterr_CheckedChanged applies the same rule later.
            if (!chkInterr.Checked)
            {
                lblOffsetSx.Enabled = false;
                txtOffsetSx.Enabled = false;
                lblOffsetDx.Enabled = false;
                txtOffsetDx.Enabled = false;
                lblCorr.Enabled = false;
                txtCorr.Enabled = false;
            }
            else
            {
                lblOffsetSx.Enabled = true;
                txtOffsetSx.Enabled = true;
                lblOffsetDx.Enabled = true;
                txtOffsetDx.Enabled = true;
                lblCorr.Enabled = true;
                txtCorr.Enabled = true;
            }
            if (station.AG_bAutoCorrez == 1)
            {
                chkCorrezAutom.Checked = true;
            }
            else
            {
                chkCorrezAutom.Checked = false;
            }

            // Example: record 0 of 3 disables previous and enables next. With a single record,
            // both are disabled.
            if (AG_nRec == 0)
                btnPrec.Enabled = false;
            else
                btnPrec.Enabled = true;
            if (AG_nRec == AG_aRecord.Count - 1)
                btnSucc.Enabled = false;
            else
                btnSucc.Enabled = true;
            // Deleting is offered only while more than one record exists, so the list is never
            // emptied from this form.
            if (AG_aRecord.Count > 1)
            {
                btnEliminaRec.Enabled = true;
            }
            else
            {
                btnEliminaRec.Enabled = false;
            }
            // The automatic correction box starts disabled in the designer and is enabled only
            // when AG_sLamaMotorizzata is "0".
            if (BeamMainForm1.AG_sLamaMotorizzata == "0")
            {
                chkCorrezAutom.Enabled = true;
            }

            // Builds the first preview and writes the shown values back into the current record.
            // The flag is cleared only after this, so the control assignments above trigger no
            // rebuilds.
            AggiungeUnSolco(false);
            AG_bPrimaVolta = false;

        }

        #region AggiungeUnSolco
        /// <summary>
        /// Reads the controls, works out the quotas for the chosen orientation, stores them into
        /// AG_aRecord[AG_nRec] and rebuilds mx and _mxExec for the preview. With bAssegna true,
        /// width, distance, depth and repetitions come from the stored record, while orientation,
        /// quota and offsets still come from the controls. If any field fails to parse, it returns
        /// without changing anything.
        /// </summary>
        private void AggiungeUnSolco(bool bAssegna)
        {
            try
            {
                // This is a copy of the struct; it is stored back before the MxRecord is built.
                stRecord station = (stRecord)AG_aRecord[AG_nRec];

                double dLarg = 0.0;
                // Even with bAssegna true, the text must still parse, or the method returns before
                // using the stored value.
                if (!Double.TryParse(txtLarghezza.Text, out dLarg))
                    return;

                if (bAssegna)
                {
                    if (station.AG_bOrient == 0)
                    {
                        dLarg = station.AG_dLarg;
                    }
                    else if (station.AG_bOrient == 1)
                    {
                        dLarg = station.AG_dQFin - station.AG_dQIn;
                    }
                }
                double dDistanza = 0.0;
                if (!Double.TryParse(txtDistanza.Text, out dDistanza))
                    return;
                if (bAssegna)
                {
                    dDistanza = station.AG_dDistanza;
                }

                double dProf = 0.0;
                if (!Double.TryParse(txtProf.Text, out dProf))
                    return;
                if (bAssegna)
                {
                    dProf = station.AG_dProf;
                }
                int nRip = 0;
                if (!Int32.TryParse(txtRipetizioni.Text, out nRip))
                    return;
                if (bAssegna)
                {
                    nRip = station.AG_nRipetizioni;
                }

                // Orientamento
                byte bOrientam = 0;

                // Orientation is read from the radio button even with bAssegna true, so the loops
                // in the quota and orientation handlers give every record the orientation now
                // shown.
                if (rbVerticale.Checked)
                    bOrientam = 1;

                double dQuota = 0.0;
                if (!double.TryParse(txtQuota.Text, out dQuota))
                    return;

                double dOffsetSx = 0.0;
                if (!double.TryParse(txtOffsetSx.Text, out dOffsetSx))
                    return;

                double dOffsetDx = 0.0;
                if (!double.TryParse(txtOffsetDx.Text, out dOffsetDx))
                    return;

                // Offsets entered while the groove is not interrupted are ignored and stored as 0.
                if (!chkInterr.Checked)
                {
                    dOffsetSx = 0.0;
                    dOffsetDx = 0.0;
                }

                // These start from the stored record; each branch below replaces all three.
                double dQuotaIn = station.AG_dQIn;
                double dQuotaFin = station.AG_dQFin;
                double dQuotaBaseT = station.AG_dQBaseT;
                double dLargBase = dLarg;

                // The same horizontal mapping as btnOk_Click, except that the width stays dLarg
                // from the text box or the record.
                if (bOrientam == 0)        // orizzontale
                {
                    dQuotaIn = dOffsetDx;
                    dQuotaFin = station.AG_dLungBox - dOffsetSx;
                    dQuotaBaseT = dQuota;
                }
                else if (bOrientam == 1)        // verticale
                {
                    // The same vertical mapping as btnOk_Click. The width becomes the box height
                    // minus both offsets, so the entered width affects only QFin.
                    dQuotaIn = dQuota;
                    dQuotaFin = dQuotaIn + dLarg;
                    dQuotaBaseT = dOffsetSx;
                    dLargBase = station.AG_dAltBox - dOffsetDx - dOffsetSx;
                }

                // Nothing is stored or redrawn when Funzioni.Uguale finds the computed width equal
                // to 0 within 0.001; for example, vertical with AltBox 600 and offsets 300 and
                // 300.
                if (!Funzioni.Uguale(dLargBase, 0, 0.001))
                {
                    #region CProgetto.GeneraDatiMx

                    // lista record tagli 
                    _mxExec = new List<MxRecord>();

                    // The selected row is reset and _mxLoaded kept false during the rebuild, so
                    // RowSelectedId ignores writes until the new _mxExec is ready.
                    _rowSelectedId = System.Int32.MaxValue;
                    _mxLoaded = false;
                    // altri parametri
                    double dLungWk = station.AG_dLungBox;
                    double dAltWk = station.AG_dAltBox;
                    double dLunMaxPz = station.AG_dLungBox;
                    double dAltMaxPz = station.AG_dAltBox;
                    string sNote = "0";
                    int bNazMessaggio = 1; //: mntagli.nazcod%TYPE;
                    CuttingType ntipotaglio = CuttingType.Pretaglio; //: mntagli.ntitipotaglio%TYPE;
                    double lSpessdiscitaglio = 0; //: mntagli.spessdiscitaglio%TYPE;
                    int nElemento = 1;

                    // The old list is cleared before being replaced; only the one record built
                    // below is used.
                    if (mx != null)
                        mx.Clear();
                    mx = new List<MxRecord>();

                    // Every value is stored, including the ones taken from the record when
                    // bAssegna is true, so a loop over all records rewrites each one.
                    station.AG_bOrient = bOrientam;
                    station.AG_dQIn = dQuotaIn;
                    station.AG_dQFin = dQuotaFin;
                    station.AG_dQBaseT = dQuotaBaseT;
                    station.AG_dLarg = dLargBase;
                    station.AG_dDistanza = dDistanza;
                    station.AG_dProf = dProf;
                    station.AG_nRipetizioni = nRip;
                    if (chkInterr.Checked)
                    {
                        station.AG_bInterr = 1;
                    }
                    else
                    {
                        station.AG_bInterr = 0;
                    }
                    if (chkCorrezAutom.Checked)
                    {
                        station.AG_bAutoCorrez = 1;
                    }
                    else
                    {
                        station.AG_bAutoCorrez = 0;
                    }
                    station.AG_dOffsetSx = dOffsetSx;
                    station.AG_dOffsetDx = dOffsetDx;
                    // Makes the edit permanent in the list, even if the user later cancels the
                    // dialog.
                    AG_aRecord[AG_nRec] = station;
                    
                    // Shows a 1-based position, for example "Record  2 / 5" for AG_nRec 1 of 5
                    // records.
                    lblRec.Text = "Record  " + (AG_nRec + 1).ToString() + " / " + AG_aRecord.Count.ToString();
                    int nPretaglioLamaEsterna = 0;
                    double dRientroLama = 0.0;
                    int nspessLama = 0;
                    double dSpessLama = 0.0;
                    
                    Piece ptMin = new Piece();
                    Piece ptMax = new Piece();
                    // Both start as the frame piece from SetFrameDimensions and are passed by ref,
                    // so the MxRecord constructor may replace them before they are handed to the
                    // second MxRecord.
                    ptMin = _piece;
                    ptMax = _piece;
                    // One MxRecord is built from the computed quotas and the current record.
                    // AG_aRecord is passed by ref, so the constructor may also read or replace the
                    // list.
                    mx.Add(new MxRecord(nElemento, // solco finestre 
                        ntipotaglio,
                        lSpessdiscitaglio,
                        bNazMessaggio,
                        "",
                        1,
                        bOrientam,
                        dQuotaIn,
                        dQuotaFin,
                        dQuotaBaseT,
                        station.AG_dProf,
                        dLargBase,
                        station.AG_bInterr,
                        station.AG_dCorrez,
                        dDistanza,
                        nRip,
                        AG_nRecord,
                        station.AG_dLungBox,
                        station.AG_dAltBox,
                        station.AG_dOffsetSx,
                        station.AG_dOffsetDx,
                        station.AG_bAutoCorrez,
                        ref AG_aRecord,
                        BeamMainForm1._edt.AG_nRifiloCoda,
                        nspessLama,
                        dSpessLama,
                        nPretaglioLamaEsterna,
                        dRientroLama,
                        ref ptMin,
                        ref ptMax
                        ));
                    // Builds the drawable MxRecord from mx[0], the box sizes, the trim strings and
                    // the colour set. Its PieceRifili and PieceSolchi are what ReDraw draws.
                    _mxExec.Add(new MxRecord(mx[0],
                        null,
                        _mxExec,
                        0,
                        sNote,
                        dLungWk,
                        dAltWk,
                        AG_dSpessore,
                        dLunMaxPz,
                        dAltMaxPz,
                        AG_sRifiloPretaglio,
                        AG_sRifiloLongitudinale,
                        AG_sRifiloTrasversale,
                        AG_sRifiloZeta,
                        AG_sSpessoreLama,
                        BeamMainForm1._edt.AG_nRifiloCoda,
                        nspessLama,
                        dSpessLama,
                        nPretaglioLamaEsterna,
                        dRientroLama,
                        ptMin,
                        ptMax,
                        _pieceDumpColor,
                        _pieceDumpEdgeColor,
                        _pieceDumpFontColor,
                        _pieceDumpHighlightColor,
                        _pieceOkColor,
                        _pieceOkEdgeColor,
                        _pieceOkFontColor,
                        _pieceOkHighlightColor,
                        _pieceSolchiOkColor,
                        _pieceSolchiOkEdgeColor,
                        _pieceSolchiOkHighlightColor,
                        _pieceFinestreOkColor,
                        _pieceFinestreOkEdgeColor,
                        _pieceFinestreOkHighlightColor,
                        _pieceRifiliOkColor,
                        _pieceRifiliOkEdgeColor,
                        _pieceRifiliOkHighlightColor));

                        #endregion

                        // Refresh paints at once, so the preview is current before _mxLoaded is
                        // set back to true.
                        ctrOGLSolchi.Invalidate();
                        ctrOGLSolchi.Refresh();
                        
                        _mxLoaded = true;
                }
            } catch (Exception exep)
            {
                // Any failure, for example AG_nRec out of range for AG_aRecord, is shown in a
                // message box and the preview is left as it was.
                MessageBox.Show(exep.Message);
            }
        }
        #endregion

        #region Control events
        private void superTabControlPanel1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The text holds "name;size", for example "Arial;9.75". When the text is empty the dialog
        /// does not open at all, and the chosen font is written back in the same format with its
        /// size in points.
        /// </summary>
        private void btnFontFamigliaAlt_Click(object sender, EventArgs e)
        {
            if (txtFontFamigliaAlt.Text != "")
            {
                string[] s = txtFontFamigliaAlt.Text.Split(';');
                if (s.Length >= 2)
                {
                    fontDialog1.Font = new Font(s[0], (float)System.Convert.ToDouble(s[1]));
                }
                if (fontDialog1.ShowDialog() == DialogResult.OK)
                {
                    txtFontFamigliaAlt.Text = fontDialog1.Font.Name + ";" + fontDialog1.Font.SizeInPoints;
                }
            }
        }

        /// <summary>
        /// Only raises AG_bElimina after confirmation. btnElimina has no DialogResult, so the form
        /// stays open until Ok or Cancel is pressed.
        /// </summary>
        private void btnElimina_Click(object sender, EventArgs e)
        {
            string sMsg = "";
            Funzioni.RisorsaStringa(246, BeamMainForm1.AG_sLingua, out sMsg);
            if (MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                AG_bElimina = true;
            }
        }
        
        /// <summary>
        /// Like the other field handlers, it does nothing while AG_bPrimaVolta is true; otherwise
        /// each edit stores the fields and redraws through AggiungeUnSolco.
        /// </summary>
        private void txtLarghezza_TextChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
                return;
            AggiungeUnSolco(false);
        }

        private void txtDistanza_TextChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
                return;
            AggiungeUnSolco(false);  
        }

        private void txtRipetizioni_TextChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
                return;
            AggiungeUnSolco(false);
        }

        /// <summary>
        /// Quota changes apply to every record: each one is rebuilt with bAssegna true, keeping its
        /// own width, distance, depth and repetitions but taking the quota, orientation and offsets
        /// shown.
        /// </summary>
        private void txtQuota_TextChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
                return;
            // The current index is saved because the loop moves AG_nRec through the whole list.
            int nSav = AG_nRec;
            AG_nRec = 0;
            while (AG_nRec < AG_aRecord.Count)
            {
                AggiungeUnSolco(true);
                AG_nRec++;
            }
            AG_nRec = nSav;
            // Rebuilds the current record last, so the preview and lblRec show that record and not
            // the last one touched by the loop.
            AggiungeUnSolco(false);  
        }

        /// <summary>
        /// Like txtQuota_TextChanged, this applies the orientation shown to all records. Switching
        /// radio buttons fires both handlers, so the loop runs twice.
        /// </summary>
        private void rbVerticale_CheckedChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
                return;
            int nSav = AG_nRec;
            AG_nRec = 0;
            while (AG_nRec < AG_aRecord.Count)
            {
                AggiungeUnSolco(true);
                AG_nRec++;
            }
            AG_nRec = nSav;
            AggiungeUnSolco(false);  
        }

        private void rbOrizz_CheckedChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
                return;
            int nSav = AG_nRec;
            AG_nRec = 0;
            while (AG_nRec < AG_aRecord.Count)
            {
                AggiungeUnSolco(true);
                AG_nRec++;
            }
            AG_nRec = nSav;
            AggiungeUnSolco(false); 
        }

        private void txtOffsetSx_TextChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
                return;
            AggiungeUnSolco(false);
        }

        private void txtOffsetDx_TextChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
                return;
            AggiungeUnSolco(false);
        }

        private void chkInterr_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Enables the offset and correction fields only for an interrupted groove. btnSucc and
        /// btnPrec also call this directly, after loading a record, to sync those fields and
        /// rebuild the preview once.
        /// </summary>
        private void chkInterr_CheckedChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
                return;
            if (!chkInterr.Checked)
            {
                lblOffsetSx.Enabled = false;
                txtOffsetSx.Enabled = false;
                lblOffsetDx.Enabled = false; 
                txtOffsetDx.Enabled = false;
                lblCorr.Enabled = false;
                txtCorr.Enabled = false;
            }
            else
            {
                lblOffsetSx.Enabled = true;
                txtOffsetSx.Enabled = true;
                lblOffsetDx.Enabled = true;
                txtOffsetDx.Enabled = true;
                lblCorr.Enabled = true;
                txtCorr.Enabled = true;
            }
            if (!AG_bPrimaVolta)
            {
                AggiungeUnSolco(false); 
            }
        }

        /// <summary>
        /// Inserts a new record after the current one and moves to it. It copies the current
        /// record, takes width, distance, depth and repetitions from the form-level AG_ fields, and
        /// takes orientation, quota, offsets and checks from the controls. Nothing is inserted if a
        /// field fails to parse or the computed width is 0.
        /// </summary>
        private void btnInserRec_Click(object sender, EventArgs e)
        {
            try
            {
                stRecord station = (stRecord)AG_aRecord[AG_nRec];

                // These defaults come from the public fields the caller set, not from the text
                // boxes.
                double dLarg = AG_dLarg;
                double dDistanza = AG_dDistanza;
                double dProf = AG_dProf;
                int nRip = AG_nRipetizioni;

                // Orientamento 
                byte bOrientam = 0;

                if (rbVerticale.Checked)
                    bOrientam = 1;

                double dQuota = 0.0;
                if (!double.TryParse(txtQuota.Text, out dQuota))
                    return;

                double dOffsetSx = 0.0;
                if (!double.TryParse(txtOffsetSx.Text, out dOffsetSx))
                    return;

                double dOffsetDx = 0.0;
                if (!double.TryParse(txtOffsetDx.Text, out dOffsetDx))
                    return;

                if (!chkInterr.Checked)
                {
                    dOffsetSx = 0.0;
                    dOffsetDx = 0.0;
                }

                double dQuotaIn = station.AG_dQIn;
                double dQuotaFin = station.AG_dQFin;
                double dQuotaBaseT = station.AG_dQBaseT;
                double dLargBase = dLarg;

                if (bOrientam == 0)        // orizzontale
                {
                    dQuotaIn = dOffsetDx;
                    dQuotaFin = station.AG_dLungBox - dOffsetSx;
                    dQuotaBaseT = dQuota;
                }
                else if (bOrientam == 1)        // verticale
                {
                    dQuotaIn = dQuota;
                    dQuotaFin = dQuotaIn + dLarg;
                    dQuotaBaseT = dOffsetSx;
                    dLargBase = station.AG_dAltBox - dOffsetDx - dOffsetSx;

                }

                // Uses the same zero-width rule as AggiungeUnSolco, so a record that would draw
                // nothing is never inserted.
                if (!Funzioni.Uguale(dLargBase, 0, 0.001))
                {
                station.AG_bOrient = bOrientam;
                station.AG_dQIn = dQuotaIn;
                station.AG_dQFin = dQuotaFin; ;
                station.AG_dQBaseT = dQuotaBaseT;
                station.AG_dLarg = dLargBase;
                station.AG_dDistanza = dDistanza;
                station.AG_dProf = dProf;
                station.AG_nRipetizioni = nRip;
                if (chkInterr.Checked)
                {
                    station.AG_bInterr = 1;
                }
                else
                {
                    station.AG_bInterr = 0;
                }
                if (chkCorrezAutom.Checked)
                {
                    station.AG_bAutoCorrez = 1;
                }
                else
                {
                    station.AG_bAutoCorrez = 0;
                }
                station.AG_dOffsetSx = dOffsetSx;
                station.AG_dOffsetDx = dOffsetDx;
                // Numbered from the list size before the insert, for example 4 when 3 records
                // exist.
                station.AG_nRecord = AG_aRecord.Count + 1;
                // Because station is a copy of the current record, the new record keeps its box
                // sizes, correction and AG_nSolco.
                AG_aRecord.Insert(AG_nRec + 1, station);
                AG_nRec++;
                // Each assignment that changes a text fires TextChanged, which runs
                // AggiungeUnSolco on the new record, because AG_bPrimaVolta is false here.
                txtLarghezza.Text = dLarg.ToString();
                txtDistanza.Text = dDistanza.ToString();
                txtRipetizioni.Text = nRip.ToString();
                txtProf.Text = dProf.ToString();
                if (AG_nRec == 0)
                    btnPrec.Enabled = false;
                else
                    btnPrec.Enabled = true;
                if (AG_nRec == AG_aRecord.Count - 1)
                    btnSucc.Enabled = false;
                else
                    btnSucc.Enabled = true;
                if (AG_aRecord.Count > 1)
                {
                    btnEliminaRec.Enabled = true;
                }
                else
                {
                    btnEliminaRec.Enabled = false;
                }
                // A final rebuild makes sure the preview and lblRec show the new record even if
                // none of the texts changed.
                AggiungeUnSolco(false);
            }
            } catch (Exception exep)
            {
                MessageBox.Show(exep.Message);
            }
        }

        /// <summary>
        /// Moves to the next record, or stays on the last one, and fills the controls from it.
        /// </summary>
        private void btnSucc_Click(object sender, EventArgs e)
        {
            if (AG_nRec < AG_aRecord.Count - 1)
                AG_nRec = AG_nRec + 1;
            stRecord station = (stRecord)AG_aRecord[AG_nRec];
            // Set while the controls are filled. Otherwise each assignment would run
            // AggiungeUnSolco, which would write a mix of the new record's values and the old
            // values still shown into the new record.
            AG_bPrimaVolta = true;
            if (station.AG_bOrient == 0)
            {
                rbOrizz.Checked = true;
                txtQuota.Text = station.AG_dQBaseT.ToString();
                txtLarghezza.Text = station.AG_dLarg.ToString();
            }
            else if (station.AG_bOrient == 1)
            {
                rbVerticale.Checked = true;
                txtQuota.Text = station.AG_dQIn.ToString();
                txtLarghezza.Text = (station.AG_dQFin - station.AG_dQIn).ToString();
            }
            txtDistanza.Text = station.AG_dDistanza.ToString();
            txtRipetizioni.Text = station.AG_nRipetizioni.ToString();
            txtProf.Text = station.AG_dProf.ToString();
            if (station.AG_bInterr == 1)
            {
                chkInterr.Checked = true;
            }
            else if (station.AG_bInterr == 0)
            {
                chkInterr.Checked = false;
            }
            if (station.AG_bAutoCorrez == 1)
            {
                chkCorrezAutom.Checked = true;
            }
            else
            {
                chkCorrezAutom.Checked = false;
            }
            txtCorr.Text = station.AG_dCorrez.ToString();
            txtOffsetSx.Text = station.AG_dOffsetSx.ToString();
            txtOffsetDx.Text = station.AG_dOffsetDx.ToString();
            lblRec.Text = "Record  " + (AG_nRec + 1).ToString() + " / " + AG_aRecord.Count.ToString();
            if (AG_nRec == 0)
                btnPrec.Enabled = false;
            else
                btnPrec.Enabled = true;
            if (AG_nRec == AG_aRecord.Count - 1)
                btnSucc.Enabled = false;
            else
                btnSucc.Enabled = true;
            AG_bPrimaVolta = false;
            // Calls the handler directly to set the enabled state of the offset fields and build
            // the preview once, after every control holds the new record.
            chkInterr_CheckedChanged(chkInterr, EventArgs.Empty);
        }

        /// <summary>
        /// Mirror of btnSucc_Click: moves back one, or stays on record 0, and fills the controls
        /// with the same guarding.
        /// </summary>
        private void btnPrec_Click(object sender, EventArgs e)
        {
            if (AG_nRec > 0)
                AG_nRec = AG_nRec - 1;
            stRecord station = (stRecord)AG_aRecord[AG_nRec];
            AG_bPrimaVolta = true;
            if (station.AG_bOrient == 0)
            {
                rbOrizz.Checked = true;
                txtQuota.Text = station.AG_dQBaseT.ToString();
                txtLarghezza.Text = station.AG_dLarg.ToString();
            }
            else if (station.AG_bOrient == 1)
            {
                rbVerticale.Checked = true;
                txtQuota.Text = station.AG_dQIn.ToString();
                txtLarghezza.Text = (station.AG_dQFin - station.AG_dQIn).ToString();
            }
            txtDistanza.Text = station.AG_dDistanza.ToString();
            txtRipetizioni.Text = station.AG_nRipetizioni.ToString();
            txtProf.Text = station.AG_dProf.ToString();
            if (station.AG_bInterr == 1)
            {
                chkInterr.Checked = true;
            }
            else if (station.AG_bInterr == 0)
            {
                chkInterr.Checked = false;
            }
            if (station.AG_bAutoCorrez == 1)
            {
                chkCorrezAutom.Checked = true;
            }
            else
            {
                chkCorrezAutom.Checked = false;
            }
            txtCorr.Text = station.AG_dCorrez.ToString();
            txtOffsetSx.Text = station.AG_dOffsetSx.ToString();
            txtOffsetDx.Text = station.AG_dOffsetDx.ToString();
            lblRec.Text = "Record  " + (AG_nRec + 1).ToString() + " / " + AG_aRecord.Count.ToString();
            if (AG_nRec == 0)
                btnPrec.Enabled = false;
            else
                btnPrec.Enabled = true;
            if (AG_nRec == AG_aRecord.Count - 1)
                btnSucc.Enabled = false;
            else
                btnSucc.Enabled = true;
            AG_bPrimaVolta = false;
            chkInterr_CheckedChanged(chkInterr, EventArgs.Empty);
        }

        /// <summary>
        /// Removes the current record. If it was the last, the index moves back one. Example: with
        /// 3 records, deleting index 2 leaves index 1; deleting index 1 keeps index 1, which now
        /// holds the former third record.
        /// </summary>
        private void btnEliminaRec_Click(object sender, EventArgs e)
        {
            try
            {
                bool bDec = false;
                if (AG_nRec == AG_aRecord.Count - 1)
                    bDec = true;
                AG_aRecord.RemoveAt(AG_nRec);
                if (bDec)
                    AG_nRec--;
                stRecord station = (stRecord)AG_aRecord[AG_nRec];
                // Only the width, distance, repetitions and depth are reloaded. When one of these
                // texts changes, its TextChanged handler runs AggiungeUnSolco, which stores them,
                // together with the orientation, quota and offsets still shown, into the record
                // now current.
                txtLarghezza.Text = (station.AG_bOrient == 1 ? station.AG_dQFin - station.AG_dQIn : station.AG_dLarg).ToString();
                txtDistanza.Text = station.AG_dDistanza.ToString();
                txtRipetizioni.Text = station.AG_nRipetizioni.ToString();
                txtProf.Text = station.AG_dProf.ToString();
                if (AG_nRec == 0)
                    btnPrec.Enabled = false;
                else
                    btnPrec.Enabled = true;
                if (AG_nRec == AG_aRecord.Count - 1)
                    btnSucc.Enabled = false;
                else
                    btnSucc.Enabled = true;
                if (AG_aRecord.Count > 1)
                {
                    btnEliminaRec.Enabled = true;
                }
                else
                {
                    btnEliminaRec.Enabled = false;
                }
            } catch (Exception exep)
            {
                MessageBox.Show(exep.Message);
            }
        }

        private void txtProf_TextChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
                return;
            AggiungeUnSolco(false);  
        }

        private void chkCorrezAutom_CheckedChanged(object sender, EventArgs e)
        {
            if (AG_bPrimaVolta)
                return;
            AggiungeUnSolco(false); 
        }

        /// <summary>
        /// Each Validating handler checks only that its field parses. Setting e.Cancel keeps the
        /// focus in the field until the text is fixed.
        /// </summary>
        private void txtLarghezza_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double dTestDouble = 0.0;
                if (Double.TryParse(txtLarghezza.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtLarghezza.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Cancelling validation keeps the focus here; btnOk_Click still runs its own
                    // checks when Ok is pressed.
                    e.Cancel = true;
                    return;
                }
            } catch (Exception exep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsSolchi", 1, 0,
                                    "txtLarghezza_Validating-" + exep.Message.ToString() + exep.StackTrace.ToString(),
                                    "", "",
                                    0,
                                    BeamMainForm1.AG_sLingua,
                                    false);
            }
        }

        private void txtDistanza_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double dTestDouble = 0.0;
                if (Double.TryParse(txtDistanza.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtDistanza.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
            } catch (Exception exep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsSolchi", 1, 0,
                                    "txtDistanza_Validating-" + exep.Message.ToString() + exep.StackTrace.ToString(),
                                    "", "",
                                    0,
                                    BeamMainForm1.AG_sLingua,
                                    false);
            }
        }

        private void txtProf_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double dTestDouble = 0.0;
                if (Double.TryParse(txtProf.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtProf.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
            } catch (Exception exep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsSolchi", 1, 0,
                                    "txtProf_Validating-" + exep.Message.ToString() + exep.StackTrace.ToString(),
                                    "", "",
                                    0,
                                    BeamMainForm1.AG_sLingua,
                                    false);
            }
        }

        /// <summary>
        /// Repetitions must parse as Int32; a decimal such as "2.5" is rejected with message 250.
        /// </summary>
        private void txtRipetizioni_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                int nTestInt = 0;
                if (Int32.TryParse(txtRipetizioni.Text, out nTestInt))
                    nTestInt = System.Convert.ToInt32(txtRipetizioni.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
            } catch (Exception exep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsSolchi", 1, 0,
                                    "txtRipetizioni_Validating-" + exep.Message.ToString() + exep.StackTrace.ToString(),
                                    "", "",
                                    0,
                                    BeamMainForm1.AG_sLingua,
                                    false);
            }
        }

        private void txtQuota_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double dTestDouble = 0.0;
                if (Double.TryParse(txtQuota.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtQuota.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
            } catch (Exception exep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsSolchi", 1, 0,
                                    "txtQuota_Validating-" + exep.Message.ToString() + exep.StackTrace.ToString(),
                                    "", "",
                                    0,
                                    BeamMainForm1.AG_sLingua,
                                    false);
            }
        }

        private void txtCorr_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double dTestDouble = 0.0;
                if (Double.TryParse(txtCorr.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtCorr.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
            } catch (Exception exep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsSolchi", 1, 0,
                                    "txtCorr_Validating-" + exep.Message.ToString() + exep.StackTrace.ToString(),
                                    "", "",
                                    0,
                                    BeamMainForm1.AG_sLingua,
                                    false);
            }
        }

        private void txtOffsetDx_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double dTestDouble = 0.0;
                if (Double.TryParse(txtOffsetDx.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtOffsetDx.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
            } catch (Exception exep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsSolchi", 1, 0,
                                    "txtOffsetDx_Validating-" + exep.Message.ToString() + exep.StackTrace.ToString(),
                                    "", "",
                                    0,
                                    BeamMainForm1.AG_sLingua,
                                    false);
            }
        }

        private void txtOffsetSx_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double dTestDouble = 0.0;
                if (Double.TryParse(txtOffsetSx.Text, out dTestDouble))
                    dTestDouble = System.Convert.ToDouble(txtOffsetSx.Text);
                else
                {
                    string sMsg = "";
                    BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMsg);
                    MessageBox.Show(sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
            } catch (Exception exep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("InsSolchi", 1, 0,
                                    "txtOffsetSx_Validating-" + exep.Message.ToString() + exep.StackTrace.ToString(),
                                    "", "",
                                    0,
                                    BeamMainForm1.AG_sLingua,
                                    false);
            }
        }
        #endregion

        #region Record solco
        /// <summary>
        /// One groove record. Being a struct, every read from AG_aRecord is a copy, so changes must
        /// be stored back by index. QIn, QFin, QBaseT and Larg mean different things for each
        /// orientation, as btnOk_Click and AggiungeUnSolco map them.
        /// </summary>
        public struct stRecord
        {
            public int AG_nSolco;
            public byte AG_bOrient;
            public double AG_dQIn;
            public double AG_dQFin;
            public double AG_dQBaseT;
            public double AG_dProf;
            public double AG_dLarg;
            public double AG_dDistanza;
            public int AG_nRipetizioni;
            public int AG_nRecord;
            public byte AG_bInterr;
            public double AG_dCorrez;
            public double AG_dLungBox;
            public double AG_dAltBox;
            public double AG_dOffsetSx;
            public double AG_dOffsetDx;
            public byte AG_bAutoCorrez;

            /// <summary>
            /// Differs from a default stRecord only in setting AG_nSolco to 1; every other field
            /// goes to 0, which means horizontal and not interrupted.
            /// </summary>
            public void Resetta()
            {
                AG_nSolco = 1;
                AG_bOrient = 0;
                AG_dQIn = 0.0;
                AG_dQFin = 0.0;
                AG_dQBaseT = 0.0;
                AG_dProf = 0.0;
                AG_dLarg = 0.0;
                AG_dDistanza = 0.0;
                AG_nRipetizioni = 0;
                AG_nRecord = 0;
                AG_bInterr = 0;
                AG_dCorrez = 0.0;
                AG_dLungBox = 0.0;
                AG_dAltBox = 0.0;
                AG_dOffsetSx = 0.0;
                AG_dOffsetDx = 0.0;
                AG_bAutoCorrez = 0;
            }
        }
        #endregion
    }
}
