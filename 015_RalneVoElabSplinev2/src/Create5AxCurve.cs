/*
 * Turns an ISO five-axis profile file into a table of five-axis points with per-point motion data.
 * Create5AxTab loads the file into a fresh IsoProfile, and CalcolaPercorsoCentroFresa walks it
 * into centriFresa rows, applying mirroring, tool-radius correction, corner handling and feed
 * limits. ScartaPuntiTroppoVicini and ApprossimaCentriFresa then clean those rows, and
 * PreparaMatriceSpline copies them into TabellaFinale and the index-aligned
 * _DatiAggiuntiviTabFinale, giving each point a type. After CalculateRealTimeTab sets the step
 * setting, both lists go by reference through GestSpline, the fulcrum shift and GestioneRampe.
 * Tool data and head type must be set before a run, and both constructors change the calling
 * thread's number format.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Threading;
using RalneVo.PrinefenMath;

namespace RalneVo.ElabSpline.v2
{
    /// <summary>
    /// Callers set the head type, tool data, axis dynamics, mirror flags and debug options through
    /// the properties, then call Create5AxTab or GetMxCenterFromFile. Results are read afterwards
    /// from TabellaFinale and from the AsseAFermo, AsseBFermo, RealTimeCalculated and Ingombri
    /// properties. An instance keeps its state between runs: _RealTimeTab only changes when
    /// VerifyLengthProg is on, so a later run starts its step count from the value an earlier run
    /// left behind.
    /// </summary>
    public class Create5AxCurve
    {
        #region Enumeratori /Strutture / Constanti

        /// <summary>
        /// Critical radius below which CalcolaPercorsoCentroFresa lowers the feed at a corner. The
        /// capped feed is radius * _cMaxVelMinRadius / _cMinRadius. With both constants at 2 this
        /// comes down to the radius value itself, so a corner radius of 1.27 caps the feed at 1.27.
        /// </summary>
        private const double _cMinRadius = 2;
        /// <summary>
        /// Feeds at or below this value are never reduced at tight corners. It is also the feed
        /// allowed at a corner whose radius equals exactly _cMinRadius.
        /// </summary>
        private const float _cMaxVelMinRadius = 2;
        /// <summary>
        /// ScartaPuntiTroppoVicini drops a point that lies closer than this in XYZ to the point
        /// kept before it, provided its A and B are also within the rotary tolerance below.
        /// </summary>
        private const double _cDistXYZStessoPunto = 0.2;
        /// <summary>
        /// Rotary tolerance for ScartaPuntiTroppoVicini. ApprossimaCentriFresa reuses it as the
        /// upper bound on IJK·PQR: a reversal is only handled when the tool axis is almost
        /// perpendicular to the surface normal.
        /// </summary>
        private const double _cDistRotanteStessoPunto = 0.1;
        /// <summary>
        /// Consecutive unit directions whose dot product falls below this value turn by more than
        /// 20 degrees. PreparaMatriceSpline uses it to mark corners, and
        /// CalcolaFulcriTabellaERicalcolaAngolosi uses it to mark stop points.
        /// </summary>
        private const double _cCos20Gradi = 0.9396926207859084;
        /// <summary>
        /// Looser corner limit that CalcolaFulcriTabellaERicalcolaAngolosi applies instead of the
        /// 20-degree one when the head type is TavolaRotante, so only turns sharper than 45 degrees
        /// become stop points there.
        /// </summary>
        private const double _cCos45Gradi = 0.7071067811865476;
        /// <summary>
        /// Fallback rapid feed used when VelDefRapid is below 0.01. IntercettaDeltaAngolosiGrossi
        /// also divides by it to turn a feed into distance per table step, the same way
        /// CalculateNumPassiTeorici divides by 60.0.
        /// </summary>
        private const float _cVelRapidDefault = 60;
        /// <summary>
        /// Fallback interpolation feed used when VelDefInterp is below 0.01.
        /// </summary>
        private const float _cVelInterpDefault = 1;
        /// <summary>
        /// Largest A or B change allowed in one table step at the reference real-time value 4.
        /// CalculateRealTimeTab scales it in proportion: 0.8 at 8, 1.2 at 12 and 1.6 at 16.
        /// </summary>
        private const float _cMaxGradiPerPassoDiTabellaRealTimeDiRif = 0.4f;
        /// <summary>
        /// Real-time value set by both constructors. CalculateRealTimeTab also uses it as the
        /// divisor when it scales the angle limit.
        /// </summary>
        private const short _cDefaultRealTimeTab = 4;
        #endregion

        #region Campi Privati

        private EnumTecnoTesta _TipoTesta;
        private float _VelDefInterp;    
        private float _VelDefRapid;
        private bool _VerifLengthProg;
        private Point3D _OffsetTavolaRotante;
        /// <summary>
        /// Fixed C angle in degrees that CalcolaFulcriTabellaERicalcolaAngolosi uses on
        /// TornioInterpolato heads in place of each point's own A.
        /// </summary>
        private double _ValAsseCPerTornioInterpolato;
        /// <summary>
        /// Profile read from the input file. Create5AxTab and GetMxCenterFromFile each replace it
        /// with a new IsoProfile before loading.
        /// </summary>
        private IsoProfile _MyStructIso;
        /// <summary>
        /// Tool geometry read by the correction and fulcrum steps: Diametro, RaggioToroide,
        /// Lunghezza, NasoFulcro, OffsetA, OffsetB and Disassamento1. For Prismatica heads,
        /// InternalVal1 is filled in at the start of each run.
        /// </summary>
        private Utensile _DatiUtensile;
        /// <summary>
        /// Axis dynamics passed on to GestioneRampe together with the real-time value.
        /// </summary>
        private DatiAssi _DatiAssi;
        private bool _MirrorX;
        private bool _MirrorY;
        /// <summary>
        /// Both start true for each walk of the profile. One turns false as soon as the raw input A
        /// (or B) of a Rapido or Linea row differs from the first motion row's value by more than
        /// 0.001. If both stay true, GestSpline is told the rotary axes are still, and
        /// IntercettaDeltaAngolosiGrossi does nothing.
        /// </summary>
        private bool _AsseAFermo;
        private bool _AsseBFermo;
        /// <summary>
        /// Per-point data (TipoPunto, Vel, Ac) kept index for index with TabellaFinale. Any stage
        /// that adds or removes a point must do the same to both lists, because later loops read
        /// both with one index.
        /// </summary>
        private ArrayList _DatiAggiuntiviTabFinale;
        /// <summary>
        /// Real-time value: 4 from the constructors, or 4, 8, 12 or 16 from CalculateRealTimeTab
        /// when VerifyLengthProg is on.
        /// </summary>
        private short _RealTimeTab;
        /// <summary>
        /// Per-step limit on the rotary axes in degrees, set by CalculateRealTimeTab. It is read by
        /// IntercettaDeltaAngolosiGrossi and handed to GestSpline.
        /// </summary>
        private float _MaxGradiAccettatiPerPasso;
        private bool _InDebug;
        private string _PathReport;
        /// <summary>
        /// Bounding box of the final table after the fulcrum shift and the angle offsets, filled by
        /// CalcolaFulcriTabellaERicalcolaAngolosi.
        /// </summary>
        private IngombriProfilo5Ax _IngombriProfilo;
        /// <summary>
        /// Bounding box of the centriFresa rows plus the summed XYZ length of their Linea segments,
        /// reset and filled by CalcolaPercorsoCentroFresa.
        /// </summary>
        private IngombriProfilo5Ax _IngombriCentriFresa;

        /// <summary>
        /// Output table of Punto5Assi points. It is rebuilt by PreparaMatriceSpline and then passed
        /// by reference to the spline and ramp stages.
        /// </summary>
        public ArrayList TabellaFinale;
        /// <summary>
        /// Both limits default to double.MaxValue and are copied into the new IsoProfile's MaxRot
        /// and MaxXYZ before each load.
        /// </summary>
        public double _MaxDRot;
        public double _MaxDXYZ;
        #endregion

        #region Proprietà
        /// <summary>
        /// Reads the tool id of the stored profile, so after a run it reflects the file that was
        /// loaded.
        /// </summary>
        public int ToolID
        {
            //Restituisce tool id del profilo iso.
            get { return _MyStructIso.ToolId; }  
        }

        /// <summary>
        /// Every stage branches on this value, so set it before a run. Nothing makes
        /// CalcolaPercorsoCentroFresa fail at the first Rapido or Linea row. NormaleAB makes the
        /// fulcrum step fail, so Create5AxTab returns false for it.
        /// </summary>
        public EnumTecnoTesta TecnologiaTesta
        {
            //Il tipo di testa può essere modificato da qui...
            set { _TipoTesta = value; }
            get { return _TipoTesta; }
        }

        /// <summary>
        /// Values below 0.01 are replaced with 1 by VerifyDefaultVel at the start of a run, and the
        /// resulting value is copied into the IsoProfile.
        /// </summary>
        public float VelDefInterp
        {
            //La velocità di interpolazione di default in assenza di dati dall'esterno.
           
            set { this._VelDefInterp = value; }
            get { return _VelDefInterp; }
        }

        /// <summary>
        /// Values below 0.01 are replaced with 60 by VerifyDefaultVel at the start of a run.
        /// </summary>
        public float VelDefRapid
        {
            //La velocità di movimento sui rapidi di default in assenza di dati dall'esterno.
            set { this._VelDefRapid = value; }
            get { return _VelDefRapid; }
        }

        /// <summary>
        /// When false, CalculateRealTimeTab leaves _RealTimeTab unchanged and only recomputes the
        /// per-step angle limit from it.
        /// </summary>
        public bool VerifyLengthProg
        {
            //Dice se verificare la lunghezza del programma in modo da abbassare il parametro realtime.
            set { this._VerifLengthProg = value; }
            get { return _VerifLengthProg; }
        }

        /// <summary>
        /// Both get and set go through the Point3D(Point3D) constructor rather than handing out the
        /// stored instance.
        /// </summary>
        public Point3D OffsetTavolaRotante
        {
            //La posizione di centro di rotazione della tabella rotante espressa in coordinate XYZ
            get { return new Point3D(_OffsetTavolaRotante); }
            set { _OffsetTavolaRotante = new Point3D(value); }
        }

        public double ValAsseCPerTornioInterpolato
        {
            //Per testa di tipo tornio interpolato il valore dell'asse C circolare che interpola.
            get{ return _ValAsseCPerTornioInterpolato;}
            set { _ValAsseCPerTornioInterpolato = value; }
        }

        /// <summary>
        /// Get and set both go through the Utensile(Utensile) constructor.
        /// CompilaDatiInterniUtensile writes InternalVal1 into the stored tool at the start of
        /// every run.
        /// </summary>
        public Utensile DatiUtensile
        {
            //Tutti i dati dell'utensile al quale sono riferiti i punti del profilo iso.
            get { return new Utensile(_DatiUtensile); }
            set { _DatiUtensile = new Utensile(value); }
        }

        /// <summary>
        /// Stored through the DatiAssi(DatiAssi) constructor and passed to GestioneRampe in
        /// Create5AxTab.
        /// </summary>
        public DatiAssi DatiDinamiciAssi
        {
            set { _DatiAssi = new DatiAssi(value); }
            get { return new DatiAssi(_DatiAssi); }
        }

        /// <summary>
        /// Gives direct access to the stored profile. Both entry methods replace it with a fresh
        /// profile loaded from the file name they receive.
        /// </summary>
        public IsoProfile StructIso
        {
            get { return _MyStructIso; }
            set { _MyStructIso = value; }
        }

        /// <summary>
        /// X mirror. On NormaleCB, TavolaRotante and TornioInterpolato, A becomes rotazionePar − A.
        /// On NormaleAB, B is negated. On Prismatica, the X component of the tool vector is negated
        /// and the angles are solved again. The flag is also copied into the IsoProfile.
        /// </summary>
        public bool MirrorX
        {
            get { return _MirrorX; }
            set { _MirrorX = value; }
        }

        /// <summary>
        /// Y mirror. On NormaleCB, TavolaRotante and TornioInterpolato, A is negated after any X
        /// mirror. On Prismatica, the Y component of the tool vector is negated. NormaleAB rows
        /// ignore it in CalcolaPercorsoCentroFresa.
        /// </summary>
        public bool MirrorY
        {
            get { return _MirrorY; }
            set { _MirrorY = value; }
        }

        /// <summary>
        /// When true, the run writes intermediate CSV tables into the folder given by PathReport.
        /// </summary>
        public bool InDebug
        {
            set { _InDebug = value; }
            get { return _InDebug; }
        }

        public string PathReport
        {
            set { _PathReport = value; }
            get { return _PathReport; }
        }

        /// <summary>
        /// Only meaningful after a run has walked the profile. It reports whether A stayed within
        /// 0.001 of its first value on every motion row.
        /// </summary>
        public bool AsseAFermo
        {
            get { return _AsseAFermo; }
        }

        public bool AsseBFermo
        {
            get { return _AsseBFermo; }
        }

        /// <summary>
        /// Real-time value used by the last run. It is 4 unless VerifyLengthProg raised it for a
        /// long program.
        /// </summary>
        public short RealTimeCalculated
        {
            get { return _RealTimeTab; }
        }

        /// <summary>
        /// Bounds of the final fulcrum-point table, in the angles stored after OffsetA and OffsetB
        /// were added.
        /// </summary>
        public IngombriProfilo5Ax IngombriProfilo
        {
            get { return _IngombriProfilo; }
        }
        /// <summary>
        /// Bounds and Linea path length of the centriFresa rows, before cleaning, splining and the
        /// fulcrum shift.
        /// </summary>
        public IngombriProfilo5Ax IngombriCentriFresa
        {
            get { return _IngombriCentriFresa; }
        }

        public double MaxDRot
        {
            set { _MaxDRot = value; }
        }

        public double MaxDXYZ
        {
            set { _MaxDXYZ = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the thread culture, real time 4 and no MaxDRot or MaxDXYZ limit. The profile is
        /// loaded later by Create5AxTab.
        /// </summary>
        public Create5AxCurve()
        {
            SetDecimalSeparator();
            _RealTimeTab = _cDefaultRealTimeTab;
            _MaxDRot = double.MaxValue;
            _MaxDXYZ = double.MaxValue;
        }   //fine del metodo Create5AxCurve

        /// <summary>
        /// Stores a copy of the given profile through the IsoProfile(IsoProfile) constructor.
        /// Create5AxTab and GetMxCenterFromFile still replace it with one loaded from their file.
        /// </summary>
        public Create5AxCurve(IsoProfile isoProfile)
        {
            SetDecimalSeparator();
            _MyStructIso = new IsoProfile(isoProfile);
            _RealTimeTab = _cDefaultRealTimeTab;
            _MaxDRot = double.MaxValue;
            _MaxDXYZ = double.MaxValue;
        }   //fine del metodo Create5AxCurve

        /// <summary>
        /// Runs the whole pipeline on an ISO file and leaves the result in TabellaFinale and
        /// _DatiAggiuntiviTabFinale. It returns false if the load fails, if any stage fails, or if
        /// fewer than two centriFresa rows remain. After a failure TabellaFinale may still hold
        /// what an earlier stage built.
        /// </summary>
        public bool Create5AxTab(string fileName)
        {
            // Must come before the profile walk, because the Prismatica vector functions read
            // InternalVal1 written here.
            CompilaDatiInterniUtensile();
            if (_InDebug) DebugInfo5Assi.CreaFileDebugDatiUtensile(_DatiUtensile, TecnologiaTesta, System.IO.Path.Combine(_PathReport, "DatiUt.csv"));
            // The new profile gets the head type, limits, default feeds and mirror flags before
            // LoadFromFile is called.
            _MyStructIso = new IsoProfile();
            _MyStructIso.TecnologiaTesta = TecnologiaTesta;
            _MyStructIso.MaxRot = _MaxDRot;
            _MyStructIso.MaxXYZ = _MaxDXYZ;
            // Replaces feeds below 0.01 with the defaults so the values copied into the profile
            // are usable.
            VerifyDefaultVel();
            _MyStructIso.VelDefInterp = VelDefInterp;
            _MyStructIso.VelDefRapid = VelDefRapid;
            _MyStructIso.MirrorX = _MirrorX;
            _MyStructIso.MirrorY = _MirrorY;
            if (_MyStructIso.LoadFromFile(fileName))
            {
                ArrayList centriFresa;
                if (!CalcolaPercorsoCentroFresa(out centriFresa))
                {
                    return false;
                }
                // Removes near-duplicate interior rows before the reversal search, so that search
                // sees real segments.
                ScartaPuntiTroppoVicini(ref centriFresa);
                // Cuts out loops where the corrected path reverses on itself, which can happen
                // when a radius offset is applied to a short segment.
                if (!ApprossimaCentriFresa(ref centriFresa))
                {
                    return false;
                }
                bool soloDueElementi = false;       //casi particolari dove compaiono spesso errori di arithmetic overflow dei vettori.
                // The count includes the FineIso end marker, so this rejects a file that produced
                // no motion rows at all.
                if (centriFresa.Count < 2)
                {
                    return false;
                }
                GestSpline classeSpline = new GestSpline();
                // With exactly two rows, IntercettaDeltaAngolosiGrossi, the spline and the ramp
                // stage are all skipped, and only the fulcrum shift runs on the table.
                soloDueElementi = (centriFresa.Count == 2);
                // Builds TabellaFinale. CalculateRealTimeTab counts steps over TabellaFinale, so
                // it has to run after this call.
                PreparaMatriceSpline(centriFresa);
                CalculateRealTimeTab();                 //Verifico la lunghezza del profilo <-> realtime da utilizzare.
                {
                    if (!soloDueElementi)
                    {
                        // Uses the per-step angle limit from CalculateRealTimeTab to turn Raccordo
                        // points into Angoloso wherever A or B moves too far per step.
                        IntercettaDeltaAngolosiGrossi();
                        classeSpline.GradiPerPasso = _MaxGradiAccettatiPerPasso;
                        classeSpline.InDebug = _InDebug;
                        classeSpline.PathReport = _PathReport;
                        classeSpline.RealTime = _RealTimeTab;
                        {
                            // The rotary axes count as still only when both A and B stayed within
                            // 0.001 of their first values over the whole profile.
                            classeSpline.RotantiFermi = _AsseAFermo && _AsseBFermo;
                            classeSpline.TavolaRotante = _TipoTesta == EnumTecnoTesta.TavolaRotante;
                        }
                        if (_InDebug) DebugInfo5Assi.CreaFileDebugMatricePrimaDiSpline(TabellaFinale, _DatiAggiuntiviTabFinale, System.IO.Path.Combine(_PathReport, "primadispline.csv"));
                        // Both lists go by reference, so the spline stage can replace them. The
                        // later stages then work on whatever table it returns.
                        if (!classeSpline.DaProfiloATabella(ref TabellaFinale, ref _DatiAggiuntiviTabFinale))
                        { 
                            return false;
                        }
                    }
                    if (_InDebug) DebugInfo5Assi.CreaFileDebugMatriceSpline(TabellaFinale, _DatiAggiuntiviTabFinale, System.IO.Path.Combine(_PathReport, "spline.csv"), _RealTimeTab);

                    // Moves every point from the tool tip to the fulcrum point and marks the
                    // points before sharp turns. It fails for NormaleAB and for head types it does
                    // not handle.
                    if (!CalcolaFulcriTabellaERicalcolaAngolosi())
                    {
                        return false;
                    }
                    if (_InDebug) DebugInfo5Assi.CreaFileDebugMatriceSpline(TabellaFinale, _DatiAggiuntiviTabFinale, System.IO.Path.Combine(_PathReport, "fulcri.csv"), _RealTimeTab);
                    classeSpline = null;
                    if (!soloDueElementi)
                    {
                        // Runs only when the spline stage ran. It receives the same real-time
                        // value that sized the spline steps.
                        GestioneRampe classeRampe = new GestioneRampe(_RealTimeTab, _DatiAssi);
                        classeRampe.InDebug = _InDebug;
                        classeRampe.PathReport = _PathReport;
                        if (!classeRampe.ApplicaRampe(ref TabellaFinale, ref _DatiAggiuntiviTabFinale))
                        {
                            return false;
                        }
                        classeRampe = null;
                    }

                    ArrayList PuntaFinale;

                    // Debug only: converts the final table back to tip points so the round trip
                    // can be checked in PuntaDopoFinale.csv.
                    if (_InDebug)
                    {
                        if (DaFulcroAPunta(out PuntaFinale))
                        {
                            DebugInfo5Assi.CreaFileDebugMatriceSpline(PuntaFinale, System.IO.Path.Combine(_PathReport, "PuntaDopoFinale.csv"), _RealTimeTab);
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Performs the same setup and load as Create5AxTab but stops after
        /// CalcolaPercorsoCentroFresa. It returns the raw centriFresa rows, with no discarding,
        /// loop removal or fulcrum shift. If the load fails, centerPoints is a new empty list.
        /// </summary>
        public bool GetMxCenterFromFile(string fileName, out ArrayList centerPoints)
        {
            CompilaDatiInterniUtensile();
            if (_InDebug) DebugInfo5Assi.CreaFileDebugDatiUtensile(_DatiUtensile, TecnologiaTesta, System.IO.Path.Combine(_PathReport, "DatiUt.csv"));
            _MyStructIso = new IsoProfile();
            _MyStructIso.TecnologiaTesta = TecnologiaTesta;
            _MyStructIso.MaxRot = _MaxDRot;
            _MyStructIso.MaxXYZ = _MaxDXYZ;
            VerifyDefaultVel();
            _MyStructIso.VelDefInterp = VelDefInterp;
            _MyStructIso.VelDefRapid = VelDefRapid;
            _MyStructIso.MirrorX = _MirrorX;
            _MyStructIso.MirrorY = _MirrorY;
            if (_MyStructIso.LoadFromFile(fileName))
            {
                return CalcolaPercorsoCentroFresa(out centerPoints);
            }
            centerPoints = new ArrayList();
            return false;
        }

        #endregion

     
        #region Private Methods

        /// <summary>
        /// Walks the ISO rows once and builds centriFresa rows. Each row is read with its previous,
        /// next and second-next rows; rows beyond either end count as FineIso. Rapido rows are
        /// copied with their angles mirrored. Linea rows also get tool-radius correction inside an
        /// IniziaCorrezione/FinisciCorrezione block, external-corner handling and feed limits. It
        /// returns false on head type Nothing, on an unknown code, on a zero normal or on
        /// degenerate correction geometry.
        /// </summary>
        private bool CalcolaPercorsoCentroFresa(out ArrayList centriFresa)
        {
            bool primo = true;
            // Set when a row's feed was cut at a tight corner. The next Linea row is then given
            // the same reduced feed before the flag clears.
            bool riduzioneAvanzamento = false;
            RowIsoProfile rigaConv = new RowIsoProfile();
            // Reference angles taken from the first motion row. rotazionePar is +180 when that
            // row's A is positive and −180 otherwise; it is the value A is subtracted from under
            // the X mirror.
            double partenzaA = 0, partenzaB = 0, rotazionePar = 0;
            double raggioCritico = 0;
            double angolo = 0;
            float avanzamentoPrec = 0;
            bool inCorrezione = false;
            // True after an external-corner point was built from a row and its coincident
            // successor. The next Linea row, that successor, is then skipped once.
            bool esterno = false;
            double A1 = 0, B1 = 0, A2 = 0, B2 = 0;
            EnumTipiPuntiCoincidenti tipoCoincidenza = EnumTipiPuntiCoincidenti.NonConsiderarli;
            Vector3D v1;
            Vector3D v2;
            Vector3D vCorr;
            Vector3D vecInDef;
            Vector3D vecOutDef;
            Vector3D vecMem;
            RowIsoProfile rigaRead;
            RowIsoProfile rigaReadPrec;
            RowIsoProfile rigaReadSucc;
            RowIsoProfile rigaReadRad;
            bool mirror = (_MirrorX || _MirrorY);
            // Each minimum starts at double.MaxValue and each maximum at its negation, so the
            // first stored row sets both. If no row is stored they keep these extremes.
            _IngombriCentriFresa.profileLength = 0;
            _IngombriCentriFresa.minX = double.MaxValue;
            _IngombriCentriFresa.minY = double.MaxValue;
            _IngombriCentriFresa.minZ = double.MaxValue;
            _IngombriCentriFresa.minA = double.MaxValue;
            _IngombriCentriFresa.minB = double.MaxValue;
            _IngombriCentriFresa.maxX = -_IngombriCentriFresa.minX;
            _IngombriCentriFresa.maxY = -_IngombriCentriFresa.minY;
            _IngombriCentriFresa.maxZ = -_IngombriCentriFresa.minZ;
            _IngombriCentriFresa.maxA = -_IngombriCentriFresa.minA;
            _IngombriCentriFresa.maxB = -_IngombriCentriFresa.minB;
            // Assumed still until a motion row proves otherwise.
            _AsseAFermo = true;
            _AsseBFermo = true;
            centriFresa = new ArrayList();
            for (int Conta = 0; Conta < _MyStructIso.MyIsoProfile.Count; Conta++)
            {
                rigaRead = (RowIsoProfile)_MyStructIso.MyIsoProfile[Conta];
                // Missing neighbours get the FineIso code, so every neighbour test below fails at
                // the ends of the profile.
                if (!GetLineNumber(_MyStructIso.MyIsoProfile, Conta - 1, out rigaReadPrec))
                {
                    rigaReadPrec.Cod = EnumOperativeCode.FineIso;
                }
                if (!GetLineNumber(_MyStructIso.MyIsoProfile, Conta + 1, out rigaReadSucc))
                {
                    rigaReadSucc.Cod = EnumOperativeCode.FineIso;
                }
                if (!GetLineNumber(_MyStructIso.MyIsoProfile, Conta + 2, out rigaReadRad))
                {
                    rigaReadRad.Cod = EnumOperativeCode.FineIso;
                }
                switch (rigaRead.Cod)
                {
                    case EnumOperativeCode.Rapido:
                        // Example: a first A of 30 gives rotazionePar 180, so under the X mirror a
                        // later A of 30 becomes 150.
                        if (primo)
                        {
                            partenzaA = rigaRead.A;
                            partenzaB = rigaRead.B;
                            rotazionePar = partenzaA > 0 ? 180 : -180;
                        }
                        else
                        {
                            // Compares raw input angles, before any mirroring, with a 0.001
                            // tolerance. Once false, a flag stays false for the rest of the walk.
                            _AsseAFermo = !(Math.Abs(rigaRead.A - partenzaA) > 0.001) && _AsseAFermo;
                            _AsseBFermo = !(Math.Abs(rigaRead.B - partenzaB) > 0.001) && _AsseBFermo;
                        }
                        rigaConv.Cod = EnumOperativeCode.Rapido;
                        rigaConv.F = rigaRead.F;
                        rigaConv.PosOrig = rigaRead.PosOrig;
                        rigaConv.TipoCorr = EnumTipoCorrection.NoCorrectedPoint;
                        switch (_TipoTesta)
                        {
                            case EnumTecnoTesta.Nothing:
                                return false;
                            case EnumTecnoTesta.NormaleCB:
                                rigaConv.B = rigaRead.B;
                                // With both mirrors and rotazionePar 180, an input A of 30 becomes
                                // 180 − 30 = 150 and then −150.
                                rigaConv.A = _MirrorX ? rotazionePar - rigaRead.A : rigaRead.A;
                                rigaConv.A = _MirrorY ? - rigaConv.A : rigaConv.A;
                                rigaConv.VectIJK = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(rigaConv.B), Angle.DegreesToRadian(rigaConv.A));
                                break;

                            // No tool vector is built for this head. Only B is mirrored, and
                            // MirrorY has no effect.
                            case EnumTecnoTesta.NormaleAB:
                                rigaConv.A = rigaRead.A;
                                rigaConv.B = _MirrorX ? -rigaRead.B : rigaRead.B;
                                break;

                            case EnumTecnoTesta.TavolaRotante:
                                rigaConv.B = rigaRead.B;
                                rigaConv.A = _MirrorX ? rotazionePar - rigaRead.A : rigaRead.A;
                                rigaConv.A = _MirrorY ? -rigaConv.A : rigaConv.A;
                                rigaConv.VectIJK = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(rigaConv.B), Angle.DegreesToRadian(rigaConv.A));
                                break;

                            case EnumTecnoTesta.TornioInterpolato:
                                rigaConv.B = rigaRead.B;
                                rigaConv.A = _MirrorX ? rotazionePar - rigaRead.A : rigaRead.A;
                                rigaConv.A = _MirrorY ? -rigaConv.A : rigaConv.A;
                                rigaConv.VectIJK = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(rigaConv.B), Angle.DegreesToRadian(rigaConv.A));
                                break;

                            // The tool vector is built from B and A together with InternalVal1. It
                            // is mirrored by negating its X and/or Y component and then turned
                            // back into angles. Of the two solutions, the one whose first value
                            // has the same sign as the input B is kept; that first value is stored
                            // in B and the second in A. Without any mirror the input angles pass
                            // through unchanged.
                            case EnumTecnoTesta.Prismatica:
                                rigaConv.B = rigaRead.B;
                                rigaConv.A = rigaRead.A;
                                rigaConv.VectIJK = Angle.GetVersorFromCAAxisPrisma(Angle.DegreesToRadian(rigaConv.B), Angle.DegreesToRadian(rigaConv.A), _DatiUtensile.InternalVal1);
                                if (_MirrorY)
                                {
                                    rigaConv.VectIJK.Y = -rigaConv.VectIJK.Y;
                                }
                                if (_MirrorX)
                                {
                                    rigaConv.VectIJK.X = -rigaConv.VectIJK.X;
                                }
                                if (mirror)
                                {
                                    Angle.Get2SolCAAxisPrismaFromVector(rigaConv.VectIJK, _DatiUtensile.InternalVal1, out A1, out B1, out A2, out B2);
                                    B1 = Angle.RadianToDegrees(B1);
                                    A1 = Angle.RadianToDegrees(A1);
                                    B2 = Angle.RadianToDegrees(B2);
                                    A2 = Angle.RadianToDegrees(A2);
                                    if (rigaRead.B > 0)
                                    {
                                        if (A1 > 0)
                                        {
                                            rigaConv.B = A1;
                                            rigaConv.A = B1;
                                        }
                                        else
                                        {
                                            rigaConv.B = A2;
                                            rigaConv.A = B2;
                                        }
                                    }
                                    else
                                    {
                                        if (A1 < 0)
                                        {
                                            rigaConv.B = A1;
                                            rigaConv.A = B1;
                                        }
                                        else
                                        {
                                            rigaConv.B = A2;
                                            rigaConv.A = B2;
                                        }
                                    }
                                }
                                else
                                {
                                    rigaConv.B = rigaRead.B;
                                    rigaConv.A = rigaRead.A;
                                }
                                break;
                        }
                        // Rapido rows never get radius correction. They widen the bounds but add
                        // nothing to profileLength.
                        rigaConv.PointXYZ = new Point3D(rigaRead.PointXYZ);
                        _IngombriCentriFresa.minX = Math.Min(rigaConv.PointXYZ.X, _IngombriCentriFresa.minX);
                        _IngombriCentriFresa.minY = Math.Min(rigaConv.PointXYZ.Y, _IngombriCentriFresa.minY);
                        _IngombriCentriFresa.minZ = Math.Min(rigaConv.PointXYZ.Z, _IngombriCentriFresa.minZ);
                        _IngombriCentriFresa.minA = Math.Min(rigaConv.A, _IngombriCentriFresa.minA);
                        _IngombriCentriFresa.minB = Math.Min(rigaConv.B, _IngombriCentriFresa.minB);
                        _IngombriCentriFresa.maxX = Math.Max(rigaConv.PointXYZ.X, _IngombriCentriFresa.maxX);
                        _IngombriCentriFresa.maxY = Math.Max(rigaConv.PointXYZ.Y, _IngombriCentriFresa.maxY);
                        _IngombriCentriFresa.maxZ = Math.Max(rigaConv.PointXYZ.Z, _IngombriCentriFresa.maxZ);
                        _IngombriCentriFresa.maxA = Math.Max(rigaConv.A, _IngombriCentriFresa.maxA);
                        _IngombriCentriFresa.maxB = Math.Max(rigaConv.B, _IngombriCentriFresa.maxB);

                        centriFresa.Add(rigaConv);
                        primo = false;
                        break;

                    case EnumOperativeCode.Linea:
                        // Applies the feed cut carried over from the previous corner row to this
                        // row, then clears the carry.
                        if (riduzioneAvanzamento)
                        {
                            rigaRead.F = avanzamentoPrec;
                            riduzioneAvanzamento = false;
                        }

                        // A profile whose first motion row is a Linea still gets a Rapido code on
                        // its first centriFresa row, so the table starts with a positioning point.
                        if (primo)
                        {
                            partenzaA = rigaRead.A;
                            partenzaB = rigaRead.B;
                            rotazionePar = partenzaA > 0 ? 180 : -180;
                            rigaConv.Cod = EnumOperativeCode.Rapido;
                        }
                        else
                        {
                            _AsseAFermo = !(Math.Abs(rigaRead.A - partenzaA) > 0.001) && _AsseAFermo;
                            _AsseBFermo = !(Math.Abs(rigaRead.B - partenzaB) > 0.001) && _AsseBFermo;
                            rigaConv.Cod = EnumOperativeCode.Linea;
                        }
                        // When the previous row produced an external-corner point, this row is its
                        // coincident successor, and the else branch skips it.
                        if (!esterno)
                        {
                            tipoCoincidenza = EnumTipiPuntiCoincidenti.NonConsiderarli;
                            rigaConv.PosOrig = rigaRead.PosOrig;
                            rigaConv.ArrestoForzato = rigaRead.ArrestoForzato;
                            rigaConv.RaccordoForzato = rigaRead.RaccordoForzato;

                            // Same per-head angle and mirror handling as for Rapido rows.
                            switch (_TipoTesta)
                            {
                                case EnumTecnoTesta.Nothing:
                                    return false;
                                    
                                case EnumTecnoTesta.NormaleCB:            //In questo caso ho il versore e quindi determino parzialmente il punto.
                                    rigaConv.B = rigaRead.B;
                                    rigaConv.A = _MirrorX ? rotazionePar - rigaRead.A : rigaRead.A;
                                    rigaConv.A = _MirrorY ? - rigaConv.A : rigaConv.A;
                                    rigaConv.VectIJK = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(rigaConv.B), Angle.DegreesToRadian(rigaConv.A));
                                    break;

                                case EnumTecnoTesta.NormaleAB:            //In questo caso non ho il versore e quindi non effettuo i ragionamenti tematici sul punto.
                                    rigaConv.A = rigaRead.A;
                                    rigaConv.B = _MirrorX ? -rigaRead.B : rigaRead.B;
                                    break;

                                case EnumTecnoTesta.TavolaRotante:        //In questo caso ho il versore e quindi determino parzialmente il punto.
                                    rigaConv.B = rigaRead.B;
                                    rigaConv.A = _MirrorX ? rotazionePar - rigaRead.A : rigaRead.A;
                                    rigaConv.A = _MirrorY ? -rigaConv.A : rigaConv.A;
                                    rigaConv.VectIJK = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(rigaConv.B), Angle.DegreesToRadian(rigaConv.A));
                                    break;

                                case EnumTecnoTesta.TornioInterpolato:       //In questo caso ho il versore e quindi determino parzialmente il punto.
                                    rigaConv.B = rigaRead.B;
                                    rigaConv.A = _MirrorX ? rotazionePar - rigaRead.A : rigaRead.A;
                                    rigaConv.A = _MirrorY ? -rigaConv.A : rigaConv.A;
                                    rigaConv.VectIJK = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(rigaConv.B), Angle.DegreesToRadian(rigaConv.A));
                                    break;

                                case EnumTecnoTesta.Prismatica:
                                    rigaConv.B = rigaRead.B;
                                    rigaConv.A = rigaRead.A;
                                    rigaConv.VectIJK = Angle.GetVersorFromCAAxisPrisma(Angle.DegreesToRadian(rigaConv.B), Angle.DegreesToRadian(rigaConv.A), _DatiUtensile.InternalVal1);
                                    if (_MirrorY)
                                    {
                                        rigaConv.VectIJK.Y = -rigaConv.VectIJK.Y;
                                    }
                                    if (_MirrorX)
                                    {
                                        rigaConv.VectIJK.X = -rigaConv.VectIJK.X;
                                    }
                                    if (mirror)
                                    {
                                        Angle.Get2SolCAAxisPrismaFromVector(rigaConv.VectIJK, _DatiUtensile.InternalVal1, out A1, out B1, out A2, out B2);
                                        B1 = Angle.RadianToDegrees(B1);
                                        A1 = Angle.RadianToDegrees(A1);
                                        B2 = Angle.RadianToDegrees(B2);
                                        A2 = Angle.RadianToDegrees(A2);
                                        if (rigaRead.B > 0)
                                        {
                                            if (A1 > 0)
                                            {
                                                rigaConv.B = A1;
                                                rigaConv.A = B1;
                                            }
                                            else
                                            {
                                                rigaConv.B = A2;
                                                rigaConv.A = B2;
                                            }
                                        }
                                        else
                                        {
                                            if (A1 < 0)
                                            {
                                                rigaConv.B = A1;
                                                rigaConv.A = B1;
                                            }
                                            else
                                            {
                                                rigaConv.B = A2;
                                                rigaConv.A = B2;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        rigaConv.B = rigaRead.B;
                                        rigaConv.A = rigaRead.A;
                                    }
                                    break;
                            }

                            rigaConv.PointXYZ = new Point3D(rigaRead.PointXYZ);
                            // Inside a correction block, the contact point is moved to the tool
                            // centre. It moves RaggioToroide along the unit normal, plus
                            // (Diametro/2 − RaggioToroide) along vCorr, which lies across the tool
                            // axis. Example: Diametro 10, RaggioToroide 2, normal and vCorr both
                            // (1,0,0) gives X += 2 + 3 = 5. A ball tool (RaggioToroide =
                            // Diametro/2) moves along the normal only.
                            if (inCorrezione)
                            {
                                // A zero-length normal cannot be normalised, so the whole walk
                                // fails.
                                if (rigaRead.VectPQR.Module < 0.0001)
                                {
                                    return false;
                                }
                                rigaConv.VectPQR = rigaRead.VectPQR.GetVersor();
                                rigaConv.TipoCorr = EnumTipoCorrection.CorrectedPoint;
                                // Fails when the normal is parallel to the tool axis in either
                                // direction, because then no radial direction can be defined.
                                if (!CalcolaVersoreDiCRFPerFresaToroidale(rigaConv.VectPQR, rigaConv.VectIJK, out vCorr))
                                {
                                    return false;
                                }
                                rigaConv.PointXYZ.X += _DatiUtensile.RaggioToroide * rigaConv.VectPQR.X + (_DatiUtensile.Diametro / 2 - _DatiUtensile.RaggioToroide) * vCorr.X;
                                rigaConv.PointXYZ.Y += _DatiUtensile.RaggioToroide * rigaConv.VectPQR.Y + (_DatiUtensile.Diametro / 2 - _DatiUtensile.RaggioToroide) * vCorr.Y;
                                rigaConv.PointXYZ.Z += _DatiUtensile.RaggioToroide * rigaConv.VectPQR.Z + (_DatiUtensile.Diametro / 2 - _DatiUtensile.RaggioToroide) * vCorr.Z;
                                // Corner handling needs Linea rows both before and after, and a
                                // further Linea row to take the outgoing direction from.
                                if (rigaReadPrec.Cod == EnumOperativeCode.Linea && rigaReadSucc.Cod == EnumOperativeCode.Linea && rigaReadRad.Cod == EnumOperativeCode.Linea)
                                {
                                    double posA = 0, posB = 0;
                                    // Turns the successor's angles into mirrored posA and posB the
                                    // same way the current row was handled.
                                    switch (_TipoTesta)
                                    {
                                        case EnumTecnoTesta.Nothing:
                                            return false;

                                        case EnumTecnoTesta.NormaleCB:
                                            posB = rigaReadSucc.B;
                                            posA = _MirrorX ? rotazionePar - rigaReadSucc.A : rigaReadSucc.A;
                                            posA = _MirrorY ? -posA : posA;
                                            break;

                                        case EnumTecnoTesta.NormaleAB:
                                            posA = rigaReadSucc.A;
                                            posB = _MirrorX ? -rigaReadSucc.B : rigaReadSucc.B;
                                            break;

                                        case EnumTecnoTesta.TavolaRotante:
                                            posB = rigaReadSucc.B;
                                            posA = _MirrorX ? rotazionePar - rigaReadSucc.A : rigaReadSucc.A;
                                            posA = _MirrorY ? -posA : posA;
                                            break;

                                        case EnumTecnoTesta.TornioInterpolato:
                                            posB = rigaReadSucc.B;
                                            posA = _MirrorX ? rotazionePar - rigaReadSucc.A : rigaReadSucc.A;
                                            posA = _MirrorY ? -posA : posA;
                                            break;

                                        case EnumTecnoTesta.Prismatica:
                                            posB = rigaReadSucc.B;
                                            posA = rigaReadSucc.A;
                                            vecMem = Angle.GetVersorFromCAAxisPrisma(Angle.DegreesToRadian(posB), Angle.DegreesToRadian(posA), _DatiUtensile.InternalVal1);
                                            if (_MirrorY)
                                            {
                                                vecMem.Y = -vecMem.Y;
                                            }
                                            if (_MirrorX)
                                            {
                                                vecMem.X = -vecMem.X;
                                            }
                                            if (mirror)
                                            {
                                                Angle.Get2SolCAAxisPrismaFromVector(vecMem, _DatiUtensile.InternalVal1, out A1, out B1, out A2, out B2);
                                                B1 = Angle.RadianToDegrees(B1);
                                                A1 = Angle.RadianToDegrees(A1);
                                                B2 = Angle.RadianToDegrees(B2);
                                                A2 = Angle.RadianToDegrees(A2);
                                                if (posB > 0)
                                                {
                                                    if (A1 > 0)
                                                    {
                                                        posB = A1;
                                                        posA = B1;
                                                    }
                                                    else
                                                    {
                                                        posB = A2;
                                                        posA = B2;
                                                    }
                                                }
                                                else
                                                {
                                                    if (A1 < 0)
                                                    {
                                                        posB = A1;
                                                        posA = B1;
                                                    }
                                                    else
                                                    {
                                                        posB = A2;
                                                        posA = B2;
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                    // A successor at the same XYZ (within 0.0001) and the same A
                                    // and B (within 0.001) marks a corner made of two rows. If the
                                    // normals are also equal the row is a plain duplicate and is
                                    // dropped. If the normals differ it is an angular corner.
                                    if (rigaRead.PointXYZ.DistanceFromPoint(rigaReadSucc.PointXYZ) < 0.0001 && Math.Abs(rigaRead.A - rigaReadSucc.A) < 0.001 && Math.Abs(rigaRead.B - rigaReadSucc.B) < 0.001)
                                    {
                                        tipoCoincidenza = new Vector3D(rigaConv.VectPQR - rigaReadSucc.VectPQR).Module < 0.000001 ? EnumTipiPuntiCoincidenti.UgualiDaEliminare : EnumTipiPuntiCoincidenti.UgualiAngolosi;
                                    }
                                    else
                                    {
                                        tipoCoincidenza = EnumTipiPuntiCoincidenti.Differenti;
                                    }
                                    switch (tipoCoincidenza)
                                    {
                                        case EnumTipiPuntiCoincidenti.UgualiDaEliminare:
                                            break;

                                        case EnumTipiPuntiCoincidenti.UgualiAngolosi:
                                            // v2 is the incoming direction (previous row to this
                                            // row), and vecMem is the outgoing direction taken
                                            // from the successor to the row after it. Either of
                                            // zero length makes the walk fail.
                                            v2 = new Vector3D(rigaReadPrec.PointXYZ, rigaRead.PointXYZ);
                                            vecMem = new Vector3D(rigaReadSucc.PointXYZ, rigaReadRad.PointXYZ);
                                            if (v2.Module < 0.0001 || vecMem.Module < 0.0001)
                                            {
                                                return false;
                                            }
                                            v2.Normalize();
                                            vecMem.Normalize();
                                            // The sign of the normal's component along the
                                            // outgoing direction decides the corner type, and a
                                            // value near zero makes the walk fail. When it is
                                            // positive, only v2 is flipped and the point keeps the
                                            // offset already applied.
                                            angolo = rigaConv.VectPQR * vecMem;
                                            if (Math.Abs(angolo) < 0.0001)
                                            {
                                                return false;
                                            }
                                            if (angolo > 0)
                                            {
                                                v2.X = - v2.X;
                                                v2.Y = - v2.Y; 
                                                v2.Z = - v2.Z;
                                            }
                                            else
                                            {
                                                // External corner: the point is pushed forward along
                                                // the incoming direction by Diametro/2·tan(half the
                                                // angle between the two normals), so the offset line
                                                // is extended. Example: normals 90 degrees apart and
                                                // Diametro 10 give tan 45° = 1, so the point moves 5
                                                // along v2.
                                                rigaConv.TipoCorr = EnumTipoCorrection.ExternalAnglePoint;
                                                angolo = rigaConv.VectPQR.TwoVectorAngle(rigaReadSucc.VectPQR) / 2.0;
                                                rigaConv.PointXYZ.X += _DatiUtensile.Diametro / 2 * Math.Tan(angolo) * v2.X;
                                                rigaConv.PointXYZ.Y += _DatiUtensile.Diametro / 2 * Math.Tan(angolo) * v2.Y;
                                                rigaConv.PointXYZ.Z += _DatiUtensile.Diametro / 2 * Math.Tan(angolo) * v2.Z;
                                                esterno = true;
                                            }
                                            break;

                                        default:
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                rigaConv.TipoCorr = EnumTipoCorrection.NoCorrectedPoint;
                            }

                            // Duplicates are left out entirely: no feed check, no bounds update,
                            // no row added.
                            if (tipoCoincidenza != EnumTipiPuntiCoincidenti.UgualiDaEliminare)
                            {
                                // Estimates a corner radius from the raw input points as
                                // (|v1|+|v2|)/turn angle. Example: two 1 mm segments at 90 degrees
                                // give 2/(π/2) ≈ 1.27. That is below _cMinRadius, so a feed of 10
                                // is cut to 1.27, and the next Linea row gets the same feed.
                                if (rigaReadPrec.Cod == EnumOperativeCode.Linea && rigaReadSucc.Cod == EnumOperativeCode.Linea)
                                {
                                    v1 = new Vector3D(rigaReadPrec.PointXYZ, rigaRead.PointXYZ);
                                    v2 = new Vector3D(rigaRead.PointXYZ, rigaReadSucc.PointXYZ);
                                    if (v1.Module < 0.0001 || v2.Module < 0.0001)
                                    {
                                        vecInDef = new Vector3D(v1);
                                        vecOutDef = new Vector3D(v2);
                                        // The value 4 is above _cMinRadius, so degenerate or
                                        // straight corners never reduce the feed. Directions that
                                        // reverse exactly (cosine −1) count here as well.
                                        raggioCritico = 4;
                                    }
                                    else
                                    {
                                        vecInDef = v1.GetVersor();
                                        vecOutDef = v2.GetVersor();
                                        angolo = vecInDef.ScalarProduct(vecOutDef);
                                        if (Math.Abs(Math.Abs(angolo) - 1) < 0.000001)
                                        {
                                            raggioCritico = 4;     //Linee collineari
                                        }
                                        else
                                        {
                                            raggioCritico = (v1.Module + v2.Module) / Math.Acos(angolo);
                                        }
                                    }
                                    if (raggioCritico < _cMinRadius && rigaRead.F > _cMaxVelMinRadius)
                                    {
                                        rigaRead.F = rigaRead.F > ((raggioCritico * _cMaxVelMinRadius) / _cMinRadius) ? (float)((raggioCritico * _cMaxVelMinRadius) / _cMinRadius) : rigaRead.F;
                                        riduzioneAvanzamento = true;
                                        avanzamentoPrec = rigaRead.F;
                                    }
                                }
                                rigaConv.F = rigaRead.F;
                                _IngombriCentriFresa.minX = Math.Min(rigaConv.PointXYZ.X, _IngombriCentriFresa.minX);
                                _IngombriCentriFresa.minY = Math.Min(rigaConv.PointXYZ.Y, _IngombriCentriFresa.minY);
                                _IngombriCentriFresa.minZ = Math.Min(rigaConv.PointXYZ.Z, _IngombriCentriFresa.minZ);
                                _IngombriCentriFresa.minA = Math.Min(rigaConv.A, _IngombriCentriFresa.minA);
                                _IngombriCentriFresa.minB = Math.Min(rigaConv.B, _IngombriCentriFresa.minB);
                                _IngombriCentriFresa.maxX = Math.Max(rigaConv.PointXYZ.X, _IngombriCentriFresa.maxX);
                                _IngombriCentriFresa.maxY = Math.Max(rigaConv.PointXYZ.Y, _IngombriCentriFresa.maxY);
                                _IngombriCentriFresa.maxZ = Math.Max(rigaConv.PointXYZ.Z, _IngombriCentriFresa.maxZ);
                                _IngombriCentriFresa.maxA = Math.Max(rigaConv.A, _IngombriCentriFresa.maxA);
                                _IngombriCentriFresa.maxB = Math.Max(rigaConv.B, _IngombriCentriFresa.maxB);
                                // The length counts the distance from the last stored row. Because
                                // of that, rows dropped as duplicates or skipped after an external
                                // corner add no length.
                                if (centriFresa.Count > 0)
                                {
                                    rigaReadRad = (RowIsoProfile)centriFresa[centriFresa.Count - 1];
                                    _IngombriCentriFresa.profileLength += Math.Sqrt(Math.Pow((rigaConv.PointXYZ.X - rigaReadRad.PointXYZ.X), 2) +
                                    Math.Pow((rigaConv.PointXYZ.Y - rigaReadRad.PointXYZ.Y), 2) + Math.Pow((rigaConv.PointXYZ.Z - rigaReadRad.PointXYZ.Z), 2));
                                }
                                centriFresa.Add(rigaConv);
                            }
                        }
                        else
                        {
                            // Skips the coincident successor consumed by the external-corner point
                            // and clears the flag, so only one row is skipped.
                            esterno = false;
                        }
                        primo = false;
                        break;
                   
                    // Radius correction applies to the Linea rows between this code and
                    // FinisciCorrezione.
                    case EnumOperativeCode.IniziaCorrezione:
                        inCorrezione = true;
                        break;

                    case EnumOperativeCode.FinisciCorrezione:
                        inCorrezione = false;
                        break;

                    // Appends the end marker and stops. Only Cod and PosOrig are set, so its other
                    // fields still hold the previous row's values, and rows after FineIso are
                    // never read.
                    case EnumOperativeCode.FineIso:
                        rigaConv.Cod = EnumOperativeCode.FineIso;
                        rigaConv.PosOrig = rigaRead.PosOrig;
                        centriFresa.Add(rigaConv);
                        return true;

                    // Any other code fails the walk.
                    default:
                        return false;
                }
            }
            // Reached only when the profile has no FineIso row. No end marker is appended in that
            // case.
            return true;
        }

        /// <summary>
        /// Removes each interior row that lies within 0.2 in XYZ and 0.1 in both A and B of the row
        /// kept before it, whatever its code. The first and last rows are never removed. Because of
        /// the comparison with the kept row, a chain of small steps collapses until the gap exceeds
        /// the limit: X positions 0, 0.1, 0.15, 0.3, 5 become 0, 0.3, 5.
        /// </summary>
        private void ScartaPuntiTroppoVicini(ref ArrayList centriFresa)
        {
            RowIsoProfile rigaLetta;
            RowIsoProfile rigaPrecLetta;
            for (int indice = 1; indice < centriFresa.Count - 1; indice++)
            {
                rigaPrecLetta = (RowIsoProfile)centriFresa[indice - 1];
                rigaLetta = (RowIsoProfile) centriFresa[indice];
                if (rigaLetta.PointXYZ.DistanceFromPoint(rigaPrecLetta.PointXYZ) < _cDistXYZStessoPunto && Math.Abs(rigaLetta.A - rigaPrecLetta.A) < _cDistRotanteStessoPunto &&
                    Math.Abs(rigaLetta.B - rigaPrecLetta.B) < _cDistRotanteStessoPunto)
                {
                    // After a removal the index steps back, so the row that slid into this slot is
                    // compared with the same predecessor. The loop bound is read again on each
                    // pass.
                    centriFresa.RemoveAt(indice);
                    indice--;
                }
            }
        }

        /// <summary>
        /// Looks for points where the corrected path reverses direction by 90 degrees or more while
        /// the tool side-mills. From such a point it calls GestFaseRiduzione on each following
        /// Linea row until the loop is cut out. A Rapido row met during a reduction makes it return
        /// false.
        /// </summary>
        private bool ApprossimaCentriFresa(ref ArrayList centriFresa)
        {
            bool inRiduzione = false;
            RowIsoProfile rigaLetta;
            RowIsoProfile rigaPrecLetta;
            RowIsoProfile rigaSuccLetta;
            RowIsoProfile rigaRadLetta;
            EnumPianoPerApprossimazione pianoRid = EnumPianoPerApprossimazione.Nessuno;
            int indiceMemo = 0;
            int positivoInizioRid = 0;
            // Starts at 3, so the three rows tested for a reversal (indice−2, indice−1 and indice)
            // never include row 0, which is the Rapido start.
            for (int indice = 3; indice < centriFresa.Count; indice++)
            {
                rigaLetta = (RowIsoProfile)centriFresa[indice];
                if (!GetLineNumber(centriFresa, indice - 1, out rigaPrecLetta))
                {
                    rigaPrecLetta.Cod = EnumOperativeCode.FineIso;
                    rigaPrecLetta.TipoCorr = EnumTipoCorrection.Nothing;
                }
                if (!GetLineNumber(centriFresa, indice + 1, out rigaSuccLetta))
                {
                    rigaSuccLetta.Cod = EnumOperativeCode.FineIso;
                    rigaSuccLetta.TipoCorr = EnumTipoCorrection.Nothing;
                }
                switch (rigaLetta.Cod)
                {
                    case EnumOperativeCode.FineIso:
                        break;

                    case EnumOperativeCode.Rapido:
                        if (inRiduzione)
                        {
                            return false;
                        }
                        break;

                    case EnumOperativeCode.Linea:
                        if (inRiduzione)
                        {
                            // Receives the reversal point index and this row. It clears
                            // inRiduzione only when it spliced the path; otherwise the next Linea
                            // row tries again.
                            if(!GestFaseRiduzione(centriFresa, indiceMemo, rigaLetta, rigaSuccLetta, rigaPrecLetta, pianoRid, indice, ref inRiduzione, positivoInizioRid))
                            {
                                return false;
                            }
                            
                        }
                        else
                        {
                            if (!GetLineNumber(centriFresa, indice - 2, out rigaRadLetta))
                            {
                                rigaRadLetta.Cod = EnumOperativeCode.FineIso;
                                rigaRadLetta.TipoCorr = EnumTipoCorrection.Nothing;
                            }
                            // A reversal is taken only when three consecutive corrected rows turn
                            // by 90 degrees or more at the middle row. The middle row's tool axis
                            // must also be within 0.1 of perpendicular to its normal, and the axis
                            // must lie mostly along X, Y or Z so that a projection plane exists.
                            if (rigaLetta.TipoCorr == EnumTipoCorrection.CorrectedPoint || rigaLetta.TipoCorr == EnumTipoCorrection.ExternalAnglePoint)
                            {
                                if (rigaPrecLetta.TipoCorr == EnumTipoCorrection.CorrectedPoint)
                                {
                                    if (rigaRadLetta.TipoCorr == EnumTipoCorrection.CorrectedPoint || rigaRadLetta.TipoCorr == EnumTipoCorrection.ExternalAnglePoint)
                                    {
                                        if (ControllaInversione(rigaRadLetta.PointXYZ, rigaPrecLetta.PointXYZ, rigaLetta.PointXYZ) && rigaPrecLetta.VectIJK.ScalarProduct(rigaPrecLetta.VectPQR) <= _cDistRotanteStessoPunto)
                                        {
                                            pianoRid = VerificaPiano(rigaPrecLetta.VectIJK);
                                            if (pianoRid != EnumPianoPerApprossimazione.Nessuno)
                                            {
                                                // Remembers the reversal row. The next Linea row is
                                                // then searched against the segments that end at it.
                                                positivoInizioRid = rigaPrecLetta.PosOrig;
                                                inRiduzione = true;
                                                indiceMemo = indice - 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Projects onto the chosen plane the current segment (rigaPrec to rigaAttuale) and an
        /// earlier segment ending at indiceRicerca − spostamento. It looks for the point where they
        /// cross. When both segments contain that point, the earlier segment's end is moved to it
        /// and the rows between are removed, closing the loop. It returns false if the search
        /// leaves the Linea rows, and true otherwise, whether or not it spliced.
        /// </summary>
        private bool GestFaseRiduzione(ArrayList centriFresa, int indiceRicerca, RowIsoProfile rigaAttuale, RowIsoProfile rigaSucc, RowIsoProfile rigaPrec, EnumPianoPerApprossimazione piano,
            int indiceRead, ref bool stoRiducendo, int indiceOriginaleInversione)
        {
            int spostamento=0;
            RowIsoProfile rigaLetta;
            RowIsoProfile rigaUpdate;
            Line2D segmentoCentriFresa;
            Line2D segmentoTrovatoSuProfilo;
            Point2D puntoIntersezione;
            double dist1;
            double dist2;
            EnumPosPointRespectSegment posPunto1;
            EnumPosPointRespectSegment posPunto2;
            bool usciDaCiclo = false;
            bool inPuntoInterno = false;
            if(!inPuntoInterno)
            {
                spostamento = 0;
            }
            do
            {
                // The searched segment runs from row indiceRicerca−spostamento−1 to row
                // indiceRicerca−spostamento. Indexes outside the list give FineIso, which ends the
                // search with false.
                if(!GetLineNumber(centriFresa, indiceRicerca - spostamento - 1, out rigaLetta))
                {
                    rigaLetta.Cod = EnumOperativeCode.FineIso;
                }
                if (!GetLineNumber(centriFresa, indiceRicerca - spostamento , out rigaUpdate))
                {
                    rigaUpdate.Cod = EnumOperativeCode.FineIso;
                }

                if (!(rigaLetta.Cod == EnumOperativeCode.Linea && rigaUpdate.Cod == EnumOperativeCode.Linea && rigaSucc.Cod == EnumOperativeCode.Linea))
                {
                    return false;
                }

                switch (piano)
                {
                    // In XY, the crossing replaces X and Y of the updated row, and Z is blended
                    // from the two rows at either end.
                    case EnumPianoPerApprossimazione.XY:
                        segmentoCentriFresa = new Line2D(new Point2D(rigaPrec.PointXYZ.X, rigaPrec.PointXYZ.Y), new Point2D(rigaAttuale.PointXYZ.X, rigaAttuale.PointXYZ.Y));
                        segmentoTrovatoSuProfilo = new Line2D(new Point2D(rigaLetta.PointXYZ.X, rigaLetta.PointXYZ.Y), new Point2D(rigaUpdate.PointXYZ.X, rigaUpdate.PointXYZ.Y));
                        if (segmentoCentriFresa.IntersectWithLine(segmentoTrovatoSuProfilo, out puntoIntersezione))
                        {
                            if (segmentoCentriFresa.IsPointInternal(puntoIntersezione))
                            {
                                // The crossing lies inside both segments, so the path can be
                                // joined there.
                                if (segmentoTrovatoSuProfilo.IsPointInternal(puntoIntersezione))
                                {
                                    rigaUpdate.PointXYZ.X = puntoIntersezione.X;
                                    rigaUpdate.PointXYZ.Y = puntoIntersezione.Y;
                                    dist1 = Point2D.DistanceFromPoint(new Point2D(rigaLetta.PointXYZ.X, rigaLetta.PointXYZ.Y), puntoIntersezione);
                                    dist2 = Point2D.DistanceFromPoint(new Point2D(rigaAttuale.PointXYZ.X, rigaAttuale.PointXYZ.Y), puntoIntersezione);
                                    if (dist1 < 0.0001 && dist2 < 0.0001)
                                    {
                                        rigaUpdate.PointXYZ.Z = rigaLetta.PointXYZ.Z;
                                    }
                                    else
                                    {
                                        // Z is (Zletta·dist1 + Zattuale·dist2)/(dist1 + dist2).
                                        // Example: dist1 1, dist2 3, Zletta 0 and Zattuale 4 give
                                        // 3. When both distances are almost zero, Zletta is used
                                        // instead to avoid dividing by zero.
                                        rigaUpdate.PointXYZ.Z = (rigaLetta.PointXYZ.Z * dist1 + rigaAttuale.PointXYZ.Z*dist2) / (dist1 + dist2);
                                    }
                                    centriFresa[indiceRicerca - spostamento] = rigaUpdate;
                                    indiceRicerca = indiceRicerca - spostamento + 1;
                                    // Example: indiceRicerca 10, spostamento 2 and indiceRead 12
                                    // update row 8 and remove rows 9 to 11. The current row then
                                    // follows the crossing point directly. indiceRead is passed by
                                    // value, so the caller's loop index is not moved by this.
                                    centriFresa.RemoveRange(indiceRicerca, indiceRead - indiceRicerca);
                                    indiceRead = indiceRicerca;
                                    stoRiducendo = false;
                                    inPuntoInterno = false;
                                    usciDaCiclo = true;
                                }
                                else
                                {
                                    // The crossing is off the searched segment, so the search
                                    // steps one segment toward it. After means a later segment
                                    // (spostamento −1), Before an earlier one (+1).
                                    spostamento += CalculatePosPointRespectSegment(segmentoTrovatoSuProfilo, puntoIntersezione) == EnumPosPointRespectSegment.After ? -1 : 1;
                                }
                            }
                            else
                            {
                                // The crossing is outside the current segment.
                                posPunto1 = CalculatePosPointRespectSegment(segmentoCentriFresa, puntoIntersezione);
                                {
                                    // The crossing lies before the current segment, so the loop
                                    // ends without a change and the reduction stays active for the
                                    // next row.
                                    if (posPunto1 == EnumPosPointRespectSegment.Before)
                                    {
                                        inPuntoInterno = false;
                                        usciDaCiclo = true;
                                    }
                                    else
                                    {
                                        posPunto2 = CalculatePosPointRespectSegment(segmentoTrovatoSuProfilo, puntoIntersezione);
                                        if (posPunto2 == EnumPosPointRespectSegment.Internal)
                                        {
                                            inPuntoInterno = true;
                                            usciDaCiclo = true;
                                        }
                                        else
                                        {
                                            if(inPuntoInterno)
                                            {
                                                if (posPunto2 == EnumPosPointRespectSegment.After)
                                                {
                                                    spostamento--;
                                                }
                                                else
                                                {
                                                    spostamento++;
                                                }
                                         
                                            }
                                            else
                                            {
                                                usciDaCiclo = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The lines do not cross, for example when they are parallel in this
                            // plane, so the loop ends without a change.
                            usciDaCiclo = true;
                        }

                        break;

                    // Same search in the X–Z plane: the crossing's first coordinate becomes X, its
                    // second becomes Z, and Y is the blended coordinate.
                    case EnumPianoPerApprossimazione.ZX:
                        segmentoCentriFresa = new Line2D(new Point2D(rigaPrec.PointXYZ.X, rigaPrec.PointXYZ.Z), new Point2D(rigaAttuale.PointXYZ.X, rigaAttuale.PointXYZ.Z));
                        segmentoTrovatoSuProfilo = new Line2D(new Point2D(rigaLetta.PointXYZ.X, rigaLetta.PointXYZ.Z), new Point2D(rigaUpdate.PointXYZ.X, rigaUpdate.PointXYZ.Z));
                        if (segmentoCentriFresa.IntersectWithLine(segmentoTrovatoSuProfilo, out puntoIntersezione))
                        {
                            if (segmentoCentriFresa.IsPointInternal(puntoIntersezione))
                            {
                                if (segmentoTrovatoSuProfilo.IsPointInternal(puntoIntersezione))
                                {
                                    rigaUpdate.PointXYZ.X = puntoIntersezione.X;
                                    rigaUpdate.PointXYZ.Z = puntoIntersezione.Y;
                                    dist1 = Point2D.DistanceFromPoint(new Point2D(rigaLetta.PointXYZ.X, rigaLetta.PointXYZ.Z), puntoIntersezione);
                                    dist2 = Point2D.DistanceFromPoint(new Point2D(rigaAttuale.PointXYZ.X, rigaAttuale.PointXYZ.Z), puntoIntersezione);
                                    if (dist1 < 0.0001 && dist2 < 0.0001)
                                    {
                                        rigaUpdate.PointXYZ.Y = rigaLetta.PointXYZ.Y;
                                    }
                                    else
                                    {
                                        rigaUpdate.PointXYZ.Y = (rigaLetta.PointXYZ.Y * dist1 + rigaAttuale.PointXYZ.Y * dist2) / (dist1 + dist2);
                                    }
                                    centriFresa[indiceRicerca - spostamento] = rigaUpdate;
                                    indiceRicerca = indiceRicerca - spostamento + 1;
                                    centriFresa.RemoveRange(indiceRicerca, indiceRead - indiceRicerca);
                                    indiceRead = indiceRicerca;
                                    stoRiducendo = false;
                                    inPuntoInterno = false;
                                    usciDaCiclo = true;
                                }
                                else
                                {
                                    spostamento += CalculatePosPointRespectSegment(segmentoTrovatoSuProfilo, puntoIntersezione) == EnumPosPointRespectSegment.After ? -1 : 1;
                                }
                            }
                            else
                            {
                                posPunto1 = CalculatePosPointRespectSegment(segmentoCentriFresa, puntoIntersezione);
                                {
                                    if (posPunto1 == EnumPosPointRespectSegment.Before)
                                    {
                                        inPuntoInterno = false;
                                        usciDaCiclo = true;
                                    }
                                    else
                                    {
                                        posPunto2 = CalculatePosPointRespectSegment(segmentoTrovatoSuProfilo, puntoIntersezione);
                                        if (posPunto2 == EnumPosPointRespectSegment.Internal)
                                        {
                                            inPuntoInterno = true;
                                            usciDaCiclo = true;
                                        }
                                        else
                                        {
                                            if (inPuntoInterno)
                                            {
                                                if (posPunto2 == EnumPosPointRespectSegment.After)
                                                {
                                                    spostamento--;
                                                }
                                                else
                                                {
                                                    spostamento++;
                                                }
                                            }
                                            else
                                            {
                                                usciDaCiclo = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            usciDaCiclo = true;
                        }
                        break;

                    // Same search in the Y–Z plane: the crossing's coordinates become Y and Z, and
                    // X is the blended coordinate.
                    case EnumPianoPerApprossimazione.YZ:
                        segmentoCentriFresa = new Line2D(new Point2D(rigaPrec.PointXYZ.Y, rigaPrec.PointXYZ.Z), new Point2D(rigaAttuale.PointXYZ.Y, rigaAttuale.PointXYZ.Z));
                        segmentoTrovatoSuProfilo = new Line2D(new Point2D(rigaLetta.PointXYZ.Y, rigaLetta.PointXYZ.Z), new Point2D(rigaUpdate.PointXYZ.Y, rigaUpdate.PointXYZ.Z));
                        if (segmentoCentriFresa.IntersectWithLine(segmentoTrovatoSuProfilo, out puntoIntersezione))
                        {
                            if (segmentoCentriFresa.IsPointInternal(puntoIntersezione))
                            {
                                if (segmentoTrovatoSuProfilo.IsPointInternal(puntoIntersezione))
                                {
                                    rigaUpdate.PointXYZ.Y = puntoIntersezione.X;
                                    rigaUpdate.PointXYZ.Z = puntoIntersezione.Y;
                                    dist1 = Point2D.DistanceFromPoint(new Point2D(rigaLetta.PointXYZ.Y, rigaLetta.PointXYZ.Z), puntoIntersezione);
                                    dist2 = Point2D.DistanceFromPoint(new Point2D(rigaAttuale.PointXYZ.Y, rigaAttuale.PointXYZ.Z), puntoIntersezione);
                                    if (dist1 < 0.0001 && dist2 < 0.0001)
                                    {
                                        rigaUpdate.PointXYZ.X = rigaLetta.PointXYZ.X;
                                    }
                                    else
                                    {
                                        rigaUpdate.PointXYZ.X = (rigaLetta.PointXYZ.X * dist1 + rigaAttuale.PointXYZ.X * dist2) / (dist1 + dist2);
                                    }
                                    centriFresa[indiceRicerca - spostamento] = rigaUpdate;
                                    indiceRicerca = indiceRicerca - spostamento + 1;
                                    centriFresa.RemoveRange(indiceRicerca, indiceRead - indiceRicerca);
                                    indiceRead = indiceRicerca;
                                    stoRiducendo = false;
                                    inPuntoInterno = false;
                                    usciDaCiclo = true;
                                }
                                else
                                {
                                    spostamento += CalculatePosPointRespectSegment(segmentoTrovatoSuProfilo, puntoIntersezione) == EnumPosPointRespectSegment.After ? -1 : 1;
                                }
                            }
                            else
                            {
                                posPunto1 = CalculatePosPointRespectSegment(segmentoCentriFresa, puntoIntersezione);
                                {
                                    if (posPunto1 == EnumPosPointRespectSegment.Before)
                                    {
                                        inPuntoInterno = false;
                                        usciDaCiclo = true;
                                    }
                                    else
                                    {
                                        posPunto2 = CalculatePosPointRespectSegment(segmentoTrovatoSuProfilo, puntoIntersezione);
                                        if (posPunto2 == EnumPosPointRespectSegment.Internal)
                                        {
                                            inPuntoInterno = true;
                                            usciDaCiclo = true;
                                        }
                                        else
                                        {
                                            if (inPuntoInterno)
                                            {
                                                if (posPunto2 == EnumPosPointRespectSegment.After)
                                                {
                                                    spostamento--;
                                                }
                                                else
                                                {
                                                    spostamento++;
                                                }
                                            }
                                            else
                                            {
                                                usciDaCiclo = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            usciDaCiclo = true;
                        }
                        break;
                }
            } while (!usciDaCiclo);
            // Returning true without a splice leaves stoRiducendo true, so the caller retries with
            // its next Linea row.
            usciDaCiclo = false;
            return true;
        }

        /// <summary>
        /// True when the direction p1→p2 and the direction p2→p3 have a non-positive dot product,
        /// that is, a turn of 90 degrees or more. Example: points (0,0,0), (1,0,0), (0.5,0.1,0)
        /// give in (1,0,0), out (−0.5,0.1,0) and a dot product of −0.5, so true.
        /// </summary>
        private bool ControllaInversione(Point3D p1, Point3D p2, Point3D p3)
        {
            Vector3D vectorIn = new Vector3D(p1, p2);
            Vector3D vectorOut = new Vector3D(p2, p3);
            return (vectorIn.ScalarProduct(vectorOut) <= 0);
        }

        /// <summary>
        /// Chooses the projection plane across the dominant tool-axis component. X is checked
        /// first, then Y, then Z. A unit vector can have at most one component of 0.8 or more, so
        /// the order matters only for non-unit input. Example: (0.6,0,0.8) gives XY.
        /// </summary>
        private EnumPianoPerApprossimazione VerificaPiano(Vector3D versUt)
        {
            if (Math.Abs(versUt.X) >= 0.8)
                return EnumPianoPerApprossimazione.YZ;
            if (Math.Abs(versUt.Y) >= 0.8)
                return EnumPianoPerApprossimazione.ZX;
            if (Math.Abs(versUt.Z) >= 0.8)
                return EnumPianoPerApprossimazione.XY;
            return EnumPianoPerApprossimazione.Nessuno;
        }

        /// <summary>
        /// Builds the unit direction across the tool axis toward the contact normal, used for the
        /// flat part of a toroidal tool. With VectorProduct as the cross product, IJK×(PQR×IJK) is
        /// the part of PQR perpendicular to a unit IJK. Example: IJK (0,0,1) and PQR (1,0,0) give
        /// (1,0,0). It fails when PQR is parallel to IJK, where that part vanishes.
        /// </summary>
        private bool CalcolaVersoreDiCRFPerFresaToroidale(Vector3D PQR, Vector3D IJK, out Vector3D VersRis)
        {
            Vector3D PQRMeno;
            Vector3D PQRxIJK;
            Vector3D IJKMeno;
            VersRis = new Vector3D();
            PQRMeno = PQR - IJK;
            if (PQRMeno.Module < 0.000001)
            {
                return false;
            }

            PQRxIJK = PQR.VectorProduct(IJK);
            if (PQRxIJK.Module < 0.000001)
            {
                return false;
            }

            PQRxIJK.Normalize();

            IJKMeno = IJK - PQRxIJK;
            if (IJKMeno.Module < 0.000001)
            {
                return false;
            }

            VersRis = IJK.VectorProduct(PQRxIJK);
            if (VersRis.Module < 0.000001)
            {
                return false;
            }

            VersRis.Normalize();
            return true;
        }

        /// <summary>
        /// Classifies a point against a segment: Internal if the segment contains it, otherwise
        /// Before when it is nearer the start point and After when it is nearer the end point. An
        /// exact tie counts as After.
        /// </summary>
        private EnumPosPointRespectSegment CalculatePosPointRespectSegment(Line2D segment, Point2D point)
        {
            if (segment.IsPointInternal(point))
            {
                return EnumPosPointRespectSegment.Internal;
            }
            if (point.DistanceFromPoint(segment.StartingPoint) < point.DistanceFromPoint(segment.EndingPoint))
            {
                return EnumPosPointRespectSegment.Before;
            }
            return EnumPosPointRespectSegment.After;
        }
            
        /// <summary>
        /// Copies the centriFresa rows into TabellaFinale and the parallel data list, one entry per
        /// row except FineIso. Each point gets a type: Iniziale or Isolato at a Rapido; Raccordo,
        /// Angoloso or AngolosoForzato at a Linea; Finale for the last point of each run.
        /// puntoInsert and datiPunto are reused for every row, and at a Rapido or FineIso datiPunto
        /// still holds the previous point's data.
        /// </summary>
        private void PreparaMatriceSpline(ArrayList centriFresa)
        {
            Punto5Assi puntoInsert = new Punto5Assi();
            DatiAggiuntiviPunto5Assi datiPunto = new DatiAggiuntiviPunto5Assi();
            RowIsoProfile rigaLettura;
            RowIsoProfile rigaLetturaPrec;
            RowIsoProfile rigaLetturaSucc;
            bool terminato = false;
            double prodVett1;
            double prodVett2;
            double prodVett3;
            double prodVett4;
            double deltaX1;
            double deltaY1;
            double deltaZ1;
            double deltaX2;
            double deltaY2;
            double deltaZ2;
            double deltaX3;
            double deltaY3;
            double deltaZ3;
            double modulo1;
            double modulo2;
            double modulo3;
            double prodScal;
            TabellaFinale = new ArrayList();
            _DatiAggiuntiviTabFinale = new ArrayList();
            for(int conta=0; conta< centriFresa.Count; conta++)
            {
                if (!GetLineNumber(centriFresa, conta, out rigaLettura))
                {
                    rigaLettura.Cod = EnumOperativeCode.FineIso;
                }
                if (!GetLineNumber(centriFresa, conta-1, out rigaLetturaPrec))
                {
                    rigaLetturaPrec.Cod = EnumOperativeCode.FineIso;
                }
                if (!GetLineNumber(centriFresa, conta + 1, out rigaLetturaSucc))
                {
                    rigaLetturaSucc.Cod = EnumOperativeCode.FineIso;
                }
                switch (rigaLettura.Cod)
                {
                    case EnumOperativeCode.Rapido:
                        // A new Rapido closes the previous run: the last data entry is written
                        // back with type Finale, unless that point was Isolato.
                        if (conta != 0 && datiPunto.TipoPunto != EnumTipoPoint.Isolato)
                        {
                            datiPunto.TipoPunto = EnumTipoPoint.Finale;
                            _DatiAggiuntiviTabFinale[_DatiAggiuntiviTabFinale.Count - 1] = datiPunto;
                        }
                        // A Rapido followed by a Linea starts a run. Otherwise the Rapido point
                        // stands alone.
                        if (rigaLetturaSucc.Cod == EnumOperativeCode.Linea)
                        {
                            datiPunto.TipoPunto = EnumTipoPoint.Iniziale;
                        }
                        else
                        {
                            datiPunto.TipoPunto = EnumTipoPoint.Isolato;
                        }
                        puntoInsert.PointXYZ = new Point3D(rigaLettura.PointXYZ);
                        puntoInsert.A = rigaLettura.A;
                        puntoInsert.B = rigaLettura.B;
                        puntoInsert.PosOrig = rigaLettura.PosOrig;
                        datiPunto.Vel = rigaLettura.F;
                        datiPunto.Ac = 0;
                        break;

                    case EnumOperativeCode.Linea:
                        prodVett1 = (rigaLettura.PointXYZ.Y - rigaLetturaPrec.PointXYZ.Y) * (rigaLetturaSucc.PointXYZ.Z - rigaLettura.PointXYZ.Z) - (rigaLetturaSucc.PointXYZ.Y - rigaLettura.PointXYZ.Y) * (rigaLettura.PointXYZ.Z - rigaLetturaPrec.PointXYZ.Z);
                        prodVett2 = (rigaLettura.PointXYZ.X - rigaLetturaPrec.PointXYZ.X) * (rigaLetturaSucc.PointXYZ.Z - rigaLettura.PointXYZ.Z) - (rigaLetturaSucc.PointXYZ.X - rigaLettura.PointXYZ.X) * (rigaLettura.PointXYZ.Z - rigaLetturaPrec.PointXYZ.Z);
                        prodVett3 = (rigaLettura.PointXYZ.X - rigaLetturaPrec.PointXYZ.X) * (rigaLetturaSucc.PointXYZ.Y - rigaLettura.PointXYZ.Y) - (rigaLetturaSucc.PointXYZ.X - rigaLettura.PointXYZ.X) * (rigaLettura.PointXYZ.Y - rigaLetturaPrec.PointXYZ.Y);
                        prodVett4 = Math.Sqrt(Math.Pow(prodVett1, 2) + Math.Pow(prodVett2, 2) + Math.Pow(prodVett3, 2));
                        deltaX1 = rigaLettura.PointXYZ.X - rigaLetturaPrec.PointXYZ.X;
                        deltaY1 = rigaLettura.PointXYZ.Y - rigaLetturaPrec.PointXYZ.Y;
                        deltaZ1 = rigaLettura.PointXYZ.Z - rigaLetturaPrec.PointXYZ.Z;
                        deltaX2 = rigaLetturaSucc.PointXYZ.X - rigaLettura.PointXYZ.X;
                        deltaY2 = rigaLetturaSucc.PointXYZ.Y - rigaLettura.PointXYZ.Y;
                        deltaZ2 = rigaLetturaSucc.PointXYZ.Z - rigaLettura.PointXYZ.Z;
                        deltaX3 = rigaLetturaSucc.PointXYZ.X - rigaLetturaPrec.PointXYZ.X;
                        deltaY3 = rigaLetturaSucc.PointXYZ.Y - rigaLetturaPrec.PointXYZ.Y;
                        deltaZ3 = rigaLetturaSucc.PointXYZ.Z - rigaLetturaPrec.PointXYZ.Z;
                        modulo1 = Math.Sqrt(Math.Pow(deltaX1, 2) + Math.Pow(deltaY1, 2) + Math.Pow(deltaZ1, 2));
                        modulo2 = Math.Sqrt(Math.Pow(deltaX2, 2) + Math.Pow(deltaY2, 2) + Math.Pow(deltaZ2, 2));
                        modulo3 = Math.Sqrt(Math.Pow(deltaX3, 2) + Math.Pow(deltaY3, 2) + Math.Pow(deltaZ3, 2));
                        double f1 = 1;
                        if (modulo3 > 0.0001)
                        {
                            f1 = prodVett4 / modulo3;
                        }
                        // prodScal is the cosine of the turn between the incoming and outgoing
                        // directions, clamped to [−1, 1]. If either segment is shorter than 0.0001
                        // the point counts as straight (1).
                        if (modulo1 > 0.0001 && modulo2 > 0.0001)
                        {
                            prodScal = (deltaX1 / modulo1) * (deltaX2 / modulo2) + (deltaY1 / modulo1) * (deltaY2 / modulo2) + (deltaZ1 / modulo1) * (deltaZ2 / modulo2);
                            prodScal = prodScal > 1 ? 1 : prodScal;
                            prodScal = prodScal < -1 ? -1 : prodScal;
                        }
                        else
                        {
                            prodScal = 1;
                        }

                        // A turn sharper than 20 degrees is a corner unless RaccordoForzato asks
                        // for a blend. A gentler turn is a blend unless ArrestoForzato asks for a
                        // stop. Example: a 90-degree turn has cosine 0 < 0.94, so it becomes
                        // Angoloso.
                        if (prodScal < _cCos20Gradi)
                        {
                            if (rigaLettura.RaccordoForzato)
                            {
                                datiPunto.TipoPunto = EnumTipoPoint.Raccordo;
                            }
                            else
                            {
                                datiPunto.TipoPunto = EnumTipoPoint.Angoloso;
                            }
                        }
                        else
                        {
                            if (rigaLettura.ArrestoForzato)
                            {
                                datiPunto.TipoPunto = EnumTipoPoint.AngolosoForzato;
                            }
                            else
                            {
                                datiPunto.TipoPunto = EnumTipoPoint.Raccordo;
                            }
                        }

                        puntoInsert.PointXYZ = new Point3D(rigaLettura.PointXYZ);
                        puntoInsert.A = rigaLettura.A;
                        puntoInsert.B = rigaLettura.B;
                        puntoInsert.PosOrig = rigaLettura.PosOrig;
                        datiPunto.Vel = rigaLettura.F;
                        datiPunto.Ac = 0;
                        break;

                    // Marks the last stored point Finale, unless it is Isolato, and stops adding
                    // points. The end marker itself never enters the table.
                    case EnumOperativeCode.FineIso:

                        if (datiPunto.TipoPunto != EnumTipoPoint.Isolato)
                        {
                            datiPunto.TipoPunto = EnumTipoPoint.Finale;
                        }
                        _DatiAggiuntiviTabFinale[_DatiAggiuntiviTabFinale.Count - 1] = datiPunto;
                        terminato = true;
                        break;
                }
                if (!terminato)
                {
                    TabellaFinale.Add(puntoInsert);
                    _DatiAggiuntiviTabFinale.Add(datiPunto);
                }
            }
        }

        /// <summary>
        /// With VerifyLengthProg on, the real-time value is chosen from the estimated step count of
        /// the current table: above 1,500,000 gives 16, above 1,000,000 gives 12, above 500,000
        /// gives 8, and anything else gives 4. The count is taken with the real-time value already
        /// stored.
        /// </summary>
        private void CalculateRealTimeTab()
        {
            if(_VerifLengthProg)
            {
                int numeroPassi = CalculateNumPassiTeorici();
                if(numeroPassi > 1500000)
                {
                    _RealTimeTab = 16;
                }
                else
                {
                    if(numeroPassi > 1000000)
                    {
                        _RealTimeTab = 12;
                    }
                    else
                    {
                        if(numeroPassi > 500000)
                        {
                            _RealTimeTab = 8;
                        }
                        else
                        {
                            _RealTimeTab = 4;
                        }
                    }
                }
            }
            // _RealTimeTab is always 4, 8, 12 or 16 here, so the short division is exact. The
            // limit becomes 0.4, 0.8, 1.2 or 1.6 degrees.
            _MaxGradiAccettatiPerPasso = _cMaxGradiPerPassoDiTabellaRealTimeDiRif * (_RealTimeTab / _cDefaultRealTimeTab);
        }

        /// <summary>
        /// Adds up the steps for every segment of TabellaFinale. Each step covers
        /// Vel/60·_RealTimeTab of XYZ distance, and a leftover of at least 0.01 step adds one more.
        /// Example: a 10 mm segment at Vel 600 with real time 4 covers 40 per step; 10/40 = 0.25
        /// truncates to 0, plus 1 for the leftover, so 1 step.
        /// </summary>
        private int CalculateNumPassiTeorici()
        {
            int numeroPassi = 0;
            int passiTratto=0;
            double dist = 0;
            double velMax = 0;
            Punto5Assi puntoLetto;
            Punto5Assi puntoLettoRad;
            DatiAggiuntiviPunto5Assi datiLetti;
            for(int indice = 1; indice < TabellaFinale.Count; indice++)
            {
                puntoLetto = (Punto5Assi)TabellaFinale[indice];
                datiLetti = (DatiAggiuntiviPunto5Assi)_DatiAggiuntiviTabFinale[indice];
                puntoLettoRad = (Punto5Assi)TabellaFinale[indice-1];
                dist = puntoLetto.PointXYZ.DistanceFromPoint(puntoLettoRad.PointXYZ);
                velMax = datiLetti.Vel / 60.0 * _RealTimeTab;
                passiTratto = (int)(Math.Truncate((dist / velMax)));
                if (Math.Abs((dist / velMax)) - passiTratto >= 0.01)
                {
                    passiTratto++;
                }
                numeroPassi+= passiTratto;
            }
            return numeroPassi;
        }
        /// <summary>
        /// Runs only when a rotary axis moves. For each segment ending in a Raccordo, Angoloso,
        /// AngolosoForzato or Finale point, the larger A/B change is divided by 1 + truncated
        /// distance per step. Where that exceeds the per-step limit, Raccordo end points become
        /// Angoloso. Example: 2 mm at Vel 60 with real time 4 is 1 step, so a 1-degree change
        /// exceeds 0.4.
        /// </summary>
        private void IntercettaDeltaAngolosiGrossi()
        {
            int numTotPassi = CalculateNumPassiTeorici();
            if (!(_AsseAFermo && _AsseBFermo))
            {
                double dist;
                double dlt;
                double velMax;
                int passiTratto=0;
                Punto5Assi puntoPrec = new Punto5Assi();
                Punto5Assi puntoLetto = new Punto5Assi();
                DatiAggiuntiviPunto5Assi datiLetti = new DatiAggiuntiviPunto5Assi();   
                DatiAggiuntiviPunto5Assi datiPrec = new DatiAggiuntiviPunto5Assi();
                for (int conta = 1; conta < TabellaFinale.Count; conta++)
                {
                    puntoPrec = (Punto5Assi)TabellaFinale[conta - 1];
                    puntoLetto = (Punto5Assi)TabellaFinale[conta];
                    datiPrec = (DatiAggiuntiviPunto5Assi)_DatiAggiuntiviTabFinale[conta - 1];
                    datiLetti = (DatiAggiuntiviPunto5Assi)_DatiAggiuntiviTabFinale[conta];
                    if (datiLetti.TipoPunto == EnumTipoPoint.Raccordo || datiLetti.TipoPunto == EnumTipoPoint.Angoloso || datiLetti.TipoPunto == EnumTipoPoint.AngolosoForzato || datiLetti.TipoPunto == EnumTipoPoint.Finale)
                    {
                        dist = puntoLetto.PointXYZ.DistanceFromPoint(puntoPrec.PointXYZ);
                        dlt = Math.Max(Math.Abs(puntoLetto.A - puntoPrec.A), Math.Abs(puntoLetto.B - puntoPrec.B));
                        velMax = datiLetti.Vel / _cVelRapidDefault * _RealTimeTab;
                        passiTratto = 1 + (int)(Math.Truncate((dist / velMax)));
                        if (dlt / passiTratto > _MaxGradiAccettatiPerPasso)
                        {
                            if (datiLetti.TipoPunto== EnumTipoPoint.Raccordo)
                            {
                                datiLetti.TipoPunto = EnumTipoPoint.Angoloso;
                                _DatiAggiuntiviTabFinale[conta] = datiLetti;
                            }
                            // The start of the segment is demoted as well, so a blend is removed
                            // at both ends of a segment that turns the axes too fast.
                            if (datiPrec.TipoPunto == EnumTipoPoint.Raccordo)
                            {
                                datiPrec.TipoPunto = EnumTipoPoint.Angoloso;
                                _DatiAggiuntiviTabFinale[conta - 1] = datiPrec;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves every table point from the tool tip along the tool axis by Lunghezza and
        /// NasoFulcro, plus a sideways Disassamento1 on some heads. It then adds OffsetA and
        /// OffsetB to the angles and rebuilds _IngombriProfilo. From the third point on, the
        /// previous point becomes ArrestoPerFinale when the shifted path turns by more than
        /// cosLimite allows. It returns false for NormaleAB and for unhandled head types.
        /// </summary>
        private bool CalcolaFulcriTabellaERicalcolaAngolosi()
        {
            Vector3D vectCentroC = new Vector3D();
            Vector3D vectFulcro = new Vector3D();
            Point3D puntoCorretto = new Point3D();
            Punto5Assi rigaLetta = new Punto5Assi();
            Punto5Assi rigaPrec = new Punto5Assi();
            Punto5Assi rigaPrec2 = new Punto5Assi();
            DatiAggiuntiviPunto5Assi datiLetti = new DatiAggiuntiviPunto5Assi();
            double cosLimite = (_TipoTesta == EnumTecnoTesta.TavolaRotante) ? _cCos45Gradi : _cCos20Gradi;
            _IngombriProfilo.minX = double.MaxValue;
            _IngombriProfilo.minY = double.MaxValue;
            _IngombriProfilo.minZ = double.MaxValue;
            _IngombriProfilo.minA = double.MaxValue;
            _IngombriProfilo.minB = double.MaxValue;
            _IngombriProfilo.maxX = -_IngombriProfilo.minX;
            _IngombriProfilo.maxY = -_IngombriProfilo.minY;
            _IngombriProfilo.maxZ = -_IngombriProfilo.minZ;
            _IngombriProfilo.maxA = -_IngombriProfilo.minA;
            _IngombriProfilo.maxB = -_IngombriProfilo.minB;

            for (int conta = 0; conta < TabellaFinale.Count; conta++)
            {
                rigaLetta = (Punto5Assi)TabellaFinale[conta];
                switch (_TipoTesta)
                {
                    case EnumTecnoTesta.NormaleAB:
                        return false;

                    case EnumTecnoTesta.NormaleCB:
                        vectCentroC = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(rigaLetta.B), Angle.DegreesToRadian(rigaLetta.A));
                        vectFulcro = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(rigaLetta.B + _DatiUtensile.OffsetB), Angle.DegreesToRadian(rigaLetta.A + _DatiUtensile.OffsetA));
                        break;

                    case EnumTecnoTesta.Prismatica:
                        vectCentroC = Angle.GetVersorFromCAAxisPrisma(Angle.DegreesToRadian(rigaLetta.B), Angle.DegreesToRadian(rigaLetta.A), _DatiUtensile.InternalVal1);
                        vectFulcro = Angle.GetVersorFromCAAxisPrisma(Angle.DegreesToRadian(rigaLetta.B), Angle.DegreesToRadian(rigaLetta.A), _DatiUtensile.InternalVal1);
                        break;

                    // C is taken as 0 for the axis. vectFulcro stays the zero vector, which does
                    // not matter because this head adds no NasoFulcro term.
                    case EnumTecnoTesta.TavolaRotante:
                        vectCentroC = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(rigaLetta.B), 0);
                        break;

                    // The fixed ValAsseCPerTornioInterpolato replaces the point's A in both
                    // vectors, and OffsetA is added to it for vectFulcro.
                    case EnumTecnoTesta.TornioInterpolato:
                        vectCentroC = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(rigaLetta.B), Angle.DegreesToRadian(_ValAsseCPerTornioInterpolato));
                        vectFulcro = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(rigaLetta.B + _DatiUtensile.OffsetB), Angle.DegreesToRadian(_ValAsseCPerTornioInterpolato + _DatiUtensile.OffsetA));
                        break;

                    default:
                       return false;
                }
                // Example: tip (10,20,0), axis (0,0,1) and Lunghezza 100 give (10,20,100). On
                // NormaleCB a NasoFulcro of 50 then brings Z to 150.
                puntoCorretto.X = _DatiUtensile.Lunghezza * vectCentroC.X;
                puntoCorretto.Y = _DatiUtensile.Lunghezza * vectCentroC.Y;
                puntoCorretto.Z = _DatiUtensile.Lunghezza * vectCentroC.Z;
                puntoCorretto = rigaLetta.PointXYZ + puntoCorretto;
                switch (_TipoTesta)
                {
                    case EnumTecnoTesta.NormaleAB:
                        return false;

                    case EnumTecnoTesta.NormaleCB:
                        // Disassamento1 moves the point sideways in XY, across the direction given
                        // by A. Example: d 5 and A 90 give X −= 5 and Y += 0.
                        puntoCorretto.X -= _DatiUtensile.Disassamento1 * Math.Sin(Angle.DegreesToRadian(rigaLetta.A));
                        puntoCorretto.Y += _DatiUtensile.Disassamento1 * Math.Cos(Angle.DegreesToRadian(rigaLetta.A));
                        puntoCorretto.X += _DatiUtensile.NasoFulcro * vectFulcro.X;
                        puntoCorretto.Y += _DatiUtensile.NasoFulcro * vectFulcro.Y;
                        puntoCorretto.Z += _DatiUtensile.NasoFulcro * vectFulcro.Z;
                        break;

                    case EnumTecnoTesta.Prismatica:
                        puntoCorretto.X += _DatiUtensile.NasoFulcro * vectFulcro.X;
                        puntoCorretto.Y += _DatiUtensile.NasoFulcro * vectFulcro.Y;
                        puntoCorretto.Z += _DatiUtensile.NasoFulcro * vectFulcro.Z;
                        break;

                    // With C fixed at 0, this comes down to Y += Disassamento1.
                    case EnumTecnoTesta.TavolaRotante:
                        puntoCorretto.X -= _DatiUtensile.Disassamento1 * Math.Sin(0);
                        puntoCorretto.Y += _DatiUtensile.Disassamento1 * Math.Cos(0);
                        break;

                    case EnumTecnoTesta.TornioInterpolato:
                        puntoCorretto.X -= _DatiUtensile.Disassamento1 * Math.Sin(Angle.DegreesToRadian(_ValAsseCPerTornioInterpolato));
                        puntoCorretto.Y += _DatiUtensile.Disassamento1 * Math.Cos(Angle.DegreesToRadian(_ValAsseCPerTornioInterpolato));
                        puntoCorretto.X += _DatiUtensile.NasoFulcro * vectFulcro.X;
                        puntoCorretto.Y += _DatiUtensile.NasoFulcro * vectFulcro.Y;
                        puntoCorretto.Z += _DatiUtensile.NasoFulcro * vectFulcro.Z;
                        break;

                    default:
                        return false;
                }
                // The offsets are added after the geometry, so the position uses the stored angles
                // while the table keeps the offset ones. TornioInterpolato keeps A without
                // OffsetA.
                rigaLetta.B += _DatiUtensile.OffsetB;
                rigaLetta.PointXYZ = puntoCorretto;
                if (_TipoTesta != EnumTecnoTesta.TornioInterpolato)
                {
                    rigaLetta.A += _DatiUtensile.OffsetA;
                }
                TabellaFinale[conta] = rigaLetta;
                _IngombriProfilo.minX = Math.Min(rigaLetta.PointXYZ.X, _IngombriProfilo.minX);
                _IngombriProfilo.minY = Math.Min(rigaLetta.PointXYZ.Y, _IngombriProfilo.minY);
                _IngombriProfilo.minZ = Math.Min(rigaLetta.PointXYZ.Z, _IngombriProfilo.minZ);
                _IngombriProfilo.minA = Math.Min(rigaLetta.A, _IngombriProfilo.minA);
                _IngombriProfilo.minB = Math.Min(rigaLetta.B, _IngombriProfilo.minB);
                _IngombriProfilo.maxX = Math.Max(rigaLetta.PointXYZ.X, _IngombriProfilo.maxX);
                _IngombriProfilo.maxY = Math.Max(rigaLetta.PointXYZ.Y, _IngombriProfilo.maxY);
                _IngombriProfilo.maxZ = Math.Max(rigaLetta.PointXYZ.Z, _IngombriProfilo.maxZ);
                _IngombriProfilo.maxA = Math.Max(rigaLetta.A, _IngombriProfilo.maxA);
                _IngombriProfilo.maxB = Math.Max(rigaLetta.B, _IngombriProfilo.maxB);
                // Reuses the corner test of PreparaMatriceSpline on the shifted points. The limit
                // is 45 degrees for TavolaRotante and 20 degrees otherwise, and the point at the
                // corner is marked.
                if (conta > 1)
                {
                    rigaPrec = (Punto5Assi)TabellaFinale[conta - 1];
                    rigaPrec2 = (Punto5Assi)TabellaFinale[conta - 2];
                    double prodVett1 = (rigaPrec.PointXYZ.Y - rigaPrec2.PointXYZ.Y) * (rigaLetta.PointXYZ.Z - rigaPrec.PointXYZ.Z) - (rigaPrec.PointXYZ.Z - rigaPrec2.PointXYZ.Z) * (rigaLetta.PointXYZ.Y - rigaPrec.PointXYZ.Y);
                    double prodVett2 = (rigaPrec.PointXYZ.X - rigaPrec2.PointXYZ.X) * (rigaLetta.PointXYZ.Z - rigaPrec.PointXYZ.Z) - (rigaPrec.PointXYZ.Z - rigaPrec2.PointXYZ.Z) * (rigaLetta.PointXYZ.X - rigaPrec.PointXYZ.X);
                    double prodVett3 = (rigaPrec.PointXYZ.X - rigaPrec2.PointXYZ.X) * (rigaLetta.PointXYZ.Y - rigaPrec.PointXYZ.Y) - (rigaPrec.PointXYZ.Y - rigaPrec2.PointXYZ.Y) * (rigaLetta.PointXYZ.X - rigaPrec.PointXYZ.X);
                    double prodVett4 = Math.Sqrt(Math.Pow(prodVett1, 2) + Math.Pow(prodVett2, 2) + Math.Pow(prodVett3, 2));
                    double deltaX1 = rigaPrec.PointXYZ.X - rigaPrec2.PointXYZ.X;
                    double deltaY1 = rigaPrec.PointXYZ.Y - rigaPrec2.PointXYZ.Y;
                    double deltaZ1 = rigaPrec.PointXYZ.Z - rigaPrec2.PointXYZ.Z;
                    double deltaX2 = rigaLetta.PointXYZ.X - rigaPrec.PointXYZ.X;
                    double deltaY2 = rigaLetta.PointXYZ.Y - rigaPrec.PointXYZ.Y;
                    double deltaZ2 = rigaLetta.PointXYZ.Z - rigaPrec.PointXYZ.Z;
                    double deltaX3 = rigaLetta.PointXYZ.X - rigaPrec2.PointXYZ.X;
                    double deltaY3 = rigaLetta.PointXYZ.Y - rigaPrec2.PointXYZ.Y;
                    double deltaZ3 = rigaLetta.PointXYZ.Z - rigaPrec2.PointXYZ.Z;
                    double modulo1 = Math.Sqrt(Math.Pow(deltaX1, 2) + Math.Pow(deltaY1, 2) + Math.Pow(deltaZ1, 2));
                    double modulo2 = Math.Sqrt(Math.Pow(deltaX2, 2) + Math.Pow(deltaY2, 2) + Math.Pow(deltaZ2, 2));
                    double modulo3 = Math.Sqrt(Math.Pow(deltaX3, 2) + Math.Pow(deltaY3, 2) + Math.Pow(deltaZ3, 2));
                    double f1 = 1;
                    if (modulo3 > 0.0001)
                    {
                        f1 = prodVett4 / modulo3;
                    }
                    double prodScal;
                    if (modulo1 > 0.0001 && modulo2 > 0.0001)
                    {
                        prodScal = (deltaX1 / modulo1) * (deltaX2 / modulo2) + (deltaY1 / modulo1) * (deltaY2 / modulo2) + (deltaZ1 / modulo1) * (deltaZ2 / modulo2);
                        prodScal = prodScal > 1 ? 1 : prodScal;
                        prodScal = prodScal < -1 ? -1 : prodScal;

                    }
                    else
                    {
                        prodScal = 1;
                    }
                    if (prodScal < cosLimite)
                    {
                        datiLetti = (DatiAggiuntiviPunto5Assi)_DatiAggiuntiviTabFinale[conta - 1];
                        datiLetti.TipoPunto = EnumTipoPoint.ArrestoPerFinale;
                        _DatiAggiuntiviTabFinale[conta - 1] = datiLetti;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Bounds-checked read of a list entry. Out of range, it returns a new RowIsoProfile and
        /// false, and callers then set its code to FineIso so the entry acts as the end of the
        /// profile.
        /// </summary>
        private bool GetLineNumber(ArrayList myArray, int number, out RowIsoProfile line)
        {
            if (number >= 0 && number < myArray.Count)
            {
                line = (RowIsoProfile)myArray[number];
                return true;
            }
            line = new RowIsoProfile();
            return false;
        }

        /// <summary>
        /// Clones the current culture, because the thread's culture object may be read-only. It
        /// then sets '.' as the decimal separator, removes the group separator and installs the
        /// clone on the calling thread. Every later number parse or format on that thread is
        /// affected, including the file load and the debug CSVs.
        /// </summary>
        private void SetDecimalSeparator()
        {
            CultureInfo ci = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            ci.NumberFormat.NumberDecimalSeparator = ".";
            ci.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture = ci;
        }

        /// <summary>
        /// Feeds below 0.01, which include zero and negatives, fall back to 1 for interpolation and
        /// 60 for rapids. The stored values themselves are changed, so the properties report the
        /// defaults afterwards.
        /// </summary>
        private void VerifyDefaultVel()
        {
            if (_VelDefInterp < 0.01)
            {
                _VelDefInterp = _cVelInterpDefault;
            }
            if (_VelDefRapid < 0.01)
            {
                _VelDefRapid = _cVelRapidDefault;
            }
        }

        /// <summary>
        /// Builds a tip-point table from TabellaFinale for debugging. Each point is moved back by
        /// Lunghezza + NasoFulcro against the axis computed from its stored angles. Only NormaleCB
        /// and Prismatica are handled, and any other head type returns false. The loop runs to the
        /// capacity set from TabellaFinale.Count.
        /// </summary>
        private bool DaFulcroAPunta(out ArrayList tabellaPunti5AxOut)
        {
            Vector3D vectUt;
            Punto5Assi puntoConv;
            double distanceFromFulcrum = _DatiUtensile.Lunghezza + _DatiUtensile.NasoFulcro;
            tabellaPunti5AxOut = new ArrayList(TabellaFinale.Count);
            for (int conta = 0; conta < tabellaPunti5AxOut.Capacity; conta++)
            {
                puntoConv = (Punto5Assi)TabellaFinale[conta];
                switch (_TipoTesta)
                {
                    case EnumTecnoTesta.NormaleCB:
                        vectUt = Angle.GetVersorFromCBAxis(Angle.DegreesToRadian(puntoConv.B), Angle.DegreesToRadian(puntoConv.A));
                        break;

                    case EnumTecnoTesta.Prismatica:
                        vectUt = Angle.GetVersorFromCAAxisPrisma(Angle.DegreesToRadian(puntoConv.B), Angle.DegreesToRadian(puntoConv.A), _DatiUtensile.InternalVal1);
                        break;
                    default:
                        return false;
                }
                vectUt = new Vector3D(0, 0, 0) - vectUt;
                puntoConv.PointXYZ.X += distanceFromFulcrum * vectUt.X;
                puntoConv.PointXYZ.Y += distanceFromFulcrum * vectUt.Y;
                puntoConv.PointXYZ.Z += distanceFromFulcrum * vectUt.Z;
                tabellaPunti5AxOut.Add(puntoConv);
            }
            return true;
        }

        /// <summary>
        /// For Prismatica heads, Disassamento1 is read as an angle in degrees and stored in radians
        /// as InternalVal1, which every prism vector call in the pipeline uses. Other head types
        /// leave the tool untouched.
        /// </summary>
        private void CompilaDatiInterniUtensile()
        {
            switch (_TipoTesta)
            {
                case EnumTecnoTesta.Prismatica:
                    _DatiUtensile.InternalVal1 = Angle.DegreesToRadian(_DatiUtensile.Disassamento1);
                    break;

                case EnumTecnoTesta.NormaleCB:
                case EnumTecnoTesta.NormaleAB:
                case EnumTecnoTesta.TavolaRotante:
                case EnumTecnoTesta.TornioInterpolato:
                case EnumTecnoTesta.Nothing:
                default:
                    break;
            }
        }

        #endregion
    }
}
