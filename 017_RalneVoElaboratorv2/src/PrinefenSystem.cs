/*
 * Exposes to COM a small settings facade whose only own state is a password level; every other
 * call passes straight to static PrinefenIni methods for the debug flag, directory paths and ini
 * section entries. The level is set at construction and changes only through
 * NotifyChangePasswordLevel.
 */
using System;
using System.Runtime.InteropServices;

using RalneVo.ClassLibraries;

namespace RalneVo.Elaborator.v2
{

    /// <summary>
    /// Makes the public methods callable from COM clients, which is why values use Int16 and Int64
    /// rather than bool.
    /// </summary>
    [ComVisible(true)]
    public class PrinefenSystem
    {

        /// <summary>
        /// Returned by Level, and overwritten on each NotifyChangePasswordLevel call.
        /// </summary>
        private Int16 pwLev;


        public PrinefenSystem(Int16 pwLevel)
        {
            pwLev = pwLevel;
        }


        public Int16 Level()
        {
            return pwLev;
        }


        public void NotifyChangePasswordLevel(Int16 passwordLevel)
        {
            pwLev = passwordLevel;
        }


        public Int16 GetDebug(String appName)
        {
            // Maps the boolean flag to 1 or 0 for COM callers.
            return PrinefenIni.GetDebug() ? (Int16)1 : (Int16)0;
        }


        public void PutDebug(String appName, Int16 val)
        {
            // Any nonzero value, such as -1 or 5, sets debug on; only 0 clears it.
            PrinefenIni.SetDebug(val != 0);
        }


        public String GetDirConfig(Int16 mod)
        {
            return PrinefenIni.GetDirConfig(mod);
        }


        public String DirProduct()
        {
            return PrinefenIni.GetDirProduct();
        }


        public String DirCadConfig()
        {
            return PrinefenIni.GetDirCadConfig();
        }


        public String DirTmp()
        {
            return PrinefenIni.GetDirTmp();
        }


        public String DirReport()
        {
            return PrinefenIni.GetDirReport();
        }


        public String DirLanguage()
        {
            return PrinefenIni.GetDirLanguage();
        }


        public String GetIniStringInSection(String sectName, String EntryName, String DefaultStr)
        {
            return PrinefenIni.GetIniStringInSection(sectName, EntryName, DefaultStr);
        }


        public void PutIniStringInSection(String sectName, String EntryName, String strValue)
        {
            PrinefenIni.PutIniStringInSection(sectName, EntryName, strValue);
        }


        /// <summary>
        /// Uses the same long read as GetIniLongInSection, so both return one value for a given
        /// section and entry.
        /// </summary>
        public Int64 GetIniIntegerInSection(String sectName, String EntryName, Int64 DefaultNum)
        {
            return PrinefenIni.GetIniLongInSection(sectName, EntryName, DefaultNum);
        }


        /// <summary>
        /// Writes through the same long call as PutIniLongInSection.
        /// </summary>
        public void PutIniIntegerInSection(String sectName, String EntryName, Int64 numValue)
        {
            PrinefenIni.PutIniLongInSection(sectName, EntryName, numValue);
        }


        public Int64 GetIniLongInSection(String sectName, String EntryName, Int64 DefaultNum)
        {
            return PrinefenIni.GetIniLongInSection(sectName, EntryName, DefaultNum);
        }


        public void PutIniLongInSection(String sectName, String EntryName, Int64 numValue)
        {
            PrinefenIni.PutIniLongInSection(sectName, EntryName, numValue);
        }

    }

}
