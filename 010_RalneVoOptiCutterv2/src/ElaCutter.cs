/*
 * Public entry point that turns a cutting program file into a list of machine rows. Inizializza
 * builds one shared OptiErrors object and hands it to the loader, the machine parameters and the
 * output builder. CreaSequenzaTagli then checks the hardware key and runs, in order, the
 * machine-parameter load, the program load, processing, compilation and the file write. It stops
 * at the first step that leaves a nonzero NumError in the shared error object. Results come back
 * both as row objects and as strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;

using RalneVo.ClassLibraries;

namespace RalneVo.OptiCutter.v2
{
  public class ElaCutter
  {
    public const int ERR_ELA_NO_ERROR = 0;

    OptiErrors _gestError;
    ProgramLoad _progLoad;
    TecnoMacchina _tecnoMac;
    ProgramOut _progOut;
    List<RowProgrOut> _lstRowsOut;

    /// <summary>
    /// The key query object; _tipoHwKey remembers which of the two key types answered, with -1
    /// meaning none has been found yet.
    /// </summary>
    PrinefenUBQ.HWKeysQueryClass _KeyLic;
    bool _initialized;
    int _tipoHwKey;
  
    public ElaCutter()
    {
      _initialized = false;
    }

    /// <summary>
    /// Reads the file version attribute of this assembly; the same string is passed into the file
    /// written to disk.
    /// </summary>
    public string Version
    {
      get { Assembly ae = Assembly.GetExecutingAssembly();
            AssemblyFileVersionAttribute afv = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(ae, typeof(AssemblyFileVersionAttribute));
            return afv.Version;
          }
    }

    public List<RowProgrOut> LstRowsOut
    { get { return _lstRowsOut; } }

    /// <summary>
    /// Returns 0 on success, the error manager's NumError if the message file fails to load, or -1
    /// on any exception, with the text in MsgError; it must succeed before CreaSequenzaTagli does
    /// any work.
    /// </summary>
    public int Inizializza(ref string MsgError)
    {
      _initialized = false;
      _tipoHwKey = -1;
      MsgError = string.Empty;
      try
      {
        // set del formattatore numerico del thread corrente
        CultureInfo ci = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
        ci.NumberFormat.NumberDecimalSeparator = ".";
        ci.NumberFormat.NumberGroupSeparator = "";
        Thread.CurrentThread.CurrentCulture = ci;

        _gestError = new OptiErrors();
        _gestError.LoadFileError();
        if (_gestError.NumError != 0)
        {
          MsgError = _gestError.GetMessage();
          return _gestError.NumError;
        }
        _KeyLic = new PrinefenUBQ.HWKeysQueryClass();
        _progLoad = new ProgramLoad(_gestError);
        _tecnoMac = new TecnoMacchina(_gestError);
        _progOut = new ProgramOut(_gestError, _progLoad, _tecnoMac);
        _lstRowsOut = new List<RowProgrOut>();
      }
      catch (Exception exc)
      {
        MsgError = exc.Message;
        return -1;
      }
      _initialized = true;
      return 0;
    }

    /// <summary>
    /// LstRowsProgr is cleared first and, on success, replaced by the output builder's string list,
    /// so the caller's original list object is not the one returned.
    /// </summary>
    public int CreaSequenzaTagli(string FullPathProgram, string DataGen, ref List<string> LstRowsProgr, ref string MsgError)
    {
      LstRowsProgr.Clear();
      MsgError = string.Empty;
      
      // When not initialized, a message manager is made if needed and only the error code is
      // returned; MsgError stays empty.
      if (!_initialized)
      {
        if (_gestError == null)
        {
          _gestError = new OptiErrors();
          _gestError.LoadFileError();
        }
        _gestError.SetErrMessage(OptiErrors.ERR_NOT_INITIALIZED);
        return _gestError.NumError;
      }
      _lstRowsOut.Clear();

      if (VerificaLicenza() != 0)
      {
        MsgError = _gestError.GetMessage();
        return _gestError.NumError;
      }
      try
      {
        // Resets the shared error state for this run and stores the path that GetMessage prints.
        _gestError.Initialize(FullPathProgram);

        // carica i parametri macchina
        _tecnoMac.CaricaParametriMacchina();
        if (_gestError.NumError != 0)
        {
          MsgError = _gestError.GetMessage();
          return _gestError.NumError;
        }

        _progLoad.CaricaProgramma(FullPathProgram);
        if (_gestError.NumError != 0)
        {
          MsgError = _gestError.GetMessage();
          return _gestError.NumError;
        }

        _progOut.Elabora();
        if (_gestError.NumError != 0)
        {
          MsgError = _gestError.GetMessage();
          return _gestError.NumError;
        }

        // A single NumError check covers both compilation and the disk write.
        _progOut.Compila();
        _progOut.ScriviFileSuDisco(this.Version);
        if (_gestError.NumError != 0)
        {
          MsgError = _gestError.GetMessage();
          return _gestError.NumError;
        }
      }
      catch (Exception exc)
      {
        MsgError = "CUTTER OPTIMIZER, errore imprevisto: " + exc.Message;
        return -1;
      }
      _lstRowsOut = _progOut.LstRowsOut;
      LstRowsProgr = _progOut.LstRowsOutStr;
      return 0; 
    }

    /// <summary>
    /// Returns 0 when the key can be read. The first call probes one key type, then the other, and
    /// keeps whichever reports presence with 0; a failed read clears the cached type so the next
    /// run probes again.
    /// </summary>
    int VerificaLicenza()
    {
      byte[] resBytes = null;
      int hwKeyCompproCd = 0x3EA2, hwKeyDbjl9 = 0xAD57;

      if (_tipoHwKey == -1)
      {
        if (_KeyLic.CheckHardwareKeyPresence(hwKeyCompproCd) == 0)
          _tipoHwKey = hwKeyCompproCd;
        else if (_KeyLic.CheckHardwareKeyPresence(hwKeyDbjl9) == 0)
          _tipoHwKey = hwKeyDbjl9;
        else
        {
          _gestError.SetErrMessage(OptiErrors.ERR_LIC_NOKEYFOUND);
          return OptiErrors.ERR_LIC_NOKEYFOUND;
        }
      }
      resBytes = (byte[])_KeyLic.ReadHardwareKey(_tipoHwKey);
      if (resBytes == null)
      {
        _tipoHwKey = -1;
        _gestError.SetErrMessage(OptiErrors.ERR_LIC_NOKEYFOUND);
        return OptiErrors.ERR_LIC_NOKEYFOUND;
      }
      return 0;
    }    
  }
}
