/*
 * Loads the XML cutting program into a main panel tree and reports problems only through the
 * shared OptiErrors object, not through a return value.
 */
using System;
using System.IO;
using System.Xml;
using RalneVo.ClassLibraries;

namespace RalneVo.OptiCutter.v2
{
  internal class ProgramLoad
  {
    OptiErrors _gestError;
    string _fullPathPrg;
    short _enableWriteTxt;
    XmlDocument _xmlProgr = new XmlDocument();
    PannelloMain _mainPanel = new PannelloMain();

    internal ProgramLoad(OptiErrors GestError)
    {
      _gestError = GestError;
    }

    internal string FullNameProgr
    { get { return _fullPathPrg; } }

    internal short EnableWriteTXN
    { get { return _enableWriteTxt; } }

    internal PannelloMain PannelloIniziale
    { get { return _mainPanel; } }

    internal void CaricaProgramma(string FullPathProgram)
    {
      _fullPathPrg = FullPathProgram;

      Int16.TryParse(PrinefenIni.GetIniStringInSection("OPTI_CUTTER", "Debug", "0"), out _enableWriteTxt);

      _enableWriteTxt = 1;
      XmlNode nodMain;

      // A path with no volume separator and no doubled slashes is treated as relative and combined
      // with the product directory.
      if (!FullPathProgram.Contains(Path.VolumeSeparatorChar.ToString()) && !FullPathProgram.Contains("\\\\") && !FullPathProgram.Contains("////")   )
      {
        PrinefenIni.ChangePrinefenIniDirectory(@"C:\Albatros\Bin");
        _fullPathPrg = Path.Combine(PrinefenIni.GetDirProduct(), FullPathProgram);
      }

      if (!File.Exists(_fullPathPrg))
      {
        _gestError.SetErrMessage(OptiErrors.ERR_PROGR_NOEXIST);
        return;
      }
      // Any failure while parsing the XML, finding the MAIN node or reading its nodes becomes
      // ERR_PROGR_LOAD; a readable program with no panels becomes ERR_PROGR_VOID.
      try
      {
        _xmlProgr.Load(_fullPathPrg);
        nodMain = _xmlProgr.SelectSingleNode("MAIN");
        _mainPanel.CaricaNodi(nodMain);
        if (_mainPanel.LstPanelli.Count == 0)
          _gestError.SetErrMessage(OptiErrors.ERR_PROGR_VOID);
      }
      catch
      {
        _gestError.SetErrMessage(OptiErrors.ERR_PROGR_LOAD);
      }
    }
  }
}
