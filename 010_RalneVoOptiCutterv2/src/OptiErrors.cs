/*
 * Holds one error state shared by the loader, the machine parameters and the output builder. It
 * keeps a numeric code, its text looked up by number in a language message file, and optionally
 * the program path and a piece ID. Callers set an error and then check NumError after each step,
 * and GetMessage assembles the full text.
 */
using System;
using System.Text;

namespace RalneVo.OptiCutter.v2
{
  internal class OptiErrors
  {
    internal const int MSG_IDPEZZO = 319;
    
    internal const int ERR_NOT_INITIALIZED = 500;
    internal const int ERR_CFGMACC_VOID = 501;
    
    internal const int ERR_MACC_MXLOAD = 503;
    
    internal const int ERR_PROGR_LOAD = 504;
    internal const int ERR_PROGR_VOID = 505;
    internal const int ERR_PROGR_NOEXIST = 506;
    
    internal const int ERR_VELTAGLIO_MIN = 514;
    
    internal const int ERR_RIFPRETAGLIO = 517;
    internal const int ERR_RIFTAGLIOLONG = 518;
    internal const int ERR_RIFTAGLIOTRASV = 519;
    internal const int ERR_RIFTAGLIOZETA = 520;
    
    internal const int ERR_NUMPAN = 521;
    internal const int ERR_ID_PANEL_NOTVALID = 522;

    internal const int ERR_ID_STRISCIA_NOTVALID = 523;

    internal const int ERR_ID_ELEMENT_NOTVALID = 524;

    internal const int ERR_ID_ELEMENTZ_NOTVALID = 525;

    internal const int ERR_ID_ELEMENTW_NOTVALID = 526;

    internal const int ERR_LIC_NOKEYFOUND = 527;
    internal const int ERR_LIC_NOTVALID = 528;
    internal const int ERR_SP_LIMNEG = 529;
    internal const int ERR_SP_LIMPOS = 530;
    
    internal const int ERR_DIMXPEZZO = 539;
    internal const int ERR_DIMX = 540;
    internal const int ERR_DIMY = 541;
    internal const int ERR_PACCO_SPESS = 542;
    internal const int ERR_NUMPAN_SOLCO_FIN = 543;
    internal const int ERR_LAV_LIMPOSZ = 544;
    internal const int ERR_ELEMW_SOLCO_FIN = 545;
    internal const int ERR_SOLCO_LUNG_NULL = 546;

    internal const int ERR_MXOUT_WRITE = 560;

    private RalneVo.ClassLibraries.PrinefenLanguage _gestLang;
    private string _strErr;
    private string _strPathFile;
    private string _idPiece;
    private int _numError;

    /// <summary>
    /// Calling Initialize with an empty path sets every string to empty, so the Length checks in
    /// GetMessage never see null.
    /// </summary>
    internal OptiErrors()
    {
      Initialize(string.Empty);
    }

    internal int NumError
    { get { return _numError; } }

    /// <summary>
    /// Opens the message file under the system directory; on failure NumError becomes -1 and the
    /// message is the exception text plus the path, so the caller must check NumError.
    /// </summary>
    internal void LoadFileError()
    {
      string delFileErr = System.IO.Path.Combine(RalneVo.ClassLibraries.PrinefenIni.GetDirSystem(), "OptiCutter", "OptiCutter.xmlng");

      try
      {
        _gestLang = new RalneVo.ClassLibraries.PrinefenLanguage();
        _gestLang.OpenRead(delFileErr);
      }
      catch (Exception exc)
      {
        _strErr = exc.Message + " " + delFileErr;
        _numError = -1;
      }
    }

    /// <summary>
    /// Clears the code, the piece ID and the text, and stores the path used in the message header.
    /// </summary>
    internal void Initialize(string FullPathFile)
    {
      _strPathFile = FullPathFile;
      _numError = 0;
      _idPiece = string.Empty;
      _strErr = string.Empty;
    }

    /// <summary>
    /// For example, with a path set and no piece ID the result is the header line, a blank line,
    /// the path, a blank line and then the error text.
    /// </summary>
    internal string GetMessage()
    {
      StringBuilder sbd = new StringBuilder(1000);

      sbd.AppendLine("CUTTER OPTIMIZER:").AppendLine();
      if (_strPathFile.Length > 0)
        sbd.AppendLine(_strPathFile).AppendLine();
      if (_idPiece.Length > 0)
        sbd.Append(_gestLang.GetMessage(MSG_IDPEZZO)).Append(": ").AppendLine(_idPiece);
      return sbd.AppendLine(_strErr).ToString();
    }

    /// <summary>
    /// A piece ID set by the two-argument overload stays in place until Initialize is called.
    /// </summary>
    internal void SetErrMessage(int NumError)
    {
      _numError = NumError;
      _strErr = _gestLang.GetMessage(NumError);
    }

    internal void SetErrMessage(int NumError, string IDPiece)
    {
      _numError = NumError;
      _idPiece = IDPiece;
      _strErr = _gestLang.GetMessage(NumError);
    }

    /// <summary>
    /// Free-text errors always use code -1 and skip the message-file lookup.
    /// </summary>
    internal void SetErrMessage(string Message)
    {
      _numError = -1;
      _strErr = Message;
    }

    internal string GetNotifyMessage(int NumMsg)
    {
      return _gestLang.GetMessage(NumMsg);
    }
  }
}
