/*
 * Builds the output rows for one load-cut-unload sequence. Pieces to load are added first, then
 * SetLoadProperties computes the total width of row 0 and the pick-up height.
 * IndividuaLatoAccostamento picks the side from that width, and each SetTaglio or SetSolco opens a
 * Taglio that later AddUnloadPiece calls attach pieces to. The Compila methods turn the pick-up,
 * the loaded pieces, the cuts with their unloaded pieces and the ejection into RowProgrOut rows,
 * whose first int is the operation code.
 */
using System;
using System.Collections.Generic;

namespace RalneVo.OptiCutter.v2
{
  internal class Sequenza
  {
    bool _isAccostDx;
    bool _applyRotationOnLoad;
    double _quotaYPrelievo;
    double _dimXTotPezzi;
    TecnoMacchina _tecnoMacc;
    Taglio _taglioCurr;
    List<LoadPieceInfo> _lstLoadPieces = new List<LoadPieceInfo>();
    List<Taglio> _lstTagli = new List<Taglio>();

    internal Sequenza(TecnoMacchina TecnoMacc)
    {
      _tecnoMacc = TecnoMacc;
    }

    internal void AddLoadPiece(Pezzo SinglePiece, int IndexFila, string IDPieceOnLeftSide)
    {
      _lstLoadPieces.Add(new LoadPieceInfo(SinglePiece, IndexFila, IDPieceOnLeftSide));
    }

    /// <summary>
    /// Pieces go to the most recent cut; any added before the first SetTaglio or SetSolco are
    /// silently dropped.
    /// </summary>
    internal void AddUnloadPiece(Pezzo SinglePiece)
    {
      if (_taglioCurr == null)
        return;
      _taglioCurr.AddUnloadPiece(SinglePiece);
    }

    /// <summary>
    /// Must run before IndividuaLatoAccostamento and SetTaglio, which read _dimXTotPezzi. The
    /// pick-up height uses the smallest DimY among row-0 pieces; if there are no row-0 pieces, the
    /// start value 9999 is used.
    /// </summary>
    internal void SetLoadProperties(bool ApplyRotationOnLoad)
    {
      double delDimYUnomin = 9999;

      _applyRotationOnLoad = ApplyRotationOnLoad;
      _dimXTotPezzi = GetTotalDimXPezzi();
      List<LoadPieceInfo> lstDelPieces = _lstLoadPieces.FindAll(delPiece => delPiece.IndexFila == 0);
      foreach (LoadPieceInfo SinglePc in lstDelPieces)
      {
        delDimYUnomin = Math.Min(delDimYUnomin, SinglePc.DimY);
      }
      _quotaYPrelievo = GetLoadQuote(delDimYUnomin);
    }

    /// <summary>
    /// Right side is chosen only when there are neither repeated cuts nor an interrupted groove and
    /// the row-0 width reaches the pusher threshold; for example, threshold 1000 and row-0 widths
    /// 600 and 500 give 1100, so right.
    /// </summary>
    internal void IndividuaLatoAccostamento(bool IsProgrTagliRipetuti, bool ExistSolcoInterr)
    {
      if (IsProgrTagliRipetuti || ExistSolcoInterr)
        _isAccostDx = false;
      else
        _isAccostDx = _dimXTotPezzi >= _tecnoMacc.Spintore.SogliaTaglioX;
    }

    /// <summary>
    /// Every cut carries the total row-0 width and its own pick-up height, based on the panel depth
    /// before this cut.
    /// </summary>
    internal void SetTaglio(double QySpintore, double DimYPanPrimaDelTaglio, double Profond, double DimRifilo)
    {
      double QyPrel = GetLoadQuote(DimYPanPrimaDelTaglio);
      _taglioCurr = new Taglio();
      _taglioCurr.SetParametriTaglio(_dimXTotPezzi, QySpintore, QyPrel, Profond, DimRifilo, DimYPanPrimaDelTaglio);
      _lstTagli.Add(_taglioCurr);
    }

    internal void SetSolco(Solco CurrSolco, double QySpintore, double DimYPanPrimaDelTaglio)
    {
      double QyPrel = GetLoadQuote(DimYPanPrimaDelTaglio);
      _taglioCurr = new Taglio();
      _taglioCurr.SetParametriSolco(CurrSolco, QySpintore, QyPrel, DimYPanPrimaDelTaglio);
      _lstTagli.Add(_taglioCurr);
    }

    /// <summary>
    /// longValues[4] adds the rows already output, the loaded pieces and 3; for example, 5 existing
    /// rows and 2 pieces give 10.
    /// </summary>
    internal RowProgrOut CompilaPrelievo(List<RowProgrOut> LstRowsOut)
    {
      RowProgrOut delRowOut = new RowProgrOut();

      delRowOut.longValues[0] = RowProgrOut.CODOP_PRELIEVO;
      delRowOut.longValues[2] = _lstLoadPieces.Count;
      delRowOut.longValues[4] = LstRowsOut.Count + _lstLoadPieces.Count + 3;
      delRowOut.doubleValues[4] = Math.Round(_quotaYPrelievo, 3);
      return delRowOut;
    }

    internal List<RowProgrOut> CompilaInfoPezziPrelevati()
    {
      List<RowProgrOut> lstRes = new List<RowProgrOut>();

      foreach (LoadPieceInfo SinglePc in _lstLoadPieces)
      {
        lstRes.Add(SinglePc.Compila(_isAccostDx, _applyRotationOnLoad));
      }
      return lstRes;
    }

    /// <summary>
    /// Each cut row is followed directly by the rows of the pieces it unloads; only the first cut
    /// gets IsFirst and only the last gets IsLast, so a single cut gets both.
    /// </summary>
    internal List<RowProgrOut> CompilaTagli()
    {
      List<RowProgrOut> lstRes = new List<RowProgrOut>();

      for (int i = 0; i < _lstTagli.Count; i++)
      {
        Taglio SingleCut = _lstTagli[i];
        lstRes.Add(SingleCut.Compila(i == 0, i == _lstTagli.Count - 1, _isAccostDx));
        foreach (RowProgrOut SingleRow in SingleCut.CompilaInfoPezziScaricati())
        {
          lstRes.Add(SingleRow);
        }
      }
      return lstRes;
    }

    internal RowProgrOut CompilaEspulsione()
    {
      RowProgrOut delRowOut = new RowProgrOut();

      delRowOut.longValues[0] = RowProgrOut.CODOP_ESPULSIONE;
      delRowOut.doubleValues[4] = Math.Round(_tecnoMacc.Spintore.QuotaCaricoScarico, 3);
      return delRowOut;
    }

    double GetTotalDimXPezzi()
    {
      double delDimXTot = 0.0;

      List<LoadPieceInfo> lstDelPieces = _lstLoadPieces.FindAll(delPiece => delPiece.IndexFila == 0);
      foreach (LoadPieceInfo SinglePc in lstDelPieces)
      {
        delDimXTot += SinglePc.DimX;
      }
      return delDimXTot;
    }

    /// <summary>
    /// Returns a pick-up height below lDimYPezzo so the piece overhangs. For example, with load
    /// height 500, SbordoCarico 80 and max 550: DimY 400 gives a difference of 100, above -20, so
    /// 380; DimY 600 gives -100, below -80, so min(550, 520) = 520. When both tests hold, the
    /// second wins.
    /// </summary>
    double GetLoadQuote(double lDimYPezzo)
    {
      double Qc;
      double delQsb;

      Qc = _tecnoMacc.Spintore.QuotaCaricoScarico;
      delQsb = Qc - lDimYPezzo; //scarto tra quota carico normale e minima yp richiesta
      if (delQsb > -20)
        Qc = lDimYPezzo - 20; //ridefinisce la quota carico in modo da avere piccolo sbordo
      //se lo sbordo  < a sbordo di sicurezza
      if (delQsb < -_tecnoMacc.Spintore.SbordoCarico)
        //verifica se lo sbordo non  superiore a lungezza spintore
        //se supera il limite assume quota intermedia tra quota carico ottimale e quota carico max
        Qc = Math.Min(_tecnoMacc.Spintore.QuotaMaxCarico, lDimYPezzo - _tecnoMacc.Spintore.SbordoCarico);
      
        return Qc;
    }
  }

  /// <summary>
  /// Snapshot of one loaded piece's ID, size, row index and left-neighbour ID, taken when it is
  /// added.
  /// </summary>
  internal class LoadPieceInfo
  {
    int _indexFila;
    double _dimX;
    double _dimY;
    string _id;
    string _idPieceOnLeftSide;

    internal LoadPieceInfo(Pezzo SinglePiece, int IndexFila, string IDPieceOnLeftSide)
    {
      _id = SinglePiece.ID;
      _dimX = SinglePiece.DimX;
      _dimY = SinglePiece.DimY;
      _indexFila = IndexFila;
      _idPieceOnLeftSide = IDPieceOnLeftSide;
    }

    internal int IndexFila
    { get { return _indexFila; } }
    
    internal double DimX
    { get { return _dimX; } }

    internal double DimY
    { get { return _dimY; } }

    /// <summary>
    /// IDs are parsed as numbers with the current thread culture, so a non-numeric ID throws
    /// FormatException; each flag is set to 1 or left at 0.
    /// </summary>
    internal RowProgrOut Compila(bool IsAccostDx, bool ApplyRotationOnLoad)
    {
      RowProgrOut delRowOut = new RowProgrOut();

      delRowOut.longValues[0] = RowProgrOut.CODOP_INFO_PRELIEVO;
      if (IsAccostDx)
        delRowOut.longValues[1] = 1;
      if (ApplyRotationOnLoad)
        delRowOut.longValues[2] = 1;
      delRowOut.longValues[3] = _indexFila;
      delRowOut.doubleValues[0] = Double.Parse(_id);
      delRowOut.doubleValues[1] = Double.Parse(_idPieceOnLeftSide);
      delRowOut.doubleValues[2] = Math.Round(DimX, 3);
      delRowOut.doubleValues[4] = Math.Round(DimY, 3);
      return delRowOut;
    }
  }

  /// <summary>
  /// One cut or groove: SetParametriTaglio leaves the groove type at 0 and the start and end X at
  /// 0, while SetParametriSolco leaves the trim at 0 and derives the width from the X range.
  /// </summary>
  internal class Taglio
  {
    bool _isInterrottoX;
    int _tipoSolco;
    double _qySpint;
    double _prof;
    double _dimXTot;
    double _dimRifilo;
    double _qxInit;
    double _qxFin;
    double _qYPrelievoPerRipresa;
    double _dimYPanPrimaDelTaglio;
    List<UnloadPieceInfo> _lstUnloadPieces = new List<UnloadPieceInfo>();

    internal Taglio()
    {
    }

    internal void SetParametriTaglio(double DimXTotTaglio, double QySpintore, double QYPrelievoPerRipresa, double Profond, double DimRifilo, double DimYPanPrimaDelTaglio)
    {
      _tipoSolco = 0;
      _dimXTot = DimXTotTaglio;
      _qySpint = QySpintore;
      _qYPrelievoPerRipresa = QYPrelievoPerRipresa;
      _dimYPanPrimaDelTaglio = DimYPanPrimaDelTaglio;
      _prof = Profond;
      _dimRifilo = DimRifilo;
    }

    internal void SetParametriSolco(Solco CurrSolco, double QySpintore, double QYPrelievoPerRipresa, double DimYPanPrimaDelTaglio)
    {
      _tipoSolco = CurrSolco.TipoSolco;
      _qxInit = CurrSolco.QuotaInit;
      _qxFin = CurrSolco.QuotaFin;
      _qySpint = QySpintore;
      _qYPrelievoPerRipresa = QYPrelievoPerRipresa;
      _dimYPanPrimaDelTaglio = DimYPanPrimaDelTaglio;
      _prof = CurrSolco.Profondita;
      _isInterrottoX = CurrSolco.IsInterrotto;
      // For example, start 200 and end 750 give a width of 550.
      _dimXTot = _qxFin - _qxInit;
    }

    internal void AddUnloadPiece(Pezzo SinglePiece)
    {
      _lstUnloadPieces.Add(new UnloadPieceInfo(SinglePiece));
    }

    /// <summary>
    /// longValues[3] is a bit set, with 1 for first and 2 for last, so a lone cut gets 3.
    /// </summary>
    internal RowProgrOut Compila(bool IsFirst, bool IsLast, bool IsAccostDx)
    {
      RowProgrOut delRowOut = new RowProgrOut();

      delRowOut.longValues[0] = RowProgrOut.CODOP_TAGLIO;
      if (IsAccostDx)
        delRowOut.longValues[1] = 1;
      if (_isInterrottoX)
        delRowOut.longValues[2] = 1;
      if (IsFirst)
        delRowOut.longValues[3] = 1;
      if (IsLast)
        delRowOut.longValues[3] |= 2;
      delRowOut.longValues[4] = _tipoSolco;
      delRowOut.longValues[5] = _lstUnloadPieces.Count;
      delRowOut.doubleValues[2] = Math.Round(_dimXTot, 3);
      delRowOut.doubleValues[3] = Math.Round(_dimRifilo, 3);
      delRowOut.doubleValues[4] = Math.Round(_qySpint, 3);
      delRowOut.doubleValues[5] = Math.Round(_prof, 3);
      delRowOut.doubleValues[6] = Math.Round(_qxFin, 3);
      delRowOut.doubleValues[7] = Math.Round(_qxInit, 3);
      delRowOut.doubleValues[8] = Math.Round(_qYPrelievoPerRipresa, 3);
      delRowOut.doubleValues[9] = Math.Round(_dimYPanPrimaDelTaglio, 3);
      return delRowOut;
    }

    internal List<RowProgrOut> CompilaInfoPezziScaricati()
    {
      List<RowProgrOut> lstRes = new List<RowProgrOut>();

      foreach (UnloadPieceInfo SinglePc in _lstUnloadPieces)
      {
        lstRes.Add(SinglePc.Compila());
      }
      return lstRes;
    }
  }

  /// <summary>
  /// Snapshot of an unloaded piece taken at AddUnloadPiece time; later changes to the Pezzo do not
  /// reach it.
  /// </summary>
  internal class UnloadPieceInfo
  {
    bool _isTerminated;
    string _id;
    double _dimX;
    double _dimY;

    internal UnloadPieceInfo(Pezzo SinglePiece)
    {
      _id = SinglePiece.ID;
      _dimX = SinglePiece.DimX;
      _dimY = SinglePiece.DimY;
      _isTerminated = SinglePiece.IsTerminated;
    }

    internal RowProgrOut Compila()
    {
      RowProgrOut delRowOut = new RowProgrOut();

      delRowOut.longValues[0] = RowProgrOut.CODOP_INFO_SCARICO;
      if (_isTerminated)
        delRowOut.longValues[1] = 1;
      // Uses the same numeric-ID parsing as LoadPieceInfo.Compila.
      delRowOut.doubleValues[0] = Double.Parse(_id);
      delRowOut.doubleValues[2] = Math.Round(_dimX, 3);
      delRowOut.doubleValues[4] = Math.Round(_dimY, 3);
      return delRowOut;
    }
  }

  /// <summary>
  /// One output line of 15 ints then 15 doubles; each index means whatever the Compila method that
  /// fills it sets, and unset slots stay 0.
  /// </summary>
  public class RowProgrOut
  {
    public const int CODOP_HEADER = 1;

    public const int CODOP_PRELIEVO = 10;
    public const int CODOP_INFO_PRELIEVO = 20;

    public const int CODOP_TAGLIO = 30;
    public const int CODOP_INFO_SCARICO = 40;

    public const int CODOP_ESPULSIONE = 50;

    public const int CODOP_FINEPEZZO = 32000;

    public int[] longValues;
    public double[] doubleValues;

    public RowProgrOut()
    {
      longValues = new int[15];
      doubleValues = new double[15];
    }

    /// <summary>
    /// Writes all 30 values, each followed by ';', with doubles rounded to 3 decimals in the
    /// current culture; a fresh row gives thirty '0;'.
    /// </summary>
    public override string ToString()
    {
      System.Text.StringBuilder sbd = new System.Text.StringBuilder(1000);
      for (int i = 0; i < longValues.Length; i++)
      {
        sbd.Append(longValues[i]).Append(";");
      }
      for (int i = 0; i < doubleValues.Length; i++)
      {
        sbd.Append(Math.Round(doubleValues[i], 3)).Append(";");
      }
      return sbd.ToString();
    }
  }
}
