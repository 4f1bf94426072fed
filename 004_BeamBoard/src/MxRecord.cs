/*
 * Represents one row of a cutting matrix and, for rows derived from an earlier row, lays out the
 * rectangles that the cut produces. Most constructors either store raw row data or copy an
 * existing row and then run one of the ManageCutting routines. Those routines fill the lists of
 * good pieces, kerfs, trim strips, grooves, windows and residue. The layout direction depends on
 * the static Program.AG_bBeamBoardStandUp flag and on AG_nRifiloCoda. The CercaTaglio helpers look
 * back through the shared list of earlier records (AG_listaTagli, up to AG_nIndiceTagli) to decide
 * whether a trim allowance or a blade thickness applies at an edge. Residue can be passed from one
 * record to the next through the previous record.
 */
using System;
using System.Drawing;
using System.Collections;           // ArrayList
using System.Collections.Generic;   // List

namespace BeamBoard
{
	
	// Tipo di taglio di un record della matrice tagli
	public enum CuttingType { Pretaglio, Longitudinale, LongitudinaleP, Trasversale, TrasversaleP, TrasversaleSB, Zeta, ZetaP, W, WP, NoTagli }

	/// <summary>
	/// Each instance holds one cut row's parameters plus the Piece lists produced for it. The
	/// geometry fields are public and mutable, and the window centring code writes dQIn, dQFin and
	/// dQBaseT back in place. A later layout pass on the same instance therefore starts from the
	/// centred values, not from the originals.
	/// </summary>
	public class MxRecord
	{
		#region Structures
		/// <summary>
		/// Value-type bundle describing one groove, with the same field names as the entries read
		/// from AG_aRecord. The layout code casts AG_aRecord items to frmInsSolchi.stRecord, not to
		/// this struct.
		/// </summary>
		public struct stRecord	// Da usare in sostituzione di frmInsSolchi.stRecord
		{
			public int		AG_nSolco;			// identificativo del ciclo di registrazioni											
			public byte		AG_bOrient;			// 0 ORIZZONTALE 1 VERTICALE

			public double	AG_dQIn;			// QUOTA INIZIALE	
			public double	AG_dQFin;			// QUOTA FINALE
			public double	AG_dQBaseT;			// QUOTA BASE DI TAGLIO
			public double	AG_dProf;			// PROFONDITA'	
			public double	AG_dLarg;			// LARGHEZZA
			public double	AG_dDistanza;		// DISTANZA INTER RIPETIZIONE
			public int		AG_nRipetizioni;	// NUMERO RIPETIZIONI
			public int		AG_nRecord;			// NUMERO TOTALE RECORD
	
			public byte		AG_bInterr;			// DA ESEGUIRE =1
			public double	AG_dCorrez;			// DELTA QUOTA
			/// <summary>
			/// Box size and side offsets travel with each groove definition. Resetta sets them to
			/// zero.
			/// </summary>
			public double	AG_dLungBox;
			public double	AG_dAltBox;
			public double	AG_dOffsetSx;
			public double	AG_dOffsetDx;
			public byte		AG_bAutoCorrez;		// USO AUTOCORREZIONE SOLCO	
			/// <summary>
			/// Restores the defaults: every measure and flag becomes zero except the cycle
			/// identifier AG_nSolco, which becomes 1.
			/// </summary>
			public void Resetta()
			{
				AG_nSolco			= 1;			// identificativo del ciclo di registrazioni											
				AG_bOrient			= 0;			// 0 ORIZZONTALE 1 VERTICALE
													
				AG_dQIn				= 0.0;			// QUOTA INIZIALE	
				AG_dQFin			= 0.0;			// QUOTA FINALE
				AG_dQBaseT			= 0.0;			// QUOTA BASE DI TAGLIO
				AG_dProf			= 0.0;			// PROFONDITA'	
				AG_dLarg			= 0.0;			// LARGHEZZA
				AG_dDistanza		= 0.0;			// DISTANZA INTER RIPETIZIONE
				AG_nRipetizioni		= 0;			// NUMERO RIPETIZIONI
				AG_nRecord			= 0;			// NUMERO TOTALE RECORD
					
				AG_bInterr			= 0;			// DA ESEGUIRE =1
				AG_dCorrez			= 0.0;			// DELTA QUOTA
				AG_dLungBox			= 0.0;
				AG_dAltBox			= 0.0;
				AG_dOffsetSx		= 0.0;
				AG_dOffsetDx		= 0.0;
				AG_bAutoCorrez		= 0;			// USO AUTOCORREZIONE SOLCO	
			}
		}
		#endregion

		#region Variables	
		#region Constant Public Variables

		#endregion

		#region Public Variables
		/// <summary>
		/// Groove definitions, each cast to frmInsSolchi.stRecord when read. The list stays null
		/// unless a constructor receives or copies a non-null source list. Every groove loop and
		/// the Longitudinale offset check index it, so a record with nSolco above zero needs this
		/// list to be set.
		/// </summary>
		public ArrayList AG_aRecord;			// Solchi
		/// <summary>
		/// Label definitions, each cast to Editor.stEtichetta. Constructors copy it from their
		/// source, but none of the layout methods read it.
		/// </summary>
		public ArrayList AG_aLabel;				// Etichette
		#endregion

		#region Private Variables
		// Data Version 1.
		int		_idRow			= 0;	// Codice identificativo della riga
		/// <summary>
		/// Set from the nTrasversale argument by the constructors that take ManageDump. Every other
		/// constructor sets it to zero.
		/// </summary>
		public int		_nTrasversale	= 0;	// Numero di livelli di tagli

		/// <summary>
		/// _sID is empty for raw rows and receives the caller's sID in derived rows. _sIDOk is
		/// copied from the source row, and ManageCutting() and ManageCutting5 attach it to the
		/// trim, groove and window pieces they create.
		/// </summary>
		string	_sID			= "";	// Codice di programma composto con indice prescelto
		string	_sIDOk			= "";	// Codice divisione dalla Tabella

		/// <summary>
		/// Drives every layout switch. Pretaglio, the Trasversale types, W and WP are laid out
		/// along X, while the Longitudinale and Zeta types are laid out along Y. NoTagli matches no
		/// case, so its coordinates stay at their zero start values.
		/// </summary>
		CuttingType	_cuttingType;			// Tipo di Taglio	

		/// <summary>
		/// Nominal size of each cut piece along the cut axis. The layout advances by _quote plus
		/// one blade thickness for each repetition.
		/// </summary>
		public double	_quote			= 0;	// Quota
		/// <summary>
		/// Repetition count. Every per-piece layout loop runs this many times, so zero produces no
		/// good pieces, and the residue is then built from the loop's starting values.
		/// </summary>
		public int		_rep			= 0;	// Quantità
		/// <summary>
		/// A positive nSolco or nFinestra turns on groove or window geometry. The label
		/// constructors force nEtichetta to 1, but no layout method reads it.
		/// </summary>
		public int		nSolco			= 0;	// Solco
		public int		nFinestra		= 0;	// Finestra
		public int		nEtichetta		= 0;	// Etichette

		public byte		bOrient;				// ARRAY ORIENZA.0 ORIZZONTALE 1 VERTICALE
		/// <summary>
		/// dQIn and dQFin are measured back from the right-hand end of the piece: a window spans X
		/// from end minus dQFin to end minus dQIn. dQFin must therefore be at least dQIn for the
		/// window to have a positive width.
		/// </summary>
		public double	dQIn;					// ARRAY QUOTA INIZIALE
		public double	dQFin;					// ARRAY QUOTA FINALE
		/// <summary>
		/// Height of the window's lower edge above the piece's lower edge. Vertical centring
		/// recomputes it.
		/// </summary>
		public double	dQBaseT;				// ARRAY QUOTA BASE DI TAGLIO
		public double	dProf;					// ARRAY PROFONDITA'
		public double	dLarg;					// ARRAY LARGHEZZA
		/// <summary>
		/// Window height, added to dQBaseT to give the upper edge.
		/// </summary>
		public double	dAlt;					// ARRAY ALTEZZA
		public byte		bInterr;				// ARRAY DA ESEGUIRE =1 SOLCO STATUS	
		public double	dCorrez;				// ARRAY DELTA QUOTA
		public double	dDistanza;				// ARRAY DISTANZA INTER RIPETIZIONE
		public int		nRipetizioni;			// ARRAY NUMERO RIPETIZIONI
		public int		nRecord;				// ARRAY NUMERO TOTALE RECORD
		public double	dLungBox;				// ARRAY DIMENSIONE TAVOLA SULLE X
		public double	dAltBox;				// ARRAY DIMENSIONE TAVOLA SULLE Y
		public double	dOffsetSx;				// ARRAY OFFSET INIZIO TAVOLA
		public double	dOffsetDx;				// ARRAY OFFSET FINE TAVOLA
		public byte		bAutoCorrez;			// ARRAY USO AUTOCORREZIONE SOLCO

		/// <summary>
		/// When set, the layout replaces dQIn and dQFin (horizontal) or dQBaseT (vertical) with
		/// values that centre the window on the current piece, writing the results back into those
		/// fields.
		/// </summary>
		public bool		bCentraOriz;			// Centratura orizzontale su finestra
		public bool		bCentraVert;			// Centratura verticale su finestra

		/// <summary>
		/// Set true only by the two constructors that take a list of source pieces, and only when
		/// they are given a non-null Prev.
		/// </summary>
		public bool		bResiduo;				// Residuo se TRUE

		/// <summary>
		/// Copied between records. ManageCutting(Piece, ...) declares a local sEtiCodice that hides
		/// this field, so every piece it creates carries an empty label string.
		/// </summary>
		public string	sEtiCodice;				// Solo per FW2015: Codice Etichetta Pezzo
		public string	sEtiId;					// Solo per FW2015: Id univoco del Pezzo
		public int		nEtiRip;				// Solo per FW2015: N. ripetizioni Pezzo

		/// <summary>
		/// Usable size of the source piece after trims and kerfs are taken off, computed by
		/// ManageCutting(Piece, ...). Every constructor first resets both to zero. Example: a
		/// source 1000 wide that loses a pretaglio trim of 10 and no blade ends with dLimiteX 990.
		/// </summary>
		public double	dLimiteX;				// lunghezza pezzo
		public double	dLimiteY;				// altezza pezzo

		/// <summary>
		/// Copied from bTrasversaleNOSBReplica5 by two of the ManageDump constructors; every other
		/// constructor sets it false.
		/// </summary>
		public bool		bTrasversaleNOSBReplica;	// Trasversale sempre mandato a CN

		/// <summary>
		/// Records built so far, held by reference and shared with the caller. CercaTaglio reads
		/// the entries before index AG_nIndiceTagli to match the current edge with an earlier cut.
		/// The tail and stand-up searches also read index 0 directly.
		/// </summary>
		List<MxRecord>	AG_listaTagli;
		public int		AG_nIndiceTagli;

		/// <summary>
		/// Fill, edge and highlight colours passed to each Piece according to the list it joins.
		/// Only the derived constructors assign them, so raw rows keep default Color values.
		/// </summary>
		Color	_pieceOkColor;
		Color	_pieceOkEdgeColor;
		Color	_pieceOkHighlightColor;
		Color	_pieceSolchiOkColor;
		Color	_pieceSolchiOkEdgeColor;
		Color	_pieceSolchiOkHighlightColor;
		Color	_pieceFinestreOkColor;
		Color	_pieceFinestreOkEdgeColor;
		Color	_pieceFinestreOkHighlightColor;
		Color	_pieceRifiliOkColor;
		Color	_pieceRifiliOkEdgeColor;
		Color	_pieceRifiliOkHighlightColor;
		Color	_pieceTagliOkColor;
		Color	_pieceTagliOkEdgeColor;
		Color	_pieceTagliOkHighlightColor;
		Color	_pieceOkFontColor;
		Color	_pieceDumpColor;
		Color	_pieceDumpEdgeColor;
		Color	_pieceDumpHighlightColor;
		Color	_pieceDumpFontColor;

		/// <summary>
		/// Record this one was derived from. When ManageDump is false, the layout adopts
		/// _prev.Residue as its own residue list, so _prev must be set in that case.
		/// </summary>
		MxRecord	_prev;

		/// <summary>
		/// Overall panel size. Residue X values are clamped to 0..AG_dLunghezza and Y values to
		/// 0..AG_dAltezza. A source edge lying on these limits, or on zero, makes the layout take a
		/// trim allowance instead of a blade.
		/// </summary>
		public double	AG_dLunghezza;
		public double	AG_dAltezza;
		/// <summary>
		/// Fallback that CercaTaglio compares with the queried coordinate when no earlier Pretaglio
		/// record exists.
		/// </summary>
		public double	AG_dPretaglio;
		public double	AG_dLongitudinale;
		public double	AG_dSpessore;
		public string	AG_sRifiloPretaglio;
		public string	AG_sRifiloLongitudinale;
		public string	AG_sRifiloTrasversale;
		public string	AG_sRifiloZeta;
		public string	AG_sSpessoreLama;
		/// <summary>
		/// Zero packs transverse pieces against the source's right edge and longitudinal pieces
		/// against its lower edge. Any other value uses the mirrored tail layout, which packs
		/// against the left and upper edges. ManageCutting5 reacts only to 0 and 1.
		/// </summary>
		public int		AG_nRifiloCoda;
		/// <summary>
		/// AG_nTagli and AG_dQuote give the cut count and the combined size that the tail layout
		/// packs against the edge. AG_nTagli equal to _rep also switches on the extra blade in the
		/// residue and, in the tail layout, the final trim strip.
		/// </summary>
		public int		AG_nTagli;
		/// <summary>
		/// Totals used by the tail layout's closing residue, which starts at edge + AG_dQuoteTot +
		/// blade × AG_nTagliTot + the type's trim.
		/// </summary>
		public int		AG_nTagliTot;
		public double	AG_dQuote;
		public double	AG_dQuoteTot;
		/// <summary>
		/// Reference pieces for the tail layout's closing residue. When no graft is pending, the
		/// residue bounds come from _pieceRifiloCodaX (transverse) or _pieceRifiloCodaY
		/// (longitudinal), so they must be non-null on that path.
		/// </summary>
		Piece			_pieceRifiloCodaX;
		Piece			_pieceRifiloCodaY;
		/// <summary>
		/// Non-zero only for the stand-up layout's split kerf. The first kerf segment then reaches
		/// zeta trim + AG_dQuotaZeta + one blade above the piece's lower edge.
		/// </summary>
		public double	AG_dQuotaZeta;
		#endregion

		#region Internal Variables
		/// <summary>
		/// Pezzi disponibili
		/// </summary>
		internal List<Piece>	PieceOk
			{
				// Returns the live list, not a copy. The ManageDump constructors of a following
				// record read this list as their source pieces.
				get {return _pieceOk;}
			}
		/// <summary>
		/// Residua
		/// </summary>
		internal List<Piece>	Residue
			{
				// Live list. For a record built with ManageDump false, this is the same object as
				// the previous record's Residue, so additions through either record show up in
				// both.
				get {return _residue;}
			}
		/// <summary>
		/// SOLCHI
		/// </summary>
		internal List<Piece>	PieceSolchi
			{
				// The groove, window, trim and kerf getters all return the live lists that the
				// layout methods append to.
				get {return _pieceSolchi;}
			}
		/// <summary>
		/// FINESTRE
		/// </summary>
		internal List<Piece>	PieceFinestre
			{
				get {return _pieceFinestre;}
			}
		/// <summary>
		/// RIFILI
		/// </summary>
		internal List<Piece>	PieceRifili
			{
				get {return _pieceRifili;}
			}
		/// <summary>
		/// TAGLI
		/// </summary>
		internal List<Piece>	PieceTagli
			{
				get {return _pieceTagli;}
			}
		internal Piece		PieceRifiloCodaX
			{
				// Reference piece stored at construction; it is null when the caller passed null.
				get {return _pieceRifiloCodaX;}
			}
		internal Piece		PieceRifiloCodaY
			{
				get {return _pieceRifiloCodaY;}
			}
		#endregion
		#endregion

		#region Properties
		/// <summary>
		/// Codice identificativo della riga
		/// </summary>
		public int IdRow
		{
			get
			{ return _idRow; }
		}
		/// <summary>
		/// Codice di programma composto con indice prescelto
		/// </summary>
		public string sID
		{
			// Empty for raw rows, and also for the null-tolerant constructors when no OrigRecord
			// is given.
			get
			{ return _sID; }
		}
		/// <summary>
		/// Codice divisione dalla Tabella
		/// </summary>
		public string sIDOk
		{
			get
			{ return _sIDOk; }
		}
		/// <summary>
		/// Tipo di Taglio
		/// </summary>
		public CuttingType CutType
		{
			// CercaTaglio reads other records' _cuttingType field directly; derived constructors
			// copy it through this property.
			get
			{ return _cuttingType; }
		}
		/// <summary>
		/// Quota Taglio
		/// </summary>
		public double PrgQuote
		{
			get
			{ return _quote; }
		}
		/// <summary>
		/// Quantità ripetizioni
		/// </summary>
		public int Rep
		{
			get
			{ return _rep; }
		}
		/// <summary>
		/// HighLight per pezzi Ok
		/// </summary>
		internal bool HighLight
		{
			// Write-only setter that pushes the value to every piece in PieceOk. Pieces in the
			// other lists keep their own highlight state.
			set
			{
				foreach (var _Piece in PieceOk)
				{
					_Piece.HighLight = value;
				}
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Field initialisers run before any constructor body, so every record, including one from
		/// the parameterless constructor, starts with six empty lists. Layout methods only append
		/// to them, except that the residue list can be replaced by the previous record's.
		/// </summary>
		List<Piece>				_residue		= new List<Piece>();
		List<Piece>				_pieceOk		= new List<Piece>();
		List<Piece>				_pieceSolchi	= new List<Piece>();
		List<Piece>				_pieceFinestre	= new List<Piece>();
		List<Piece>				_pieceRifili	= new List<Piece>();
		List<Piece>				_pieceTagli		= new List<Piece>();
		/// <summary>
		/// Created by every constructor except the parameterless one. The layout calls
		/// Funzioni.Uguale with a 0.001 tolerance argument for its coordinate comparisons.
		/// </summary>
		public FunzioniGlobali	Funzioni;
		/// <summary>
		/// Leaves every field at its default: Funzioni is null, the lists are empty and all
		/// geometry is zero.
		/// </summary>
		internal MxRecord() { }
		/// <summary>
		/// Raw row without groove, window or label data. Stores identity, cut type, size,
		/// repetitions and the tail-layout totals, zeroes all geometry, and computes no pieces.
		/// </summary>
		internal MxRecord(int Id, CuttingType Type, double Quote, int Rep, string sIDOk5, 
							int nRifiloCoda, int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							ref Piece PieceRifiloCodaX, ref Piece PieceRifiloCodaY)
		{
			Funzioni	= new FunzioniGlobali();

			_idRow		= Id;
			//
			_nTrasversale = 0;
			_sID		= "";
			_sIDOk		= sIDOk5;
			_cuttingType= Type;
			_quote		= Quote;
			_rep		= Rep;
			nSolco		= 0;
			//
			nFinestra	= 0;
			nEtichetta	= 0;

			bOrient		= 0;				// ARRAY ORIENZA.0 ORIZZONTALE 1 VERTICALE
			dQIn		= 0.0;				// ARRAY QUOTA INIZIALE
			dQFin		= 0.0;				// ARRAY QUOTA FINALE
			dQBaseT		= 0.0;				// ARRAY QUOTA BASE DI TAGLIO
			dProf		= 0.0;				// ARRAY PROFONDITA'
			dLarg		= 0.0;				// ARRAY LARGHEZZA
			dAlt		= 0.0;				// ARRAY ALTEZZA
			bInterr		= 0;				// ARRAY DA ESEGUIRE =1 SOLCO STATUS	
			dCorrez		= 0.0;				// ARRAY DELTA QUOTA
			dDistanza	= 0.0;				// ARRAY DISTANZA INTER RIPETIZIONE
			nRipetizioni= 0;				// ARRAY NUMERO RIPETIZIONI
			nRecord		= 0;				// ARRAY NUMERO TOTALE RECORD
			dLungBox	= 0.0;				// ARRAY DIMENSIONE TAVOLA SULLE X
			dAltBox		= 0.0;				// ARRAY DIMENSIONE TAVOLA SULLE Y
			dOffsetSx	= 0.0;				// ARRAY OFFSET INIZIO TAVOLA
			dOffsetDx	= 0.0;				// ARRAY OFFSET FINE TAVOLA
			bAutoCorrez	= 0;				// ARRAY USO AUTOCORREZIONE SOLCO

			bCentraOriz	= false;
			bCentraVert	= false;

			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			// Stores the references passed in. Piece is assigned through a foreach variable in
			// HighLight, so it is a reference type, and later changes made through the caller's
			// objects are visible here.
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
		}

		/// <summary>
		/// Costruttore Dati Solco
		/// </summary>
		internal MxRecord(	int Id, CuttingType Type, double Quote, int Rep, 
							string sIDOk5, 
							int nSolco5,				// identificativo del ciclo di registrazioni											
							byte bOrient5,				// 0 ORIZZONTALE 1 VERTICALE
							double dQIn5,				// QUOTA INIZIALE	
							double dQFin5,				// QUOTA FINALE
							double dQBaseT5,			// QUOTA BASE DI TAGLIO
							double dProf5,				// PROFONDITA'	
							double dLarg5,				// LARGHEZZA
							byte bInterr5,				// DA ESEGUIRE =1
							double dCorrez5,			// DELTA QUOTA
							double dDistanza5,			// DISTANZA INTER RIPETIZIONE
							int nRipetizioni5,			// NUMERO RIPETIZIONI
							int nRecord5,				// NUMERO TOTALE RECORD
							double dLungBox5,
							double dAltBox5,
							double dOffsetSx5,
							double dOffsetDx5,
							byte bAutoCorrez5,			// USO AUTOCORREZIONE SOLCO	
							ref ArrayList aRecord,
							int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							ref Piece PieceRifiloCodaX, ref Piece PieceRifiloCodaY)
		{
			// Groove row. Stores the groove summary fields and copies the groove definitions from
			// aRecord; no pieces are computed here.
			Funzioni	= new FunzioniGlobali();

			_idRow		= Id;
			//
			_nTrasversale = 0;
			_sID		= "";
			_sIDOk		= sIDOk5;
			_cuttingType= Type;
			_quote		= Quote;
			_rep		= Rep;
			//
			nSolco	    = nSolco5;
			bOrient		= bOrient5;
			dQIn		= dQIn5;
			dQFin		= dQFin5;
			dQBaseT		= dQBaseT5;
			dProf		= dProf5;
			dLarg		= dLarg5;
			bInterr		= bInterr5;
			dCorrez		= dCorrez5;
			dDistanza	= dDistanza5;
			nRipetizioni= nRipetizioni5;
			nRecord		= nRecord5;
			dLungBox	= dLungBox5;
			dAltBox		= dAltBox5;
			dOffsetSx	= dOffsetSx5;
			dOffsetDx	= dOffsetDx5;
			bAutoCorrez	= bAutoCorrez5;
			//
			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			if (AG_aRecord != null)
			{
				AG_aRecord.Clear();
			}
			// A null aRecord leaves AG_aRecord null. Otherwise a new ArrayList receives each
			// element of aRecord after a cast to frmInsSolchi.stRecord, so an element of another
			// type throws InvalidCastException.
			if (aRecord != null)
			{
				AG_aRecord = new ArrayList();
				for (int i = 0; i < aRecord.Count; i++)
				{
					frmInsSolchi.stRecord	var = (frmInsSolchi.stRecord)aRecord[i];
					AG_aRecord.Add(var);
				}
			}
		}

		/// <summary>
		/// Costruttore Dati Solco
		/// </summary>
		internal MxRecord(	int Id, CuttingType Type, double Quote, int Rep, 
							string sIDOk5, 
							int nSolco5,				// identificativo del ciclo di registrazioni											
							byte bOrient5,				// 0 ORIZZONTALE 1 VERTICALE
							double dQIn5,				// QUOTA INIZIALE	
							double dQFin5,				// QUOTA FINALE
							double dQBaseT5,			// QUOTA BASE DI TAGLIO
							double dProf5,				// PROFONDITA'	
							double dLarg5,				// LARGHEZZA
							byte bInterr5,				// DA ESEGUIRE =1
							double dCorrez5,			// DELTA QUOTA
							double dDistanza5,			// DISTANZA INTER RIPETIZIONE
							int nRipetizioni5,			// NUMERO RIPETIZIONI
							int nRecord5,				// NUMERO TOTALE RECORD
							double dLungBox5,
							double dAltBox5,
							double dOffsetSx5,
							double dOffsetDx5,
							byte bAutoCorrez5,			// USO AUTOCORREZIONE SOLCO	
							ref ArrayList aRecord,
							string sEtiCodice5,			// Solo per FW2015: Codice Etichetta Pezzo
							string sEtiId5,				// Solo per FW2015: Id univoco del Pezzo
							int nEtiRip5,				// Solo per FW2015: N. ripetizioni Pezzo
							ref ArrayList aLabel,
							int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							ref Piece PieceRifiloCodaX, ref Piece PieceRifiloCodaY)
		{
			// Groove-and-label row. Works like the groove constructor, also stores the label code,
			// id and repeat count with nEtichetta forced to 1, and copies the label list.
			Funzioni	= new FunzioniGlobali();

			_idRow		= Id;
			//
			_nTrasversale = 0;
			_sID		= "";
			_sIDOk		= sIDOk5;
			_cuttingType= Type;
			_quote		= Quote;
			_rep		= Rep;
			//
			nSolco	    = nSolco5;
			bOrient		= bOrient5;
			dQIn		= dQIn5;
			dQFin		= dQFin5;
			dQBaseT		= dQBaseT5;
			dProf		= dProf5;
			dLarg		= dLarg5;
			bInterr		= bInterr5;
			dCorrez		= dCorrez5;
			dDistanza	= dDistanza5;
			nRipetizioni= nRipetizioni5;
			nRecord		= nRecord5;
			dLungBox	= dLungBox5;
			dAltBox		= dAltBox5;
			dOffsetSx	= dOffsetSx5;
			dOffsetDx	= dOffsetDx5;
			bAutoCorrez	= bAutoCorrez5;
			//
			nEtichetta	= 1;
			sEtiCodice	= sEtiCodice5;
			sEtiId		= sEtiId5;
			nEtiRip		= nEtiRip5;
			//
			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			if (AG_aRecord != null)
			{
				AG_aRecord.Clear();
			}
			if (aRecord != null)
			{
				AG_aRecord = new ArrayList();
				for (int i = 0; i < aRecord.Count; i++)
				{
					frmInsSolchi.stRecord	var = (frmInsSolchi.stRecord)aRecord[i];
					AG_aRecord.Add(var);
				}
			}
			//
			if (AG_aLabel != null)
			{
				AG_aLabel.Clear();
			}
			// Same copying rule as for grooves, with each element cast to Editor.stEtichetta.
			if (aLabel != null)
			{
				AG_aLabel = new ArrayList();
				for (int i = 0; i < aLabel.Count; i++)
				{
					Editor.stEtichetta	var = (Editor.stEtichetta)aLabel[i];
					AG_aLabel.Add(var);
				}
			}
		}

		/// <summary>
		/// Costruttore Dati Finestra
		/// </summary>
		internal MxRecord(	int Id, CuttingType Type, double Quote, int Rep, 
							string sIDOk5, 
							int nFinestra5,
							double dQIn5,
							double dQFin5,
							double dQBaseT5,
							double dAlt5,
							double dCorrez5,
							bool bCentraOriz5,
							bool bCentraVert5,
							double dLungBox5,
							double dAltBox5,
							byte bAutoCorrez5,
							int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							ref Piece PieceRifiloCodaX, ref Piece PieceRifiloCodaY)
		{
			// Window row. Stores window offsets, height, correction, centring flags and box size;
			// nSolco stays 0, so a later layout produces only window geometry for it.
			Funzioni	= new FunzioniGlobali();

			_idRow		= Id;
			//
			_nTrasversale = 0;
			_sID		= "";
			_sIDOk		= sIDOk5;
			_cuttingType= Type;
			_quote		= Quote;
			_rep		= Rep;
			//
			nFinestra	= nFinestra5;
			dQIn		= dQIn5;
			dQFin		= dQFin5;
			dQBaseT		= dQBaseT5;
			dAlt		= dAlt5;
			dCorrez		= dCorrez5;
			bCentraOriz	= bCentraOriz5;
			bCentraVert	= bCentraVert5;
			dLungBox	= dLungBox5;
			dAltBox		= dAltBox5;
			bAutoCorrez = bAutoCorrez5;
			//
			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
		}

		/// <summary>
		/// Costruttore Dati Finestra
		/// </summary>
		internal MxRecord(	int Id, CuttingType Type, double Quote, int Rep, 
							string sIDOk5, 
							int nFinestra5,
							double dQIn5,
							double dQFin5,
							double dQBaseT5,
							double dAlt5,
							double dCorrez5,
							bool bCentraOriz5,
							bool bCentraVert5,
							double dLungBox5,
							double dAltBox5,
							byte bAutoCorrez5,
							string sEtiCodice5,			// Solo per FW2015: Codice Etichetta Pezzo
							string sEtiId5,				// Solo per FW2015: Id univoco del Pezzo
							int nEtiRip5,				// Solo per FW2015: N. ripetizioni Pezzo
							ref ArrayList aLabel,
							int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							ref Piece PieceRifiloCodaX, ref Piece PieceRifiloCodaY)
		{
			// Window-and-label row. Same as the window constructor plus label data, with
			// nEtichetta forced to 1 and the label list copied.
			Funzioni	= new FunzioniGlobali();

			_idRow		= Id;
			//
			_nTrasversale = 0;
			_sID		= "";
			_sIDOk		= sIDOk5;
			_cuttingType= Type;
			_quote		= Quote;
			_rep		= Rep;
			//
			nFinestra	= nFinestra5;
			dQIn		= dQIn5;
			dQFin		= dQFin5;
			dQBaseT		= dQBaseT5;
			dAlt		= dAlt5;
			dCorrez		= dCorrez5;
			bCentraOriz	= bCentraOriz5;
			bCentraVert	= bCentraVert5;
			dLungBox	= dLungBox5;
			dAltBox		= dAltBox5;
			bAutoCorrez = bAutoCorrez5;
			//
			nEtichetta	= 1;
			sEtiCodice	= sEtiCodice5;
			sEtiId		= sEtiId5;
			nEtiRip		= nEtiRip5;
			//
			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			if (AG_aLabel != null)
			{
				AG_aLabel.Clear();
			}
			if (aLabel != null)
			{
				AG_aLabel = new ArrayList();
				for (int i = 0; i < aLabel.Count; i++)
				{
					Editor.stEtichetta	var = (Editor.stEtichetta)aLabel[i];
					AG_aLabel.Add(var);
				}
			}
		}
		/// <summary>
		/// Costruttore Dati Etichetta
		/// </summary>
		internal MxRecord(	int Id, CuttingType Type, double Quote, int Rep, 
							string sIDOk5, 
							string sEtiCodice5,			// Solo per FW2015: Codice Etichetta Pezzo
							string sEtiId5,				// Solo per FW2015: Id univoco del Pezzo
							int nEtiRip5,				// Solo per FW2015: N. ripetizioni Pezzo
							ref ArrayList aLabel,
							int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							ref Piece PieceRifiloCodaX, ref Piece PieceRifiloCodaY)
		{
			// Label-only row. Geometry stays zero and nSolco and nFinestra stay 0, so no layout
			// method would draw anything for it.
			Funzioni	= new FunzioniGlobali();

			_idRow		= Id;
			//
			_nTrasversale = 0;
			_sID		= "";
			_sIDOk		= sIDOk5;
			_cuttingType= Type;
			_quote		= Quote;
			_rep		= Rep;
			//
			nEtichetta	= 1;
			sEtiCodice	= sEtiCodice5;
			sEtiId		= sEtiId5;
			nEtiRip		= nEtiRip5;
			//
			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			if (AG_aLabel != null)
			{
				AG_aLabel.Clear();
			}
			if (aLabel != null)
			{
				AG_aLabel = new ArrayList();
				for (int i = 0; i < aLabel.Count; i++)
				{
					Editor.stEtichetta	var = (Editor.stEtichetta)aLabel[i];
					AG_aLabel.Add(var);
				}
			}
		}


		/// <summary>
		/// Derives a record from OrigRecord and lays it out on one source piece. Copies
		/// OrigRecord's identity, cut data, groove and window settings and lists, stores panel
		/// size, trims and colours, then calls ManageCutting(OrigPiece, 1, 1, true, ...), so a
		/// residue is always computed. OrigRecord and OrigPiece must be non-null. AG_listaTagli
		/// must hold at least AG_nIndiceTagli records, and must be non-empty when a tail or
		/// stand-up search for a Pretaglio runs.
		/// </summary>
		internal MxRecord(MxRecord OrigRecord, MxRecord Prev,
							List<MxRecord> listaTagli, int nIndiceTagli, 
							string sID, double dLunghezza, double dAltezza, double dSpessore, 
							double dPretaglio, double dLongitudinale,
							string sRifiloPretaglio, string sRifiloLongitudinale,
							string sRifiloTrasversale, string sRifiloZeta,
							string sSpessoreLama, int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							Piece PieceRifiloCodaX, Piece PieceRifiloCodaY,
							Color PDC, Color PDEC, Color PDFC, Color PDHC,
							Color POKC, Color POKEC, Color POKFC, Color POKHC,
							Color POKSC, Color POKSEC, Color POKSHC,
							Color POKFINC, Color POKFINEC, Color POKFINHC,
							Color POKRIFC, Color POKRIFEC, Color POKRIFHC,
							Piece OrigPiece)
		{
			//
			Funzioni	= new FunzioniGlobali();
			_prev		= Prev;
			// Identity and cut parameters come from OrigRecord's properties, so the new record
			// repeats the source row's _quote and _rep.
			_idRow		= OrigRecord.IdRow;
			_nTrasversale = 0;
			_sID		= sID;
			_sIDOk		= OrigRecord.sIDOk;
			_cuttingType= OrigRecord.CutType;
			_quote		= OrigRecord.PrgQuote;
			_rep		= OrigRecord.Rep;
			AG_dLunghezza	= dLunghezza;
			AG_dAltezza		= dAltezza ;
			AG_dPretaglio	= dPretaglio ;
			AG_dLongitudinale= dLongitudinale;
			AG_dSpessore	= dSpessore;
			// Stored by reference. The layout call at the end of this constructor reads whatever
			// the list holds at that moment.
			AG_listaTagli	= listaTagli;
			AG_nIndiceTagli	= nIndiceTagli;
			AG_sRifiloPretaglio		 = sRifiloPretaglio;
			AG_sRifiloLongitudinale  = sRifiloLongitudinale;
			AG_sRifiloTrasversale	 = sRifiloTrasversale;
			AG_sRifiloZeta			 = sRifiloZeta;
			AG_sSpessoreLama		 = sSpessoreLama;
			//
			nSolco		= OrigRecord.nSolco;
			//
			nFinestra	= OrigRecord.nFinestra;
			nEtichetta	= OrigRecord.nEtichetta;

			bOrient		= OrigRecord.bOrient;			// ARRAY ORIENZA.0 ORIZZONTALE 1 VERTICALE
			dQIn		= OrigRecord.dQIn;				// ARRAY QUOTA INIZIALE
			dQFin		= OrigRecord.dQFin;				// ARRAY QUOTA FINALE
			dQBaseT		= OrigRecord.dQBaseT;			// ARRAY QUOTA BASE DI TAGLIO
			dProf		= OrigRecord.dProf;				// ARRAY PROFONDITA'
			dLarg		= OrigRecord.dLarg;				// ARRAY LARGHEZZA
			dAlt		= OrigRecord.dAlt;				// ARRAY ALTEZZA
			bInterr		= OrigRecord.bInterr;			// ARRAY DA ESEGUIRE =1 SOLCO STATUS	
			dCorrez		= OrigRecord.dCorrez;			// ARRAY DELTA QUOTA
			dDistanza	= OrigRecord.dDistanza;			// ARRAY DISTANZA INTER RIPETIZIONE
			nRipetizioni= OrigRecord.nRipetizioni;		// ARRAY NUMERO RIPETIZIONI
			nRecord		= OrigRecord.nRecord;			// ARRAY NUMERO TOTALE RECORD
			dLungBox	= OrigRecord.dLungBox;			// ARRAY DIMENSIONE TAVOLA SULLE X
			dAltBox		= OrigRecord.dAltBox;			// ARRAY DIMENSIONE TAVOLA SULLE Y
			dOffsetSx	= OrigRecord.dOffsetSx;			// ARRAY OFFSET INIZIO TAVOLA
			dOffsetDx	= OrigRecord.dOffsetDx;			// ARRAY OFFSET FINE TAVOLA
			bAutoCorrez	= OrigRecord.bAutoCorrez;		// ARRAY USO AUTOCORREZIONE SOLCO

			bCentraOriz	= OrigRecord.bCentraOriz;
			bCentraVert	= OrigRecord.bCentraVert;

			sEtiCodice	= OrigRecord.sEtiCodice;
			sEtiId		= OrigRecord.sEtiId;
			nEtiRip		= OrigRecord.nEtiRip;

			// Reset here and recomputed by the layout call at the end of the constructor.
			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			if (AG_aRecord != null)
			{
				AG_aRecord.Clear();
			}
			if (OrigRecord.AG_aRecord != null)
			{
				AG_aRecord = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aRecord.Count; i++)
				{
					frmInsSolchi.stRecord	var = (frmInsSolchi.stRecord)OrigRecord.AG_aRecord[i];
					AG_aRecord.Add(var);
				}
			}
			if (AG_aLabel != null)
			{
				AG_aLabel.Clear();
			}
			if (OrigRecord.AG_aLabel != null)
			{
				AG_aLabel = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aLabel.Count; i++)
				{
					Editor.stEtichetta	var = (Editor.stEtichetta)OrigRecord.AG_aLabel[i];
					AG_aLabel.Add(var);
				}
			}
			//
			_pieceDumpColor		= PDC;
			_pieceDumpEdgeColor	= PDEC;
			_pieceDumpFontColor	= PDFC;
			_pieceDumpHighlightColor	= PDHC;
			_pieceOkColor		= POKC;
			_pieceOkEdgeColor	= POKEC;
			_pieceOkFontColor	= POKFC;
			_pieceOkHighlightColor	= POKHC;
			_pieceSolchiOkColor		= POKSC;
			_pieceSolchiOkEdgeColor	= POKSEC;
			_pieceSolchiOkHighlightColor	= POKSHC;
			_pieceFinestreOkColor		= POKFINC;
			_pieceFinestreOkEdgeColor	= POKFINEC;
			_pieceFinestreOkHighlightColor	= POKFINHC;
			_pieceRifiliOkColor		= POKRIFC;
			_pieceRifiliOkEdgeColor	= POKRIFEC;
			_pieceRifiliOkHighlightColor	= POKRIFHC;
			// Kerf pieces use POKEC for fill, edge and highlight alike.
			_pieceTagliOkColor		= POKEC;
			_pieceTagliOkEdgeColor	= POKEC;
			_pieceTagliOkHighlightColor	= POKEC;
			//
			bResiduo	= false;
			//
			bool			bInnesto	= false;
			// Graft state is passed by reference to the layout. With nRipeti 1, the graft check in
			// the tail residue step is skipped, so these values stay false and 0 and are then
			// discarded.
			double			dInnesto	= 0.0;
			//
			ManageCutting(OrigPiece, 1, 1, true, ref bInnesto, ref dInnesto);
		}

		/// <summary>
		/// Same as the previous derived constructor, and also stores dQuotaZeta in AG_dQuotaZeta
		/// before layout. The stand-up transverse kerf uses that value to split each kerf into two
		/// pieces.
		/// </summary>
		internal MxRecord(MxRecord OrigRecord, MxRecord Prev,
							List<MxRecord> listaTagli, int nIndiceTagli, 
							string sID, double dLunghezza, double dAltezza, double dSpessore, 
							double dPretaglio, double dLongitudinale,
							string sRifiloPretaglio, string sRifiloLongitudinale,
							string sRifiloTrasversale, string sRifiloZeta,
							string sSpessoreLama, int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							Piece PieceRifiloCodaX, Piece PieceRifiloCodaY,
							double dQuotaZeta,
							Color PDC, Color PDEC, Color PDFC, Color PDHC,
							Color POKC, Color POKEC, Color POKFC, Color POKHC,
							Color POKSC, Color POKSEC, Color POKSHC,
							Color POKFINC, Color POKFINEC, Color POKFINHC,
							Color POKRIFC, Color POKRIFEC, Color POKRIFHC,
							Piece OrigPiece)
		{
			//
			Funzioni	= new FunzioniGlobali();
			_prev		= Prev;
			_idRow		= OrigRecord.IdRow;
			_nTrasversale = 0;
			_sID		= sID;
			_sIDOk		= OrigRecord.sIDOk;
			_cuttingType= OrigRecord.CutType;
			_quote		= OrigRecord.PrgQuote;
			_rep		= OrigRecord.Rep;
			AG_dLunghezza	= dLunghezza;
			AG_dAltezza		= dAltezza ;
			AG_dPretaglio	= dPretaglio ;
			AG_dLongitudinale= dLongitudinale ;
			AG_dSpessore	= dSpessore;
			AG_listaTagli	= listaTagli;
			AG_nIndiceTagli	= nIndiceTagli;
			AG_sRifiloPretaglio		 = sRifiloPretaglio;
			AG_sRifiloLongitudinale  = sRifiloLongitudinale;
			AG_sRifiloTrasversale	 = sRifiloTrasversale;
			AG_sRifiloZeta			 = sRifiloZeta;
			AG_sSpessoreLama		 = sSpessoreLama;
			//
			nSolco		= OrigRecord.nSolco;
			//
			nFinestra	= OrigRecord.nFinestra;
			nEtichetta	= OrigRecord.nEtichetta;

			bOrient		= OrigRecord.bOrient;			// ARRAY ORIENZA.0 ORIZZONTALE 1 VERTICALE
			dQIn		= OrigRecord.dQIn;				// ARRAY QUOTA INIZIALE
			dQFin		= OrigRecord.dQFin;				// ARRAY QUOTA FINALE
			dQBaseT		= OrigRecord.dQBaseT;			// ARRAY QUOTA BASE DI TAGLIO
			dProf		= OrigRecord.dProf;				// ARRAY PROFONDITA'
			dLarg		= OrigRecord.dLarg;				// ARRAY LARGHEZZA
			dAlt		= OrigRecord.dAlt;				// ARRAY ALTEZZA
			bInterr		= OrigRecord.bInterr;			// ARRAY DA ESEGUIRE =1 SOLCO STATUS	
			dCorrez		= OrigRecord.dCorrez;			// ARRAY DELTA QUOTA
			dDistanza	= OrigRecord.dDistanza;			// ARRAY DISTANZA INTER RIPETIZIONE
			nRipetizioni= OrigRecord.nRipetizioni;		// ARRAY NUMERO RIPETIZIONI
			nRecord		= OrigRecord.nRecord;			// ARRAY NUMERO TOTALE RECORD
			dLungBox	= OrigRecord.dLungBox;			// ARRAY DIMENSIONE TAVOLA SULLE X
			dAltBox		= OrigRecord.dAltBox;			// ARRAY DIMENSIONE TAVOLA SULLE Y
			dOffsetSx	= OrigRecord.dOffsetSx;			// ARRAY OFFSET INIZIO TAVOLA
			dOffsetDx	= OrigRecord.dOffsetDx;			// ARRAY OFFSET FINE TAVOLA
			bAutoCorrez	= OrigRecord.bAutoCorrez;		// ARRAY USO AUTOCORREZIONE SOLCO

			bCentraOriz	= OrigRecord.bCentraOriz;
			bCentraVert	= OrigRecord.bCentraVert;

			sEtiCodice	= OrigRecord.sEtiCodice;
			sEtiId		= OrigRecord.sEtiId;
			nEtiRip		= OrigRecord.nEtiRip;

			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			AG_dQuotaZeta	= dQuotaZeta;
			//
			if (AG_aRecord != null)
			{
				AG_aRecord.Clear();
			}
			if (OrigRecord.AG_aRecord != null)
			{
				AG_aRecord = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aRecord.Count; i++)
				{
					frmInsSolchi.stRecord	var = (frmInsSolchi.stRecord)OrigRecord.AG_aRecord[i];
					AG_aRecord.Add(var);
				}
			}
			if (AG_aLabel != null)
			{
				AG_aLabel.Clear();
			}
			if (OrigRecord.AG_aLabel != null)
			{
				AG_aLabel = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aLabel.Count; i++)
				{
					Editor.stEtichetta	var = (Editor.stEtichetta)OrigRecord.AG_aLabel[i];
					AG_aLabel.Add(var);
				}
			}
			//
			_pieceDumpColor		= PDC;
			_pieceDumpEdgeColor	= PDEC;
			_pieceDumpFontColor	= PDFC;
			_pieceDumpHighlightColor	= PDHC;
			_pieceOkColor		= POKC;
			_pieceOkEdgeColor	= POKEC;
			_pieceOkFontColor	= POKFC;
			_pieceOkHighlightColor	= POKHC;
			_pieceSolchiOkColor		= POKSC;
			_pieceSolchiOkEdgeColor	= POKSEC;
			_pieceSolchiOkHighlightColor	= POKSHC;
			_pieceFinestreOkColor		= POKFINC;
			_pieceFinestreOkEdgeColor	= POKFINEC;
			_pieceFinestreOkHighlightColor	= POKFINHC;
			_pieceRifiliOkColor		= POKRIFC;
			_pieceRifiliOkEdgeColor	= POKRIFEC;
			_pieceRifiliOkHighlightColor	= POKRIFHC;
			_pieceTagliOkColor		= POKEC;
			_pieceTagliOkEdgeColor	= POKEC;
			_pieceTagliOkHighlightColor	= POKEC;
			//
			bResiduo	= false;
			//
			bool			bInnesto	= false;
			double			dInnesto	= 0.0;
			//
			ManageCutting(OrigPiece, 1, 1, true, ref bInnesto, ref dInnesto);
		}

		/// <summary>
		/// Derived record laid out over a list of source pieces. Fields are copied as in the
		/// single-piece form, and bResiduo becomes true when Prev is given.
		/// ManageCutting(OrigPiece, true) then processes each source in turn, adds one residue per
		/// source, and shares the graft state between sources.
		/// </summary>
		internal MxRecord(MxRecord OrigRecord, MxRecord Prev,
							List<MxRecord> listaTagli, int nIndiceTagli, 
							string sID, double dLunghezza, double dAltezza, double dSpessore, 
							double dPretaglio, double dLongitudinale,
							string sRifiloPretaglio, string sRifiloLongitudinale,
							string sRifiloTrasversale, string sRifiloZeta,
							string sSpessoreLama, int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							Piece PieceRifiloCodaX, Piece PieceRifiloCodaY,
							Color PDC, Color PDEC, Color PDFC, Color PDHC,
							Color POKC, Color POKEC, Color POKFC, Color POKHC,
							Color POKSC, Color POKSEC, Color POKSHC,
							Color POKFINC, Color POKFINEC, Color POKFINHC,
							Color POKRIFC, Color POKRIFEC, Color POKRIFHC,
							List<Piece> OrigPiece)
		{
			//
			Funzioni	= new FunzioniGlobali();
			_prev		= Prev;
			_idRow		= OrigRecord.IdRow;
			_nTrasversale = 0;
			_sID		= sID;
			_sIDOk		= OrigRecord.sIDOk;
			_cuttingType= OrigRecord.CutType;
			_quote		= OrigRecord.PrgQuote;
			_rep		= OrigRecord.Rep;
			AG_dLunghezza	= dLunghezza;
			AG_dAltezza		= dAltezza ;
			AG_dPretaglio	= dPretaglio ;
			AG_dLongitudinale= dLongitudinale ;
			AG_dSpessore	= dSpessore;
			AG_listaTagli	= listaTagli;
			AG_nIndiceTagli	= nIndiceTagli;
			AG_sRifiloPretaglio		 = sRifiloPretaglio;
			AG_sRifiloLongitudinale  = sRifiloLongitudinale;
			AG_sRifiloTrasversale	 = sRifiloTrasversale;
			AG_sRifiloZeta			 = sRifiloZeta;
			AG_sSpessoreLama		 = sSpessoreLama;
			//
			nSolco		= OrigRecord.nSolco;
			//
			nFinestra	= OrigRecord.nFinestra;
			nEtichetta	= OrigRecord.nEtichetta;

			bOrient		= OrigRecord.bOrient;			// ARRAY ORIENZA.0 ORIZZONTALE 1 VERTICALE
			dQIn		= OrigRecord.dQIn;				// ARRAY QUOTA INIZIALE
			dQFin		= OrigRecord.dQFin;				// ARRAY QUOTA FINALE
			dQBaseT		= OrigRecord.dQBaseT;			// ARRAY QUOTA BASE DI TAGLIO
			dProf		= OrigRecord.dProf;				// ARRAY PROFONDITA'
			dLarg		= OrigRecord.dLarg;				// ARRAY LARGHEZZA
			dAlt		= OrigRecord.dAlt;				// ARRAY ALTEZZA
			bInterr		= OrigRecord.bInterr;			// ARRAY DA ESEGUIRE =1 SOLCO STATUS	
			dCorrez		= OrigRecord.dCorrez;			// ARRAY DELTA QUOTA
			dDistanza	= OrigRecord.dDistanza;			// ARRAY DISTANZA INTER RIPETIZIONE
			nRipetizioni= OrigRecord.nRipetizioni;		// ARRAY NUMERO RIPETIZIONI
			nRecord		= OrigRecord.nRecord;			// ARRAY NUMERO TOTALE RECORD
			dLungBox	= OrigRecord.dLungBox;			// ARRAY DIMENSIONE TAVOLA SULLE X
			dAltBox		= OrigRecord.dAltBox;			// ARRAY DIMENSIONE TAVOLA SULLE Y
			dOffsetSx	= OrigRecord.dOffsetSx;			// ARRAY OFFSET INIZIO TAVOLA
			dOffsetDx	= OrigRecord.dOffsetDx;			// ARRAY OFFSET FINE TAVOLA
			bAutoCorrez	= OrigRecord.bAutoCorrez;		// ARRAY USO AUTOCORREZIONE SOLCO

			bCentraOriz	= OrigRecord.bCentraOriz;
			bCentraVert	= OrigRecord.bCentraVert;

			sEtiCodice	= OrigRecord.sEtiCodice;
			sEtiId		= OrigRecord.sEtiId;
			nEtiRip		= OrigRecord.nEtiRip;

			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			if (AG_aRecord != null)
			{
				AG_aRecord.Clear();
			}
			if (OrigRecord.AG_aRecord != null)
			{
				AG_aRecord = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aRecord.Count; i++)
				{
					frmInsSolchi.stRecord	var = (frmInsSolchi.stRecord)OrigRecord.AG_aRecord[i];
					AG_aRecord.Add(var);
				}
			}
			if (AG_aLabel != null)
			{
				AG_aLabel.Clear();
			}
			if (OrigRecord.AG_aLabel != null)
			{
				AG_aLabel = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aLabel.Count; i++)
				{
					Editor.stEtichetta	var = (Editor.stEtichetta)OrigRecord.AG_aLabel[i];
					AG_aLabel.Add(var);
				}
			}
			//
			_pieceDumpColor		= PDC;
			_pieceDumpEdgeColor	= PDEC;
			_pieceDumpFontColor	= PDFC;
			_pieceDumpHighlightColor	= PDHC;
			_pieceOkColor		= POKC;
			_pieceOkEdgeColor	= POKEC;
			_pieceOkFontColor	= POKFC;
			_pieceOkHighlightColor	= POKHC;
			_pieceSolchiOkColor		= POKSC;
			_pieceSolchiOkEdgeColor	= POKSEC;
			_pieceSolchiOkHighlightColor	= POKSHC;
			_pieceFinestreOkColor		= POKFINC;
			_pieceFinestreOkEdgeColor	= POKFINEC;
			_pieceFinestreOkHighlightColor	= POKFINHC;
			_pieceRifiliOkColor		= POKRIFC;
			_pieceRifiliOkEdgeColor	= POKRIFEC;
			_pieceRifiliOkHighlightColor	= POKRIFHC;
			_pieceTagliOkColor		= POKEC;
			_pieceTagliOkEdgeColor	= POKEC;
			_pieceTagliOkHighlightColor	= POKEC;
			//
			bResiduo	= false;
			if (Prev != null)
			{
				bResiduo	= true;
			}
			//
			ManageCutting(OrigPiece, true);
		}
		/// <summary>
		/// List-of-sources form that also stores AG_dQuotaZeta before layout.
		/// </summary>
		internal MxRecord(MxRecord OrigRecord, MxRecord Prev,
							List<MxRecord> listaTagli, int nIndiceTagli, 
							string sID, double dLunghezza, double dAltezza, double dSpessore, 
							double dPretaglio, double dLongitudinale,
							string sRifiloPretaglio, string sRifiloLongitudinale,
							string sRifiloTrasversale, string sRifiloZeta,
							string sSpessoreLama, int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							Piece PieceRifiloCodaX, Piece PieceRifiloCodaY, double dQuotaZeta,
							Color PDC, Color PDEC, Color PDFC, Color PDHC,
							Color POKC, Color POKEC, Color POKFC, Color POKHC,
							Color POKSC, Color POKSEC, Color POKSHC,
							Color POKFINC, Color POKFINEC, Color POKFINHC,
							Color POKRIFC, Color POKRIFEC, Color POKRIFHC,
							List<Piece> OrigPiece)
		{
			//
			Funzioni	= new FunzioniGlobali();
			_prev		= Prev;
			_idRow		= OrigRecord.IdRow;
			_nTrasversale = 0;
			_sID		= sID;
			_sIDOk		= OrigRecord.sIDOk;
			_cuttingType= OrigRecord.CutType;
			_quote		= OrigRecord.PrgQuote;
			_rep		= OrigRecord.Rep;
			AG_dLunghezza	= dLunghezza;
			AG_dAltezza		= dAltezza ;
			AG_dPretaglio	= dPretaglio ;
			AG_dLongitudinale= dLongitudinale;
			AG_dSpessore	= dSpessore;
			AG_listaTagli	= listaTagli;
			AG_nIndiceTagli	= nIndiceTagli;
			AG_sRifiloPretaglio		 = sRifiloPretaglio;
			AG_sRifiloLongitudinale  = sRifiloLongitudinale;
			AG_sRifiloTrasversale	 = sRifiloTrasversale;
			AG_sRifiloZeta			 = sRifiloZeta;
			AG_sSpessoreLama		 = sSpessoreLama;
			//
			nSolco		= OrigRecord.nSolco;
			//
			nFinestra	= OrigRecord.nFinestra;
			nEtichetta	= OrigRecord.nEtichetta;

			bOrient		= OrigRecord.bOrient;			// ARRAY ORIENZA.0 ORIZZONTALE 1 VERTICALE
			dQIn		= OrigRecord.dQIn;				// ARRAY QUOTA INIZIALE
			dQFin		= OrigRecord.dQFin;				// ARRAY QUOTA FINALE
			dQBaseT		= OrigRecord.dQBaseT;			// ARRAY QUOTA BASE DI TAGLIO
			dProf		= OrigRecord.dProf;				// ARRAY PROFONDITA'
			dLarg		= OrigRecord.dLarg;				// ARRAY LARGHEZZA
			dAlt		= OrigRecord.dAlt;				// ARRAY ALTEZZA
			bInterr		= OrigRecord.bInterr;			// ARRAY DA ESEGUIRE =1 SOLCO STATUS	
			dCorrez		= OrigRecord.dCorrez;			// ARRAY DELTA QUOTA
			dDistanza	= OrigRecord.dDistanza;			// ARRAY DISTANZA INTER RIPETIZIONE
			nRipetizioni= OrigRecord.nRipetizioni;		// ARRAY NUMERO RIPETIZIONI
			nRecord		= OrigRecord.nRecord;			// ARRAY NUMERO TOTALE RECORD
			dLungBox	= OrigRecord.dLungBox;			// ARRAY DIMENSIONE TAVOLA SULLE X
			dAltBox		= OrigRecord.dAltBox;			// ARRAY DIMENSIONE TAVOLA SULLE Y
			dOffsetSx	= OrigRecord.dOffsetSx;			// ARRAY OFFSET INIZIO TAVOLA
			dOffsetDx	= OrigRecord.dOffsetDx;			// ARRAY OFFSET FINE TAVOLA
			bAutoCorrez	= OrigRecord.bAutoCorrez;		// ARRAY USO AUTOCORREZIONE SOLCO

			bCentraOriz	= OrigRecord.bCentraOriz;
			bCentraVert	= OrigRecord.bCentraVert;

			sEtiCodice	= OrigRecord.sEtiCodice;
			sEtiId		= OrigRecord.sEtiId;
			nEtiRip		= OrigRecord.nEtiRip;

			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			AG_dQuotaZeta	= dQuotaZeta;
			//
			if (AG_aRecord != null)
			{
				AG_aRecord.Clear();
			}
			if (OrigRecord.AG_aRecord != null)
			{
				AG_aRecord = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aRecord.Count; i++)
				{
					frmInsSolchi.stRecord	var = (frmInsSolchi.stRecord)OrigRecord.AG_aRecord[i];
					AG_aRecord.Add(var);
				}
			}
			if (AG_aLabel != null)
			{
				AG_aLabel.Clear();
			}
			if (OrigRecord.AG_aLabel != null)
			{
				AG_aLabel = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aLabel.Count; i++)
				{
					Editor.stEtichetta	var = (Editor.stEtichetta)OrigRecord.AG_aLabel[i];
					AG_aLabel.Add(var);
				}
			}
			//
			_pieceDumpColor		= PDC;
			_pieceDumpEdgeColor	= PDEC;
			_pieceDumpFontColor	= PDFC;
			_pieceDumpHighlightColor	= PDHC;
			_pieceOkColor		= POKC;
			_pieceOkEdgeColor	= POKEC;
			_pieceOkFontColor	= POKFC;
			_pieceOkHighlightColor	= POKHC;
			_pieceSolchiOkColor		= POKSC;
			_pieceSolchiOkEdgeColor	= POKSEC;
			_pieceSolchiOkHighlightColor	= POKSHC;
			_pieceFinestreOkColor		= POKFINC;
			_pieceFinestreOkEdgeColor	= POKFINEC;
			_pieceFinestreOkHighlightColor	= POKFINHC;
			_pieceRifiliOkColor		= POKRIFC;
			_pieceRifiliOkEdgeColor	= POKRIFEC;
			_pieceRifiliOkHighlightColor	= POKRIFHC;
			_pieceTagliOkColor		= POKEC;
			_pieceTagliOkEdgeColor	= POKEC;
			_pieceTagliOkHighlightColor	= POKEC;
			//
			bResiduo	= false;
			if (Prev != null)
			{
				bResiduo	= true;
			}
			//
			ManageCutting(OrigPiece, true);
		}

		/// <summary>
		/// Derived record whose sources are Prev.PieceOk, so Prev must be non-null. Stores the
		/// nTrasversale level and the bTrasversaleNOSBReplica5 flag. With ManageDump false, no
		/// residue is computed and the record shares Prev's residue list.
		/// </summary>
		internal MxRecord(MxRecord OrigRecord, MxRecord Prev,
							List<MxRecord> listaTagli, int nIndiceTagli, int nTrasversale,
							string sID, double dLunghezza, double dAltezza, double dSpessore, 
							double dPretaglio, double dLongitudinale, bool bTrasversaleNOSBReplica5,
							string sRifiloPretaglio, string sRifiloLongitudinale,
							string sRifiloTrasversale, string sRifiloZeta,
							string sSpessoreLama, int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							Piece PieceRifiloCodaX, Piece PieceRifiloCodaY,
							Color PDC, Color PDEC, Color PDFC, Color PDHC,
							Color POKC, Color POKEC, Color POKFC, Color POKHC,
							Color POKSC, Color POKSEC, Color POKSHC,
							Color POKFINC, Color POKFINEC, Color POKFINHC,
							Color POKRIFC, Color POKRIFEC, Color POKRIFHC,
							bool ManageDump)
		{
			//
			Funzioni	= new FunzioniGlobali();
			_prev		= Prev;
			_idRow		= OrigRecord.IdRow;
			_nTrasversale	= nTrasversale;
			_sID		= sID;
			_sIDOk		= OrigRecord.sIDOk;
			_cuttingType= OrigRecord.CutType;
			_quote		= OrigRecord.PrgQuote;
			_rep		= OrigRecord.Rep;
			AG_dLunghezza	= dLunghezza;
			AG_dAltezza		= dAltezza ;
			AG_dPretaglio	= dPretaglio ;
			AG_dLongitudinale= dLongitudinale;
			AG_dSpessore	= dSpessore;
			AG_listaTagli	= listaTagli;
			AG_nIndiceTagli	= nIndiceTagli;
			AG_sRifiloPretaglio		 = sRifiloPretaglio;
			AG_sRifiloLongitudinale  = sRifiloLongitudinale;
			AG_sRifiloTrasversale	 = sRifiloTrasversale;
			AG_sRifiloZeta			 = sRifiloZeta;
			AG_sSpessoreLama		 = sSpessoreLama;
			//
			nSolco		= OrigRecord.nSolco;
			//
			nFinestra	= OrigRecord.nFinestra;
			nEtichetta	= OrigRecord.nEtichetta;

			bOrient		= OrigRecord.bOrient;			// ARRAY ORIENZA.0 ORIZZONTALE 1 VERTICALE
			dQIn		= OrigRecord.dQIn;				// ARRAY QUOTA INIZIALE
			dQFin		= OrigRecord.dQFin;				// ARRAY QUOTA FINALE
			dQBaseT		= OrigRecord.dQBaseT;			// ARRAY QUOTA BASE DI TAGLIO
			dProf		= OrigRecord.dProf;				// ARRAY PROFONDITA'
			dLarg		= OrigRecord.dLarg;				// ARRAY LARGHEZZA
			dAlt		= OrigRecord.dAlt;				// ARRAY ALTEZZA
			bInterr		= OrigRecord.bInterr;			// ARRAY DA ESEGUIRE =1 SOLCO STATUS	
			dCorrez		= OrigRecord.dCorrez;			// ARRAY DELTA QUOTA
			dDistanza	= OrigRecord.dDistanza;			// ARRAY DISTANZA INTER RIPETIZIONE
			nRipetizioni= OrigRecord.nRipetizioni;		// ARRAY NUMERO RIPETIZIONI
			nRecord		= OrigRecord.nRecord;			// ARRAY NUMERO TOTALE RECORD
			dLungBox	= OrigRecord.dLungBox;			// ARRAY DIMENSIONE TAVOLA SULLE X
			dAltBox		= OrigRecord.dAltBox;			// ARRAY DIMENSIONE TAVOLA SULLE Y
			dOffsetSx	= OrigRecord.dOffsetSx;			// ARRAY OFFSET INIZIO TAVOLA
			dOffsetDx	= OrigRecord.dOffsetDx;			// ARRAY OFFSET FINE TAVOLA
			bAutoCorrez	= OrigRecord.bAutoCorrez;		// ARRAY USO AUTOCORREZIONE SOLCO

			bCentraOriz	= OrigRecord.bCentraOriz;
			bCentraVert	= OrigRecord.bCentraVert;

			sEtiCodice	= OrigRecord.sEtiCodice;
			sEtiId		= OrigRecord.sEtiId;
			nEtiRip		= OrigRecord.nEtiRip;

			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			this.bTrasversaleNOSBReplica = bTrasversaleNOSBReplica5;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			if (AG_aRecord != null)
			{
				AG_aRecord.Clear();
			}
			if (OrigRecord.AG_aRecord != null)
			{
				AG_aRecord = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aRecord.Count; i++)
				{
					frmInsSolchi.stRecord	var = (frmInsSolchi.stRecord)OrigRecord.AG_aRecord[i];
					AG_aRecord.Add(var);
				}
			}
			if (AG_aLabel != null)
			{
				AG_aLabel.Clear();
			}
			if (OrigRecord.AG_aLabel != null)
			{
				AG_aLabel = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aLabel.Count; i++)
				{
					Editor.stEtichetta	var = (Editor.stEtichetta)OrigRecord.AG_aLabel[i];
					AG_aLabel.Add(var);
				}
			}
			//
			_pieceDumpColor		= PDC;
			_pieceDumpEdgeColor	= PDEC;
			_pieceDumpFontColor	= PDFC;
			_pieceDumpHighlightColor	= PDHC;
			_pieceOkColor		= POKC;
			_pieceOkEdgeColor	= POKEC;
			_pieceOkFontColor	= POKFC;
			_pieceOkHighlightColor	= POKHC;
			_pieceSolchiOkColor		= POKSC;
			_pieceSolchiOkEdgeColor	= POKSEC;
			_pieceSolchiOkHighlightColor	= POKSHC;
			_pieceFinestreOkColor		= POKFINC;
			_pieceFinestreOkEdgeColor	= POKFINEC;
			_pieceFinestreOkHighlightColor	= POKFINHC;
			_pieceRifiliOkColor		= POKRIFC;
			_pieceRifiliOkEdgeColor	= POKRIFEC;
			_pieceRifiliOkHighlightColor	= POKRIFHC;
			_pieceTagliOkColor		= POKEC;
			_pieceTagliOkEdgeColor	= POKEC;
			_pieceTagliOkHighlightColor	= POKEC;
			//
			bResiduo	= false;
			//
			ManageCutting(Prev.PieceOk, ManageDump);
		}	
		/// <summary>
		/// ManageDump form that stores both the replica flag and AG_dQuotaZeta.
		/// </summary>
		internal MxRecord(MxRecord OrigRecord, MxRecord Prev,
							List<MxRecord> listaTagli, int nIndiceTagli, int nTrasversale,
							string sID, double dLunghezza, double dAltezza, double dSpessore, 
							double dPretaglio, double dLongitudinale, bool bTrasversaleNOSBReplica5,
							string sRifiloPretaglio, string sRifiloLongitudinale,
							string sRifiloTrasversale, string sRifiloZeta,
							string sSpessoreLama, int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							Piece PieceRifiloCodaX, Piece PieceRifiloCodaY, double dQuotaZeta,
							Color PDC, Color PDEC, Color PDFC, Color PDHC,
							Color POKC, Color POKEC, Color POKFC, Color POKHC,
							Color POKSC, Color POKSEC, Color POKSHC,
							Color POKFINC, Color POKFINEC, Color POKFINHC,
							Color POKRIFC, Color POKRIFEC, Color POKRIFHC,
							bool ManageDump)
		{
			//
			Funzioni	= new FunzioniGlobali();
			_prev		= Prev;
			_idRow		= OrigRecord.IdRow;
			_nTrasversale	= nTrasversale;
			_sID		= sID;
			_sIDOk		= OrigRecord.sIDOk;
			_cuttingType= OrigRecord.CutType;
			_quote		= OrigRecord.PrgQuote;
			_rep		= OrigRecord.Rep;
			AG_dLunghezza	= dLunghezza;
			AG_dAltezza		= dAltezza ;
			AG_dPretaglio	= dPretaglio ;
			AG_dLongitudinale= dLongitudinale;
			AG_dSpessore	= dSpessore;
			AG_listaTagli	= listaTagli;
			AG_nIndiceTagli	= nIndiceTagli;
			AG_sRifiloPretaglio		 = sRifiloPretaglio;
			AG_sRifiloLongitudinale  = sRifiloLongitudinale;
			AG_sRifiloTrasversale	 = sRifiloTrasversale;
			AG_sRifiloZeta			 = sRifiloZeta;
			AG_sSpessoreLama		 = sSpessoreLama;
			//
			nSolco		= OrigRecord.nSolco;
			//
			nFinestra	= OrigRecord.nFinestra;
			nEtichetta	= OrigRecord.nEtichetta;

			bOrient		= OrigRecord.bOrient;			// ARRAY ORIENZA.0 ORIZZONTALE 1 VERTICALE
			dQIn		= OrigRecord.dQIn;				// ARRAY QUOTA INIZIALE
			dQFin		= OrigRecord.dQFin;				// ARRAY QUOTA FINALE
			dQBaseT		= OrigRecord.dQBaseT;			// ARRAY QUOTA BASE DI TAGLIO
			dProf		= OrigRecord.dProf;				// ARRAY PROFONDITA'
			dLarg		= OrigRecord.dLarg;				// ARRAY LARGHEZZA
			dAlt		= OrigRecord.dAlt;				// ARRAY ALTEZZA
			bInterr		= OrigRecord.bInterr;			// ARRAY DA ESEGUIRE =1 SOLCO STATUS	
			dCorrez		= OrigRecord.dCorrez;			// ARRAY DELTA QUOTA
			dDistanza	= OrigRecord.dDistanza;			// ARRAY DISTANZA INTER RIPETIZIONE
			nRipetizioni= OrigRecord.nRipetizioni;		// ARRAY NUMERO RIPETIZIONI
			nRecord		= OrigRecord.nRecord;			// ARRAY NUMERO TOTALE RECORD
			dLungBox	= OrigRecord.dLungBox;			// ARRAY DIMENSIONE TAVOLA SULLE X
			dAltBox		= OrigRecord.dAltBox;			// ARRAY DIMENSIONE TAVOLA SULLE Y
			dOffsetSx	= OrigRecord.dOffsetSx;			// ARRAY OFFSET INIZIO TAVOLA
			dOffsetDx	= OrigRecord.dOffsetDx;			// ARRAY OFFSET FINE TAVOLA
			bAutoCorrez	= OrigRecord.bAutoCorrez;		// ARRAY USO AUTOCORREZIONE SOLCO

			bCentraOriz	= OrigRecord.bCentraOriz;
			bCentraVert	= OrigRecord.bCentraVert;

			sEtiCodice	= OrigRecord.sEtiCodice;
			sEtiId		= OrigRecord.sEtiId;
			nEtiRip		= OrigRecord.nEtiRip;

			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			this.bTrasversaleNOSBReplica = bTrasversaleNOSBReplica5;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			AG_dQuotaZeta	= dQuotaZeta;
			//
			if (AG_aRecord != null)
			{
				AG_aRecord.Clear();
			}
			if (OrigRecord.AG_aRecord != null)
			{
				AG_aRecord = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aRecord.Count; i++)
				{
					frmInsSolchi.stRecord	var = (frmInsSolchi.stRecord)OrigRecord.AG_aRecord[i];
					AG_aRecord.Add(var);
				}
			}
			if (AG_aLabel != null)
			{
				AG_aLabel.Clear();
			}
			if (OrigRecord.AG_aLabel != null)
			{
				AG_aLabel = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aLabel.Count; i++)
				{
					Editor.stEtichetta	var = (Editor.stEtichetta)OrigRecord.AG_aLabel[i];
					AG_aLabel.Add(var);
				}
			}
			//
			_pieceDumpColor		= PDC;
			_pieceDumpEdgeColor	= PDEC;
			_pieceDumpFontColor	= PDFC;
			_pieceDumpHighlightColor	= PDHC;
			_pieceOkColor		= POKC;
			_pieceOkEdgeColor	= POKEC;
			_pieceOkFontColor	= POKFC;
			_pieceOkHighlightColor	= POKHC;
			_pieceSolchiOkColor		= POKSC;
			_pieceSolchiOkEdgeColor	= POKSEC;
			_pieceSolchiOkHighlightColor	= POKSHC;
			_pieceFinestreOkColor		= POKFINC;
			_pieceFinestreOkEdgeColor	= POKFINEC;
			_pieceFinestreOkHighlightColor	= POKFINHC;
			_pieceRifiliOkColor		= POKRIFC;
			_pieceRifiliOkEdgeColor	= POKRIFEC;
			_pieceRifiliOkHighlightColor	= POKRIFHC;
			_pieceTagliOkColor		= POKEC;
			_pieceTagliOkEdgeColor	= POKEC;
			_pieceTagliOkHighlightColor	= POKEC;
			//
			bResiduo	= false;
			//
			ManageCutting(Prev.PieceOk, ManageDump);
		}

		/// <summary>
		/// ManageDump form without the replica flag, which is set false, and without AG_dQuotaZeta.
		/// </summary>
		internal MxRecord(MxRecord OrigRecord, MxRecord Prev,
							List<MxRecord> listaTagli, int nIndiceTagli, int nTrasversale,
							string sID, double dLunghezza, double dAltezza, double dSpessore, 
							double dPretaglio, double dLongitudinale,
							string sRifiloPretaglio, string sRifiloLongitudinale,
							string sRifiloTrasversale, string sRifiloZeta,
							string sSpessoreLama, int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							Piece PieceRifiloCodaX, Piece PieceRifiloCodaY,
							Color PDC, Color PDEC, Color PDFC, Color PDHC,
							Color POKC, Color POKEC, Color POKFC, Color POKHC,
							Color POKSC, Color POKSEC, Color POKSHC,
							Color POKFINC, Color POKFINEC, Color POKFINHC,
							Color POKRIFC, Color POKRIFEC, Color POKRIFHC,
							bool ManageDump)
		{
			//
			Funzioni	= new FunzioniGlobali();
			_prev		= Prev;
			_idRow		= OrigRecord.IdRow;
			_nTrasversale	= nTrasversale;
			_sID		= sID;
			_sIDOk		= OrigRecord.sIDOk;
			_cuttingType= OrigRecord.CutType;
			_quote		= OrigRecord.PrgQuote;
			_rep		= OrigRecord.Rep;
			AG_dLunghezza	= dLunghezza;
			AG_dAltezza		= dAltezza ;
			AG_dPretaglio	= dPretaglio ;
			AG_dLongitudinale= dLongitudinale ;
			AG_dSpessore	= dSpessore;
			AG_listaTagli	= listaTagli;
			AG_nIndiceTagli	= nIndiceTagli;
			AG_sRifiloPretaglio		 = sRifiloPretaglio;
			AG_sRifiloLongitudinale  = sRifiloLongitudinale;
			AG_sRifiloTrasversale	 = sRifiloTrasversale;
			AG_sRifiloZeta			 = sRifiloZeta;
			AG_sSpessoreLama		 = sSpessoreLama;
			//
			nSolco		= OrigRecord.nSolco;
			//
			nFinestra	= OrigRecord.nFinestra;
			nEtichetta	= OrigRecord.nEtichetta;

			bOrient		= OrigRecord.bOrient;			// ARRAY ORIENZA.0 ORIZZONTALE 1 VERTICALE
			dQIn		= OrigRecord.dQIn;				// ARRAY QUOTA INIZIALE
			dQFin		= OrigRecord.dQFin;				// ARRAY QUOTA FINALE
			dQBaseT		= OrigRecord.dQBaseT;			// ARRAY QUOTA BASE DI TAGLIO
			dProf		= OrigRecord.dProf;				// ARRAY PROFONDITA'
			dLarg		= OrigRecord.dLarg;				// ARRAY LARGHEZZA
			dAlt		= OrigRecord.dAlt;				// ARRAY ALTEZZA
			bInterr		= OrigRecord.bInterr;			// ARRAY DA ESEGUIRE =1 SOLCO STATUS	
			dCorrez		= OrigRecord.dCorrez;			// ARRAY DELTA QUOTA
			dDistanza	= OrigRecord.dDistanza;			// ARRAY DISTANZA INTER RIPETIZIONE
			nRipetizioni= OrigRecord.nRipetizioni;		// ARRAY NUMERO RIPETIZIONI
			nRecord		= OrigRecord.nRecord;			// ARRAY NUMERO TOTALE RECORD
			dLungBox	= OrigRecord.dLungBox;			// ARRAY DIMENSIONE TAVOLA SULLE X
			dAltBox		= OrigRecord.dAltBox;			// ARRAY DIMENSIONE TAVOLA SULLE Y
			dOffsetSx	= OrigRecord.dOffsetSx;			// ARRAY OFFSET INIZIO TAVOLA
			dOffsetDx	= OrigRecord.dOffsetDx;			// ARRAY OFFSET FINE TAVOLA
			bAutoCorrez	= OrigRecord.bAutoCorrez;		// ARRAY USO AUTOCORREZIONE SOLCO

			bCentraOriz	= OrigRecord.bCentraOriz;
			bCentraVert	= OrigRecord.bCentraVert;

			sEtiCodice	= OrigRecord.sEtiCodice;
			sEtiId		= OrigRecord.sEtiId;
			nEtiRip		= OrigRecord.nEtiRip;

			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			if (AG_aRecord != null)
			{
				AG_aRecord.Clear();
			}
			if (OrigRecord.AG_aRecord != null)
			{
				AG_aRecord = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aRecord.Count; i++)
				{
					frmInsSolchi.stRecord	var = (frmInsSolchi.stRecord)OrigRecord.AG_aRecord[i];
					AG_aRecord.Add(var);
				}
			}
			if (AG_aLabel != null)
			{
				AG_aLabel.Clear();
			}
			if (OrigRecord.AG_aLabel != null)
			{
				AG_aLabel = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aLabel.Count; i++)
				{
					Editor.stEtichetta	var = (Editor.stEtichetta)OrigRecord.AG_aLabel[i];
					AG_aLabel.Add(var);
				}
			}
			//
			_pieceDumpColor		= PDC;
			_pieceDumpEdgeColor	= PDEC;
			_pieceDumpFontColor	= PDFC;
			_pieceDumpHighlightColor	= PDHC;
			_pieceOkColor		= POKC;
			_pieceOkEdgeColor	= POKEC;
			_pieceOkFontColor	= POKFC;
			_pieceOkHighlightColor	= POKHC;
			_pieceSolchiOkColor		= POKSC;
			_pieceSolchiOkEdgeColor	= POKSEC;
			_pieceSolchiOkHighlightColor	= POKSHC;
			_pieceFinestreOkColor		= POKFINC;
			_pieceFinestreOkEdgeColor	= POKFINEC;
			_pieceFinestreOkHighlightColor	= POKFINHC;
			_pieceRifiliOkColor		= POKRIFC;
			_pieceRifiliOkEdgeColor	= POKRIFEC;
			_pieceRifiliOkHighlightColor	= POKRIFHC;
			_pieceTagliOkColor		= POKEC;
			_pieceTagliOkEdgeColor	= POKEC;
			_pieceTagliOkHighlightColor	= POKEC;
			//
			bResiduo	= false;
			//
			ManageCutting(Prev.PieceOk, ManageDump);
		}	
		/// <summary>
		/// ManageDump form with AG_dQuotaZeta; the replica flag is set false.
		/// </summary>
		internal MxRecord(MxRecord OrigRecord, MxRecord Prev,
							List<MxRecord> listaTagli, int nIndiceTagli, int nTrasversale,
							string sID, double dLunghezza, double dAltezza, double dSpessore, 
							double dPretaglio, double dLongitudinale,
							string sRifiloPretaglio, string sRifiloLongitudinale,
							string sRifiloTrasversale, string sRifiloZeta,
							string sSpessoreLama, int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							Piece PieceRifiloCodaX, Piece PieceRifiloCodaY, double dQuotaZeta,
							Color PDC, Color PDEC, Color PDFC, Color PDHC,
							Color POKC, Color POKEC, Color POKFC, Color POKHC,
							Color POKSC, Color POKSEC, Color POKSHC,
							Color POKFINC, Color POKFINEC, Color POKFINHC,
							Color POKRIFC, Color POKRIFEC, Color POKRIFHC,
							bool ManageDump)
		{
			//
			Funzioni	= new FunzioniGlobali();
			_prev		= Prev;
			_idRow		= OrigRecord.IdRow;
			_nTrasversale	= nTrasversale;
			_sID		= sID;
			_sIDOk		= OrigRecord.sIDOk;
			_cuttingType= OrigRecord.CutType;
			_quote		= OrigRecord.PrgQuote;
			_rep		= OrigRecord.Rep;
			AG_dLunghezza	= dLunghezza;
			AG_dAltezza		= dAltezza ;
			AG_dPretaglio	= dPretaglio ;
			AG_dLongitudinale= dLongitudinale ;
			AG_dSpessore	= dSpessore;
			AG_listaTagli	= listaTagli;
			AG_nIndiceTagli	= nIndiceTagli;
			AG_sRifiloPretaglio		 = sRifiloPretaglio;
			AG_sRifiloLongitudinale  = sRifiloLongitudinale;
			AG_sRifiloTrasversale	 = sRifiloTrasversale;
			AG_sRifiloZeta			 = sRifiloZeta;
			AG_sSpessoreLama		 = sSpessoreLama;
			//
			nSolco		= OrigRecord.nSolco;
			//
			nFinestra	= OrigRecord.nFinestra;
			nEtichetta	= OrigRecord.nEtichetta;

			bOrient		= OrigRecord.bOrient;			// ARRAY ORIENZA.0 ORIZZONTALE 1 VERTICALE
			dQIn		= OrigRecord.dQIn;				// ARRAY QUOTA INIZIALE
			dQFin		= OrigRecord.dQFin;				// ARRAY QUOTA FINALE
			dQBaseT		= OrigRecord.dQBaseT;			// ARRAY QUOTA BASE DI TAGLIO
			dProf		= OrigRecord.dProf;				// ARRAY PROFONDITA'
			dLarg		= OrigRecord.dLarg;				// ARRAY LARGHEZZA
			dAlt		= OrigRecord.dAlt;				// ARRAY ALTEZZA
			bInterr		= OrigRecord.bInterr;			// ARRAY DA ESEGUIRE =1 SOLCO STATUS	
			dCorrez		= OrigRecord.dCorrez;			// ARRAY DELTA QUOTA
			dDistanza	= OrigRecord.dDistanza;			// ARRAY DISTANZA INTER RIPETIZIONE
			nRipetizioni= OrigRecord.nRipetizioni;		// ARRAY NUMERO RIPETIZIONI
			nRecord		= OrigRecord.nRecord;			// ARRAY NUMERO TOTALE RECORD
			dLungBox	= OrigRecord.dLungBox;			// ARRAY DIMENSIONE TAVOLA SULLE X
			dAltBox		= OrigRecord.dAltBox;			// ARRAY DIMENSIONE TAVOLA SULLE Y
			dOffsetSx	= OrigRecord.dOffsetSx;			// ARRAY OFFSET INIZIO TAVOLA
			dOffsetDx	= OrigRecord.dOffsetDx;			// ARRAY OFFSET FINE TAVOLA
			bAutoCorrez	= OrigRecord.bAutoCorrez;		// ARRAY USO AUTOCORREZIONE SOLCO

			bCentraOriz	= OrigRecord.bCentraOriz;
			bCentraVert	= OrigRecord.bCentraVert;

			sEtiCodice	= OrigRecord.sEtiCodice;
			sEtiId		= OrigRecord.sEtiId;
			nEtiRip		= OrigRecord.nEtiRip;

			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			AG_dQuotaZeta	= dQuotaZeta;
			//
			if (AG_aRecord != null)
			{
				AG_aRecord.Clear();
			}
			if (OrigRecord.AG_aRecord != null)
			{
				AG_aRecord = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aRecord.Count; i++)
				{
					frmInsSolchi.stRecord	var = (frmInsSolchi.stRecord)OrigRecord.AG_aRecord[i];
					AG_aRecord.Add(var);
				}
			}
			if (AG_aLabel != null)
			{
				AG_aLabel.Clear();
			}
			if (OrigRecord.AG_aLabel != null)
			{
				AG_aLabel = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aLabel.Count; i++)
				{
					Editor.stEtichetta	var = (Editor.stEtichetta)OrigRecord.AG_aLabel[i];
					AG_aLabel.Add(var);
				}
			}
			//
			_pieceDumpColor		= PDC;
			_pieceDumpEdgeColor	= PDEC;
			_pieceDumpFontColor	= PDFC;
			_pieceDumpHighlightColor	= PDHC;
			_pieceOkColor		= POKC;
			_pieceOkEdgeColor	= POKEC;
			_pieceOkFontColor	= POKFC;
			_pieceOkHighlightColor	= POKHC;
			_pieceSolchiOkColor		= POKSC;
			_pieceSolchiOkEdgeColor	= POKSEC;
			_pieceSolchiOkHighlightColor	= POKSHC;
			_pieceFinestreOkColor		= POKFINC;
			_pieceFinestreOkEdgeColor	= POKFINEC;
			_pieceFinestreOkHighlightColor	= POKFINHC;
			_pieceRifiliOkColor		= POKRIFC;
			_pieceRifiliOkEdgeColor	= POKRIFEC;
			_pieceRifiliOkHighlightColor	= POKRIFHC;
			_pieceTagliOkColor		= POKEC;
			_pieceTagliOkEdgeColor	= POKEC;
			_pieceTagliOkHighlightColor	= POKEC;
			//
			bResiduo	= false;
			//
			ManageCutting(Prev.PieceOk, ManageDump);
		}

		/// <summary>
		/// Record laid out on a box rather than on a source piece. OrigRecord and Prev may be null;
		/// in that case identity, cut data and geometry keep their defaults, nSolco and nFinestra
		/// stay 0, and ManageCutting() draws nothing.
		/// </summary>
		internal MxRecord(MxRecord OrigRecord, MxRecord Prev,
							List<MxRecord> listaTagli, int nIndiceTagli, 
							string sID, double dLunghezza, double dAltezza, double dSpessore, 
							double dPretaglio, double dLongitudinale,
							string sRifiloPretaglio, string sRifiloLongitudinale,
							string sRifiloTrasversale, string sRifiloZeta,
							string sSpessoreLama, int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							Piece PieceRifiloCodaX, Piece PieceRifiloCodaY,
							Color PDC, Color PDEC, Color PDFC, Color PDHC,
							Color POKC, Color POKEC, Color POKFC, Color POKHC,
							Color POKSC, Color POKSEC, Color POKSHC,
							Color POKFINC, Color POKFINEC, Color POKFINHC,
							Color POKRIFC, Color POKRIFEC, Color POKRIFHC)
		{
			Funzioni	= new FunzioniGlobali();
			if (Prev != null)
			{
				_prev		= Prev;
			}
			// Without OrigRecord, _sID stays empty even though sID was passed, because its
			// assignment sits inside this block.
			if (OrigRecord != null)
			{
				_idRow		= OrigRecord.IdRow;
				_nTrasversale = 0;
				_sID		= sID;
				_sIDOk		= OrigRecord.sIDOk;
				_cuttingType= OrigRecord.CutType;
				_quote		= OrigRecord.PrgQuote;
				_rep		= OrigRecord.Rep;
			}

			AG_dLunghezza	= dLunghezza;
			AG_dAltezza		= dAltezza ;
			AG_dPretaglio	= dPretaglio ;
			AG_dLongitudinale= dLongitudinale ;
			AG_dSpessore	= dSpessore;
			AG_listaTagli	= listaTagli;
			AG_nIndiceTagli	= nIndiceTagli;
			AG_sRifiloPretaglio		 = sRifiloPretaglio;
			AG_sRifiloLongitudinale  = sRifiloLongitudinale;
			AG_sRifiloTrasversale	 = sRifiloTrasversale;
			AG_sRifiloZeta			 = sRifiloZeta;
			AG_sSpessoreLama		 = sSpessoreLama;
			//
			if (OrigRecord != null)
			{
				nSolco		= OrigRecord.nSolco;
				//
				nFinestra	= OrigRecord.nFinestra;
				nEtichetta	= OrigRecord.nEtichetta;

				bOrient		= OrigRecord.bOrient;			// ARRAY ORIENZA.0 ORIZZONTALE 1 VERTICALE
				dQIn		= OrigRecord.dQIn;				// ARRAY QUOTA INIZIALE
				dQFin		= OrigRecord.dQFin;				// ARRAY QUOTA FINALE
				dQBaseT		= OrigRecord.dQBaseT;			// ARRAY QUOTA BASE DI TAGLIO
				dProf		= OrigRecord.dProf;				// ARRAY PROFONDITA'
				dLarg		= OrigRecord.dLarg;				// ARRAY LARGHEZZA
				dAlt		= OrigRecord.dAlt;				// ARRAY ALTEZZA
				bInterr		= OrigRecord.bInterr;			// ARRAY DA ESEGUIRE =1 SOLCO STATUS	
				dCorrez		= OrigRecord.dCorrez;			// ARRAY DELTA QUOTA
				dDistanza	= OrigRecord.dDistanza;			// ARRAY DISTANZA INTER RIPETIZIONE
				nRipetizioni= OrigRecord.nRipetizioni;		// ARRAY NUMERO RIPETIZIONI
				nRecord		= OrigRecord.nRecord;			// ARRAY NUMERO TOTALE RECORD
				dLungBox	= OrigRecord.dLungBox;			// ARRAY DIMENSIONE TAVOLA SULLE X
				dAltBox		= OrigRecord.dAltBox;			// ARRAY DIMENSIONE TAVOLA SULLE Y
				dOffsetSx	= OrigRecord.dOffsetSx;			// ARRAY OFFSET INIZIO TAVOLA
				dOffsetDx	= OrigRecord.dOffsetDx;			// ARRAY OFFSET FINE TAVOLA
				bAutoCorrez	= OrigRecord.bAutoCorrez;		// ARRAY USO AUTOCORREZIONE SOLCO

				bCentraOriz	= OrigRecord.bCentraOriz;
				bCentraVert	= OrigRecord.bCentraVert;

				sEtiCodice	= OrigRecord.sEtiCodice;
				sEtiId		= OrigRecord.sEtiId;
				nEtiRip		= OrigRecord.nEtiRip;
			}

			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			if (AG_aRecord != null)
			{
				AG_aRecord.Clear();
			}
			// Both tests are needed here because this constructor accepts a null OrigRecord.
			if (OrigRecord != null && OrigRecord.AG_aRecord != null)
			{
				AG_aRecord = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aRecord.Count; i++)
				{
					frmInsSolchi.stRecord	var = (frmInsSolchi.stRecord)OrigRecord.AG_aRecord[i];
					AG_aRecord.Add(var);
				}
			}
			if (AG_aLabel != null)
			{
				AG_aLabel.Clear();
			}
			if (OrigRecord != null && OrigRecord.AG_aLabel != null)
			{
				AG_aLabel = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aLabel.Count; i++)
				{
					Editor.stEtichetta	var = (Editor.stEtichetta)OrigRecord.AG_aLabel[i];
					AG_aLabel.Add(var);
				}
			}
			//
			_pieceDumpColor		= PDC;
			_pieceDumpEdgeColor	= PDEC;
			_pieceDumpFontColor	= PDFC;
			_pieceDumpHighlightColor	= PDHC;
			_pieceOkColor		= POKC;
			_pieceOkEdgeColor	= POKEC;
			_pieceOkFontColor	= POKFC;
			_pieceOkHighlightColor	= POKHC;
			_pieceSolchiOkColor		= POKSC;
			_pieceSolchiOkEdgeColor	= POKSEC;
			_pieceSolchiOkHighlightColor	= POKSHC;
			_pieceFinestreOkColor		= POKFINC;
			_pieceFinestreOkEdgeColor	= POKFINEC;
			_pieceFinestreOkHighlightColor	= POKFINHC;
			_pieceRifiliOkColor		= POKRIFC;
			_pieceRifiliOkEdgeColor	= POKRIFEC;
			_pieceRifiliOkHighlightColor	= POKRIFHC;
			_pieceTagliOkColor		= POKEC;
			_pieceTagliOkEdgeColor	= POKEC;
			_pieceTagliOkHighlightColor	= POKEC;
			//
			bResiduo	= false;
			//
			this.ManageCutting();
		}

		/// <summary>
		/// Solo per FW2015
		/// </summary>
		internal MxRecord(	MxRecord OrigRecord, MxRecord Prev,
							string sID, //parametri della sola FINESTRA a NULL
							int nSolco5, int nFinestra5, int nEtichetta5,
							double dLunghezza, double dAltezza, double dSpessore,
							double dPretaglio, double dLongitudinale,
							string sRifiloPretaglio, string sRifiloLongitudinale,
							string sRifiloTrasversale, string sRifiloZeta,
							string sSpessoreLama, int nRifiloCoda, 
							int nTagli, double dQuote,
							int nTagliTot, double dQuoteTot,
							Piece PieceRifiloCodaX, Piece PieceRifiloCodaY,
							Color PDC, Color PDEC, Color PDFC, Color PDHC,
							Color POKC, Color POKEC, Color POKFC, Color POKHC,
							Color POKSC, Color POKSEC, Color POKSHC,
							Color POKFINC, Color POKFINEC, Color POKFINHC,
							Color POKRIFC, Color POKRIFEC, Color POKRIFHC)
		{
			// FW2015 record. Takes the groove, window and label switches and the panel size
			// directly, lets a non-null OrigRecord override them, and lays out with
			// ManageCutting5. AG_listaTagli and AG_nIndiceTagli are left unset, and ManageCutting5
			// performs no look-back search. Groove geometry needs an OrigRecord that carries a
			// groove list, because the groove loop indexes AG_aRecord.
			Funzioni	= new FunzioniGlobali();
			if (Prev != null)
			{
				_prev		= Prev;
			}
			if (OrigRecord != null)
			{
				_idRow		= OrigRecord.IdRow;
				_nTrasversale = 0;
				_sID		= sID;
				_sIDOk		= OrigRecord.sIDOk;
				_cuttingType= OrigRecord.CutType;
				_quote		= OrigRecord.PrgQuote;
				_rep		= OrigRecord.Rep;
			}

			AG_dLunghezza	= dLunghezza;
			AG_dAltezza		= dAltezza ;
			AG_dPretaglio	= dPretaglio ;
			AG_dLongitudinale= dLongitudinale ;
			AG_dSpessore	= dSpessore;
			AG_sRifiloPretaglio		 = sRifiloPretaglio;
			AG_sRifiloLongitudinale  = sRifiloLongitudinale;
			AG_sRifiloTrasversale	 = sRifiloTrasversale;
			AG_sRifiloZeta			 = sRifiloZeta;
			AG_sSpessoreLama		 = sSpessoreLama;
			//
			nFinestra	= nFinestra5;
			//
			nSolco		= nSolco5;
			//
			nEtichetta	= nEtichetta5;
			//
			dLungBox	= AG_dLunghezza;
			// The box defaults to the panel size, so without OrigRecord ManageCutting5 spans the
			// whole panel. A non-null OrigRecord replaces both dimensions and the three switches
			// set above with its own values.
			dAltBox		= AG_dAltezza;
			//
			if (OrigRecord != null)
			{
				nSolco		= OrigRecord.nSolco;
				//
				nFinestra	= OrigRecord.nFinestra;
				nEtichetta	= OrigRecord.nEtichetta;

				bOrient		= OrigRecord.bOrient;			// ARRAY ORIENZA.0 ORIZZONTALE 1 VERTICALE
				dQIn		= OrigRecord.dQIn;				// ARRAY QUOTA INIZIALE
				dQFin		= OrigRecord.dQFin;				// ARRAY QUOTA FINALE
				dQBaseT		= OrigRecord.dQBaseT;			// ARRAY QUOTA BASE DI TAGLIO
				dProf		= OrigRecord.dProf;				// ARRAY PROFONDITA'
				dLarg		= OrigRecord.dLarg;				// ARRAY LARGHEZZA
				dAlt		= OrigRecord.dAlt;				// ARRAY ALTEZZA
				bInterr		= OrigRecord.bInterr;			// ARRAY DA ESEGUIRE =1 SOLCO STATUS	
				dCorrez		= OrigRecord.dCorrez;			// ARRAY DELTA QUOTA
				dDistanza	= OrigRecord.dDistanza;			// ARRAY DISTANZA INTER RIPETIZIONE
				nRipetizioni= OrigRecord.nRipetizioni;		// ARRAY NUMERO RIPETIZIONI
				nRecord		= OrigRecord.nRecord;			// ARRAY NUMERO TOTALE RECORD
				dLungBox	= OrigRecord.dLungBox;			// ARRAY DIMENSIONE TAVOLA SULLE X
				dAltBox		= OrigRecord.dAltBox;			// ARRAY DIMENSIONE TAVOLA SULLE Y
				dOffsetSx	= OrigRecord.dOffsetSx;			// ARRAY OFFSET INIZIO TAVOLA
				dOffsetDx	= OrigRecord.dOffsetDx;			// ARRAY OFFSET FINE TAVOLA
				bAutoCorrez	= OrigRecord.bAutoCorrez;		// ARRAY USO AUTOCORREZIONE SOLCO

				bCentraOriz	= OrigRecord.bCentraOriz;
				bCentraVert	= OrigRecord.bCentraVert;

				sEtiCodice	= OrigRecord.sEtiCodice;
				sEtiId		= OrigRecord.sEtiId;
				nEtiRip		= OrigRecord.nEtiRip;
			}

			dLimiteX	= 0.0;
			dLimiteY	= 0.0;

			bTrasversaleNOSBReplica = false;
			//
			AG_nRifiloCoda	= nRifiloCoda;
			AG_nTagli		= nTagli;
			AG_dQuote		= dQuote;
			AG_nTagliTot	= nTagliTot;
			AG_dQuoteTot	= dQuoteTot;
			_pieceRifiloCodaX = PieceRifiloCodaX;
			_pieceRifiloCodaY = PieceRifiloCodaY;
			//
			if (AG_aRecord != null)
			{
				AG_aRecord.Clear();
			}
			if (OrigRecord != null && OrigRecord.AG_aRecord != null)
			{
				AG_aRecord = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aRecord.Count; i++)
				{
					frmInsSolchi.stRecord	var = (frmInsSolchi.stRecord)OrigRecord.AG_aRecord[i];
					AG_aRecord.Add(var);
				}
			}
			if (AG_aLabel != null)
			{
				AG_aLabel.Clear();
			}
			if (OrigRecord != null && OrigRecord.AG_aLabel != null)
			{
				AG_aLabel = new ArrayList();
				for (int i = 0; i < OrigRecord.AG_aLabel.Count; i++)
				{
					Editor.stEtichetta	var = (Editor.stEtichetta)OrigRecord.AG_aLabel[i];
					AG_aLabel.Add(var);
				}
			}
			//
			_pieceDumpColor		= PDC;
			_pieceDumpEdgeColor	= PDEC;
			_pieceDumpFontColor	= PDFC;
			_pieceDumpHighlightColor	= PDHC;
			_pieceOkColor		= POKC;
			_pieceOkEdgeColor	= POKEC;
			_pieceOkFontColor	= POKFC;
			_pieceOkHighlightColor	= POKHC;
			_pieceSolchiOkColor		= POKSC;
			_pieceSolchiOkEdgeColor	= POKSEC;
			_pieceSolchiOkHighlightColor	= POKSHC;
			_pieceFinestreOkColor		= POKFINC;
			_pieceFinestreOkEdgeColor	= POKFINEC;
			_pieceFinestreOkHighlightColor	= POKFINHC;
			_pieceRifiliOkColor		= POKRIFC;
			_pieceRifiliOkEdgeColor	= POKRIFEC;
			_pieceRifiliOkHighlightColor	= POKRIFHC;
			_pieceTagliOkColor		= POKEC;
			_pieceTagliOkEdgeColor	= POKEC;
			_pieceTagliOkHighlightColor	= POKEC;
			//
			bResiduo	= false;
			// Runs last because it reads the colours, trims, box size and groove list assigned
			// above.
			ManageCutting5();
		}
#endregion
		#region Management Functions
		/// <summary>
		/// Reports whether dQuota lies on an edge of a piece belonging to an earlier record of type
		/// ctTaglio or ctTaglio2, scanning AG_listaTagli backwards from AG_nIndiceTagli - 1. A true
		/// result makes the caller use a trim allowance instead of a blade at that edge.
		/// AG_listaTagli must be non-null whenever AG_nIndiceTagli is above 0. With AG_nIndiceTagli
		/// 0, only the AG_dPretaglio fallback can return true.
		/// </summary>
		private	bool CercaTaglio(CuttingType ctTaglio, CuttingType ctTaglio2, double dQuota)
		{
			if (ctTaglio == CuttingType.Pretaglio || ctTaglio2 == CuttingType.Pretaglio)
			{
				bool	bPreGenerato	= false;
				// Every earlier record of a matching type is examined, not just the nearest one.
				for (int i = AG_nIndiceTagli -1; i >= 0; i--)
				{
					MxRecord		var =AG_listaTagli[i];
					if (var._cuttingType == ctTaglio || var._cuttingType == ctTaglio2)
					{
						foreach (Piece	var2 in var._pieceOk)
						{
							// A match is a piece whose XMin minus one blade equals dQuota, that
							// is, dQuota sits on the far side of that record's kerf. Example: a
							// piece starting at 704 with a blade of 4 matches dQuota 700.
							if (Funzioni.Uguale(dQuota, (var2.XMin - Convert.ToDouble(AG_sSpessoreLama)), 0.001))
							{
								return true;
							}
						}
						// Set as soon as any matching record exists, even without a hit, which
						// disables the AG_dPretaglio fallback below.
						bPreGenerato	= true;
					}
				}
				// No Pretaglio record precedes this one, so the configured pretaglio dimension is
				// compared instead.
				if (!bPreGenerato)
				{
					if (Funzioni.Uguale(dQuota, AG_dPretaglio, 0.001))
					{
						return true;
					}
				}
			}
			// Second pass: stops at the nearest earlier record of a matching type (see the break
			// below) and tests only that record's pieces.
			for (int i = AG_nIndiceTagli -1; i >= 0; i--)
			{
				MxRecord		var =AG_listaTagli[i];
				if (var._cuttingType == ctTaglio || var._cuttingType == ctTaglio2)
				{
					foreach (Piece	var2 in var._pieceOk)
					{
						// Longitudinal records stack along Y, so their lower edge is compared;
						// transverse records run along X, so their right edge is compared.
						if (var._cuttingType == CuttingType.Longitudinale || var._cuttingType == CuttingType.LongitudinaleP
							|| var._cuttingType == CuttingType.Zeta || var._cuttingType == CuttingType.ZetaP)
						{
							if (Funzioni.Uguale(dQuota, var2.YMin, 0.001))
							{
								return true;
							}
						}
						else if (var._cuttingType == CuttingType.Pretaglio || var._cuttingType == CuttingType.Trasversale
							|| var._cuttingType == CuttingType.TrasversaleSB || var._cuttingType == CuttingType.TrasversaleP
							|| var._cuttingType == CuttingType.W || var._cuttingType == CuttingType.WP)
						{
							if (Funzioni.Uguale(dQuota, var2.XMax, 0.001))
							{
								return true;
							}
						}
					}
					// Reached after the nearest matching record has been checked without a hit, so
					// older records are ignored.
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Mirror of CercaTaglio for the tail layout, which packs pieces from the left and the top.
		/// The Pretaglio pass matches XMax plus one blade, and the nearest-record pass compares
		/// YMax for longitudinal records and XMin for transverse ones.
		/// </summary>
		private	bool CercaTaglioRifiloCoda(CuttingType ctTaglio, CuttingType ctTaglio2, double dQuota)
		{
			if (ctTaglio == CuttingType.Pretaglio || ctTaglio2 == CuttingType.Pretaglio)
			{
				bool	bPreGenerato	= false;
				// Only AG_listaTagli[0] is examined, whatever AG_nIndiceTagli is, so the list must
				// be non-empty whenever a Pretaglio type is queried.
				for (int i = 0; i < 1; i++)
				{
					MxRecord		var =AG_listaTagli[i];
					if (var._cuttingType == ctTaglio || var._cuttingType == ctTaglio2)
					{
						foreach (Piece	var2 in var._pieceOk)
						{
							// Example: an earlier Pretaglio piece ending at 500, with a blade of
							// 4, matches dQuota 504.
							if (Funzioni.Uguale(dQuota, (var2.XMax + Convert.ToDouble(AG_sSpessoreLama)), 0.001))
							{
								return true;
							}
						}
						bPreGenerato	= true;
					}
				}
				if (!bPreGenerato)
				{
					if (Funzioni.Uguale(dQuota, AG_dPretaglio, 0.001))
					{
						return true;
					}
				}
			}
			for (int i = AG_nIndiceTagli -1; i >= 0; i--)
			{
				MxRecord		var =AG_listaTagli[i];
				if (var._cuttingType == ctTaglio || var._cuttingType == ctTaglio2)
				{
					foreach (Piece	var2 in var._pieceOk)
					{
						if (var._cuttingType == CuttingType.Longitudinale || var._cuttingType == CuttingType.LongitudinaleP
							|| var._cuttingType == CuttingType.Zeta || var._cuttingType == CuttingType.ZetaP)
						{
							if (Funzioni.Uguale(dQuota, var2.YMax, 0.001))
							{
								return true;
							}
						}
						else if (var._cuttingType == CuttingType.Pretaglio || var._cuttingType == CuttingType.Trasversale
							|| var._cuttingType == CuttingType.TrasversaleSB || var._cuttingType == CuttingType.TrasversaleP
							|| var._cuttingType == CuttingType.W || var._cuttingType == CuttingType.WP)
						{
							if (Funzioni.Uguale(dQuota, var2.XMin, 0.001))
							{
								return true;
							}
						}
					}
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Stand-up variant. The Pretaglio pass matches like CercaTaglioRifiloCoda's. Without an
		/// earlier Pretaglio record it compares dQuota with 0 instead of AG_dPretaglio. The
		/// nearest-record pass compares YMin for longitudinal records and XMin for transverse ones.
		/// </summary>
		private	bool CercaTaglioStandUp(CuttingType ctTaglio, CuttingType ctTaglio2, double dQuota)
		{
			
			if (ctTaglio == CuttingType.Pretaglio || ctTaglio2 == CuttingType.Pretaglio)
			{
				bool	bPreGenerato	= false;
				// As in the tail search, only index 0 of AG_listaTagli is examined here.
				for (int i = 0; i < 1; i++)
				{
					MxRecord		var =AG_listaTagli[i];
					if (var._cuttingType == ctTaglio || var._cuttingType == ctTaglio2)
					{
						foreach (Piece	var2 in var._pieceOk)
						{
							if (Funzioni.Uguale(dQuota, (var2.XMax + Convert.ToDouble(AG_sSpessoreLama)), 0.001))
							{
								return true;
							}
						}
						bPreGenerato	= true;
					}
				}
				if (!bPreGenerato)
				{
					// Fallback: a queried coordinate of 0 counts as an existing cut edge.
					if (Funzioni.Uguale(dQuota, 0.000, 0.001))
					{
						return true;
					}
				}
			}
			
			
			for (int i = AG_nIndiceTagli -1; i >= 0; i--)
			{
				MxRecord		var =AG_listaTagli[i];
				if (var._cuttingType == ctTaglio || var._cuttingType == ctTaglio2)
				{
					foreach (Piece	var2 in var._pieceOk)
					{
						if (var._cuttingType == CuttingType.Longitudinale || var._cuttingType == CuttingType.LongitudinaleP
							|| var._cuttingType == CuttingType.Zeta || var._cuttingType == CuttingType.ZetaP)
						{
							if (Funzioni.Uguale(dQuota, var2.YMin, 0.001))
							{
								return true;
							}
						}
						else if (var._cuttingType == CuttingType.Pretaglio || var._cuttingType == CuttingType.Trasversale
							|| var._cuttingType == CuttingType.TrasversaleSB || var._cuttingType == CuttingType.TrasversaleP
							|| var._cuttingType == CuttingType.W || var._cuttingType == CuttingType.WP)
						{
							if (Funzioni.Uguale(dQuota, var2.XMin, 0.001))
							{
								return true;
							}
						}
					}
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Lays out _rep cut pieces inside OrigPiece and appends them to the good-piece list with
		/// their kerfs, trim strips, grooves and windows. It then appends one residue or adopts the
		/// previous record's. Three layouts exist: head (AG_nRifiloCoda 0), tail (any other value)
		/// and stand-up, chosen by Program.AG_bBeamBoardStandUp. bInnesto and dInnesto carry graft
		/// state between successive calls for the same record.
		/// </summary>
		private void ManageCutting(Piece OrigPiece, int nIndice, int nRipeti, bool ManageDump, 
				ref bool bInnesto, ref double dInnesto)
		{
			#region NOT BEAMBOARD STAND UP

			// The static flag is read on every call, so records built before and after it changes
			// use different layouts.
			if (!Program.AG_bBeamBoardStandUp)
			{
				#region BEAMBOARD		
				// Head layout: transverse pieces are packed against the source's right edge and
				// longitudinal pieces against its lower edge, with edge matches found by
				// CercaTaglio.
				if (AG_nRifiloCoda == 0)
				{
					double	dQuote	= 0.0;
					double	dQuoteF	= 0.0;
					double	dQuoteG	= 0.0;
					double	dQuoteH	= 0.0;
					bool	bZetaFinale	= false;
					string	sEtiCodice	= "";
					double	dQuotaZetaSX= 0;
					double	dQuotaZetaDX= 0;
					//
					bool	bAssorbiReplica	= true;
					//
					bool	bOffsetTrasvFinestra	= false;
					//
					dLimiteX		= OrigPiece.XMax - OrigPiece.XMin;
					// Starts from the full source size; trims and blades are subtracted as they
					// are applied below.
					dLimiteY		= OrigPiece.YMax - OrigPiece.YMin;
					//
					if (bAssorbiReplica)
					{
						// The offset flag is set for a Longitudinale row (not LongitudinaleP) that
						// has windows, or vertical grooves with at least one repetition, when the
						// source touches the panel's right edge or its bottom. The good piece's
						// right end is then pulled in by the transverse trim, and a transverse
						// trim strip is emitted.
						if (nFinestra > 0 && _cuttingType == CuttingType.Longitudinale)
						{
							if (Funzioni.Uguale(OrigPiece.XMax, AG_dLunghezza, 0.001) || Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001))
							{
								bOffsetTrasvFinestra	= true;
							}
						}
						if (nSolco > 0 && _cuttingType == CuttingType.Longitudinale)
						{
							if (Funzioni.Uguale(OrigPiece.XMax, AG_dLunghezza, 0.001) || Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001))
							{
								// Only orientation matters here. The inner loop sets the flag once
								// per repetition of a vertical groove, so a definition with zero
								// repetitions never sets it.
								for (int i = 0; i < AG_aRecord.Count; i++)
								{
									frmInsSolchi.stRecord	stSol = (frmInsSolchi.stRecord)AG_aRecord[i];
									
									for (int jj = 0; jj < stSol.AG_nRipetizioni; jj++)
									{
										if (stSol.AG_bOrient == 1)
										{
											bOffsetTrasvFinestra	= true;
										}										
									}
								}
							}
						}
					}
					//
					for (int k = 0; k < _rep; k++)
					{
						// These flags are recomputed for each k. The trim is added to every
						// repetition's coordinates, but dLimiteX and the trim strips are charged
						// only while bAssorbiReplica is still true, which is the first repetition.
						bool	bProcessaRifilo		= false;
						bool	bRifiloCoda			= false;
						bool	bCercaTaglioRifilo	= false;

						switch (_cuttingType)
						{
							case CuttingType.Pretaglio:
							case CuttingType.TrasversaleP:
							case CuttingType.TrasversaleSB:
							case CuttingType.Trasversale:
							case CuttingType.W:
							case CuttingType.WP:
								#region Trasversale
								// W and WP look for an earlier transverse cut at this source's
								// right edge, and the Trasversale types look for an earlier
								// pretaglio there. Pretaglio itself never searches, so
								// bCercaTaglioRifilo stays false for it.
								if (_cuttingType == CuttingType.W)
								{	
									bCercaTaglioRifilo	= CercaTaglio(CuttingType.Trasversale, CuttingType.TrasversaleSB, OrigPiece.XMax);
								}
								else if (_cuttingType == CuttingType.WP)
								{	
									bCercaTaglioRifilo	= CercaTaglio(CuttingType.TrasversaleP, CuttingType.TrasversaleP, OrigPiece.XMax);
								}

								if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB)
								{	
									bCercaTaglioRifilo	= CercaTaglio(CuttingType.Pretaglio, CuttingType.Pretaglio, OrigPiece.XMax);
								}
								else if (_cuttingType == CuttingType.TrasversaleP)
								{	
									bCercaTaglioRifilo	= CercaTaglio(CuttingType.Pretaglio, CuttingType.Pretaglio, OrigPiece.XMax);
								}

								// Pieces are taken from the right edge leftwards, one _quote plus
								// one blade per step. Example: XMax 1000, _quote 200 and blade 4
								// give a start of 800 for k 0 and 596 for k 1, before any trim or
								// blade adjustment.
								dQuote	= OrigPiece.XMax - _quote * (k + 1) - Convert.ToDouble(AG_sSpessoreLama) * k;

								// A Pretaglio whose source reaches the panel's right edge takes
								// the pretaglio trim instead of a blade, and a transverse or W row
								// that matched an earlier cut takes its own trim. Continuing the
								// example, a trim of 10 moves the k 0 piece to 790..990, and its
								// kerf spans 786..790.
								if (Funzioni.Uguale(OrigPiece.XMax, AG_dLunghezza, 0.001) && _cuttingType == CuttingType.Pretaglio)
								{
									dQuote	-= Convert.ToDouble(AG_sRifiloPretaglio);
									dQuotaZetaDX	= Convert.ToDouble(AG_sRifiloPretaglio);
									bRifiloCoda	= true;
									//
									if (bAssorbiReplica)
									{
										dLimiteX		-= Convert.ToDouble(AG_sRifiloPretaglio);
									}
								}
								else if (bCercaTaglioRifilo)
								{
									if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
									{
										dQuote	-= Convert.ToDouble(AG_sRifiloTrasversale);
										dQuotaZetaDX	= Convert.ToDouble(AG_sRifiloTrasversale);
										bRifiloCoda	= true;
										//
										if (bAssorbiReplica)
										{
											dLimiteX		-= Convert.ToDouble(AG_sRifiloTrasversale);
										}
									}
									else if (bCercaTaglioRifilo)
									{
										if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
										{
											dQuote	-= Convert.ToDouble(AG_sRifiloZeta);
											dQuotaZetaDX	= Convert.ToDouble(AG_sRifiloZeta);
											bRifiloCoda	= true;
											//
											if (bAssorbiReplica)
											{
												dLimiteX		-= Convert.ToDouble(AG_sRifiloZeta);
											}

										}
									}
								}

								// Otherwise the start moves left by one blade. Unlike the trim,
								// this blade is charged to dLimiteX on every repetition.
								if (!Funzioni.Uguale(OrigPiece.XMax, AG_dLunghezza, 0.001) && _cuttingType == CuttingType.Pretaglio)
								{
									dQuote	-= Convert.ToDouble(AG_sSpessoreLama);
									//
									dLimiteX		-= Convert.ToDouble(AG_sSpessoreLama);
								}
								else if (!bCercaTaglioRifilo)
								{
									if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
									{
										dQuote	-= Convert.ToDouble(AG_sSpessoreLama);
										//
										dLimiteX		-= Convert.ToDouble(AG_sSpessoreLama);
									}
									else if (!bCercaTaglioRifilo)
									{
										if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
										{
											dQuote	-= Convert.ToDouble(AG_sSpessoreLama);
											//
											dLimiteX		-= Convert.ToDouble(AG_sSpessoreLama);
										}
									}
								}


								// The piece's end is computed the same way one step earlier and
								// receives the same trim or blade adjustment, so the piece width
								// stays _quote.
								dQuoteF	= OrigPiece.XMax - _quote * k - Convert.ToDouble(AG_sSpessoreLama) * k;

								if (Funzioni.Uguale(OrigPiece.XMax, AG_dLunghezza, 0.001) && _cuttingType == CuttingType.Pretaglio)
								{
									dQuoteF	-= Convert.ToDouble(AG_sRifiloPretaglio);
								}
								else if (bCercaTaglioRifilo)
								{
									if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
									{
										dQuoteF	-= Convert.ToDouble(AG_sRifiloTrasversale);
									}
									else if (bCercaTaglioRifilo)
									{
										if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
										{
											dQuoteF	-= Convert.ToDouble(AG_sRifiloZeta);
										}

									}
								}

								if (!Funzioni.Uguale(OrigPiece.XMax, AG_dLunghezza, 0.001) && _cuttingType == CuttingType.Pretaglio)
								{
									dQuoteF	-= Convert.ToDouble(AG_sSpessoreLama);
								}
								else if (!bCercaTaglioRifilo)
								{
									if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
									{
										dQuoteF	-= Convert.ToDouble(AG_sSpessoreLama);
									}
									else if (!bCercaTaglioRifilo)
									{
										if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
										{
											dQuoteF	-= Convert.ToDouble(AG_sSpessoreLama);
										}

									}
								}

								// Transverse pieces keep the full height of the source.
								dQuoteG	= OrigPiece.YMin;
								dQuoteH	= OrigPiece.YMax;
								//
								if (dQuote - Convert.ToDouble(AG_sSpessoreLama) > 0.0 || Funzioni.Uguale(dQuote - Convert.ToDouble(AG_sSpessoreLama), 0, 0.001))
								{
									// Kerf one blade wide just left of the piece. If it would
									// cross X 0 it is shortened to start at 0, and when the piece
									// start itself is not positive no kerf is added.
									_pieceTagli.Add(new Piece((dQuote - Convert.ToDouble(AG_sSpessoreLama)), dQuote, dQuoteG, dQuoteH, sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceTagliOkColor,
										_pieceTagliOkEdgeColor,
										_pieceTagliOkHighlightColor));
								}
								else if (dQuote > 0.0)
								{
									_pieceTagli.Add(new Piece(0.0, dQuote, dQuoteG, dQuoteH, sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceTagliOkColor,
										_pieceTagliOkEdgeColor,
										_pieceTagliOkHighlightColor));
								}
								#endregion
								
								break;


							case CuttingType.LongitudinaleP:
							case CuttingType.Longitudinale:
							case CuttingType.Zeta:
							case CuttingType.ZetaP:
								#region Zeta
								// Zeta rows search for an earlier longitudinal cut at the source's
								// lower edge; Longitudinale rows do not search.
								if (_cuttingType == CuttingType.Zeta)
								{
									bCercaTaglioRifilo	= CercaTaglio(CuttingType.Longitudinale, CuttingType.Longitudinale, OrigPiece.YMin);
								}
								else if (_cuttingType == CuttingType.ZetaP)
								{
									bCercaTaglioRifilo	= CercaTaglio(CuttingType.LongitudinaleP, CuttingType.LongitudinaleP, OrigPiece.YMin);
								}

								dQuote	= OrigPiece.XMin;
								dQuoteF	= OrigPiece.XMax;
								// Pieces stack upwards from YMin. At YMin 0 a Longitudinale row
								// adds the longitudinal trim, a Zeta row that matched adds the
								// zeta trim, and any other case adds one blade. Example: YMin 0,
								// _quote 300, blade 4, trim 5 give 5..305 for k 0 and 309..609 for
								// k 1.
								dQuoteG	= OrigPiece.YMin + _quote * k + Convert.ToDouble(AG_sSpessoreLama) * k;

								if (Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001) && (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP))
								{
									dQuoteG	+= Convert.ToDouble(AG_sRifiloLongitudinale);
									dQuotaZetaSX	= Convert.ToDouble(AG_sRifiloLongitudinale);

									if (bAssorbiReplica)
									{
										dLimiteY		-= Convert.ToDouble(AG_sRifiloLongitudinale);
									}

									bProcessaRifilo	= true;
								}
								else if (bCercaTaglioRifilo && (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP))
								{
									dQuoteG	+= Convert.ToDouble(AG_sRifiloZeta);
									dQuotaZetaSX	= Convert.ToDouble(AG_sRifiloZeta);

									if (bAssorbiReplica)
									{
										dLimiteY		-= Convert.ToDouble(AG_sRifiloZeta);
									}

									bProcessaRifilo	= true;
								}

								if (!Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001) && (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP))
								{
									dQuoteG	+= Convert.ToDouble(AG_sSpessoreLama);
									dLimiteY		-= Convert.ToDouble(AG_sSpessoreLama);
								}
								else if (!bCercaTaglioRifilo && (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP))
								{
									dQuoteG	+= Convert.ToDouble(AG_sSpessoreLama);
									dLimiteY		-= Convert.ToDouble(AG_sSpessoreLama);
								}

								dQuoteH	= OrigPiece.YMin + _quote * (k + 1) + Convert.ToDouble(AG_sSpessoreLama) * k;

								if (Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001) && (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP))
								{
									dQuoteH	+= Convert.ToDouble(AG_sRifiloLongitudinale);
								}
								else if (bCercaTaglioRifilo && (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP))
								{
									dQuoteH	+= Convert.ToDouble(AG_sRifiloZeta);
								}

								if (!Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001) && (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP))
								{
									dQuoteH	+= Convert.ToDouble(AG_sSpessoreLama);
								}
								else if (!bCercaTaglioRifilo && (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP))
								{
									dQuoteH	+= Convert.ToDouble(AG_sSpessoreLama);
								}

								//
								if (dQuoteH + Convert.ToDouble(AG_sSpessoreLama) < AG_dAltezza || Funzioni.Uguale((dQuoteH + Convert.ToDouble(AG_sSpessoreLama)), AG_dAltezza, 0.001))
								{
									// Kerf one blade high above the piece, cut short at
									// AG_dAltezza; nothing is added once the piece reaches the
									// panel height. In the example above the first kerf is
									// 305..309.
									_pieceTagli.Add(new Piece(dQuote, dQuoteF, dQuoteH, (dQuoteH + Convert.ToDouble(AG_sSpessoreLama)), sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceTagliOkColor,
										_pieceTagliOkEdgeColor,
										_pieceTagliOkHighlightColor));
								}
								else if (dQuoteH < AG_dAltezza)
								{
									_pieceTagli.Add(new Piece(dQuote, dQuoteF, dQuoteH, AG_dAltezza, sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceTagliOkColor,
										_pieceTagliOkEdgeColor,
										_pieceTagliOkHighlightColor));
								}
								#endregion
								
								break;
						}
						//
						double	dQuoteFNetto	= dQuoteF;
						//
						if (bOffsetTrasvFinestra)
						{
							// With the offset, the good piece's right end moves left by the
							// transverse trim. dQuoteF itself is unchanged and is still used
							// below.
							dQuoteFNetto		-= Convert.ToDouble(AG_sRifiloTrasversale);
						}
						// One good piece per repetition, tagged with _rep and the source's _nRep.
						_pieceOk.Add(new Piece(dQuote, dQuoteFNetto, dQuoteG, dQuoteH, sEtiCodice, _rep, OrigPiece._nRep,
							_cuttingType, bZetaFinale,
							false, false,
							_pieceOkColor,
							_pieceOkEdgeColor,
							_pieceOkHighlightColor));

						//
						if (bAssorbiReplica)
						{
							// First repetition only. Emits the lower strip when a longitudinal or
							// zeta trim was taken, and the right-hand strip for a pretaglio,
							// transverse, zeta or window-offset trim. Strips of zero width are
							// skipped.
							dQuoteFNetto		= dQuoteF;
							if (bOffsetTrasvFinestra)
							{
								dQuoteFNetto		-= Convert.ToDouble(AG_sRifiloTrasversale);
								dQuotaZetaDX	= Convert.ToDouble(AG_sRifiloTrasversale);
								bRifiloCoda		= true;
							}
							//
							if (bProcessaRifilo)
							{
								// The lower strip runs from the piece start minus the trim up to
								// the piece start. Example: start 5 with trim 5 gives a strip
								// 0..5.
								if (!Funzioni.Uguale((dQuoteG - dQuotaZetaSX), dQuoteG, 0.001))
								{
									_pieceRifili.Add(new Piece(dQuote, dQuoteF, dQuoteG - dQuotaZetaSX, dQuoteG, sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceRifiliOkColor,
										_pieceRifiliOkEdgeColor,
										_pieceRifiliOkHighlightColor));
								}
								bAssorbiReplica	= false;
							}
							//
							if (bRifiloCoda)
							{
								// The right-hand strip runs from the good piece's end to that end
								// plus the trim. For a Pretaglio piece ending at 990 with trim 10,
								// that is 990..1000.
								if (!Funzioni.Uguale(dQuoteFNetto, (dQuoteFNetto + dQuotaZetaDX), 0.001))
								{
									_pieceRifili.Add(new Piece(dQuoteFNetto, dQuoteFNetto + dQuotaZetaDX, dQuoteG, dQuoteH, sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceRifiliOkColor,
										_pieceRifiliOkEdgeColor,
										_pieceRifiliOkHighlightColor));
								}
								bAssorbiReplica	= false;
							}
						}

						// Cleared after the first repetition, so later repetitions emit no strips
						// and charge no trims to dLimiteX.
						bAssorbiReplica	= false;

					    #region SOLCO (inserisco pezzi SOLCO sopra il rilievo first cut)
						// Grooves are measured from the good piece's right end, pulled in by the
						// transverse trim when the window offset is active.
						dQuoteFNetto	= dQuoteF;
					    if (nSolco > 0)
					    {
							//
							if (bOffsetTrasvFinestra)
							{
								dQuoteFNetto		-= Convert.ToDouble(AG_sRifiloTrasversale);
							}
							double	dDistanzaSolchi	= 0.0;
							// Groove definitions are placed one after another: horizontal ones
							// upwards from dQuoteG, vertical ones leftwards from the right end.
							// dDistanzaSolchi carries the running offset, and each definition
							// after the first adds its own AG_dDistanza to it first.
							for (int xx = 0; xx < AG_aRecord.Count; xx++)
							{
							    frmInsSolchi.stRecord			stSol = (frmInsSolchi.stRecord)AG_aRecord[xx];
							    if (xx > 0)
								{
									dDistanzaSolchi	+= stSol.AG_dDistanza;
								}
								int jj = 0;
								for (; jj < stSol.AG_nRipetizioni; jj++)
							    {
							        if (stSol.AG_bOrient == 0)
							        {
										// Horizontal groove: X runs from end - AG_dQFin to end -
										// AG_dQIn, and Y advances by width plus spacing. Example:
										// AG_dQBaseT 20, AG_dLarg 8, AG_dDistanza 12 with three
										// repetitions give Y offsets 20..28, 40..48 and 60..68
										// above dQuoteG.
										_pieceSolchi.Add(new Piece(dQuoteFNetto - stSol.AG_dQFin, dQuoteFNetto - stSol.AG_dQIn,
											dQuoteG + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg * jj + stSol.AG_dDistanza * jj,
											dQuoteG + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg + stSol.AG_dLarg * jj + stSol.AG_dDistanza * jj,
											sEtiCodice, 0, 0,
											_cuttingType, bZetaFinale,
											false,
											true,
											_pieceSolchiOkColor,
											_pieceSolchiOkEdgeColor,
											_pieceSolchiOkHighlightColor));
							        }
							        else if (stSol.AG_bOrient == 1)
							        {
										// Vertical groove: X steps leftwards by its length plus
										// spacing, and Y stays at AG_dQBaseT for AG_dLarg.
										// Example: end 1000, AG_dQIn 50, AG_dQFin 60, AG_dDistanza
										// 30 give repetitions at 940..950 and 900..910.
										_pieceSolchi.Add(new Piece(dQuoteFNetto - dDistanzaSolchi - stSol.AG_dQFin - (stSol.AG_dQFin - stSol.AG_dQIn) * jj- stSol.AG_dDistanza * jj,
											dQuoteFNetto - dDistanzaSolchi - stSol.AG_dQIn - (stSol.AG_dQFin - stSol.AG_dQIn) * jj- stSol.AG_dDistanza * jj,
											dQuoteG + stSol.AG_dQBaseT,
											dQuoteG + stSol.AG_dQBaseT + stSol.AG_dLarg,
											sEtiCodice, 0, 0,
											_cuttingType, bZetaFinale,
											false,
											true,
											_pieceSolchiOkColor,
											_pieceSolchiOkEdgeColor,
											_pieceSolchiOkHighlightColor));
							        }
							    }
							    // Advances the running offset past the block just placed: n widths
							    // plus n-1 spacings, where jj now holds n. Example: three 8-wide
							    // grooves spaced 12 add 48. With zero repetitions the update
							    // equals minus AG_dDistanza.
							    if (stSol.AG_bOrient == 0)
							    {
							        dDistanzaSolchi += stSol.AG_dLarg + stSol.AG_dLarg * (jj - 1) + (stSol.AG_dDistanza * (jj - 1));
							    }
							    else if (stSol.AG_bOrient == 1)
							    {
							        // Same rule along X for vertical grooves, using the groove
							        // length AG_dQFin - AG_dQIn as the width. Example: length 10,
							        // spacing 30 and two repetitions add 50.
							        dDistanzaSolchi += (stSol.AG_dQFin - stSol.AG_dQIn) + (stSol.AG_dQFin - stSol.AG_dQIn) * (jj - 1) + (stSol.AG_dDistanza * (jj - 1));
							    }
							}
					    }
					    #endregion

						//
						if (nFinestra > 0)
						{
							//
							if (bOffsetTrasvFinestra)
							{
								// The window step subtracts the transverse trim from dQuoteFNetto
								// again. When grooves ran above, that value had already been
								// reduced once.
								dQuoteFNetto		-= Convert.ToDouble(AG_sRifiloTrasversale);
							}
							//
							if (bCentraOriz)
							{
								// Centring writes back into dQIn and dQFin. A 100-wide window on a
								// 400-wide piece becomes dQIn 150 and dQFin 250, that is 150..250
								// measured back from the right end.
								double	dWind	= (dQFin - dQIn);
								dQIn			= (dQuoteFNetto - dQuote) / 2d - (dWind / 2d);
								dQFin			= (dQuoteFNetto - dQuote) / 2d + (dWind / 2d);
							}
							if (bCentraVert)
							{
								// Vertical centring uses the piece height: a piece 300 high with
								// dAlt 100 gives dQBaseT 100.
								dQBaseT			= (dQuoteH - dQuoteG) / 2d - (dAlt / 2d);
							}
							_pieceFinestre.Add(new Piece(dQuoteFNetto - dQFin, dQuoteFNetto - dQIn, dQuoteG + dQBaseT, dQuoteG + dQBaseT + dAlt, sEtiCodice, 0, 0, 
								_cuttingType, bZetaFinale,
								false,
								true,
								_pieceFinestreOkColor,
								_pieceFinestreOkEdgeColor,
								_pieceFinestreOkHighlightColor));
						}
					}
					//
					if (ManageDump)
					{
						// One residue per call, built from the last repetition's values.
						// Transverse: from OrigPiece.XMin to the last piece's start, one blade
						// less when AG_nTagli equals _rep. Longitudinal: from the last piece's
						// top, one blade higher in the same case, up to OrigPiece.YMax.
						switch (_cuttingType)
						{
							case CuttingType.Pretaglio:
							case CuttingType.TrasversaleP:
							case CuttingType.TrasversaleSB:
							case CuttingType.Trasversale:
							case CuttingType.W:
							case CuttingType.WP:
								if (AG_nTagli == _rep)
								{
									// Example: last start 596, blade 4, AG_nTagli equal to _rep,
									// so the residue spans X from XMin to 592.
									dQuoteF	= dQuote - Convert.ToDouble(AG_sSpessoreLama);
								}
								else
								{
									dQuoteF	= dQuote;
								}
								dQuote	= OrigPiece.XMin;
								break;
							case CuttingType.LongitudinaleP:
							case CuttingType.Longitudinale:
							case CuttingType.Zeta:
							case CuttingType.ZetaP:
								if (AG_nTagli == _rep)
								{
									// Example: last top 609, blade 4, AG_nTagli equal to _rep, so
									// the residue spans Y from 613 to YMax.
									dQuoteG		= dQuoteH + Convert.ToDouble(AG_sSpessoreLama);
								}
								else
								{
									dQuoteG	= dQuoteH;
								}
								dQuoteH	= OrigPiece.YMax;
								break;
						}
						//
						if (dQuote < 0.0)
						{
							// Clamps all four bounds into the panel, so a residue can have zero
							// size but never lies outside the panel.
							dQuote = 0.0;
						}
						if (dQuote > AG_dLunghezza)
						{
							dQuote = AG_dLunghezza;
						}
						if (dQuoteG < 0.0)
						{
							dQuoteG = 0.0;
						}
						if (dQuoteG > AG_dAltezza)
						{
							dQuoteG = AG_dAltezza;
						}
						//
						if (dQuoteF < 0.0)
						{
							dQuoteF = 0.0;
						}
						if (dQuoteF > AG_dLunghezza)
						{
							dQuoteF = AG_dLunghezza;
						}
						if (dQuoteH < 0.0)
						{
							dQuoteH = 0.0;
						}
						if (dQuoteH > AG_dAltezza)
						{
							dQuoteH = AG_dAltezza;
						}
						// The residue passes true where good pieces pass bZetaFinale, and it uses
						// the dump colours.
						_residue.Add(new Piece(dQuote, dQuoteF, dQuoteG, dQuoteH, sEtiCodice, _rep, OrigPiece._nRep,
							_cuttingType, true,
							false, false,
							_pieceDumpColor,
							_pieceDumpEdgeColor,
							_pieceDumpHighlightColor));
					}
					else
					{
						// Shares the previous record's list object, so additions through either
						// record appear in both; _prev must not be null here.
						_residue	= _prev.Residue;
					}
				}
				#endregion
				else
				{
					#region BEAMBOARD RIFILO CODA_1
					// Tail layout, mirroring the head layout. Pieces are packed against
					// OrigPiece.XMin or YMax, and earlier cuts are matched with
					// CercaTaglioRifiloCoda at those edges.
					double	dQuote	= 0.0;
					double	dQuoteF	= 0.0;
					double	dQuoteG	= 0.0;
					double	dQuoteH	= 0.0;
					bool	bZetaFinale	= false;
					string	sEtiCodice	= "";
					double	dQuotaZetaSX= 0;
					double	dQuotaZetaDX= 0;
					//
					bool	bAssorbiReplica	= true;
					//
					bool	bOffsetTrasvFinestra	= false;
					//
					dLimiteX		= OrigPiece.XMax - OrigPiece.XMin;
					dLimiteY		= OrigPiece.YMax - OrigPiece.YMin;
					//
					if (bAssorbiReplica)
					{
						if (nFinestra > 0 && _cuttingType == CuttingType.Longitudinale)
						{
							if (Funzioni.Uguale(OrigPiece.XMax, AG_dLunghezza, 0.001) || Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001))
							{
								bOffsetTrasvFinestra	= true;
							}
						}
						if (nSolco > 0 && _cuttingType == CuttingType.Longitudinale)
						{
							if (Funzioni.Uguale(OrigPiece.XMax, AG_dLunghezza, 0.001) || Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001))
							{
								for (int i = 0; i < AG_aRecord.Count; i++)
								{
									frmInsSolchi.stRecord	stSol = (frmInsSolchi.stRecord)AG_aRecord[i];
									
									for (int jj = 0; jj < stSol.AG_nRipetizioni; jj++)
									{
										if (stSol.AG_bOrient == 1)
										{
											bOffsetTrasvFinestra	= true;
										}										
									}
								}
							}
						}
					}
					//
					for (int k = 0; k < _rep; k++)
					{
						bool	bProcessaRifilo		= false;
						bool	bRifiloCoda			= false;
						bool	bCercaTaglioRifilo	= false;

						switch (_cuttingType)
						{
							case CuttingType.Pretaglio:
							case CuttingType.TrasversaleP:
							case CuttingType.TrasversaleSB:
							case CuttingType.Trasversale:
							case CuttingType.W:
							case CuttingType.WP:
								#region Trasversale
								if (_cuttingType == CuttingType.W)
								{	
									bCercaTaglioRifilo	= CercaTaglioRifiloCoda(CuttingType.Trasversale, CuttingType.TrasversaleSB, OrigPiece.XMin);
								}
								else if (_cuttingType == CuttingType.WP)
								{	
									bCercaTaglioRifilo	= CercaTaglioRifiloCoda(CuttingType.TrasversaleP, CuttingType.TrasversaleP, OrigPiece.XMin);
								}

								if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB)
								{	
									bCercaTaglioRifilo	= CercaTaglioRifiloCoda(CuttingType.Pretaglio, CuttingType.Pretaglio, OrigPiece.XMin);
								}
								else if (_cuttingType == CuttingType.TrasversaleP)
								{	
									bCercaTaglioRifilo	= CercaTaglioRifiloCoda(CuttingType.Pretaglio, CuttingType.Pretaglio, OrigPiece.XMin);
								}

								// The block's far end is XMin + AG_dQuote + blade × (AG_nTagli -
								// 1), and pieces are laid leftwards from it. Example: XMin 0,
								// AG_dQuote 400, AG_nTagli 2, _quote 200, blade 4 give a far end
								// of 404, with k 0 at 204..404 and k 1 at 0..200.
								dQuote	= OrigPiece.XMin + (AG_dQuote + Convert.ToDouble(AG_sSpessoreLama) * (AG_nTagli - 1)) - (_quote * (k + 1) + Convert.ToDouble(AG_sSpessoreLama) * k);

								// At the panel's left edge a Pretaglio adds the pretaglio trim.
								// With a trim of 10 the example becomes 214..414 and 10..210.
								if (Funzioni.Uguale(OrigPiece.XMin, 0, 0.001) && _cuttingType == CuttingType.Pretaglio)
								{
									dQuote	+= Convert.ToDouble(AG_sRifiloPretaglio);
									dQuotaZetaDX	= Convert.ToDouble(AG_sRifiloPretaglio);
									bRifiloCoda	= true;
									//
									if (bAssorbiReplica)
									{
										dLimiteX		-= Convert.ToDouble(AG_sRifiloPretaglio);
									}
								}
								else if (bCercaTaglioRifilo)
								{
									if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
									{
										dQuote	+= Convert.ToDouble(AG_sRifiloTrasversale);
										dQuotaZetaDX	= Convert.ToDouble(AG_sRifiloTrasversale);
										bRifiloCoda	= true;
										//
										if (bAssorbiReplica)
										{
											dLimiteX		-= Convert.ToDouble(AG_sRifiloTrasversale);
										}
									}
									else if (bCercaTaglioRifilo)
									{
										if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
										{
											dQuote	+= Convert.ToDouble(AG_sRifiloZeta);
											dQuotaZetaDX	= Convert.ToDouble(AG_sRifiloZeta);
											bRifiloCoda	= true;
											//
											if (bAssorbiReplica)
											{
												dLimiteX		-= Convert.ToDouble(AG_sRifiloZeta);
											}

										}
									}
								}

								// Away from the left edge one blade is added instead, and it is
								// charged to dLimiteX on every repetition.
								if (!Funzioni.Uguale(OrigPiece.XMin, 0.0, 0.001) && _cuttingType == CuttingType.Pretaglio)
								{
									dQuote	+= Convert.ToDouble(AG_sSpessoreLama);
									//
									dLimiteX		-= Convert.ToDouble(AG_sSpessoreLama);
								}
								else if (!bCercaTaglioRifilo)
								{
									if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
									{
										dQuote	+= Convert.ToDouble(AG_sSpessoreLama);
										//
										dLimiteX		-= Convert.ToDouble(AG_sSpessoreLama);
									}
									else if (!bCercaTaglioRifilo)
									{
										if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
										{
											dQuote	+= Convert.ToDouble(AG_sSpessoreLama);
											//
											dLimiteX		-= Convert.ToDouble(AG_sSpessoreLama);
										}
									}
								}


								dQuoteF	= OrigPiece.XMin + (AG_dQuote + Convert.ToDouble(AG_sSpessoreLama) * (AG_nTagli - 1)) - (_quote * k + Convert.ToDouble(AG_sSpessoreLama) * k);

								if (Funzioni.Uguale(OrigPiece.XMin, 0.0, 0.001) && _cuttingType == CuttingType.Pretaglio)
								{
									dQuoteF	+= Convert.ToDouble(AG_sRifiloPretaglio);
								}
								else if (bCercaTaglioRifilo)
								{
									if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
									{
										dQuoteF	+= Convert.ToDouble(AG_sRifiloTrasversale);
									}
									else if (bCercaTaglioRifilo)
									{
										if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
										{
											dQuoteF	+= Convert.ToDouble(AG_sRifiloZeta);
										}

									}
								}

								if (!Funzioni.Uguale(OrigPiece.XMin, 0.0, 0.001) && _cuttingType == CuttingType.Pretaglio)
								{
									dQuoteF	+= Convert.ToDouble(AG_sSpessoreLama);
								}
								else if (!bCercaTaglioRifilo)
								{
									if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
									{
										dQuoteF	+= Convert.ToDouble(AG_sSpessoreLama);
									}
									else if (!bCercaTaglioRifilo)
									{
										if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
										{
											dQuoteF	+= Convert.ToDouble(AG_sSpessoreLama);
										}

									}
								}

								dQuoteG	= OrigPiece.YMin;
								dQuoteH	= OrigPiece.YMax;
								//
								if (dQuoteF + Convert.ToDouble(AG_sSpessoreLama) < AG_dLunghezza || Funzioni.Uguale(dQuoteF + Convert.ToDouble(AG_sSpessoreLama), AG_dLunghezza, 0.001))
								{
									// Kerf one blade wide right of the piece, cut short at
									// AG_dLunghezza. In the example the kerfs are 414..418 and
									// 210..214.
									_pieceTagli.Add(new Piece(dQuoteF, (dQuoteF + Convert.ToDouble(AG_sSpessoreLama)), dQuoteG, dQuoteH, sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceTagliOkColor,
										_pieceTagliOkEdgeColor,
										_pieceTagliOkHighlightColor));
								}
								else if (dQuoteF < AG_dLunghezza)
								{
									_pieceTagli.Add(new Piece(dQuoteF, AG_dLunghezza, dQuoteG, dQuoteH, sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceTagliOkColor,
										_pieceTagliOkEdgeColor,
										_pieceTagliOkHighlightColor));
								}
								#endregion
								
								break;


							case CuttingType.LongitudinaleP:
							case CuttingType.Longitudinale:
							case CuttingType.Zeta:
							case CuttingType.ZetaP:
								#region Longitudinale
								if (_cuttingType == CuttingType.Zeta)
								{
									bCercaTaglioRifilo	= CercaTaglioRifiloCoda(CuttingType.Longitudinale, CuttingType.Longitudinale, OrigPiece.YMax);
								}
								else if (_cuttingType == CuttingType.ZetaP)
								{
									bCercaTaglioRifilo	= CercaTaglioRifiloCoda(CuttingType.LongitudinaleP, CuttingType.LongitudinaleP, OrigPiece.YMax);
								}

								dQuote	= OrigPiece.XMin;
								dQuoteF	= OrigPiece.XMax;
								// The longitudinal block hangs down from YMax by AG_dQuote + blade
								// × (AG_nTagli - 1). Example: YMax 1000 equal to AG_dAltezza,
								// AG_dQuote 600, AG_nTagli 2, _quote 300, blade 4, trim 5 give
								// pieces at 391..691 and 695..995.
								dQuoteG	= OrigPiece.YMax - (AG_dQuote + Convert.ToDouble(AG_sSpessoreLama) * (AG_nTagli - 1)) + _quote * k + Convert.ToDouble(AG_sSpessoreLama) * k;

								// At the panel top the longitudinal trim (or a matched zeta trim)
								// is taken off; elsewhere one blade is taken off.
								if (Funzioni.Uguale(OrigPiece.YMax, AG_dAltezza, 0.001) && (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP))
								{
									dQuoteG	-= Convert.ToDouble(AG_sRifiloLongitudinale);
									dQuotaZetaSX	= Convert.ToDouble(AG_sRifiloLongitudinale);

									if (bAssorbiReplica)
									{
										dLimiteY		-= Convert.ToDouble(AG_sRifiloLongitudinale);
									}

									bProcessaRifilo	= true;
								}
								else if (bCercaTaglioRifilo && (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP))
								{
									dQuoteG	-= Convert.ToDouble(AG_sRifiloZeta);
									dQuotaZetaSX	= Convert.ToDouble(AG_sRifiloZeta);

									if (bAssorbiReplica)
									{
										dLimiteY		-= Convert.ToDouble(AG_sRifiloZeta);
									}

									bProcessaRifilo	= true;
								}

								if (!Funzioni.Uguale(OrigPiece.YMax, AG_dAltezza, 0.001) && (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP))
								{
									dQuoteG	-= Convert.ToDouble(AG_sSpessoreLama);
									dLimiteY		-= Convert.ToDouble(AG_sSpessoreLama);
								}
								else if (!bCercaTaglioRifilo && (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP))
								{
									dQuoteG	-= Convert.ToDouble(AG_sSpessoreLama);
									dLimiteY		-= Convert.ToDouble(AG_sSpessoreLama);
								}

								dQuoteH	= OrigPiece.YMax - (AG_dQuote + Convert.ToDouble(AG_sSpessoreLama) * (AG_nTagli - 1)) + _quote * (k + 1) + Convert.ToDouble(AG_sSpessoreLama) * k;

								if (Funzioni.Uguale(OrigPiece.YMax, AG_dAltezza, 0.001) && (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP))
								{
									dQuoteH	-= Convert.ToDouble(AG_sRifiloLongitudinale);
								}
								else if (bCercaTaglioRifilo && (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP))
								{
									dQuoteH	-= Convert.ToDouble(AG_sRifiloZeta);
								}

								if (!Funzioni.Uguale(OrigPiece.YMax, AG_dAltezza, 0.001) && (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP))
								{
									dQuoteH	-= Convert.ToDouble(AG_sSpessoreLama);
								}
								else if (!bCercaTaglioRifilo && (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP))
								{
									dQuoteH	-= Convert.ToDouble(AG_sSpessoreLama);
								}

								//
								if (dQuoteG - Convert.ToDouble(AG_sSpessoreLama) > 0.0 || Funzioni.Uguale(dQuoteG - Convert.ToDouble(AG_sSpessoreLama), 0, 0.001))
								{
									// Kerf one blade high below the piece, cut short at Y 0. In
									// the example the kerfs are 387..391 and 691..695.
									_pieceTagli.Add(new Piece(dQuote, dQuoteF, dQuoteG - Convert.ToDouble(AG_sSpessoreLama), dQuoteG, sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceTagliOkColor,
										_pieceTagliOkEdgeColor,
										_pieceTagliOkHighlightColor));
								}
								else if (dQuoteG > 0.0)
								{
									_pieceTagli.Add(new Piece(dQuote, dQuoteF, 0.0, dQuoteG, sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceTagliOkColor,
										_pieceTagliOkEdgeColor,
										_pieceTagliOkHighlightColor));
								}
								#endregion
								
								break;
						}
						//
						double	dQuoteNetto	= dQuote;
						//
						if (bOffsetTrasvFinestra)
						{
							dQuoteNetto		+= Convert.ToDouble(AG_sRifiloTrasversale);
						}
						// With the window offset, the good piece's left end moves right by the
						// transverse trim.
						_pieceOk.Add(new Piece(dQuoteNetto, dQuoteF, dQuoteG, dQuoteH, sEtiCodice, _rep, OrigPiece._nRep,
							_cuttingType, bZetaFinale,
							false, false,
							_pieceOkColor,
							_pieceOkEdgeColor,
							_pieceOkHighlightColor));

						//
						if ((AG_nTagli == _rep && k == (_rep - 1)) || bOffsetTrasvFinestra)
						{
							// Strips are emitted on the last repetition when AG_nTagli equals
							// _rep, and on every repetition when the window offset is active.
							// Unlike the head layout, zero-width strips are not skipped here. The
							// left strip starts at the piece start minus the type's trim.
							dQuoteNetto		= dQuote;

							if (_cuttingType == CuttingType.Pretaglio)
							{
								dQuoteNetto		-= Convert.ToDouble(AG_sRifiloPretaglio);
							}
							else if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
							{
								dQuoteNetto		-= Convert.ToDouble(AG_sRifiloTrasversale);
							}
							else if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
							{
								dQuoteNetto		-= Convert.ToDouble(AG_sRifiloZeta);
							}

							if (bOffsetTrasvFinestra)
							{
								dQuotaZetaDX	= Convert.ToDouble(AG_sRifiloTrasversale);
								bRifiloCoda		= true;
							}
							//
							if (bProcessaRifilo)
							{
								// Top strip from the piece's upper edge up by the trim: 995..1000
								// in the longitudinal example.
								_pieceRifili.Add(new Piece(dQuote, dQuoteF, dQuoteH, dQuoteH + dQuotaZetaSX, sEtiCodice, 0, 0,
									_cuttingType, bZetaFinale,
									false,
									true,
									_pieceRifiliOkColor,
									_pieceRifiliOkEdgeColor,
									_pieceRifiliOkHighlightColor));
								bAssorbiReplica	= false;
							}
							//
							if (bRifiloCoda)
							{
								// Left strip: the last pretaglio piece starting at 10, with trim
								// 10, gives 0..10.
								_pieceRifili.Add(new Piece(dQuoteNetto, dQuoteNetto + dQuotaZetaDX, dQuoteG, dQuoteH, sEtiCodice, 0, 0,
									_cuttingType, bZetaFinale,
									false,
									true,
									_pieceRifiliOkColor,
									_pieceRifiliOkEdgeColor,
									_pieceRifiliOkHighlightColor));
								bAssorbiReplica	= false;
							}
						}

						bAssorbiReplica	= false;

					    #region SOLCO (inserisco pezzi SOLCO sopra il rilievo first cut)
						// Grooves and windows follow the head layout's placement but are measured
						// from dQuoteF. Under the offset that end moves right, not left, by the
						// transverse trim.
						double	dQuoteFNetto	= dQuoteF;
					    if (nSolco > 0)
					    {
							//
							if (bOffsetTrasvFinestra)
							{
								dQuoteFNetto		+= Convert.ToDouble(AG_sRifiloTrasversale);
							}
							double	dDistanzaSolchi	= 0.0;
							for (int xx = 0; xx < AG_aRecord.Count; xx++)
							{
							    frmInsSolchi.stRecord			stSol = (frmInsSolchi.stRecord)AG_aRecord[xx];
							    if (xx > 0)
								{
									dDistanzaSolchi	+= stSol.AG_dDistanza;
								}
								int jj = 0;
								for (; jj < stSol.AG_nRipetizioni; jj++)
							    {
							        if (stSol.AG_bOrient == 0)
							        {
										_pieceSolchi.Add(new Piece(dQuoteFNetto - stSol.AG_dQFin, dQuoteFNetto - stSol.AG_dQIn,
											dQuoteG + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg * jj + stSol.AG_dDistanza * jj,
											dQuoteG + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg + stSol.AG_dLarg * jj + stSol.AG_dDistanza * jj,
											sEtiCodice, 0, 0,
											_cuttingType, bZetaFinale,
											false,
											true,
											_pieceSolchiOkColor,
											_pieceSolchiOkEdgeColor,
											_pieceSolchiOkHighlightColor));
							        }
							        else if (stSol.AG_bOrient == 1)
							        {
										_pieceSolchi.Add(new Piece(dQuoteFNetto - dDistanzaSolchi - stSol.AG_dQFin - (stSol.AG_dQFin - stSol.AG_dQIn) * jj- stSol.AG_dDistanza * jj,
											dQuoteFNetto - dDistanzaSolchi - stSol.AG_dQIn - (stSol.AG_dQFin - stSol.AG_dQIn) * jj- stSol.AG_dDistanza * jj,
											dQuoteG + stSol.AG_dQBaseT,
											dQuoteG + stSol.AG_dQBaseT + stSol.AG_dLarg,
											sEtiCodice, 0, 0,
											_cuttingType, bZetaFinale,
											false,
											true,
											_pieceSolchiOkColor,
											_pieceSolchiOkEdgeColor,
											_pieceSolchiOkHighlightColor));
							        }
							    }
							    if (stSol.AG_bOrient == 0)
							    {
							        dDistanzaSolchi += stSol.AG_dLarg + stSol.AG_dLarg * (jj - 1) + (stSol.AG_dDistanza * (jj - 1));
							    }
							    else if (stSol.AG_bOrient == 1)
							    {
							        dDistanzaSolchi += (stSol.AG_dQFin - stSol.AG_dQIn) + (stSol.AG_dQFin - stSol.AG_dQIn) * (jj - 1) + (stSol.AG_dDistanza * (jj - 1));
							    }
							}
					    }
					    #endregion

						//
						if (nFinestra > 0)
						{
							//
							if (bOffsetTrasvFinestra)
							{
								dQuoteFNetto		+= Convert.ToDouble(AG_sRifiloTrasversale);
							}
							//
							if (bCentraOriz)
							{
								double	dWind	= (dQFin - dQIn);
								dQIn			= (dQuoteFNetto - dQuote) / 2d - (dWind / 2d);
								dQFin			= (dQuoteFNetto - dQuote) / 2d + (dWind / 2d);
							}
							if (bCentraVert)
							{
								dQBaseT			= (dQuoteH - dQuoteG) / 2d - (dAlt / 2d);
							}
							_pieceFinestre.Add(new Piece(dQuoteFNetto - dQFin, dQuoteFNetto - dQIn, dQuoteG + dQBaseT, dQuoteG + dQBaseT + dAlt, sEtiCodice, 0, 0, 
								_cuttingType, bZetaFinale,
								false,
								true,
								_pieceFinestreOkColor,
								_pieceFinestreOkEdgeColor,
								_pieceFinestreOkHighlightColor));
						}
					}
					//
					if (ManageDump)
					{
						// The residue bounds start from the last repetition's values and are
						// replaced per cut type below.
						double	dQuoteFinestra	= dQuote;
						double	dQuoteFineFinestra	= dQuoteF;
						double	dQuoteAltFiFinestra	= dQuoteG;
						double	dQuoteAltFinestra	= dQuoteH;
						//
						switch (_cuttingType)
						{
							case CuttingType.Pretaglio:
							case CuttingType.TrasversaleP:
							case CuttingType.TrasversaleSB:
							case CuttingType.Trasversale:
							case CuttingType.W:
							case CuttingType.WP:
								// When AG_nTagli equals _rep, the residue covers the space after
								// all AG_nTagliTot cuts. It starts at XMin (or the reference
								// piece's XMin) plus AG_dQuoteTot, one blade per cut and the
								// type's trim. It ends at XMax plus the graft, or at the reference
								// piece's XMax.
								if (AG_nTagli == _rep)
								{
									if (bInnesto)
									{
										// Example: XMin 0, AG_dQuoteTot 400, AG_nTagliTot 2, blade
										// 4 and pretaglio trim 10 make the residue start at 418.
										dQuoteFinestra	= OrigPiece.XMin + AG_dQuoteTot + Convert.ToDouble(AG_sSpessoreLama) * AG_nTagliTot;
										//
										if (_cuttingType == CuttingType.Pretaglio)
										{
											dQuoteFinestra	+= Convert.ToDouble(AG_sRifiloPretaglio);
										}
										else if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
										{
											dQuoteFinestra	+= Convert.ToDouble(AG_sRifiloTrasversale);
										}
										else if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
										{
											dQuoteFinestra	+= Convert.ToDouble(AG_sRifiloZeta);
										}	
										dQuoteFineFinestra	= OrigPiece.XMax + dInnesto;
									}
									else
									{
										dQuoteFinestra	= _pieceRifiloCodaX.XMin + AG_dQuoteTot + Convert.ToDouble(AG_sSpessoreLama) * AG_nTagliTot;
										//
										if (_cuttingType == CuttingType.Pretaglio)
										{
											dQuoteFinestra	+= Convert.ToDouble(AG_sRifiloPretaglio);
										}
										else if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
										{
											dQuoteFinestra	+= Convert.ToDouble(AG_sRifiloTrasversale);
										}
										else if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
										{
											dQuoteFinestra	+= Convert.ToDouble(AG_sRifiloZeta);
										}	
										dQuoteFineFinestra	= _pieceRifiloCodaX.XMax;
									}

									// With several sources, a graft is recorded when the reference
									// piece starts where this source starts and either ends where
									// it ends or is exactly filled by trim, AG_dQuote and one
									// blade per repetition. dInnesto is how far the reference
									// extends past this source, and the next call ends its residue
									// at XMax + dInnesto.
									if (nRipeti > 1)
									{
										double dQTemp = 0.0;
										switch (_cuttingType)
										{
											case CuttingType.Pretaglio:
												dQTemp = Convert.ToDouble(AG_sRifiloPretaglio);
												break;
											case CuttingType.TrasversaleP:
											case CuttingType.TrasversaleSB:
											case CuttingType.Trasversale:
												dQTemp = Convert.ToDouble(AG_sRifiloTrasversale);
												break;
											case CuttingType.W:
											case CuttingType.WP:
												dQTemp = Convert.ToDouble(AG_sRifiloZeta);
												break;
										}
										// controllo se un'unico pezzo
										if (Funzioni.Uguale(_pieceRifiloCodaX.XMin, OrigPiece.XMin, 0.001) && (Funzioni.Uguale(_pieceRifiloCodaX.XMax, OrigPiece.XMax, 0.001) || (Funzioni.Uguale(_pieceRifiloCodaX.XMin + dQTemp + AG_dQuote + Convert.ToDouble(AG_sSpessoreLama) * (_rep), OrigPiece.XMax, 0.001))))
										{
											dInnesto	= _pieceRifiloCodaX.XMax - OrigPiece.XMax;
											bInnesto	= true;
										}
									}
								}
								else
								{
									// When AG_nTagli differs from _rep, the residue runs from XMin
									// to the last piece's start with no blade removed.
									dQuoteFineFinestra	= dQuoteFinestra;
									dQuoteFinestra		= OrigPiece.XMin;
									dQuote	= dQuoteFinestra;
									dQuoteF	= dQuoteFineFinestra;
								}
								break;
							case CuttingType.LongitudinaleP:
							case CuttingType.Longitudinale:
							case CuttingType.Zeta:
							case CuttingType.ZetaP:
								if (AG_nTagli == _rep)
								{
									//
									if (bInnesto)
									{
										// Longitudinal counterpart. The residue runs from YMin
										// minus the graft (or the reference's YMin) up to YMax (or
										// the reference's YMax), less AG_dQuoteTot, one blade per
										// cut and the longitudinal or zeta trim.
										dQuoteAltFiFinestra	= OrigPiece.YMin - dInnesto;
										dQuoteAltFinestra	= OrigPiece.YMax - AG_dQuoteTot - Convert.ToDouble(AG_sSpessoreLama) * AG_nTagliTot;
										if (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP)
										{
											dQuoteAltFinestra	-= Convert.ToDouble(AG_sRifiloLongitudinale);
										}
										else if (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP)
										{
											dQuoteAltFinestra	-= Convert.ToDouble(AG_sRifiloZeta);
										}
									}
									else
									{
										dQuoteAltFiFinestra	= _pieceRifiloCodaY.YMin;
										dQuoteAltFinestra	= _pieceRifiloCodaY.YMax - AG_dQuoteTot - Convert.ToDouble(AG_sSpessoreLama) * AG_nTagliTot;
										if (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP)
										{
											dQuoteAltFinestra	-= Convert.ToDouble(AG_sRifiloLongitudinale);
										}
										else if (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP)
										{
											dQuoteAltFinestra	-= Convert.ToDouble(AG_sRifiloZeta);
										}
									}

									if (nRipeti > 1)
									{
										double dQTemp = 0.0;
										switch (_cuttingType)
										{
											case CuttingType.LongitudinaleP:
											case CuttingType.Longitudinale:
												dQTemp = Convert.ToDouble(AG_sRifiloLongitudinale);
												break;
											case CuttingType.Zeta:
											case CuttingType.ZetaP:
												dQTemp = Convert.ToDouble(AG_sRifiloZeta);
												break;
										}
										// controllo se un'unico pezzo
										if (Funzioni.Uguale(_pieceRifiloCodaY.YMax, OrigPiece.YMax, 0.001) && (Funzioni.Uguale(_pieceRifiloCodaY.YMin, OrigPiece.YMin, 0.001) || (Funzioni.Uguale(_pieceRifiloCodaY.YMax - dQTemp - AG_dQuote - Convert.ToDouble(AG_sSpessoreLama) * (_rep), OrigPiece.YMin, 0.001))))
										{
											// Here dInnesto is how far this source's lower edge
											// sits above the reference's lower edge; the next call
											// subtracts it from its own YMin.
											dInnesto	= OrigPiece.YMin - _pieceRifiloCodaY.YMin;
											bInnesto	= true;
										}
									}
								}
								else
								{
									// When AG_nTagli differs from _rep, the residue runs from the
									// last piece's top to OrigPiece.YMax with no blade added.
									dQuoteG				= dQuoteH;
									dQuoteH				= OrigPiece.YMax;
									dQuoteAltFiFinestra	= dQuoteG;
									dQuoteAltFinestra	= dQuoteH;
								}
								break;
						}
						//
						if (dQuoteFinestra < 0.0)
						{
							dQuoteFinestra = 0.0;
						}
						if (dQuoteFinestra > AG_dLunghezza)
						{
							dQuoteFinestra = AG_dLunghezza;
						}
						if (dQuoteAltFiFinestra < 0.0)
						{
							dQuoteAltFiFinestra = 0.0;
						}
						if (dQuoteAltFiFinestra > AG_dAltezza)
						{
							dQuoteAltFiFinestra = AG_dAltezza;
						}
						//
						if (dQuoteFineFinestra < 0.0)
						{
							dQuoteFineFinestra = 0.0;
						}
						if (dQuoteFineFinestra > AG_dLunghezza)
						{
							dQuoteFineFinestra = AG_dLunghezza;
						}
						if (dQuoteAltFinestra < 0.0)
						{
							dQuoteAltFinestra = 0.0;
						}
						if (dQuoteAltFinestra > AG_dAltezza)
						{
							dQuoteAltFinestra = AG_dAltezza;
						}
						// The residue uses the clamped X span dQuoteFinestra..dQuoteFineFinestra
						// and the clamped Y span dQuoteAltFiFinestra..dQuoteAltFinestra.
						_residue.Add(new Piece(dQuoteFinestra, dQuoteFineFinestra, dQuoteAltFiFinestra, dQuoteAltFinestra, sEtiCodice, _rep, OrigPiece._nRep,
							_cuttingType, true,
							false, false,
							_pieceDumpColor,
							_pieceDumpEdgeColor,
							_pieceDumpHighlightColor));
					}
					else
					{
						// Same sharing as in the head layout: both records then hold the same
						// residue list.
						_residue	= _prev.Residue;
					}
					#endregion
				}
			}
			#endregion

			#region BEAMBOARD STAND UP
			else	// Program.AG_bBeamBoardStandUp
			{
				// Stand-up layout. Transverse pieces are laid from XMin rightwards and
				// longitudinal pieces from YMin upwards, with edge matches found by
				// CercaTaglioStandUp.
				double	dQuote	= 0.0;
				double	dQuoteF	= 0.0;
				double	dQuoteG	= 0.0;
				double	dQuoteH	= 0.0;
				bool	bZetaFinale	= false;
				string	sEtiCodice	= "";
				double	dQuotaZetaSX= 0;
				double	dQuotaZetaDX= 0;
				//
				bool	bAssorbiReplica	= true;
				//
				bool	bOffsetTrasvFinestra	= false;
				//
				dLimiteX		= OrigPiece.XMax - OrigPiece.XMin;
				dLimiteY		= OrigPiece.YMax - OrigPiece.YMin;
				//
				if (bAssorbiReplica)
				{
					if (nFinestra > 0 && _cuttingType == CuttingType.Longitudinale)
					{
						if (Funzioni.Uguale(OrigPiece.XMax, AG_dLunghezza, 0.001) || Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001))
						{
							bOffsetTrasvFinestra	= true;
						}
					}
					if (nSolco > 0 && _cuttingType == CuttingType.Longitudinale)
					{
						if (Funzioni.Uguale(OrigPiece.XMax, AG_dLunghezza, 0.001) || Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001))
						{
							for (int i = 0; i < AG_aRecord.Count; i++)
							{
								frmInsSolchi.stRecord	stSol = (frmInsSolchi.stRecord)AG_aRecord[i];
								
								for (int jj = 0; jj < stSol.AG_nRipetizioni; jj++)
								{
									if (stSol.AG_bOrient == 1)
									{
										bOffsetTrasvFinestra	= true;
									}										
								}
							}
						}
					}
				}
				//
				for (int k = 0; k < _rep; k++)
				{
					bool	bProcessaRifilo		= false;
					bool	bRifiloCoda			= false;
					bool	bCercaTaglioRifilo	= false;

					switch (_cuttingType)
					{
						case CuttingType.Pretaglio:
						case CuttingType.TrasversaleP:
						case CuttingType.TrasversaleSB:
						case CuttingType.Trasversale:
						case CuttingType.W:
						case CuttingType.WP:
							#region Trasversale
							if (_cuttingType == CuttingType.W)
							{	
								bCercaTaglioRifilo	= CercaTaglioStandUp(CuttingType.Trasversale, CuttingType.TrasversaleSB, OrigPiece.XMin);
							}
							else if (_cuttingType == CuttingType.WP)
							{	
								bCercaTaglioRifilo	= CercaTaglioStandUp(CuttingType.TrasversaleP, CuttingType.TrasversaleP, OrigPiece.XMin);
							}

							if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB)
							{	
								bCercaTaglioRifilo	= CercaTaglioStandUp(CuttingType.Pretaglio, CuttingType.Pretaglio, OrigPiece.XMin);
							}
							else if (_cuttingType == CuttingType.TrasversaleP)
							{	
								bCercaTaglioRifilo	= CercaTaglioStandUp(CuttingType.Pretaglio, CuttingType.Pretaglio, OrigPiece.XMin);
							}

							// Example, for a source spanning the full panel length: XMin 0, _quote
							// 200, blade 4 and Pretaglio trim 10 give 10..210 for k 0 and 214..414
							// for k 1.
							dQuote	= OrigPiece.XMin + (_quote * k  + Convert.ToDouble(AG_sSpessoreLama) * k);

							if (Funzioni.Uguale(OrigPiece.XMin, 0, 0.001) && _cuttingType == CuttingType.Pretaglio)
							{
								dQuote	+= Convert.ToDouble(AG_sRifiloPretaglio);
								dQuotaZetaDX	= Convert.ToDouble(AG_sRifiloPretaglio);
								bRifiloCoda	= true;
								//
								if (bAssorbiReplica)
								{
									dLimiteX		-= Convert.ToDouble(AG_sRifiloPretaglio);
								}
							}
							else if (bCercaTaglioRifilo)
							{
								if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
								{
									dQuote	+= Convert.ToDouble(AG_sRifiloTrasversale);
									dQuotaZetaDX	= Convert.ToDouble(AG_sRifiloTrasversale);
									bRifiloCoda	= true;
									//
									if (bAssorbiReplica)
									{
										dLimiteX		-= Convert.ToDouble(AG_sRifiloTrasversale);
									}
								}
								else if (bCercaTaglioRifilo)
								{
									if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
									{
										dQuote	+= Convert.ToDouble(AG_sRifiloZeta);
										dQuotaZetaDX	= Convert.ToDouble(AG_sRifiloZeta);
										bRifiloCoda	= true;
										//
										if (bAssorbiReplica)
										{
											dLimiteX		-= Convert.ToDouble(AG_sRifiloZeta);
										}

									}
								}
							}

							// For Pretaglio, the start's blade step tests the right edge against
							// AG_dLunghezza, while the end's blade step further down tests the
							// left edge against 0.
							if (!Funzioni.Uguale(OrigPiece.XMax, AG_dLunghezza, 0.001) && _cuttingType == CuttingType.Pretaglio)
							{
								dQuote	+= Convert.ToDouble(AG_sSpessoreLama);
								//
								dLimiteX		-= Convert.ToDouble(AG_sSpessoreLama);
							}
							else if (!bCercaTaglioRifilo)
							{
								if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
								{
									dQuote	+= Convert.ToDouble(AG_sSpessoreLama);
									//
									dLimiteX		-= Convert.ToDouble(AG_sSpessoreLama);
								}
								else if (!bCercaTaglioRifilo)
								{
									if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
									{
										dQuote	+= Convert.ToDouble(AG_sSpessoreLama);
										//
										dLimiteX		-= Convert.ToDouble(AG_sSpessoreLama);
									}
								}
							}


							dQuoteF	= OrigPiece.XMin + (_quote * (k+1) + Convert.ToDouble(AG_sSpessoreLama) * k);

							if (Funzioni.Uguale(OrigPiece.XMin, 0, 0.001) && _cuttingType == CuttingType.Pretaglio)
							{
								dQuoteF	+= Convert.ToDouble(AG_sRifiloPretaglio);
							}
							else if (bCercaTaglioRifilo)
							{
								if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
								{
									dQuoteF	+= Convert.ToDouble(AG_sRifiloTrasversale);
								}
								else if (bCercaTaglioRifilo)
								{
									if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
									{
										dQuoteF	+= Convert.ToDouble(AG_sRifiloZeta);
									}

								}
							}

							if (!Funzioni.Uguale(OrigPiece.XMin, 0, 0.001) && _cuttingType == CuttingType.Pretaglio)
							{
								dQuoteF	+= Convert.ToDouble(AG_sSpessoreLama);
							}
							else if (!bCercaTaglioRifilo)
							{
								if (_cuttingType == CuttingType.Trasversale || _cuttingType == CuttingType.TrasversaleSB || _cuttingType == CuttingType.TrasversaleP)
								{
									dQuoteF	+= Convert.ToDouble(AG_sSpessoreLama);
								}
								else if (!bCercaTaglioRifilo)
								{
									if (_cuttingType == CuttingType.W || _cuttingType == CuttingType.WP)
									{
										dQuoteF	+= Convert.ToDouble(AG_sSpessoreLama);
									}

								}
							}

							dQuoteG	= OrigPiece.YMin;
							dQuoteH	= OrigPiece.YMax;
							//
							if (dQuoteF + Convert.ToDouble(AG_sSpessoreLama) < AG_dLunghezza || Funzioni.Uguale(dQuoteF + Convert.ToDouble(AG_sSpessoreLama), AG_dLunghezza, 0.001))
							{
								// A non-zero AG_dQuotaZeta splits the kerf in two: one segment
								// from the lower edge up to zeta trim + AG_dQuotaZeta + one blade,
								// and one from half a blade above that to half a blade below the
								// top, drawn in the dump colour. Example: Y 0..1000, trim 5,
								// AG_dQuotaZeta 100, blade 4 give 0..109 and 111..998.
								if (!Funzioni.Uguale(AG_dQuotaZeta,0,0.001)) {
									_pieceTagli.Add(new Piece(dQuoteF, (dQuoteF + Convert.ToDouble(AG_sSpessoreLama)), dQuoteG, (dQuoteG + Convert.ToDouble(AG_sRifiloZeta) + AG_dQuotaZeta + Convert.ToDouble(AG_sSpessoreLama)), sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceTagliOkColor,
										_pieceTagliOkEdgeColor,
										_pieceTagliOkHighlightColor));
									_pieceTagli.Add(new Piece(dQuoteF, (dQuoteF + Convert.ToDouble(AG_sSpessoreLama)), dQuoteG +  Convert.ToDouble(AG_sRifiloZeta) + AG_dQuotaZeta + Convert.ToDouble(AG_sSpessoreLama) +(Convert.ToDouble(AG_sSpessoreLama)/2), dQuoteH - (Convert.ToDouble(AG_sSpessoreLama)/2), sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceDumpColor,
										_pieceDumpColor,
										_pieceDumpColor));
								} else {
									_pieceTagli.Add(new Piece(dQuoteF, (dQuoteF + Convert.ToDouble(AG_sSpessoreLama)), dQuoteG, dQuoteH, sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceTagliOkColor,
										_pieceTagliOkEdgeColor,
										_pieceTagliOkHighlightColor));
								}
							}
							else if (dQuoteF < AG_dLunghezza)
							{
								_pieceTagli.Add(new Piece(dQuoteF, AG_dLunghezza, dQuoteG, dQuoteH, sEtiCodice, 0, 0,
									_cuttingType, bZetaFinale,
									false,
									true,
									_pieceTagliOkColor,
									_pieceTagliOkEdgeColor,
									_pieceTagliOkHighlightColor));
							}
							#endregion
							
							break;


						case CuttingType.LongitudinaleP:
						case CuttingType.Longitudinale:
						case CuttingType.Zeta:
						case CuttingType.ZetaP:
							#region Longitudinale
							if (_cuttingType == CuttingType.Zeta)
							{
								bCercaTaglioRifilo	= CercaTaglioStandUp(CuttingType.Longitudinale, CuttingType.Longitudinale, OrigPiece.YMin);
							}
							else if (_cuttingType == CuttingType.ZetaP)
							{
								bCercaTaglioRifilo	= CercaTaglioStandUp(CuttingType.LongitudinaleP, CuttingType.LongitudinaleP, OrigPiece.YMin);
							}

							dQuote	= OrigPiece.XMin;
							dQuoteF	= OrigPiece.XMax;
							// Same upward stacking as the head layout: YMin 0, _quote 300, blade
							// 4, trim 5 give 5..305 and then 309..609.
							dQuoteG	= OrigPiece.YMin + _quote * k + Convert.ToDouble(AG_sSpessoreLama) * k;

							if (Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001) && (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP))
							{
								dQuoteG	+= Convert.ToDouble(AG_sRifiloLongitudinale);
								dQuotaZetaSX	= Convert.ToDouble(AG_sRifiloLongitudinale);

								if (bAssorbiReplica)
								{
									dLimiteY		-= Convert.ToDouble(AG_sRifiloLongitudinale);
								}

								bProcessaRifilo	= true;
							}
							else if (bCercaTaglioRifilo && (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP))
							{
								dQuoteG	+= Convert.ToDouble(AG_sRifiloZeta);
								dQuotaZetaSX	= Convert.ToDouble(AG_sRifiloZeta);

								if (bAssorbiReplica)
								{
									dLimiteY		-= Convert.ToDouble(AG_sRifiloZeta);
								}

								bProcessaRifilo	= true;
							}

							if (!Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001) && (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP))
							{
								dQuoteG	+= Convert.ToDouble(AG_sSpessoreLama);
								dLimiteY		-= Convert.ToDouble(AG_sSpessoreLama);
							}
							else if (!bCercaTaglioRifilo && (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP))
							{
								dQuoteG	+= Convert.ToDouble(AG_sSpessoreLama);
								dLimiteY		-= Convert.ToDouble(AG_sSpessoreLama);
							}

							dQuoteH	= OrigPiece.YMin + _quote * (k + 1) + Convert.ToDouble(AG_sSpessoreLama) * k;

							if (Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001) && (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP))
							{
								dQuoteH	+= Convert.ToDouble(AG_sRifiloLongitudinale);
							}
							else if (bCercaTaglioRifilo && (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP))
							{
								dQuoteH	+= Convert.ToDouble(AG_sRifiloZeta);
							}

							if (!Funzioni.Uguale(OrigPiece.YMin, 0.0, 0.001) && (_cuttingType == CuttingType.Longitudinale || _cuttingType == CuttingType.LongitudinaleP))
							{
								dQuoteH	+= Convert.ToDouble(AG_sSpessoreLama);
							}
							else if (!bCercaTaglioRifilo && (_cuttingType == CuttingType.Zeta || _cuttingType == CuttingType.ZetaP))
							{
								dQuoteH	+= Convert.ToDouble(AG_sSpessoreLama);
							}

							//
							if (dQuoteH + Convert.ToDouble(AG_sSpessoreLama) < AG_dAltezza || Funzioni.Uguale(dQuoteH + Convert.ToDouble(AG_sSpessoreLama), AG_dAltezza, 0.001))
							{
								_pieceTagli.Add(new Piece(dQuote, dQuoteF, dQuoteH, (dQuoteH + Convert.ToDouble(AG_sSpessoreLama)), sEtiCodice, 0, 0,
									_cuttingType, bZetaFinale,
									false,
									true,
									_pieceTagliOkColor,
									_pieceTagliOkEdgeColor,
									_pieceTagliOkHighlightColor));
							}
							else if (dQuoteH < AG_dAltezza)
							{
								_pieceTagli.Add(new Piece(dQuote, dQuoteF, dQuoteH, AG_dAltezza, sEtiCodice, 0, 0,
									_cuttingType, bZetaFinale,
									false,
									true,
									_pieceTagliOkColor,
									_pieceTagliOkEdgeColor,
									_pieceTagliOkHighlightColor));
							}
							#endregion
							
							break;
					}
					//
					double	dQuoteFNetto	= dQuoteF;
					//
					if (bOffsetTrasvFinestra)
					{
						// Under the window offset, the good piece's right end moves right by the
						// transverse trim.
						dQuoteFNetto		+= Convert.ToDouble(AG_sRifiloTrasversale);
					}
					_pieceOk.Add(new Piece(dQuote, dQuoteFNetto, dQuoteG, dQuoteH, sEtiCodice, _rep, OrigPiece._nRep,
						_cuttingType, bZetaFinale,
						false, false,
						_pieceOkColor,
						_pieceOkEdgeColor,
						_pieceOkHighlightColor));

					//
					if (bAssorbiReplica)
					{
						// First repetition only. Adds a left strip from the start minus the trim
						// to the start, and a lower strip below dQuoteG, each skipped when its
						// width is zero. Example: Pretaglio start 10 with trim 10 gives 0..10.
						double	dQuoteNetto	= dQuote;
						if (bOffsetTrasvFinestra)
						{
							dQuoteNetto		+= Convert.ToDouble(AG_sRifiloTrasversale);
							dQuotaZetaDX	= Convert.ToDouble(AG_sRifiloTrasversale);
							bRifiloCoda		= true;
						}
						//
						if (bProcessaRifilo)
						{
							if (!Funzioni.Uguale((dQuoteG - dQuotaZetaSX), dQuoteG, 0.001))
							{
								_pieceRifili.Add(new Piece(dQuote, dQuoteF, dQuoteG - dQuotaZetaSX, dQuoteG, sEtiCodice, 0, 0,
									_cuttingType, bZetaFinale,
									false,
									true,
									_pieceRifiliOkColor,
									_pieceRifiliOkEdgeColor,
									_pieceRifiliOkHighlightColor));
							}
							bAssorbiReplica	= false;
						}
						//
						if (bRifiloCoda)
						{
							if (!Funzioni.Uguale((dQuoteNetto - dQuotaZetaDX), dQuoteNetto, 0.001))
							{
								_pieceRifili.Add(new Piece(dQuoteNetto - dQuotaZetaDX, dQuoteNetto, dQuoteG, dQuoteH, sEtiCodice, 0, 0,
									_cuttingType, bZetaFinale,
									false,
									true,
									_pieceRifiliOkColor,
									_pieceRifiliOkEdgeColor,
									_pieceRifiliOkHighlightColor));
							}
							bAssorbiReplica	= false;
						}
					}

					bAssorbiReplica	= false;

				    #region SOLCO (inserisco pezzi SOLCO sopra il rilievo first cut)
				    if (nSolco > 0)
				    {
						//
						if (bOffsetTrasvFinestra)
						{
							// The offset end is assigned from dQuoteF here rather than subtracted
							// again, so grooves and windows both use dQuoteF plus one transverse
							// trim.
							dQuoteFNetto		= dQuoteF + Convert.ToDouble(AG_sRifiloTrasversale);
						}
						double	dDistanzaSolchi	= 0.0;
						for (int xx = 0; xx < AG_aRecord.Count; xx++)
						{
						    frmInsSolchi.stRecord			stSol = (frmInsSolchi.stRecord)AG_aRecord[xx];
						    if (xx > 0)
							{
								dDistanzaSolchi	+= stSol.AG_dDistanza;
							}
							int jj = 0;
							for (; jj < stSol.AG_nRipetizioni; jj++)
						    {
						        if (stSol.AG_bOrient == 0)
						        {
									_pieceSolchi.Add(new Piece(dQuoteFNetto - stSol.AG_dQFin, dQuoteFNetto - stSol.AG_dQIn,
										dQuoteG + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg * jj + stSol.AG_dDistanza * jj,
										dQuoteG + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg + stSol.AG_dLarg * jj + stSol.AG_dDistanza * jj,
										sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceSolchiOkColor,
										_pieceSolchiOkEdgeColor,
										_pieceSolchiOkHighlightColor));
						        }
						        else if (stSol.AG_bOrient == 1)
						        {
									_pieceSolchi.Add(new Piece(dQuoteFNetto - dDistanzaSolchi - stSol.AG_dQFin - (stSol.AG_dQFin - stSol.AG_dQIn) * jj- stSol.AG_dDistanza * jj,
										dQuoteFNetto - dDistanzaSolchi - stSol.AG_dQIn - (stSol.AG_dQFin - stSol.AG_dQIn) * jj- stSol.AG_dDistanza * jj,
										dQuoteG + stSol.AG_dQBaseT,
										dQuoteG + stSol.AG_dQBaseT + stSol.AG_dLarg,
										sEtiCodice, 0, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceSolchiOkColor,
										_pieceSolchiOkEdgeColor,
										_pieceSolchiOkHighlightColor));
						        }
						    }
						    if (stSol.AG_bOrient == 0)
						    {
						        dDistanzaSolchi += stSol.AG_dLarg + stSol.AG_dLarg * (jj - 1) + (stSol.AG_dDistanza * (jj - 1));
						    }
						    else if (stSol.AG_bOrient == 1)
						    {
						        dDistanzaSolchi += (stSol.AG_dQFin - stSol.AG_dQIn) + (stSol.AG_dQFin - stSol.AG_dQIn) * (jj - 1) + (stSol.AG_dDistanza * (jj - 1));
						    }
						}
				    }
				    #endregion

					//
					if (nFinestra > 0)
					{
						//
						if (bOffsetTrasvFinestra)
						{
							dQuoteFNetto		= dQuoteF + Convert.ToDouble(AG_sRifiloTrasversale);
						}
						//
						if (bCentraOriz)
						{
							double	dWind	= (dQFin - dQIn);
							dQIn			= (dQuoteFNetto - dQuote) / 2d - (dWind / 2d);
							dQFin			= (dQuoteFNetto - dQuote) / 2d + (dWind / 2d);
						}
						if (bCentraVert)
						{
							dQBaseT			= (dQuoteH - dQuoteG) / 2d - (dAlt / 2d);
						}
						_pieceFinestre.Add(new Piece(dQuoteFNetto - dQFin, dQuoteFNetto - dQIn, dQuoteG + dQBaseT, dQuoteG + dQBaseT + dAlt, sEtiCodice, 0, 0, 
							_cuttingType, bZetaFinale,
							false,
							true,
							_pieceFinestreOkColor,
							_pieceFinestreOkEdgeColor,
							_pieceFinestreOkHighlightColor));
					}
				}
				//
				if (ManageDump)
				{
					switch (_cuttingType)
					{
						case CuttingType.Pretaglio:
						case CuttingType.TrasversaleP:
						case CuttingType.TrasversaleSB:
						case CuttingType.Trasversale:
						case CuttingType.W:
						case CuttingType.WP:
							// The stand-up residue lies right of the last piece: from its end
							// (plus one blade when AG_nTagli equals _rep) to OrigPiece.XMax. The
							// longitudinal residue works as in the head layout.
							if (AG_nTagli == _rep)
							{
									dQuote	= dQuoteF + Convert.ToDouble(AG_sSpessoreLama);
							}
							else
							{
								dQuote	= dQuoteF;
							}
							dQuoteF	= OrigPiece.XMax;
							break;
						case CuttingType.LongitudinaleP:
						case CuttingType.Longitudinale:
						case CuttingType.Zeta:
						case CuttingType.ZetaP:
							if (AG_nTagli == _rep)
							{
								dQuoteG		= dQuoteH + Convert.ToDouble(AG_sSpessoreLama);
							}
							else
							{
								dQuoteG	= dQuoteH;
							}
							dQuoteH	= OrigPiece.YMax;
							break;
					}
					//
					if (dQuote < 0.0)
					{
						dQuote = 0.0;
					}
					if (dQuote > AG_dLunghezza)
					{
						dQuote = AG_dLunghezza;
					}
					if (dQuoteG < 0.0)
					{
						dQuoteG = 0.0;
					}
					if (dQuoteG > AG_dAltezza)
					{
						dQuoteG = AG_dAltezza;
					}
					//
					if (dQuoteF < 0.0)
					{
						dQuoteF = 0.0;
					}
					if (dQuoteF > AG_dLunghezza)
					{
						dQuoteF = AG_dLunghezza;
					}
					if (dQuoteH < 0.0)
					{
						dQuoteH = 0.0;
					}
					if (dQuoteH > AG_dAltezza)
					{
						dQuoteH = AG_dAltezza;
					}
					_residue.Add(new Piece(dQuote, dQuoteF, dQuoteG, dQuoteH, sEtiCodice, _rep, OrigPiece._nRep,
						_cuttingType, true,
						false, false,
						_pieceDumpColor,
						_pieceDumpEdgeColor,
						_pieceDumpHighlightColor));
				}
				else
				{
					// Shares the previous record's residue list, so _prev must not be null here.
					_residue	= _prev.Residue;
				}
			}
			#endregion
		}

		/// <summary>
		/// Lays out grooves and windows on a dLungBox by dAltBox box with its origin at 0,
		/// independent of any source piece. In this method dQuoteH is the lower edge and dQuoteG
		/// the upper. k does not enter the coordinates, so each of the _rep iterations appends the
		/// same pieces again. Groove and window pieces carry _sIDOk and _rep.
		/// </summary>
		private void ManageCutting()
		{
			double	dQuote	= 0.0;
			double	dQuoteF	= 0.0;
			double	dQuoteG	= 0.0;
			double	dQuoteH	= 0.0;
			bool	bZetaFinale	= false;
			for (int k = 0; k < _rep; k++)
			{
				#region R Profilo

				if (nSolco > 0)
				{
					dQuote	= 0.0;
					dQuoteF	= dLungBox;
					dQuoteH	= 0.0;
					dQuoteG	= dAltBox;

					double	dRifiloR	= 0.0;		// Serve per profilo
					double	dRifiloT	= 0.0;		// Serve per profilo
					bool	bProfiloR	= false;
					//
					double	dQuoteFOrig	= dQuoteF;
					double	dQuoteHOrig	= dQuoteH;
					if (_cuttingType == CuttingType.Longitudinale)
					{
						// The longitudinal profile trim applies only to a Longitudinale row whose
						// box length matches the panel length (dQuoteH is 0 here). It produces a
						// strip from 0 to the trim width along the whole box.
						if (Funzioni.Uguale(dQuoteF, AG_dLunghezza, 0.001) && Funzioni.Uguale(dQuoteH, 0, 0.001))
						{
							dQuoteHOrig		+= Convert.ToDouble(AG_sRifiloLongitudinale);
							dRifiloR		= Convert.ToDouble(AG_sRifiloLongitudinale);
							bProfiloR		= true;
						}
					}
					if (bProfiloR)
					{
						_pieceRifili.Add(new Piece(dQuote, dQuoteF, dQuoteHOrig - dRifiloR, dQuoteHOrig, sIDOk, 0, 0, _cuttingType, bZetaFinale,
							false,
							true,
							_pieceRifiliOkColor,
							_pieceRifiliOkEdgeColor,
							_pieceRifiliOkHighlightColor));
					}
					#region SOLCO
					double				dDistanzaSolchi	= 0.0;
					// Trim adjustments happen once, at the first groove definition. A vertical
					// first definition on a Longitudinale row cuts a transverse strip off the
					// right end, and the profile trim lifts the groove base.
					bool				bElimRifiloR	= true;	// Serve per profilo
					for (int i = 0; i < AG_aRecord.Count; i++)
					{
						frmInsSolchi.stRecord	stSol = (frmInsSolchi.stRecord)AG_aRecord[i];
						if (i > 0)
						{
							dDistanzaSolchi	+= stSol.AG_dDistanza;
						}
						//
						if (bElimRifiloR)
						{
							if (stSol.AG_bOrient == 1 && _cuttingType == CuttingType.Longitudinale)
							{
								if (Funzioni.Uguale(dQuoteF, AG_dLunghezza, 0.001) || Funzioni.Uguale(dQuoteH, 0, 0.001))
								{
									dRifiloT	= Convert.ToDouble(AG_sRifiloTrasversale);
									// Example: box 1000 long, transverse trim 10 give a strip
									// 990..1000, and the grooves are measured from 990.
									dQuoteFOrig		-= Convert.ToDouble(AG_sRifiloTrasversale);
									_pieceRifili.Add(new Piece(dQuoteFOrig, dQuoteFOrig + dRifiloT, dQuoteH, dQuoteG, sIDOk, 0, 0, _cuttingType, bZetaFinale,
										false, true,
										_pieceRifiliOkColor,
										_pieceRifiliOkEdgeColor,
										_pieceRifiliOkHighlightColor));
									//rifilo trasversale a sx
									dQuoteF	-= Convert.ToDouble(AG_sRifiloTrasversale);
								}
							}
							if (bProfiloR)
							{
								dQuoteH		+= Convert.ToDouble(AG_sRifiloLongitudinale);
							}
							bElimRifiloR	= false;
						}

						int j = 0;
						for (; j < stSol.AG_nRipetizioni; j++)
						{
							if (stSol.AG_bOrient == 0)
							{
								// Same placement rules as in the piece layout, measured from the
								// box's right end and lower edge.
								_pieceSolchi.Add(new Piece(dQuoteF - stSol.AG_dQFin, dQuoteF - stSol.AG_dQIn,
									dQuoteH + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg * j + stSol.AG_dDistanza * j,
									dQuoteH + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg + stSol.AG_dLarg * j + stSol.AG_dDistanza * j,
									_sIDOk, _rep, 0,
									_cuttingType, bZetaFinale,
									false,
									true,
									_pieceSolchiOkColor,
									_pieceSolchiOkEdgeColor,
									_pieceSolchiOkHighlightColor));
							}
							else if (stSol.AG_bOrient == 1)
							{
								_pieceSolchi.Add(new Piece(dQuoteF - dDistanzaSolchi - stSol.AG_dQFin - (stSol.AG_dQFin - stSol.AG_dQIn) * j - stSol.AG_dDistanza * j,
									dQuoteF - dDistanzaSolchi - stSol.AG_dQIn - (stSol.AG_dQFin - stSol.AG_dQIn) * j - stSol.AG_dDistanza * j,
									dQuoteH + stSol.AG_dQBaseT,
									dQuoteH + stSol.AG_dQBaseT + stSol.AG_dLarg,
									_sIDOk, _rep, 0,
									_cuttingType, bZetaFinale,
									false,
									true,
									_pieceSolchiOkColor,
									_pieceSolchiOkEdgeColor,
									_pieceSolchiOkHighlightColor));
							}
						}
						if (stSol.AG_bOrient == 0)
						{
							dDistanzaSolchi += stSol.AG_dLarg + stSol.AG_dLarg * (j - 1) + stSol.AG_dDistanza * (j - 1);
						}
						else if (stSol.AG_bOrient == 1)
						{
							dDistanzaSolchi += (stSol.AG_dQFin - stSol.AG_dQIn) + (stSol.AG_dQFin - stSol.AG_dQIn) * (j - 1) + stSol.AG_dDistanza * (j - 1);
						}
					}
					#endregion
				}

				#endregion
				// FINESTRE
				#region R Finestre
				if (nFinestra > 0)
				{
					dQuote	= 0.0;
					dQuoteF	= dLungBox;
					dQuoteH	= 0.0;
					dQuoteG	= dAltBox;
					//
					double	dRifiloT	= 0.0;		// Serve per profilo
					double	dRifiloR	= 0.0;		// Serve per profilo
					bool	bProfiloT	= false;
					bool	bProfiloR	= false;
					//
					double	dQuoteFOrig	= dQuoteF;
					double	dQuoteHOrig	= dQuoteH;
					if (_cuttingType == CuttingType.Longitudinale)
					{
						// Window rows on a Longitudinale row: a transverse strip comes off the
						// right end when the box length matches the panel or the lower edge is 0,
						// and a longitudinal strip comes off the bottom only when both hold.
						if (Funzioni.Uguale(dQuoteF, AG_dLunghezza, 0.001) || Funzioni.Uguale(dQuoteH, 0, 0.001))
						{
							dRifiloT		= Convert.ToDouble(AG_sRifiloTrasversale);
							dQuoteFOrig		-= Convert.ToDouble(AG_sRifiloTrasversale);
							bProfiloT		= true;
						}
					}
					if (bProfiloT)
					{
						_pieceRifili.Add(new Piece(dQuoteFOrig, dQuoteFOrig + dRifiloT, dQuoteH, dQuoteG, sIDOk, 0, 0, _cuttingType, bZetaFinale,
							false,
							true,
							_pieceRifiliOkColor,
							_pieceRifiliOkEdgeColor,
							_pieceRifiliOkHighlightColor));
					}

					//
					if (_cuttingType == CuttingType.Longitudinale)
					{
						if (Funzioni.Uguale(dQuoteF, AG_dLunghezza, 0.001) && Funzioni.Uguale(dQuoteH, 0, 0.001))
						{
							dRifiloR		= Convert.ToDouble(AG_sRifiloLongitudinale);
							dQuoteHOrig		+= Convert.ToDouble(AG_sRifiloLongitudinale);
							bProfiloR		= true;
						}
					}
					if (bProfiloR)
					{
						_pieceRifili.Add(new Piece(dQuote, dQuoteF, dQuoteHOrig - dRifiloR, dQuoteHOrig, sIDOk, 0, 0, _cuttingType, bZetaFinale,
							false,
							true,
							_pieceRifiliOkColor,
							_pieceRifiliOkEdgeColor,
							_pieceRifiliOkHighlightColor));
					}

					//
					if (bProfiloT)
					{
						//rifilo trasversale a sx
						dQuoteF	-= Convert.ToDouble(AG_sRifiloTrasversale);
					}
					if (bProfiloR)
					{
						dQuoteH		+= Convert.ToDouble(AG_sRifiloLongitudinale);
					}

					if (bCentraOriz)
					{
						double	dWind	= (dQFin - dQIn);
						dQIn			= (dQuoteF - dQuote) / 2d - (dWind / 2d);
						dQFin			= (dQuoteF - dQuote) / 2d + (dWind / 2d);
					}
					if (bCentraVert)
					{
						// Vertical centring uses dQuoteG - dQuoteH because dQuoteG is the upper
						// edge in this method.
						dQBaseT			= (dQuoteG - dQuoteH) / 2d - (dAlt / 2d);
					}
					_pieceFinestre.Add(new Piece(dQuoteF - dQFin, dQuoteF - dQIn, dQuoteH + dQBaseT, dQuoteH + dQBaseT + dAlt, _sIDOk, _rep, 0,
						_cuttingType, bZetaFinale,
						false,
						true,
						_pieceFinestreOkColor,
						_pieceFinestreOkEdgeColor,
						_pieceFinestreOkHighlightColor));
				}
				#endregion
				
			}

		}
		/// <summary>
		/// FW2015 layout of grooves and windows on the dLungBox by dAltBox box. It adds trim strips
		/// without testing the cut type or panel edges. AG_nRifiloCoda 0 puts the longitudinal
		/// strip at the bottom and the transverse strip at the right; 1 moves them to the top and
		/// the left; other values add nothing. The stand-up flag selects a third arrangement.
		/// Unlike ManageCutting(), it runs once rather than per repetition.
		/// </summary>
		private void ManageCutting5()
		{
			double	dQuote	= 0.0;
			double	dQuoteF	= 0.0;
			double	dQuoteG	= 0.0;
			double	dQuoteH	= 0.0;
			bool	bZetaFinale	= false;


			if (!Program.AG_bBeamBoardStandUp)
			{
				#region NOT BEAMBOARD STAND UP
				if (AG_nRifiloCoda == 0)
				{
					//
					// **************************************
					//
					// LONGITUDINALE >>  VIEW
					// 
					//
					// **************************************
					#region R Profilo
					if (nSolco > 0)
					{
						dQuote	= 0.0;
						dQuoteF	= dLungBox;
						dQuoteH	= 0.0;
						dQuoteG	= dAltBox;

						double	dRifiloR	= 0.0;
						double	dRifiloT	= 0.0;
						//
						double	dQuoteFOrig	= dQuoteF;
						double	dQuoteHOrig	= dQuoteH;

						// Example: a trim of 5 gives a strip 0..5 across the full box length.
						dRifiloR		= Convert.ToDouble(AG_sRifiloLongitudinale);
						dQuoteHOrig		+= Convert.ToDouble(AG_sRifiloLongitudinale);
						_pieceRifili.Add(new Piece(dQuote, dQuoteF, dQuoteHOrig - dRifiloR, dQuoteHOrig, sIDOk, 0, 0, _cuttingType, bZetaFinale,
							false,
							true,
							_pieceRifiliOkColor,
							_pieceRifiliOkEdgeColor,
							_pieceRifiliOkHighlightColor));

						#region SOLCO
						double				dDistanzaSolchi	= 0.0;
						bool				bElimRifiloR	= true;	// Serve per profilo
						for (int i = 0; i < AG_aRecord.Count; i++)
						{
							frmInsSolchi.stRecord	stSol = (frmInsSolchi.stRecord)AG_aRecord[i];
							if (i > 0)
							{
								dDistanzaSolchi	+= stSol.AG_dDistanza;
							}
							//
							if (bElimRifiloR)
							{
								// When the first groove definition is vertical, a transverse strip
								// comes off the right end and grooves are measured from the
								// reduced end. The groove base is lifted by the longitudinal trim
								// either way.
								if (stSol.AG_bOrient == 1)
								{
									dRifiloT	= Convert.ToDouble(AG_sRifiloTrasversale);
									dQuoteFOrig		-= Convert.ToDouble(AG_sRifiloTrasversale);
									//
									_pieceRifili.Add(new Piece(dQuoteFOrig, dQuoteFOrig + dRifiloT, dQuoteH, dQuoteG, sIDOk, 0, 0, _cuttingType, bZetaFinale,
										false,
										true,
										_pieceRifiliOkColor,
										_pieceRifiliOkEdgeColor,
										_pieceRifiliOkHighlightColor));
									//
									//rifilo trasversale a sx
									dQuoteF	-= Convert.ToDouble(AG_sRifiloTrasversale);
								}
								dQuoteH		+= Convert.ToDouble(AG_sRifiloLongitudinale);
								//
								bElimRifiloR	= false;
							}
							//
							int j = 0;
							for (; j < stSol.AG_nRipetizioni; j++)
							{
								if (stSol.AG_bOrient == 0)
								{
									_pieceSolchi.Add(new Piece(dQuoteF - stSol.AG_dQFin, dQuoteF - stSol.AG_dQIn,
										dQuoteH + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg * j + stSol.AG_dDistanza * j,
										dQuoteH + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg + stSol.AG_dLarg * j + stSol.AG_dDistanza * j,
										_sIDOk, _rep, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceSolchiOkColor,
										_pieceSolchiOkEdgeColor,
										_pieceSolchiOkHighlightColor));
								}
								else if (stSol.AG_bOrient == 1)
								{
									// In this arrangement a vertical groove's upper edge is
									// lowered by the longitudinal trim.
									_pieceSolchi.Add(new Piece(dQuoteF-dDistanzaSolchi - stSol.AG_dQFin - (stSol.AG_dQFin - stSol.AG_dQIn) * j- stSol.AG_dDistanza * j,
										dQuoteF - dDistanzaSolchi - stSol.AG_dQIn - (stSol.AG_dQFin - stSol.AG_dQIn) * j- stSol.AG_dDistanza * j,
										dQuoteH + stSol.AG_dQBaseT,
										dQuoteH + stSol.AG_dQBaseT + stSol.AG_dLarg - Convert.ToDouble(AG_sRifiloLongitudinale),
										_sIDOk, _rep, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceSolchiOkColor,
										_pieceSolchiOkEdgeColor,
										_pieceSolchiOkHighlightColor));
								}
							}

							if (stSol.AG_bOrient == 0)
							{
								dDistanzaSolchi += stSol.AG_dLarg + stSol.AG_dLarg * (j - 1) + stSol.AG_dDistanza * (j - 1);
							}
							else if (stSol.AG_bOrient == 1)
							{
								dDistanzaSolchi += (stSol.AG_dQFin - stSol.AG_dQIn) + (stSol.AG_dQFin - stSol.AG_dQIn) * (j - 1) + stSol.AG_dDistanza * (j - 1);
							}
						}
						#endregion
					}
					#endregion
					//
					// **************************************
					//
					// LONGITUDINALE >>  FRANCESINA
					// 
					//
					// **************************************
					#region R Finestre
					if (nFinestra > 0)
					{
						dQuote	= 0.0;
						dQuoteF	= dLungBox;
						dQuoteH	= 0.0;
						dQuoteG	= dAltBox;
						//
						double	dRifiloT	= 0.0;
						double	dRifiloR	= 0.0;
						//
						double	dQuoteFOrig	= dQuoteF;
						double	dQuoteHOrig	= dQuoteH;
						//
						dRifiloT		= Convert.ToDouble(AG_sRifiloTrasversale);
						// Example: box 1000 by 500 with transverse trim 10 and longitudinal trim 5
						// gives strips 990..1000 over the full height and 0..5 over the full
						// length. The window is then placed in the area X 0..990, Y 5..500.
						dQuoteFOrig		-= Convert.ToDouble(AG_sRifiloTrasversale);
						//
						_pieceRifili.Add(new Piece(dQuoteFOrig, dQuoteFOrig + dRifiloT, dQuoteH, dQuoteG, sIDOk, 0, 0, _cuttingType, bZetaFinale,
							false,
							true,
							_pieceRifiliOkColor,
							_pieceRifiliOkEdgeColor,
							_pieceRifiliOkHighlightColor));

						//
						dRifiloR		= Convert.ToDouble(AG_sRifiloLongitudinale);
						dQuoteHOrig		+= Convert.ToDouble(AG_sRifiloLongitudinale);
						_pieceRifili.Add(new Piece(dQuote, dQuoteF, dQuoteHOrig - dRifiloR, dQuoteHOrig, sIDOk, 0, 0, _cuttingType, bZetaFinale,
							false,
							true,
							_pieceRifiliOkColor,
							_pieceRifiliOkEdgeColor,
							_pieceRifiliOkHighlightColor));

						//
						dQuoteF	-= Convert.ToDouble(AG_sRifiloTrasversale);
						dQuoteH		+= Convert.ToDouble(AG_sRifiloLongitudinale);


						if (bCentraOriz)
						{
							double	dWind	= (dQFin - dQIn);
							dQIn			= (dQuoteF - dQuote) / 2d - (dWind / 2d);
							dQFin			= (dQuoteF - dQuote) / 2d + (dWind / 2d);
						}
						if (bCentraVert)
						{
							dQBaseT			= (dQuoteG - dQuoteH) / 2d - (dAlt / 2d);
						}
						_pieceFinestre.Add(new Piece(dQuoteF - dQFin, dQuoteF - dQIn, dQuoteH + dQBaseT, dQuoteH + dQBaseT + dAlt, _sIDOk, _rep, 0,
							_cuttingType, bZetaFinale,
							false,
							true,
							_pieceFinestreOkColor,
							_pieceFinestreOkEdgeColor,
							_pieceFinestreOkHighlightColor));
					}
					#endregion
					
				}
				#endregion	// NOT BEAMBOARD STAND UP
				else if (AG_nRifiloCoda == 1)
				{
					//
					// **************************************
					//
					// LONGITUDINALE >>  VIEW
					// 
					//
					// **************************************
					#region R Profilo
					if (nSolco > 0)
					{
						// Tail arrangement: the longitudinal strip sits at the top of the box and
						// the transverse strip at the left end.
						dQuote	= 0.0;
						dQuoteF	= dLungBox;
						dQuoteH	= 0.0;
						dQuoteG	= dAltBox;

						double	dRifiloR	= 0.0;
						double	dRifiloT	= 0.0;
						double	dQuoteS		= dQuote;
						double	dQuoteI		= dQuoteG;
						//
						double	dQuoteFOrig	= dQuoteF;

						dRifiloR		= Convert.ToDouble(AG_sRifiloLongitudinale);
						// Example: box height 500 with trim 5 gives a strip 495..500.
						dQuoteI			-= Convert.ToDouble(AG_sRifiloLongitudinale);
						_pieceRifili.Add(new Piece(dQuote, dQuoteF, dQuoteI, dQuoteI + dRifiloR, sIDOk, 0, 0, _cuttingType, bZetaFinale,
							false,
							true,
							_pieceRifiliOkColor,
							_pieceRifiliOkEdgeColor,
							_pieceRifiliOkHighlightColor));

						#region SOLCO
						double				dDistanzaSolchi	= 0.0;
						bool				bElimRifiloR	= true;	// Serve per profilo
						for (int i = 0; i < AG_aRecord.Count; i++)
						{
							frmInsSolchi.stRecord	stSol = (frmInsSolchi.stRecord)AG_aRecord[i];
							if (i > 0)
							{
								dDistanzaSolchi	+= stSol.AG_dDistanza;
							}
							//
							if (bElimRifiloR)
							{
								if (stSol.AG_bOrient == 1)
								{
									dRifiloT	= Convert.ToDouble(AG_sRifiloTrasversale);
									dQuoteFOrig		-= Convert.ToDouble(AG_sRifiloTrasversale);
									// Left strip from 0 to the transverse trim. dQuoteF and
									// dQuoteH are not changed, so grooves are still measured from
									// the full box's right end and lower edge.
									dQuoteS			+= Convert.ToDouble(AG_sRifiloTrasversale);
									//
									_pieceRifili.Add(new Piece(dQuoteS - dRifiloT, dQuoteS, dQuoteH, dQuoteG, sIDOk, 0, 0, _cuttingType, bZetaFinale,
										false,
										true,
										_pieceRifiliOkColor,
										_pieceRifiliOkEdgeColor,
										_pieceRifiliOkHighlightColor));
								}
								//
								bElimRifiloR	= false;
							}
							//
							int j = 0;
							for (; j < stSol.AG_nRipetizioni; j++)
							{
								if (stSol.AG_bOrient == 0)
								{
									_pieceSolchi.Add(new Piece(dQuoteF - stSol.AG_dQFin, dQuoteF - stSol.AG_dQIn,
										dQuoteH + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg * j + stSol.AG_dDistanza * j,
										dQuoteH + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg + stSol.AG_dLarg * j + stSol.AG_dDistanza * j,
										_sIDOk, _rep, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceSolchiOkColor,
										_pieceSolchiOkEdgeColor,
										_pieceSolchiOkHighlightColor));
								}
								else if (stSol.AG_bOrient == 1)
								{
									_pieceSolchi.Add(new Piece(dQuoteF-dDistanzaSolchi - stSol.AG_dQFin - (stSol.AG_dQFin - stSol.AG_dQIn) * j- stSol.AG_dDistanza * j,
										dQuoteF - dDistanzaSolchi - stSol.AG_dQIn - (stSol.AG_dQFin - stSol.AG_dQIn) * j- stSol.AG_dDistanza * j,
										dQuoteH + stSol.AG_dQBaseT,
										dQuoteH + stSol.AG_dQBaseT + stSol.AG_dLarg,
										_sIDOk, _rep, 0,
										_cuttingType, bZetaFinale,
										false,
										true,
										_pieceSolchiOkColor,
										_pieceSolchiOkEdgeColor,
										_pieceSolchiOkHighlightColor));
								}
							}

							if (stSol.AG_bOrient == 0)
							{
								dDistanzaSolchi += stSol.AG_dLarg + stSol.AG_dLarg * (j - 1) + stSol.AG_dDistanza * (j - 1);
							}
							else if (stSol.AG_bOrient == 1)
							{
								dDistanzaSolchi += (stSol.AG_dQFin - stSol.AG_dQIn) + (stSol.AG_dQFin - stSol.AG_dQIn) * (j - 1) + stSol.AG_dDistanza * (j - 1);
							}
						}
						#endregion
					}
					#endregion
					//
					// **************************************
					//
					// LONGITUDINALE >>  FRANCESINA
					// 
					//
					// **************************************
					#region R Finestre
					if (nFinestra > 0)
					{
						dQuote	= 0.0;
						dQuoteF	= dLungBox;
						dQuoteH	= 0.0;
						dQuoteG	= dAltBox;
						//
						double	dRifiloT	= 0.0;
						double	dRifiloR	= 0.0;
						double	dQuoteS		= dQuote;
						double	dQuoteI		= dQuoteG;
						//
						dRifiloT		= Convert.ToDouble(AG_sRifiloTrasversale);
						dQuoteS			+= Convert.ToDouble(AG_sRifiloTrasversale);
						//
						_pieceRifili.Add(new Piece(dQuoteS - dRifiloT, dQuoteS, dQuoteH, dQuoteG, sIDOk, 0, 0, _cuttingType, bZetaFinale,
							false,
							true,
							_pieceRifiliOkColor,
							_pieceRifiliOkEdgeColor,
							_pieceRifiliOkHighlightColor));
						//
						dRifiloR		= Convert.ToDouble(AG_sRifiloLongitudinale);
						dQuoteI			-= Convert.ToDouble(AG_sRifiloLongitudinale);
						_pieceRifili.Add(new Piece(dQuote, dQuoteF, dQuoteI, dQuoteI + dRifiloR, sIDOk, 0, 0, _cuttingType, bZetaFinale,
							false,
							true,
							_pieceRifiliOkColor,
							_pieceRifiliOkEdgeColor,
							_pieceRifiliOkHighlightColor));

						//
						dQuote		+= Convert.ToDouble(AG_sRifiloTrasversale);
						// The window area shrinks from the left and the top: a 1000 by 500 box
						// with trims 10 and 5 becomes X 10..1000, Y 0..495.
						dQuoteG		-= Convert.ToDouble(AG_sRifiloLongitudinale);


						if (bCentraOriz)
						{
							double	dWind	= (dQFin - dQIn);
							dQIn			= (dQuoteF - dQuote) / 2d - (dWind / 2d);
							dQFin			= (dQuoteF - dQuote) / 2d + (dWind / 2d);
						}
						if (bCentraVert)
						{
							dQBaseT			= (dQuoteG - dQuoteH) / 2d - (dAlt / 2d);
						}
						_pieceFinestre.Add(new Piece(dQuoteF - dQFin, dQuoteF - dQIn, dQuoteH + dQBaseT, dQuoteH + dQBaseT + dAlt, _sIDOk, _rep, 0,
							_cuttingType, bZetaFinale,
							false,
							true,
							_pieceFinestreOkColor,
							_pieceFinestreOkEdgeColor,
							_pieceFinestreOkHighlightColor));
					}
					#endregion
				}
			}
			else	// BEAMBOARD STAND UP
			{
				//
				// **************************************
				//
				// LONGITUDINALE >>  VIEW
				// 
				//
				// **************************************
				#region R Profilo
				if (nSolco > 0)
				{
					// Stand-up arrangement. Grooves get a bottom strip and, when the first
					// definition is vertical, a right-hand strip, but neither strip moves the
					// groove origin. Windows get a left strip and a bottom strip, while their
					// placement area shrinks from the left and the top.
					dQuote	= 0.0;
					dQuoteF	= dLungBox;
					dQuoteH	= 0.0;
					dQuoteG	= dAltBox;

					double	dRifiloR	= 0.0;
					double	dRifiloT	= 0.0;
					double	dQuoteS		= dQuote;
					//
					double	dQuoteFOrig	= dQuoteF;
					double	dQuoteHOrig	= dQuoteH;

					dRifiloR		= Convert.ToDouble(AG_sRifiloLongitudinale);
					dQuoteHOrig		+= Convert.ToDouble(AG_sRifiloLongitudinale);
					_pieceRifili.Add(new Piece(dQuote, dQuoteF, dQuoteHOrig - dRifiloR, dQuoteHOrig, sIDOk, 0, 0, _cuttingType, bZetaFinale,
						false,
						true,
						_pieceRifiliOkColor,
						_pieceRifiliOkEdgeColor,
						_pieceRifiliOkHighlightColor));

					#region SOLCO
					double				dDistanzaSolchi	= 0.0;
					bool				bElimRifiloR	= true;	// Serve per profilo
					for (int i = 0; i < AG_aRecord.Count; i++)
					{
						frmInsSolchi.stRecord	stSol = (frmInsSolchi.stRecord)AG_aRecord[i];
						if (i > 0)
						{
							dDistanzaSolchi	+= stSol.AG_dDistanza;
						}
						//
						if (bElimRifiloR)
						{
							if (stSol.AG_bOrient == 1)
							{
								dRifiloT	= Convert.ToDouble(AG_sRifiloTrasversale);
								dQuoteFOrig		-= Convert.ToDouble(AG_sRifiloTrasversale);
								// dQuoteS is updated but the strip added below uses the right end
								// dQuoteFOrig.
								dQuoteS			+= Convert.ToDouble(AG_sRifiloTrasversale);
								//
								_pieceRifili.Add(new Piece(dQuoteFOrig, dQuoteFOrig + dRifiloT, dQuoteH, dQuoteG, sIDOk, 0, 0, _cuttingType, bZetaFinale,
									false,
									true,
									_pieceRifiliOkColor,
									_pieceRifiliOkEdgeColor,
									_pieceRifiliOkHighlightColor));
							}
							//
							bElimRifiloR	= false;
						}
						//
						int j = 0;
						for (; j < stSol.AG_nRipetizioni; j++)
						{
							if (stSol.AG_bOrient == 0)
							{
								_pieceSolchi.Add(new Piece(dQuoteF - stSol.AG_dQFin, dQuoteF - stSol.AG_dQIn,
									dQuoteH + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg * j + stSol.AG_dDistanza * j,
									dQuoteH + dDistanzaSolchi + stSol.AG_dQBaseT + stSol.AG_dLarg + stSol.AG_dLarg * j + stSol.AG_dDistanza * j,
									_sIDOk, _rep, 0,
									_cuttingType, bZetaFinale,
									false,
									true,
									_pieceSolchiOkColor,
									_pieceSolchiOkEdgeColor,
									_pieceSolchiOkHighlightColor));
							}
							else if (stSol.AG_bOrient == 1)
							{
								_pieceSolchi.Add(new Piece(dQuoteF-dDistanzaSolchi - stSol.AG_dQFin - (stSol.AG_dQFin - stSol.AG_dQIn) * j- stSol.AG_dDistanza * j,
									dQuoteF - dDistanzaSolchi - stSol.AG_dQIn - (stSol.AG_dQFin - stSol.AG_dQIn) * j- stSol.AG_dDistanza * j,
									dQuoteH + stSol.AG_dQBaseT,
									dQuoteH + stSol.AG_dQBaseT + stSol.AG_dLarg,
									_sIDOk, _rep, 0,
									_cuttingType, bZetaFinale,
									false,
									true,
									_pieceSolchiOkColor,
									_pieceSolchiOkEdgeColor,
									_pieceSolchiOkHighlightColor));
							}
						}

						if (stSol.AG_bOrient == 0)
						{
							dDistanzaSolchi += stSol.AG_dLarg + stSol.AG_dLarg * (j - 1) + stSol.AG_dDistanza * (j - 1);
						}
						else if (stSol.AG_bOrient == 1)
						{
							dDistanzaSolchi += (stSol.AG_dQFin - stSol.AG_dQIn) + (stSol.AG_dQFin - stSol.AG_dQIn) * (j - 1) + stSol.AG_dDistanza * (j - 1);
						}
					}
					#endregion
				}
				#endregion
				//
				// **************************************
				//
				// LONGITUDINALE >>  FRANCESINA
				// 
				//
				// **************************************
				#region R Finestre
				if (nFinestra > 0)
				{
					dQuote	= 0.0;
					dQuoteF	= dLungBox;
					dQuoteH	= 0.0;
					dQuoteG	= dAltBox;
					//
					double	dRifiloT	= 0.0;
					double	dRifiloR	= 0.0;
					double	dQuoteS		= dQuote;
					// The longitudinal window strip starts at the box's lower edge, 0..trim.
					double	dQuoteI		= dQuoteH;
					//
					dRifiloT		= Convert.ToDouble(AG_sRifiloTrasversale);
					dQuoteS			+= Convert.ToDouble(AG_sRifiloTrasversale);
					//
					_pieceRifili.Add(new Piece(dQuoteS - dRifiloT, dQuoteS, dQuoteH, dQuoteG, sIDOk, 0, 0, _cuttingType, bZetaFinale,
						false,
						true,
						_pieceRifiliOkColor,
						_pieceRifiliOkEdgeColor,
						_pieceRifiliOkHighlightColor));
					//
					dRifiloR		= Convert.ToDouble(AG_sRifiloLongitudinale);
					_pieceRifili.Add(new Piece(dQuote, dQuoteF, dQuoteI, dQuoteI + dRifiloR, sIDOk, 0, 0, _cuttingType, bZetaFinale,
						false,
						true,
						_pieceRifiliOkColor,
						_pieceRifiliOkEdgeColor,
						_pieceRifiliOkHighlightColor));

					//
					dQuote		+= Convert.ToDouble(AG_sRifiloTrasversale);
					// The area used for centring and placement is X from the transverse trim to
					// dLungBox and Y from 0 to dAltBox minus the longitudinal trim.
					dQuoteG		-= Convert.ToDouble(AG_sRifiloLongitudinale);


					if (bCentraOriz)
					{
						double	dWind	= (dQFin - dQIn);
						dQIn			= (dQuoteF - dQuote) / 2d - (dWind / 2d);
						dQFin			= (dQuoteF - dQuote) / 2d + (dWind / 2d);
					}
					if (bCentraVert)
					{
						dQBaseT			= (dQuoteG - dQuoteH) / 2d - (dAlt / 2d);
					}
					_pieceFinestre.Add(new Piece(dQuoteF - dQFin, dQuoteF - dQIn, dQuoteH + dQBaseT, dQuoteH + dQBaseT + dAlt, _sIDOk, _rep, 0,
						_cuttingType, bZetaFinale,
						false,
						true,
						_pieceFinestreOkColor,
						_pieceFinestreOkEdgeColor,
						_pieceFinestreOkHighlightColor));
				}
				#endregion

			}
		}

		/// <summary>
		/// Runs the single-piece layout for each source in list order, passing the 1-based position
		/// and the list size and sharing bInnesto and dInnesto. A graft found on one source
		/// therefore shapes the residue of the next. An empty list produces nothing, not even a
		/// residue.
		/// </summary>
		private void ManageCutting(List<Piece> OrigPieces, bool ManageDump)
		{
			int		j	= 1;
			bool	bInnesto	= false;
			double	dInnesto	= 0.0;
			foreach (Piece OrigPiece in OrigPieces)
			{
				// Every call appends to the same lists, so the record ends up holding the pieces
				// of all sources. With ManageDump false, each call reassigns _residue to
				// _prev.Residue.
				ManageCutting(OrigPiece, j, OrigPieces.Count, ManageDump, ref bInnesto, ref dInnesto);
				j++;
			}
		}
		#endregion
	}
}
