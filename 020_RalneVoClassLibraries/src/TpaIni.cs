using System;
using System.IO;

using RalneVo.CadLibrary.v2;

namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// The product's settings file (tpaIni.xml or tpassapi.ini beside the program) and the product directories it names.
    /// </summary>
    public class TpaIni
    {
        /// <summary>
        /// Kind of configuration directory: Std is the one of the first module
        /// </summary>
        public enum DirConfigType
        {
            Std = 0
        }

        private static LanguageSettings _settings;

        private static LanguageSettings Settings
        {
            get
            {
                if (_settings == null)
                    _settings = new LanguageSettings(true);
                return _settings;
            }
        }

        public static string GetIniStringInSection(string section, string key, string def)
        {
            return Settings.GetIniStringInSection(section, key, def);
        }

        public static void PutIniStringInSection(string section, string key, string value)
        {
            Settings.PutIniStringInSection(section, key, value);
            Save(ini => ini.IniWriteValueString(section, key, value));
        }

        public static long GetIniLongInSection(string section, string key, long def)
        {
            return Settings.GetIniLongInSection(section, key, def);
        }

        public static void PutIniLongInSection(string section, string key, long value)
        {
            Settings.PutIniLongInSection(section, key, value);
            Save(ini => ini.IniWriteValueLong(section, key, value));
        }

        /// <summary>
        /// Writes the value in the file too (the settings keep the XML form in memory)
        /// </summary>
        private static void Save(Action<CadIniFile> write)
        {
            CadIniFile ini = new CadIniFile(Settings.FullPathIni);
            write(ini);
            if (ini.XmlIniFile)
                ini.IniXmlUpdate();
        }

        /// <summary>
        /// Reads the settings from the tpaIni.xml or tpassapi.ini of another folder, when it holds one
        /// </summary>
        public static void ChangePrinefenIniDirectory(string folder)
        {
            if (File.Exists(Path.Combine(folder, "tpaIni.xml")) || File.Exists(Path.Combine(folder, "tpassapi.ini")))
                _settings = new LanguageSettings(folder, "", true);
        }

        public static bool GetDebug()
        {
            return Settings.GetDebug();
        }

        public static void SetDebug(bool debug)
        {
            Settings.SetDebug(debug);
        }

        /// <summary>
        /// Counter of the program parameters ([PARAMETER] PROGPARAMETER), raised by each change of the tecnology
        /// </summary>
        public static long GetProgParameter()
        {
            return GetIniLongInSection("PARAMETER", "PROGPARAMETER", 1);
        }

        public static bool IsClipperHW()
        {
            return Settings.IsClipperHW();
        }

        public static string GetDirBin()
        {
            return Settings.GetDirBin();
        }

        public static string GetDirExe()
        {
            return Settings.GetDirExe();
        }

        public static string GetDirSystem()
        {
            return Settings.GetDirSystem();
        }

        public static string GetDirTmp()
        {
            return Settings.GetDirTmp();
        }

        public static string GetDirReport()
        {
            return Settings.GetDirReport();
        }

        public static string GetDirProduct()
        {
            return Settings.GetDirProduct();
        }

        public static string GetDirList()
        {
            return Settings.GetDirList();
        }

        public static string GetDirLanguage()
        {
            return Settings.GetDirLanguage();
        }

        public static string GetDirTecno()
        {
            return Settings.GetDirTecno();
        }

        public static string GetDirSynoptic()
        {
            return Settings.GetDirSynoptic();
        }

        /// <summary>
        /// Directory of the cell files (System\Wsc)
        /// </summary>
        public static string GetDirWsc()
        {
            return Path.Combine(Settings.GetDirSystem(), "Wsc");
        }

        public static string GetDirCadConfig()
        {
            return Settings.GetDirCadConfig();
        }

        public static string GetDirModule(int module)
        {
            return Settings.GetDirModule(module);
        }

        public static string GetDirConfig(int module)
        {
            return Settings.GetDirConfig(module);
        }

        public static string GetDirConfig(DirConfigType type)
        {
            return Settings.GetDirConfig((int)type);
        }
    }

    /// <summary>
    /// The same settings under their other name
    /// </summary>
    public class PrinefenIni : TpaIni
    {
    }
}
