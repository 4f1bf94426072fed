/*
 * Holds the native curve calls and the value types used to compute a spline path. FunzioniApi is a
 * static-only wrapper that forwards curve creation, fitting through points, evaluation and purge
 * to TgKern32 and TgCurv32. The fitted curve is known only by an int handle: tg_curve_thru_npoints
 * returns it through its ref parameter, and the evaluation and purge calls take it by value.
 * Utensile carries the tool dimensions, offsets and five internal working values. DatiAsse carries
 * each axis's acceleration and speed limits for rapid and interpolated moves.
 */
using System.Runtime.InteropServices;
using RalneVo.PrinefenMath;
using RalneVo.CadGeos.v2;
using TgKern;


namespace RalneVo.ElabSpline.v2
{
	/// <summary>
	/// FunzioniApi:
	///  API necessarie a calcolare il percorso spline!
	/// </summary>
	internal class FunzioniApi
	{
		// TGKERN32.DLL / TGCURV32.DLL are Windows-only native code: the calls go to their stand-in (stubs/TgKern).
		internal static int tg_create_curve() { return TgKern32.tg_create_curve(); }
		internal static int tg_purge_curve(int pntCurve) { return TgKern32.tg_purge_curve(pntCurve); }
		/// <summary>
		/// pts and n describe the points the curve must pass through, and deg, par and kts are
		/// passed on unchanged; the handle of the new curve comes back in pntCurve, and the int
		/// status of the native call is returned as is.
		/// </summary>
		internal static int tg_curve_thru_npoints(double[,] pts, int n, int deg, 
			int pk_flag, double[] par, double[] kts, int pl_flag, ref int pntCurve) { return TgCurv32.tg_curve_thru_npoints(pts, n, deg, pk_flag, par, kts, pl_flag, ref pntCurve); }
		/// <summary>
		/// The evaluated point is written into the punto array, which the caller allocates, at the
		/// given curvilinear abscissa along the curve identified by pntCurve.
		/// </summary>
		internal static int tg_eval_pointoncurve(int pntCurve, double ascissaCurvilinea, double[] punto) { return TgCurv32.tg_eval_pointoncurve(pntCurve, ascissaCurvilinea, punto); }

		/// <summary>
		/// The private constructor keeps the class from being instantiated, so it is reached only
		/// through its static members.
		/// </summary>
		private FunzioniApi()
		{
		}
	}

	/// <summary>
	/// Utensile:
	///  Dati utensile richiesti...
	/// </summary>
	public struct Utensile
	{
		// Variabili private necessarie per il calcolo...
		private double _Lunghezza;
		private double _Diametro;
		private double _NasoFulcro;
		private double _RaggioToroide;
		private double _Disassamento1;
		private double _Disassamento2;
		private double _Disassamento3;
		private double _Disassamento4;
		private double _Disassamento5;
		private double _OffsetA;
		private double _OffsetB;
		// Variabili private per i calcoli interni (set a 0 ogni volta)...
		private double _InternalVal1;
		private double _InternalVal2;
		private double _InternalVal3;
		private double _InternalVal4;
		private double _InternalVal5;

		public double Lunghezza
		{
			set{_Lunghezza = value;}
			get{return _Lunghezza;}
		}
		public double Diametro
		{
			set{_Diametro = value;}
			get{return _Diametro;}
		}
		public double NasoFulcro
		{
			set{_NasoFulcro = value;}
			get{return _NasoFulcro;}
		}
		public double RaggioToroide
		{
			set{_RaggioToroide = value;}
			get{return _RaggioToroide;}
		}
		public double Disassamento1
		{
			set{_Disassamento1 = value;}
			get{return _Disassamento1;}
		}
		public double Disassamento2
		{
			set{_Disassamento2 = value;}
			get{return _Disassamento2;}
		}
		public double Disassamento3
		{
			set{_Disassamento3 = value;}
			get{return _Disassamento3;}
		}
		public double Disassamento4
		{
			set{_Disassamento4 = value;}
			get{return _Disassamento4;}
		}
		public double Disassamento5
		{
			set{_Disassamento5 = value;}
			get{return _Disassamento5;}
		}
		public double OffsetA
		{
			set{_OffsetA = value;}
			get{return _OffsetA;}
		}
		public double OffsetB
		{
			set{_OffsetB = value;}
			get{return _OffsetB;}
		}

		/// <summary>
		/// The internal working values are visible only inside this assembly, so callers outside it
		/// can set the tool data but not these intermediate results.
		/// </summary>
		internal double InternalVal1
		{
			set{_InternalVal1 = value;}
			get{return _InternalVal1;}
		}
		internal double InternalVal2
		{
			set{_InternalVal2 = value;}
			get{return _InternalVal2;}
		}
		internal double InternalVal3
		{
			set{_InternalVal3 = value;}
			get{return _InternalVal3;}
		}
		internal double InternalVal4
		{
			set{_InternalVal4 = value;}
			get{return _InternalVal4;}
		}
		internal double InternalVal5
		{
			set{_InternalVal5 = value;}
			get{return _InternalVal5;}
		}

		// Definisce un utensile ex-novo...
		public Utensile(double lunghezza, double diametro, double nasoFulcro, double raggioToroide, 
			double disassamento1, double disassamento2, double disassamento3,
			double disassamento4, double disassamento5, double offsetA, double offsetB)
		{
			// Only the tool data comes from the arguments; the internal working values below are
			// always reset to zero here.
			_Lunghezza = lunghezza;
			_Diametro = diametro;
			_NasoFulcro = nasoFulcro;
			_RaggioToroide = raggioToroide;
			_Disassamento1 = disassamento1;
			_Disassamento2 = disassamento2;
			_Disassamento3 = disassamento3;
			_Disassamento4 = disassamento4;
			_Disassamento5 = disassamento5;
			_OffsetA = offsetA;
			_OffsetB = offsetB;

			// Azzera le variabili interne...
			_InternalVal1 = 0;
			_InternalVal2 = 0;
			_InternalVal3 = 0;
			_InternalVal4 = 0;
			_InternalVal5 = 0;
		}
		// Costruttore di copia...
		public Utensile(Utensile copyFrom)
		{
            // Unlike the full constructor, this copies the internal working values as well, so a
            // copy keeps any intermediate results already stored.
            this._Lunghezza = copyFrom.Lunghezza;
            this._Diametro = copyFrom.Diametro;
            this._NasoFulcro = copyFrom.NasoFulcro;
            this._RaggioToroide = copyFrom.RaggioToroide;
            this._Disassamento1 = copyFrom.Disassamento1;
            this._Disassamento2 = copyFrom.Disassamento2;
            this._Disassamento3 = copyFrom.Disassamento3;
            this._Disassamento4 = copyFrom.Disassamento4;
            this._Disassamento5 = copyFrom.Disassamento5;
            this._OffsetA = copyFrom.OffsetA;
            this._OffsetB = copyFrom.OffsetB;
            this._InternalVal1 = copyFrom.InternalVal1;
            this._InternalVal2 = copyFrom.InternalVal2;
            this._InternalVal3 = copyFrom.InternalVal3;
            this._InternalVal4 = copyFrom.InternalVal4;
            this._InternalVal5 = copyFrom.InternalVal5;
        }

		// Funzione di clonazione...
		public Utensile Clone()
		{
			// Because Utensile is a struct, plain assignment already copies every field, and Clone
			// yields the same values through the copy constructor.
			return new Utensile(this);
		}
	}
	/// <summary>
	/// DatiAsse:
	///  Dati asse per i calcoli...
	/// </summary>
	public struct DatiAsse
	{
		/// <summary>
		/// Rapid and interpolated moves keep separate limits: accelerations are stored as int and
		/// maximum speeds as float.
		/// </summary>
		private int		_AccRapid, _AccInterp;			// Predispone le accelerazioni
		private float	_MaxVelRapid, _MaxVelInterp;	// Predispone le velocità

		// Proprietà...
		public int AccRapid
		{
			get {return _AccRapid;}
			set {_AccRapid = value;}
		}
		public int AccInterp
		{
			get {return _AccInterp;}
			set {_AccInterp = value;}
		}
		public float MaxVelRapid
		{
			get {return _MaxVelRapid;}
			set {_MaxVelRapid = value;}
		}
		public float MaxVelInterp
		{
			get {return _MaxVelInterp;}
			set {_MaxVelInterp = value;}
		}

		// Costruttori...
		public DatiAsse(int accRapid, int accInterp, float maxVelRapid, float maxVelInterp)
		{
			_AccRapid = accRapid;
			_AccInterp = accInterp;
			_MaxVelRapid = maxVelRapid;
			_MaxVelInterp = maxVelInterp;
		}

		/// <summary>
		/// Copies all four limits; as a struct, plain assignment gives the same result.
		/// </summary>
		public DatiAsse(DatiAsse copyFrom)
		{
            this._AccRapid = copyFrom.AccRapid;
            this._AccInterp = copyFrom.AccInterp;
            this._MaxVelRapid = copyFrom.MaxVelRapid;
            this._MaxVelInterp = copyFrom.MaxVelInterp;
        }
		public DatiAsse Clone()
		{
			return new DatiAsse(this);
		}
	}
}
