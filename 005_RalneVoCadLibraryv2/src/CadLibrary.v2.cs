/*
 * Derives two machine-bound licence keys from registry strings and checks supplied keys against
 * them, and separately wraps a TpaPass32 logged-user object for password levels and user tickets.
 * CadLic's key methods share lazily computed keys: fnPCCD builds a digit string from processor and
 * boot-device registry values, KeyCode mixes it with one of two fixed digit strings into a low
 * (user) and a high (profi) key, and Initialize runs that once per instance. GetKeyCode and
 * IsFileKeyCode also require a prior successful MagicNumber call. CadPsw makes its calls into the
 * wrapped object inside catch-all blocks and reports failure or the user level instead of
 * throwing.
 */
using System;
using System.Text;
using Microsoft.Win32;
using TpaPass32;

namespace RalneVo.CadLibrary.v2
{
    public sealed partial class CadPsw
    {
        /// <summary>
        /// Numeric password levels; the short backing type matches the short values the public
        /// members exchange.
        /// </summary>
        public enum PasswordLevel : short
        {
            UserLevel = 0,
            ServiceLevel = 1,
            ManufacturerLevel = 2,
            TpaLevel = 3
        }

        /// <summary>
        /// Raised by m_password_SendPassword with the level it receives.
        /// </summary>
        public event SendPasswordEventHandler SendPassword;

        /// <summary>
        /// Falls back to UserLevel (0) when no wrapped object is set or reading its level throws.
        /// </summary>
        public short CurrentPasswordLevel
        {
            get
            {
                try 
                {
                    if (m_password != null)
                        return m_password.CurrentPasswordLevel;
                }
                catch { }
                return (short)PasswordLevel.UserLevel;
            }            
        }

        /// <summary>
        /// Returns an empty string rather than null when there is no wrapped object or the call
        /// throws.
        /// </summary>
        public string GetCurrentUserTicket
        {
            get
            {
                try
                {
                    if (m_password != null)
                        return m_password.GetCurrentUserTicket();
                    return string.Empty; 
                }
                catch { return string.Empty; }
            }
        }

        public bool CanLogin
        {
            get { return m_bCanLogin; }
        }

        /// <summary>
        /// Logs in with Ticket and reports the resulting level through Level. Level is first set to
        /// the level before the attempt, so on any failure (null wrapped object, empty ticket, no
        /// public Login method found, Login returning false, or an exception) it keeps that prior
        /// level and the method returns false.
        /// </summary>
        public bool SetUserTicket(string Ticket, ref short Level)
        {
            Level = (short)CurrentPasswordLevel;
            try
            {
                if (m_password != null && !string.IsNullOrEmpty(Ticket))
                {
                    Type myType = m_password.GetType();
                    // The reflection lookup makes the call return false instead of failing when
                    // the runtime type has no public method named Login.
                    if (myType.GetMethod("Login") == null)
                        return false;
                    if (!m_password.Login(Ticket))
                        return false;
                }
                else return false;
            }
            catch
            {
                return false;
            }
            // Re-read only after a successful Login, so Level reflects the newly granted level.
            Level = (short)CurrentPasswordLevel;
            
            return true;
        }

        /// <summary>
        /// Checks Ticket through VerifyUser; Level is set to UserLevel whatever the outcome.
        /// Returns false for a null wrapped object, empty ticket, missing VerifyUser method, a
        /// false result or an exception.
        /// </summary>
        public bool VerifyTicketForUser(string Ticket, ref short Level)
        {
            Level = (short)PasswordLevel.UserLevel;
            try
            {
                if (m_password != null && !string.IsNullOrEmpty(Ticket))
                {
                    Type myType = m_password.GetType();
                    if (myType.GetMethod("VerifyUser") == null)
                        return false;

                    if (!m_password.VerifyUser(Ticket))
                        return false;
                }
                else return false;
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool VerifyTicketForCurrentUser(string Ticket)
        {
            try
            {
                // A null wrapped object, an empty ticket or an exception from the call all give
                // false.
                if (m_password != null && !string.IsNullOrEmpty(Ticket))
                    return m_password.VerifyTicketForCurrentUser(Ticket);
                return false;
            }
            catch
            {
                return false;
            }
        }

        private void m_password_SendPassword(short nLevel)
        {
            // With no subscribers attached, the level is dropped.
            if (SendPassword != null)
                SendPassword(nLevel);
        }

        #region private members

        /// <summary>
        /// Wrapped logged-user object; the members above treat null as no password service rather
        /// than throwing.
        /// </summary>
        private TpaPass32.CLoggedUserServerClass m_password;

        private bool m_bCanLogin;
         
        #endregion        
    }


    /// <summary>
    /// Licence key checker bound to the current machine; keys are computed at most once per
    /// instance, on the first call that needs them.
    /// </summary>
    public sealed class CadLic
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public CadLic()
        {
            // Keys start empty until Initialize fills them.
            m_stPcKeyL = string.Empty;
            m_stPcKeyH = string.Empty;
            m_bIsMagic = false;
            m_bIsInit = false;
        }
        /// <summary>
        /// Varázsszám ellenőrzése
        /// </summary>
        /// <returns>True - ha jőó volt, False - ha nem volt jő</returns>
        public bool MagicNumber(string sNum)
        {
            try
            {
                // m_bIsMagic holds the last result, so a later failed call disables GetKeyCode and
                // IsFileKeyCode again.
                m_bIsMagic = CadTitkositott.IsCode5(sNum);
            }
            catch
            {
                m_bIsMagic = false;
            }
            return m_bIsMagic;
        }
        /// <summary>
        /// A varázsszám alapján előállítjuk és visszaadjuk a kulcskódot
        /// </summary>
        public string GetKeyCode(bool bLevel)
        {
            return GetKeyCode(bLevel, string.Empty, 0);
        }
        /// <summary>
        /// A varázsszám alapján előállítjuk és visszaadjuk a kulcskódot, titkosítva
        /// </summary>
        public string GetKeyCode(bool bLevel, string strKey, int ni)
        {
            // Without a successful MagicNumber the key is withheld and an empty string is
            // returned.
            if (!m_bIsMagic)
                return "";

            Initialize();
            // bLevel false selects the user key, true the profi key.
            string stKeyCode = !bLevel ? m_stPcKeyL : m_stPcKeyH;
            // Only a non-empty strKey triggers the TitkoW transformation with ni; otherwise the
            // plain key is returned.
            if (!string.IsNullOrEmpty(strKey))
                stKeyCode = CadTitkositott.TitkoW(stKeyCode, strKey, ni);
            return stKeyCode;
        }
        /// <summary>
        /// Ellenőrzi az átadott parancs kulcsot
        /// </summary>
        /// <returns>True - ha jőó volt, False - ha nem volt jő</returns>
        public bool IsKeyCode(string sNum, ref bool bLevel)
        {
            // Unlike GetKeyCode, this check does not depend on MagicNumber. bLevel is reset first
            // so a failed match reports the low level.
            Initialize();
            bLevel = false;
            // The low key is tested first; bLevel becomes true only on a match with the high key.
            if (sNum == m_stPcKeyL)
                return true;
            if (sNum == m_stPcKeyH)
            {
                bLevel = true;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Ellenőrzi az átadott parancs kulcsot cak a felhasználói kulcshoz
        /// </summary>
        /// <returns>True - ha jőó volt, False - ha nem volt jő</returns>
        public bool IsKeyCodeL(string sNum)
        {
            Initialize();
            if (sNum != m_stPcKeyL)
                return false;
            return true;
        }
        /// <summary>
        /// Ellenőrzi az átadott parancs kulcsot cak a profi kulcshoz
        /// </summary>
        /// <returns>True - ha jőó volt, False - ha nem volt jő</returns>
        public bool IsKeyCodeH(string sNum)
        {
            Initialize();
            if (sNum != m_stPcKeyH)
                return false;
            return true;
        }

        /// <summary>
        /// Ellenőrzi az átadott parancs kulcsot file -ból
        /// </summary>
        /// <param name="sPathFile">a licensz file elérési útja (<path>\<name>.dat)</param>
        /// <param name="bLevel">True - ha profi</param>
        /// <returns>True - ha jó volt, False - ha nem volt jó</returns>
        public bool IsFileKeyCode(string sPathFile, ref bool bLevel)
        {
            return IsFileKeyCode(sPathFile, string.Empty, 0, ref bLevel);
        }
        /// <summary>
        /// Ellenőrzi az átadott parancs kulcsot file -ból
        /// </summary>
        /// <param name="sPathFile">a licensz file elérési útja (<path>\<name>.dat)</param>
        /// <param name="bLevel">True - ha profi</param>
        /// <returns>True - ha jó volt, False - ha nem volt jó</returns>
        public bool IsFileKeyCode(string sPathFile, string strKey, int ni, ref bool bLevel)
        {
            bLevel = false;

            if (!m_bIsMagic)
                return false;

            // Backslashes become forward slashes before the existence check and open.
            string filepath = sPathFile.Replace(@"\", @"/");
            if (System.IO.File.Exists(filepath))
            {
                string sKeyCode = "";
                try
                {
                    // Only the first line of the file is read; a read error is swallowed and
                    // leaves the key empty, which fails the check.
                    using (System.IO.StreamReader srLic = System.IO.File.OpenText(filepath))
                    {
                        sKeyCode = srLic.ReadLine();
                    }
                }
                catch { }
                if (!string.IsNullOrEmpty(sKeyCode))
                {
                    // With a non-empty strKey the stored line is passed through TitkoR with ni
                    // before it is compared.
                    if (!string.IsNullOrEmpty(strKey))
                        sKeyCode = CadTitkositott.TitkoR(sKeyCode, strKey, ni);
                    Initialize();
                    if (sKeyCode == m_stPcKeyL)
                        return true;
                    if (sKeyCode == m_stPcKeyH)
                    {
                        bLevel = true;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Computes the keys on first use only. m_bIsInit is set even when PCCD_LH returns false,
        /// so that case is not retried and the keys stay empty.
        /// </summary>
        private void Initialize()
        {
            if (m_bIsInit)
                return;
            PCCD_LH();
            m_bIsInit = true;
        }
        /// <summary>
        /// Returns false, leaving both keys unchanged, when fnPCCD yields an empty string.
        /// </summary>
        private bool PCCD_LH()
        {
            string sPcCode = fnPCCD();
            if (string.IsNullOrEmpty(sPcCode))
                return false;
            m_stPcKeyL = KeyCode(sPcCode, 0);
            m_stPcKeyH = KeyCode(sPcCode, 1);
            return true;
        }


        /// <summary>
        /// Builds a key from the machine code. Example with stPcCode "a1b23" and nModo 0: reversed
        /// digits "321" are added position by position to "19900405", giving 4,11,10,0,0,4,0,5, so
        /// "4111000405"; its even-index characters "41000" and odd-index characters "11045" are
        /// joined odd first, giving "1104541000".
        /// </summary>
        private string KeyCode(string stPcCode, int nModo)
        {
            int i = 0;
            int n = 0;
            string stSzam1 = "";
            string stSzam2 = "";
            bool bPsz;

            n = stPcCode.Length;
            if (n > 0)
            {
                i = n - 1;
                // Walks from the end, so digits come out reversed and non-digits are dropped.
                while (i >= 0)
                {
                    if (stPcCode[i] >= '0' && stPcCode[i] <= '9')
                        stSzam1 += stPcCode[i].ToString();
                    i--;
                }
            }

            // nModo 0 selects the low key's digit string, any other value the high key's.
            if (nModo == 0)
                stSzam2 = "19900405";
            else
                stSzam2 = "56780203";

            int nHossz1 = stSzam1.Length;
            int nHossz2 = stSzam2.Length;
            int nHossz = Math.Max(nHossz1, nHossz2);
            string stSzam3 = "";
            i = 0;
            // Positions past the shorter string add nothing; a sum above 9 appends two characters,
            // so stSzam3 can be longer than either input.
            while (i < nHossz)
            {
                int nSzam = 0;
                if (nHossz1 > i)
                    nSzam = nSzam + Convert.ToInt32(Char.GetNumericValue(stSzam1[i]));
                if (nHossz2 > i)
                    nSzam = nSzam + Convert.ToInt32(Char.GetNumericValue(stSzam2[i]));
                stSzam3 += nSzam.ToString();
                i++;
            }

            stSzam1 = "";
            stSzam2 = "";
            bPsz = false;
            n = stSzam3.Length;
            // bPsz alternates, sending characters at even indices to stSzam1 and odd indices to
            // stSzam2.
            for (i = 0; i < n; i++)
            {
                if (!bPsz)
                    stSzam1 += stSzam3[i].ToString();
                else
                    stSzam2 += stSzam3[i].ToString();
                bPsz = !bPsz;
            }
            stSzam3 = stSzam2 + stSzam1;
            n = stSzam3.Length;
            // The key is capped at its first 15 characters.
            if (n > 15)
                stSzam3 = stSzam3.Substring(0, 15);
            return stSzam3;
        }
        /// <summary>
        /// Derives the machine code from a processor identifier and a boot device value, each with
        /// fallbacks, and sums their reversed digits position by position as KeyCode does, without
        /// KeyCode's interleaving or cap. If no value is readable, "armokbal" contributes no
        /// digits, so the result is the reversed default, "8877665544332211".
        /// </summary>
        private string fnPCCD()
        {
            string stHwPc = "";
            string stHdPc = "";
            int lRc = 0;
            uint dwSize = 0;
            uint dwType = 0;
            UIntPtr keyHandle = (UIntPtr)0x80000002u;
            string subkey = @"HARDWARE\DESCRIPTION\System\CentralProcessor\0";

            try
            {
                // Any exception from the read is caught and treated as an empty value.
                stHwPc = (string)Microsoft.Win32.Registry.GetValue(subkey, "Identifier", "");
            }
            catch
            {
                stHwPc = string.Empty;
            }
            // Second attempt through the native registry API when the first read gave nothing.
            if (string.IsNullOrEmpty(stHwPc))
            {
                StringBuilder cData = new StringBuilder(1024);
                subkey = @"SYSTEM\CurrentControlSet\Control\Session Manager\Environment";
                UIntPtr hKey = UIntPtr.Zero;
                uint options = 0x00020119u;
                dwType = 1;
                dwSize = 250;
                try
                {
                    // The value is queried only if the key opened with return code 0; the finally
                    // block closes any handle obtained.
                    lRc = NativeMethods.RegOpenKeyEx(keyHandle, subkey, 0, options, out hKey);
                    if (lRc == 0)
                    {
                        subkey = @"Identifier";
                        lRc = NativeMethods.RegQueryValueEx(hKey, subkey, 0, ref dwType, cData, ref dwSize);
                    }
                }
                catch
                {
                    lRc = -1;
                    dwSize = 0;
                }
                finally
                {
                    if (hKey != UIntPtr.Zero)
                    {
                        NativeMethods.RegCloseKey(hKey);
                    }
                }
                // The buffer is used only when the query succeeded and reported a non-zero size.
                if (lRc == 0 && dwSize > 0)
                    stHwPc = cData.ToString();
            }
            if (string.IsNullOrEmpty(stHwPc))
                stHwPc = "armokbal";
            // Boot device read; an exception or an empty value falls back to a default digit
            // string.
            subkey = @"SYSTEM\CurrentControlSet\Control\SystemBootDevice";
            try
            {
                stHdPc = (string)Microsoft.Win32.Registry.GetValue(subkey, "SystemBootDevice", "");
            }            
            catch 
            {
                stHdPc = string.Empty;
            }
            if (string.IsNullOrEmpty(stHdPc))
                stHdPc = "1122334455667788";

            string stSzam1 = "";
            int nSize = stHwPc.Length;
            int i = nSize - 1;
            while (i >= 0)
            {
                if (stHwPc[i] >= '0' && stHwPc[i] <= '9')
                    stSzam1 += stHwPc[i].ToString();
                i--;
            }
            string stSzam2 = "";
            // If the boot device value has no digits, the default is substituted and the loop runs
            // again; the default contains digits, so the second pass always ends it.
            while (true)
            {
                nSize = stHdPc.Length;
                stSzam2 = "";
                i = nSize - 1;
                while (i >= 0)
                {
                    if (stHdPc[i] >= '0' && stHdPc[i] <= '9')
                        stSzam2 += stHdPc[i].ToString();
                    i--;
                }
                if (stSzam2.Length <= 0)
                {
                    stHdPc = "1122334455667788";
                    continue;
                }
                break;
            }

            // Same position-wise digit addition as in KeyCode; the sums replace stHdPc as the
            // result.
            int nHossz1 = stSzam1.Length;
            int nHossz2 = stSzam2.Length;
            int nHossz = Math.Max(nHossz1, nHossz2);

            stHdPc = "";
            i = 0;
            while (i < nHossz)
            {
                int nSzam = 0;
                if (nHossz1 > i)
                    nSzam = nSzam + Convert.ToInt32(Char.GetNumericValue(stSzam1[i]));
                if (nHossz2 > i)
                    nSzam = nSzam + Convert.ToInt32(Char.GetNumericValue(stSzam2[i]));
                stHdPc += nSzam.ToString();
                i++;
            }
            return stHdPc;
        }

        #region private members

        /// <summary>
        /// Set by Initialize; once true, the keys are not recomputed.
        /// </summary>
        private bool m_bIsInit;
        /// <summary>
        /// Gate set only by MagicNumber.
        /// </summary>
        private bool m_bIsMagic;
        /// <summary>
        /// Low (user) key; compared in IsKeyCode, IsKeyCodeL and IsFileKeyCode.
        /// </summary>
        private string m_stPcKeyL;
        /// <summary>
        /// High (profi) key, the match that sets bLevel to true.
        /// </summary>
        private string m_stPcKeyH;
     
        #endregion        
    }
}
