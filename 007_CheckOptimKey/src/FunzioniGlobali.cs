/*
 * Collects shared helpers for parsing and computing: a capped factorial, key lookups in text
 * lines, a formula engine, simple input checks, message text substitution, path separator handling
 * and appending error or warning lines to log files. The formula path runs VariabiliFormula, which
 * uses Delimita to replace delimited variable names with values. CercaParentesi then collapses
 * each innermost parenthesised group through CalcolaFunzione and CercaFunzioneMatematica, leaving
 * a flat expression that CalcolaFunzione accepts. The constructor switches the calling thread's
 * culture to '.' decimals with no digit grouping, and number parsing and formatting on that path
 * depend on it. Logging needs frmMain1 to be set first.
 */
using System;
using System.IO;

namespace CheckOptimKey
{
    /// <summary>
    /// Create instances on the thread that will parse and format numbers, because the constructor
    /// changes that thread's culture and not the culture of others.
    /// </summary>
    public class FunzioniGlobali
    {
        /// <summary>
        /// Holds two counts capped at 20 and returns the factorial of either one. 20!
        /// (2432902008176640000) is the largest factorial that fits in a long; 21! overflows, so
        /// the cap keeps every product in range.
        /// </summary>
        public class CalcComb
        {
            /// <summary>
            /// After construction both counts are at most 20; the constructor sets no lower bound.
            /// </summary>
            int m_n;
            int m_k;

            /// <summary>
            /// Only upper bounds are applied. CalcComb(25, 3) stores 20 and 3, while a negative
            /// argument is stored unchanged.
            /// </summary>
            public CalcComb(int n, int k)
            {
                if (n > 20)
                {
                    n = 20;
                }
                if (k > 20)
                {
                    k = 20;
                }
                m_n = n;
                m_k = k;
            }

            /// <summary>
            /// bN true picks m_n and false picks m_k, and the loop multiplies from that value down
            /// to 1. For m_k = 4 it computes 4*3*2*1 = 24. For zero or a negative value the loop
            /// never runs and the result is 1.
            /// </summary>
            public long Fattoriale(bool bN)
            {
                long lRet;
                int l1;

                lRet = 1;
                l1 = 0;
                l1 = bN ? m_n : m_k;
                for (int l = l1; l > 0; l--)
                {
                    lRet *= l;
                }
                return lRet;
            }
        }

        /// <summary>
        /// The logging methods read the error and warning file paths from this form. It starts
        /// null, so it must be assigned before ScriveDebug or ScriveDebug5 is called, or those
        /// calls fail with a null reference.
        /// </summary>
        public MainForm frmMain1 = null;

        public FunzioniGlobali() {
            // The culture is cloned first because the current culture object can be read-only, and
            // changing its NumberFormat directly could throw.
            System.Globalization.CultureInfo ci = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            ci.NumberFormat.NumberDecimalSeparator = ".";
            ci.NumberFormat.NumberGroupSeparator = "";
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
        }

        /// <summary>
        /// Two doubles count as equal when their distance is strictly below dRis. Uguale(1.25, 1.0,
        /// 0.5) is true, but Uguale(1.5, 1.0, 0.5) is false because 0.5 is not below 0.5. A zero or
        /// negative dRis makes every comparison false.
        /// </summary>
        public bool Uguale(double dValore, double dUguale, double dRis)
        {
            if (Math.Abs((dValore - dUguale)) < dRis)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the first occurrence of sChiave anywhere in the line and returns everything after
        /// it. For "PATH=C:\x" with key "PATH=", sChiaveOk is "C:\x". Without a match it returns
        /// false and sChiaveOk is left empty.
        /// </summary>
        public bool CercaChiave(string sRigaFile, string sChiave, out string sChiaveOk)
        {
            sChiaveOk = "";
            if (sRigaFile.IndexOf(sChiave) == -1)
            {
                return false;
            }
            sChiaveOk = sRigaFile.Substring(sRigaFile.IndexOf(sChiave) + sChiave.Length);
            return true;
        }

        /// <summary>
        /// Runs the same search as the overload above, but also returns the text before the key in
        /// sChiaveOk2. "A=B" with "=" gives "B" and "A".
        /// </summary>
        public bool CercaChiave(string sRigaFile, string sChiave, out string sChiaveOk, out string sChiaveOk2)
        {
            int nPos = 0;
            sChiaveOk = "";
            sChiaveOk2 = "";
            nPos = sRigaFile.IndexOf(sChiave);
            if (nPos == -1)
            {
                return false;
            }
            sChiaveOk = sRigaFile.Substring(nPos + sChiave.Length);
            // A key at position 0 has nothing before it, so the prefix stays empty and Substring
            // is never called with length 0.
            if (nPos >= 1)
            {
                sChiaveOk2 = sRigaFile.Substring(0, nPos);
            }
            return true;
        }

        /// <summary>
        /// Accepts the key only when it starts the line. "KEY=1" with "KEY=" gives "1", while "
        /// KEY=1" and "X KEY=1" return false. A key at position 0 is always its first occurrence,
        /// so IndexOf returning 0 is an exact test.
        /// </summary>
        public bool CercaChiaveInizio(string sRigaFile, string sChiave, out string sChiaveOk)
        {
            sChiaveOk = "";
            if (sRigaFile.IndexOf(sChiave) != 0)
            {
                return false;
            }
            sChiaveOk = sRigaFile.Substring(sChiave.Length);
            return true;
        }

        /// <summary>
        /// Rewrites sValore in place. Each variable name that stands alone between operators,
        /// parentheses or the ends of the string is replaced with the matching argument text, and
        /// names are found case-insensitively. The passes run in a fixed order: LARG, L, H, POSX,
        /// POSY, then A to I. LARG and H both take the sLarghezza text, and L takes sLunghezza. It
        /// returns true whatever happens; the result travels back through sValore. Example:
        /// "LARG*2+l" with sLarghezza "500" and sLunghezza "300" becomes "500*2+300".
        /// </summary>
        public bool VariabiliFormula(ref string sValore, string sLunghezza, string sLarghezza
                , string sQuotaX, string sQuotaY
                , string sParamA, string sParamB, string sParamC
                , string sParamD, string sParamE, string sParamF
                , string sParamG, string sParamH, string sParamI)
        {
            // The upper-case copy is used only for searching, and positions found in it are
            // applied to sValore. The two strings must therefore have the same length, which is
            // why the copy is rebuilt after every replacement. Letters outside the replaced names
            // keep their original case.
            string sValoreStr = sValore.ToUpperInvariant();
            int nPos = 0;
            int nPos1 = 0;

            // nPos is where the current search window starts in the whole string, and nPos1 is the
            // offset of the hit inside that window. Delimita receives the window itself, so the
            // position it is given is relative as well.
            do
            {
                nPos1 = sValoreStr.Substring(nPos).IndexOf("LARG");
                if (nPos1 >= 0)
                {
                    // Only a hit bounded by ( ) + - * / or by the string ends is replaced. In
                    // "2*AB" the A is followed by B, so it is skipped.
                    if (Delimita(sValore.Substring(nPos)
                        , "LARG", nPos1))
                    {
                        // Rebuilds the string from the text up to the hit (the first two pieces
                        // together are sValore up to nPos + nPos1), then the replacement, then
                        // whatever follows the name.
                        sValore = sValore.Substring(0, nPos)
                            + sValore.Substring(nPos, nPos1)
                            + sLarghezza + sValore.Substring(nPos + nPos1 + "LARG".Length);
                        sValoreStr = sValore.ToUpperInvariant();
                    }
                    // The window moves one character past the start of the hit, whether or not it
                    // was replaced. After a replacement the next search starts inside the inserted
                    // value, so a letter in a substituted value can still be matched by a later
                    // pass when it stands alone. The one-character step also keeps a replacement
                    // that equals the name from being found again.
                    nPos = nPos + nPos1 + 1;
                }
            } while (nPos1 >= 0 && nPos1 < sValore.Length);

            // Single-letter passes rely on Delimita to leave function names alone. The L in "LN("
            // is followed by N, and the A in "ABS(" or "ARCTAN(" is followed by a letter, so names
            // such as LN, ABS, SND or ARCTAN keep their letters for CercaFunzioneMatematica.
            nPos = 0;
            do
            {
                nPos1 = sValoreStr.Substring(nPos).IndexOf("L");
                if (nPos1 >= 0)
                {
                    if (Delimita(sValore.Substring(nPos)
                        , "L", nPos1))
                    {
                        sValore = sValore.Substring(0, nPos)
                            + sValore.Substring(nPos, nPos1)
                            + sLunghezza + sValore.Substring(nPos + nPos1 + "L".Length);
                        sValoreStr = sValore.ToUpperInvariant();
                    }
                    nPos = nPos + nPos1 + 1;
                }
            } while (nPos1 >= 0 && nPos1 < sValore.Length);

            // H is replaced with the sLarghezza text, the same value used for LARG.
            nPos = 0;
            do
            {
                nPos1 = sValoreStr.Substring(nPos).IndexOf("H");
                if (nPos1 >= 0)
                {
                    if (Delimita(sValore.Substring(nPos)
                        , "H", nPos1))
                    {
                        sValore = sValore.Substring(0, nPos)
                            + sValore.Substring(nPos, nPos1)
                            + sLarghezza + sValore.Substring(nPos + nPos1 + "H".Length);
                        sValoreStr = sValore.ToUpperInvariant();
                    }
                    nPos = nPos + nPos1 + 1;
                }
            } while (nPos1 >= 0 && nPos1 < sValore.Length);

            // POSX and POSY contain neither L nor H, so the earlier single-letter passes do not
            // break them up; they are matched only as whole delimited names.
            nPos = 0;
            do
            {
                nPos1 = sValoreStr.Substring(nPos).IndexOf("POSX");
                if (nPos1 >= 0)
                {
                    if (Delimita(sValore.Substring(nPos)
                        , "POSX", nPos1))
                    {
                        sValore = sValore.Substring(0, nPos)
                            + sValore.Substring(nPos, nPos1)
                            + sQuotaX + sValore.Substring(nPos + nPos1 + "POSX".Length);
                        sValoreStr = sValore.ToUpperInvariant();
                    }
                    nPos = nPos + nPos1 + 1;
                }
            } while (nPos1 >= 0 && nPos1 < sValore.Length);

            nPos = 0;
            do
            {
                nPos1 = sValoreStr.Substring(nPos).IndexOf("POSY");
                if (nPos1 >= 0)
                {
                    if (Delimita(sValore.Substring(nPos)
                        , "POSY", nPos1))
                    {
                        sValore = sValore.Substring(0, nPos)
                            + sValore.Substring(nPos, nPos1)
                            + sQuotaY + sValore.Substring(nPos + nPos1 + "POSY".Length);
                        sValoreStr = sValore.ToUpperInvariant();
                    }
                    nPos = nPos + nPos1 + 1;
                }
            } while (nPos1 >= 0 && nPos1 < sValore.Length);

            nPos = 0;
            do
            {
                nPos1 = sValoreStr.Substring(nPos).IndexOf("A");
                if (nPos1 >= 0)
                {
                    if (Delimita(sValore.Substring(nPos)
                        , "A", nPos1))
                    {
                        sValore = sValore.Substring(0, nPos)
                            + sValore.Substring(nPos, nPos1)
                            + sParamA + sValore.Substring(nPos + nPos1 + "A".Length);
                        sValoreStr = sValore.ToUpperInvariant();
                    }
                    nPos = nPos + nPos1 + 1;
                }
            } while (nPos1 >= 0 && nPos1 < sValore.Length);

            nPos = 0;
            do
            {
                nPos1 = sValoreStr.Substring(nPos).IndexOf("B");
                if (nPos1 >= 0)
                {
                    if (Delimita(sValore.Substring(nPos)
                        , "B", nPos1))
                    {
                        sValore = sValore.Substring(0, nPos)
                            + sValore.Substring(nPos, nPos1)
                            + sParamB + sValore.Substring(nPos + nPos1 + "B".Length);
                        sValoreStr = sValore.ToUpperInvariant();
                    }
                    nPos = nPos + nPos1 + 1;
                }
            } while (nPos1 >= 0 && nPos1 < sValore.Length);

            nPos = 0;
            do
            {
                nPos1 = sValoreStr.Substring(nPos).IndexOf("C");
                if (nPos1 >= 0)
                {
                    if (Delimita(sValore.Substring(nPos)
                        , "C", nPos1))
                    {
                        sValore = sValore.Substring(0, nPos)
                            + sValore.Substring(nPos, nPos1)
                            + sParamC + sValore.Substring(nPos + nPos1 + "C".Length);
                        sValoreStr = sValore.ToUpperInvariant();
                    }
                    nPos = nPos + nPos1 + 1;
                }
            } while (nPos1 >= 0 && nPos1 < sValore.Length);

            nPos = 0;
            do
            {
                nPos1 = sValoreStr.Substring(nPos).IndexOf("D");
                if (nPos1 >= 0)
                {
                    if (Delimita(sValore.Substring(nPos)
                        , "D", nPos1))
                    {
                        sValore = sValore.Substring(0, nPos)
                            + sValore.Substring(nPos, nPos1)
                            + sParamD + sValore.Substring(nPos + nPos1 + "D".Length);
                        sValoreStr = sValore.ToUpperInvariant();
                    }
                    nPos = nPos + nPos1 + 1;
                }
            } while (nPos1 >= 0 && nPos1 < sValore.Length);

            nPos = 0;
            do
            {
                nPos1 = sValoreStr.Substring(nPos).IndexOf("E");
                if (nPos1 >= 0)
                {
                    if (Delimita(sValore.Substring(nPos)
                        , "E", nPos1))
                    {
                        sValore = sValore.Substring(0, nPos)
                            + sValore.Substring(nPos, nPos1)
                            + sParamE + sValore.Substring(nPos + nPos1 + "E".Length);
                        sValoreStr = sValore.ToUpperInvariant();
                    }
                    nPos = nPos + nPos1 + 1;
                }
            } while (nPos1 >= 0 && nPos1 < sValore.Length);

            nPos = 0;
            do
            {
                nPos1 = sValoreStr.Substring(nPos).IndexOf("F");
                if (nPos1 >= 0)
                {
                    if (Delimita(sValore.Substring(nPos)
                        , "F", nPos1))
                    {
                        sValore = sValore.Substring(0, nPos)
                            + sValore.Substring(nPos, nPos1)
                            + sParamF + sValore.Substring(nPos + nPos1 + "F".Length);
                        sValoreStr = sValore.ToUpperInvariant();
                    }
                    nPos = nPos + nPos1 + 1;
                }
            } while (nPos1 >= 0 && nPos1 < sValore.Length);

            nPos = 0;
            do
            {
                nPos1 = sValoreStr.Substring(nPos).IndexOf("G");
                if (nPos1 >= 0)
                {
                    if (Delimita(sValore.Substring(nPos)
                        , "G", nPos1))
                    {
                        sValore = sValore.Substring(0, nPos)
                            + sValore.Substring(nPos, nPos1)
                            + sParamG + sValore.Substring(nPos + nPos1 + "G".Length);
                        sValoreStr = sValore.ToUpperInvariant();
                    }
                    nPos = nPos + nPos1 + 1;
                }
            } while (nPos1 >= 0 && nPos1 < sValore.Length);

            nPos = 0;
            do
            {
                nPos1 = sValoreStr.Substring(nPos).IndexOf("I");
                if (nPos1 >= 0)
                {
                    if (Delimita(sValore.Substring(nPos)
                        , "I", nPos1))
                    {
                        sValore = sValore.Substring(0, nPos)
                            + sValore.Substring(nPos, nPos1)
                            + sParamI + sValore.Substring(nPos + nPos1 + "I".Length);
                        sValoreStr = sValore.ToUpperInvariant();
                    }
                    nPos = nPos + nPos1 + 1;
                }
            } while (nPos1 >= 0 && nPos1 < sValore.Length);

            // The method sets no failure result; callers get the rewritten text through sValore.
            return true;
        }

        /// <summary>
        /// Checks that the name starting at nPos is bounded on each side by one of ( ) + - * / or
        /// by the start or end of sValore. Only the neighbouring characters are checked, not the
        /// name itself. In "(A+1" with nPos 1 both sides pass and the result is true. In "2A" the
        /// '2' before fails, and in "A." the '.' after fails.
        /// </summary>
        public bool Delimita(string sValore, string sVariabile, int nPos)
        {
            bool bAP = true;
            bool bCH = true;
            const char CARATTERI = '(', CARATTERC = ')', CARATTERSOMMA = '+';
            const char CARATTERSOTTR = '-', CARATTERMULT = '*', CARATTERDIV = '/';
            char[] cCaratteri = { CARATTERI, CARATTERC, CARATTERSOMMA, CARATTERSOTTR, CARATTERMULT, CARATTERDIV };

            // At nPos 0 nothing precedes the name, so the left side counts as bounded.
            if (nPos > 0)
            {
                if (sValore.Substring(nPos - 1, 1).IndexOfAny(cCaratteri) < 0)
                {
                    bAP = false;
                }
            }
            // When the name runs to the end of the string, the right side counts as bounded.
            if (nPos + sVariabile.Length < sValore.Length)
            {
                if (sValore.Substring(nPos + sVariabile.Length, 1).IndexOfAny(cCaratteri) < 0)
                {
                    bCH = false;
                }
            }
            if (bAP && bCH)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Repeatedly finds an innermost parenthesised group, evaluates its contents with
        /// CalcolaFunzione and splices the number back into sValore. A function name written right
        /// before '(' is applied too, if CercaFunzioneMatematica recognises it. When no '(' with a
        /// later ')' remains, the same '*-' rewrite is applied to the rest of the text. It returns
        /// false as soon as a group fails to evaluate, leaving sValore partly reduced. Example:
        /// "2*(3+SQR(16))" becomes "2*(3+4)" and then "2*7".
        /// </summary>
        public bool CercaParentesi(ref string sValore)
        {
            int nIndex = sValore.IndexOf("(");
            int nIndexLast = sValore.IndexOf(")");

            const char CARAPERT = '(', CARCHIUS = ')', CARATTERSOMMA = '+';

            // With either bracket missing, sValore is returned unchanged and the result is true,
            // so text such as "2*(3" comes back as it was.
            if (nIndex == -1 || nIndexLast == -1)
            {
                return true; //Parentesi non trovate
            }

            double dRet = 0;
            int nInd2 = 0;
            do
            {
                nIndex = sValore.IndexOf("(");
                // The search for ')' starts after the '(' that was found, so a ')' placed before
                // the first '(' is passed over.
                nIndexLast = sValore.IndexOf(")", nIndex + 1);

                if (nIndex == -1 || nIndexLast == -1)
                {
                    break;
                }

                // Walks forward from the first '(' to the last '(' that still comes before the
                // chosen ')', which makes the group an innermost one. In "((1+2)*3)" it moves from
                // index 0 to index 1, and the contents taken are "1+2".
                int nIndex2 = -1;
                do
                {
                    nIndex2 = sValore.IndexOf("(", nIndex + 1);
                    if (nIndex2 == -1 || nIndex2 > nIndexLast)
                    {
                        break;
                    }
                    nIndex = nIndex2;
                } while (nIndex2 >= 0);

                string sParentesi;
                // Takes the text strictly between the brackets; the brackets themselves are not
                // included.
                sParentesi = sValore.Substring(nIndex + 1, nIndexLast - nIndex - 1);

                // A negative value spliced in from an inner group can leave a product such as
                // "2*-3". This rewrite moves that minus in front of the left operand, whose start
                // is found by scanning back to the nearest ( ) + - * /. If that character is '-'
                // it becomes '+'; if it is another operator, a '-' is inserted after it; if there
                // is none, '-' goes at position 0. "5-2*-3" becomes "5+2*3", "3+2*-4" becomes
                // "3+-2*4", and "2*-3" becomes "-2*3". Only the first '*-' in the group is
                // handled.
                nInd2 = sParentesi.IndexOf("*-");
                if (nInd2 >= 0)
                {
                    const char CARATTERSOTTR = '-', CARATTERMULT = '*', CARATTERDIV = '/';
                    char[] cCaratteri = { CARAPERT, CARCHIUS, CARATTERSOMMA, CARATTERSOTTR, CARATTERMULT, CARATTERDIV };

                    sParentesi = sParentesi.Substring(0, nInd2) + "*"
                        + sParentesi.Substring(nInd2 + "*-".Length);
                    bool bFinito = false;
                    int X = 0;
                    for (X = nInd2 - 1; X >= 0; X--)
                    {
                        string sTemp;
                        sTemp = sParentesi.Substring(X, 1);
                        if (sTemp.IndexOfAny(cCaratteri) >= 0)
                        {
                            if (sTemp == "-")
                            {
                                sParentesi = sParentesi.Substring(0, X) + "+" + sParentesi.Substring(X + 1);
                            }
                            else
                            {
                                sParentesi = sParentesi.Insert(X + 1, "-");
                            }
                            bFinito = true;
                            break;
                        }
                    }
                    // When the scan finds no operator, X has run down to -1, so X + 1 inserts the
                    // minus at the very start.
                    if (!bFinito)
                    {
                        sParentesi = sParentesi.Insert(X + 1, "-");
                    }
                }

                // Nothing is spliced unless the group evaluates. A division by zero or a character
                // the evaluator rejects ends the whole method with false.
                if (CalcolaFunzione(sParentesi, out dRet))
                {
                    double dRisultatoMath = 0;
                    int nLunFunzMath = 0;
                    // nIndex still points at the group's '(' here, so a function name, if present,
                    // is the text directly before it.
                    if (CercaFunzioneMatematica(sValore, nIndex, dRet, out dRisultatoMath, out nLunFunzMath))
                    {
                        // The splice starts nLunFunzMath characters before '(', so the function
                        // name disappears together with the group. The number is written with
                        // Convert.ToString under the culture set in the constructor. A result such
                        // as NaN, from SQR of a negative number, becomes text that CalcolaFunzione
                        // will not accept if it later reaches it.
                        sValore = sValore.Substring(0, nIndex - nLunFunzMath) + Convert.ToString(dRisultatoMath) + sValore.Substring(nIndexLast + 1);
                    }
                    else
                    {
                        sValore = sValore.Substring(0, nIndex) + Convert.ToString(dRet) + sValore.Substring(nIndexLast + 1);
                    }
                }
                else
                {
                    return false;
                }
            } while (nIndex >= 0);
            // Groups reduced in the last rounds can leave '*-' outside any brackets; "2*(1-4)"
            // becomes "2*-3". The same operand-sign rewrite turns this into "-2*3".
            nInd2 = sValore.IndexOf("*-");
            if (nInd2 >= 0)
            {
                const char CARATTERSOTTR = '-', CARATTERMULT = '*', CARATTERDIV = '/';
                char[] cCaratteri = { CARAPERT, CARCHIUS, CARATTERSOMMA, CARATTERSOTTR, CARATTERMULT, CARATTERDIV };

                sValore = sValore.Substring(0, nInd2) + "*" + sValore.Substring(nInd2 + "*-".Length);
                bool bFinito = false;
                int X = 0;
                for (X = nInd2 - 1; X >= 0; X--)
                {
                    string sTemp;
                    sTemp = sValore.Substring(X, 1);
                    if (sTemp.IndexOfAny(cCaratteri) >= 0)
                    {
                        if (sTemp == "-")
                        {
                            sValore = sValore.Substring(0, X) + "+" + sValore.Substring(X + 1);
                        }
                        else
                        {
                            sValore = sValore.Insert(X + 1, "-");
                        }
                        bFinito = true;
                        break;
                    }
                }
                if (!bFinito)
                {
                    sValore = sValore.Insert(X + 1, "-");
                }
            }

            return true;
        }

        /// <summary>
        /// Looks at the characters just before position nIndice, the '(' of a group, for a function
        /// name and applies that function to dRisultato. Name lengths are tried in the order 2, 3,
        /// 6, and the first match wins. The names are LN (natural log); SND, CSD and TGD (sine,
        /// cosine and tangent of an angle in degrees, rounded to 5 decimals); EXP; MOD, which drops
        /// the fraction (3.7 gives 3, -3.7 gives -3); ABS; SQR (square root); and ARCSIN, ARCCOS
        /// and ARCTAN, which return degrees. Names are compared case-sensitively. Without a match
        /// it returns false.
        /// </summary>
        public bool CercaFunzioneMatematica(string sValore, int nIndice, double dRisultato
            , out double dRisultatoMath, out int nLunFunzMath)
        {
            dRisultatoMath = 0;
            nLunFunzMath = 0;
            bool bFunzione = false;

            //LN Logaritmo naturale
            if (nIndice >= "LN".Length)
            {
                string sFunzMath = sValore.Substring(nIndice - "LN".Length, "LN".Length);
                if (sFunzMath != null)
                {
                    switch (sFunzMath)
                    {
                        case "LN":
                            dRisultatoMath = Math.Log(dRisultato);
                            bFunzione = true;
                            break;
                    }
                }
                // This length is set whenever the window was examined, whether or not it matched.
                // The caller uses it only after a successful match, when it holds the length of
                // the name that matched.
                nLunFunzMath = "LN".Length;
            }
            //SIN
            if (nIndice >= "SIN".Length && !bFunzione)
            {
                // The literal SIN only supplies the window length of 3; the case labels are the
                // names actually matched.
                string sFunzMath = sValore.Substring(nIndice - "SIN".Length, "SIN".Length);
                if (sFunzMath != null)
                {
                    switch (sFunzMath)
                    {
                        case "SND":
                            // Degrees are converted to radians by multiplying by π/180. Rounding
                            // to 5 decimals makes SND(180) give 0 rather than a residue of about
                            // 1.2E-16.
                            dRisultatoMath = Math.Round(Math.Sin(dRisultato * (Math.PI / 180)), 5);
                            bFunzione = true;
                            break;
                        case "CSD":
                            dRisultatoMath = Math.Round(Math.Cos(dRisultato * (Math.PI / 180)), 5);
                            bFunzione = true;
                            break;
                        case "TGD":
                            dRisultatoMath = Math.Round(Math.Tan(dRisultato * (Math.PI / 180)), 5);
                            bFunzione = true;
                            break;
                        case "EXP":
                            dRisultatoMath = Math.Exp(dRisultato);
                            bFunzione = true;
                            break;
                        case "MOD":
                            // Math.Truncate rounds toward zero, which differs from a floor for
                            // negative values.
                            dRisultatoMath = Math.Truncate(dRisultato);
                            bFunzione = true;
                            break;
                        case "ABS":
                            dRisultatoMath = Math.Abs(dRisultato);
                            bFunzione = true;
                            break;
                        case "SQR":
                            dRisultatoMath = Math.Sqrt(dRisultato);
                            bFunzione = true;
                            break;
                    }
                }
                nLunFunzMath = "SIN".Length;
            }

            // The six-letter inverse functions are tried last. Their results are converted from
            // radians to degrees and not rounded, so ARCTAN(1) gives about 45.
            if (nIndice >= "ARCSIN".Length && !bFunzione)
            {
                string sFunzMath = sValore.Substring(nIndice - "ARCSIN".Length, "ARCSIN".Length);
                if (sFunzMath != null)
                {
                    switch (sFunzMath)
                    {
                        case "ARCSIN":
                            dRisultatoMath = Math.Asin(dRisultato) * (180 / Math.PI);
                            bFunzione = true;
                            break;
                        case "ARCCOS":
                            dRisultatoMath = Math.Acos(dRisultato) * (180 / Math.PI);
                            bFunzione = true;
                            break;
                        case "ARCTAN":
                            dRisultatoMath = Math.Atan(dRisultato) * (180 / Math.PI);
                            bFunzione = true;
                            break;
                    }
                }
                nLunFunzMath = "ARCSIN".Length;
            }

            if (!bFunzione)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Evaluates a flat expression of unsigned decimal numbers and + - * / in one left-to-right
        /// pass, giving * and / precedence over + and -. Spaces are removed and the pairs -- and +-
        /// are folded first. Any other character, letters and parentheses included, makes it return
        /// false, and so does a division by zero. The result is rounded to 5 decimals. "2+3*4"
        /// gives 14, "2*3+4" gives 10, and "1-2*3" gives -5.
        /// </summary>
        public bool CalcolaFunzione(string pstrIso, out double Prisultato)
        {
            // dRisTmp is the running total, and sOpePr is the operator that will join the next
            // term to it. dOper_1 is the number just read. While bFindOP is set, dOper_2 holds a
            // pending term built with sOpe, such as 3*4 in 2+3*4. bRip is set when * or / opens
            // such a term and cleared once a number and the character after it have been read.
            // bNeg makes the next number negative.
            bool bNeg = false;
            bool bRip = false;
            string pstrCar;
            double dOper_1 = 0;
            double dOper_2 = 0;
            string sOpePr = "+";
            string sOpe = "+";
            bool bFindOP = false;
            double dRisTmp = 0;

            // Folding doubled signs lets text with spliced negative values through: "5--3" becomes
            // "5+3" and "2+-3" becomes "2-3". Each Replace makes one pass, and "1---2" ends as
            // "1-2".
            pstrIso = pstrIso.Replace(" ", "").Replace("--", "+").Replace("+-", "-");
            Prisultato = 0;

            pstrIso = pstrIso.Trim();
            // Each round consumes either one operator character or one whole number from the front
            // of pstrIso. Empty or blank input skips the loop entirely and returns true with
            // result 0, so an empty group "()" in CercaParentesi becomes 0.
            while (pstrIso != "")
            {
                pstrCar = pstrIso.Substring(0, 1);
                switch (pstrCar)
                {
                    case "+":
                        if (bFindOP)
                        {
                            // With an additive pending term open, the last number is added to or
                            // subtracted from that term, and the term stays open.
                            if (sOpe == "+" || sOpe == "-")
                            {
                                switch (sOpe)
                                {
                                    case "+":
                                        GestAdd(dOper_2, dOper_1, out dOper_2);
                                        break;
                                    case "-":
                                        GestSub(dOper_2, dOper_1, out dOper_2);
                                        break;
                                }
                                sOpe = "+";
                            }
                            else if (!bRip)
                            {
                                // This branch finishes a product or quotient term: the last number
                                // is applied to dOper_2, the term is joined to the total with
                                // sOpePr, and the term closes. For "2*3+4", at the '+' dOper_2
                                // becomes 2*3 = 6 and dRisTmp becomes 0+6 = 6. While bRip is still
                                // set, the '+' is a unary plus and changes nothing.
                                switch (sOpe)
                                {
                                    case "*":
                                        GestMul(dOper_2, dOper_1, out dOper_2);
                                        break;
                                    case "/":
                                        if (!GestDiv(dOper_2, dOper_1, out dOper_2))
                                        {
                                            return false;
                                        }
                                        break;
                                }
                                switch (sOpePr)
                                {
                                    case "+":
                                        GestAdd(dRisTmp, dOper_2, out dRisTmp);
                                        break;
                                    case "-":
                                        GestSub(dRisTmp, dOper_2, out dRisTmp);
                                        break;
                                }
                                bFindOP = false;
                                sOpePr = "+";
                            }
                        }
                        else
                        {
                            // With no open term, the previous number goes straight into the total
                            // through sOpePr. At the very start dOper_1 is 0, so a leading sign
                            // adds 0 and changes nothing.
                            if (sOpePr == "+" || sOpePr == "-")
                            {
                                switch (sOpePr)
                                {
                                    case "+":
                                        GestAdd(dRisTmp, dOper_1, out dRisTmp);
                                        break;
                                    case "-":
                                        GestSub(dRisTmp, dOper_1, out dRisTmp);
                                        break;
                                }
                                sOpePr = "+";
                            }
                            else
                            {
                                // When * or / joins the total, the previous number instead starts
                                // a new pending term with '+' as its operator.
                                dOper_2 = dOper_1;
                                sOpe = "+";
                                bFindOP = true;
                            }
                        }
                        pstrIso = pstrIso.Substring(1, pstrIso.Length - 1);
                        break;
                    case "-":
                        // The '-' case mirrors the '+' case but records '-' as the next operator.
                        // For "2-3-4" the total goes 2, then -1, then -5.
                        if (bFindOP)
                        {
                            if (sOpe == "+" || sOpe == "-")
                            {
                                switch (sOpe)
                                {
                                    case "+":
                                        GestAdd(dOper_2, dOper_1, out dOper_2);
                                        break;
                                    case "-":
                                        GestSub(dOper_2, dOper_1, out dOper_2);
                                        break;
                                }
                                sOpe = "-";
                            }
                            else if (!bRip)
                            {
                                switch (sOpe)
                                {
                                    case "*":
                                        GestMul(dOper_2, dOper_1, out dOper_2);
                                        break;
                                    case "/":
                                        if (!GestDiv(dOper_2, dOper_1, out dOper_2))
                                        {
                                            return false;
                                        }
                                        break;
                                }
                                switch (sOpePr)
                                {
                                    case "+":
                                        GestAdd(dRisTmp, dOper_2, out dRisTmp);
                                        break;
                                    case "-":
                                        GestSub(dRisTmp, dOper_2, out dRisTmp);
                                        break;
                                }
                                bFindOP = false;
                                sOpePr = "-";
                            }
                            else
                            {
                                // A '-' right after * or / negates the next number, so "2*-3"
                                // reads -3 and gives -6.
                                bNeg = true;
                            }
                        }
                        else
                        {
                            if (sOpePr == "+" || sOpePr == "-")
                            {
                                switch (sOpePr)
                                {
                                    case "+":
                                        GestAdd(dRisTmp, dOper_1, out dRisTmp);
                                        break;
                                    case "-":
                                        GestSub(dRisTmp, dOper_1, out dRisTmp);
                                        break;
                                }
                                sOpePr = "-";
                            }
                            else
                            {
                                dOper_2 = dOper_1;
                                sOpe = "-";
                                bFindOP = true;
                            }
                        }
                        pstrIso = pstrIso.Substring(1, pstrIso.Length - 1);
                        break;
                    // A '*' either extends an open product chain (2*3*4 gives 6 and then 24) or
                    // opens a new term holding the previous number, so the next number binds to it
                    // before the total sees it. In "2+3*4", 3 becomes dOper_2 while dRisTmp stays
                    // 2.
                    case "*":
                        if (bFindOP)
                        {
                            if (sOpe == "*" || sOpe == "/")
                            {
                                switch (sOpe)
                                {
                                    case "*":
                                        GestMul(dOper_2, dOper_1, out dOper_2);
                                        break;
                                    case "/":
                                        if (!GestDiv(dOper_2, dOper_1, out dOper_2))
                                        {
                                            return false;
                                        }
                                        break;
                                }
                                sOpe = "*";
                            }
                            else
                            {
                                // An additive pending term is finished with the last number and
                                // then joined to the total through the multiplicative sOpePr.
                                switch (sOpe)
                                {
                                    case "+":
                                        GestAdd(dOper_2, dOper_1, out dOper_2);
                                        break;
                                    case "-":
                                        GestSub(dOper_2, dOper_1, out dOper_2);
                                        break;
                                }
                                switch (sOpePr)
                                {
                                    case "*":
                                        GestMul(dRisTmp, dOper_2, out dRisTmp);
                                        break;
                                    case "/":
                                        if (!GestDiv(dRisTmp, dOper_2, out dRisTmp))
                                        {
                                            return false;
                                        }
                                        break;
                                }
                                bFindOP = false;
                                sOpePr = "*";
                            }
                        }
                        else
                        {
                            // With no open term and a * or / already joining the total, the number
                            // is applied to the total directly.
                            if (sOpePr == "*" || sOpePr == "/")
                            {
                                switch (sOpePr)
                                {
                                    case "*":
                                        GestMul(dRisTmp, dOper_1, out dRisTmp);
                                        break;
                                    case "/":
                                        if (!GestDiv(dRisTmp, dOper_1, out dRisTmp))
                                        {
                                            return false;
                                        }
                                        break;
                                }
                                sOpePr = "*";
                            }
                            else
                            {
                                dOper_2 = dOper_1;
                                sOpe = "*";
                                bFindOP = true;
                                // Marks the term as just opened, so a '-' that follows is read as
                                // a sign rather than a subtraction.
                                bRip = true ;
                            }

                        }
                        pstrIso = pstrIso.Substring(1, pstrIso.Length - 1);
                        break;
                    case "/":
                        // Works like '*' but records '/'. A zero divisor makes GestDiv return
                        // false, which ends the whole evaluation: "4/0" fails here, and so does
                        // "4/(2-2)" once the group has been reduced to 0.
                        if (bFindOP)
                        {
                            if (sOpe == "*" || sOpe == "/")
                            {
                                switch (sOpe)
                                {
                                    case "*":
                                        GestMul(dOper_2, dOper_1, out dOper_2);
                                        break;
                                    case "/":
                                        if (!GestDiv(dOper_2, dOper_1, out dOper_2))
                                        {
                                            return false;
                                        }
                                        break;
                                }
                                sOpe = "/";
                            }
                            else
                            {
                                switch (sOpe)
                                {
                                    case "+":
                                        GestAdd(dOper_2, dOper_1, out dOper_2);
                                        break;
                                    case "-":
                                        GestSub(dOper_2, dOper_1, out dOper_2);
                                        break;
                                }
                                switch (sOpePr)
                                {
                                    case "*":
                                        GestMul(dRisTmp, dOper_2, out dRisTmp);
                                        break;
                                    case "/":
                                        if (!GestDiv(dRisTmp, dOper_2, out dRisTmp))
                                        {
                                            return false;
                                        }
                                        break;
                                }
                                bFindOP = false;
                                sOpePr = "/";
                            }
                        }
                        else
                        {
                            if (sOpePr == "*" || sOpePr == "/")
                            {
                                switch (sOpePr)
                                {
                                    case "*":
                                        GestMul(dRisTmp, dOper_1, out dRisTmp);
                                        break;
                                    case "/":
                                        if (!GestDiv(dRisTmp, dOper_1, out dRisTmp))
                                        {
                                            return false;
                                        }
                                        break;
                                }
                                sOpePr = "/";
                            }
                            else
                            {
                                dOper_2 = dOper_1;
                                sOpe = "/";
                                bFindOP = true;
                                bRip = true;
                            }
                        }
                        pstrIso = pstrIso.Substring(1, pstrIso.Length - 1);
                        break;
                    // A number is a run of digits and dots starting here. It becomes dOper_1 and
                    // waits for the next operator, or the end of the text, to be used.
                    case ".":
                    case "0":
                    case "1":
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                    case "8":
                    case "9":
                        string sOpen = pstrCar;

                        // The first character is already in sOpen. Each round drops the front
                        // character from pstrIso and appends the next one while it is a digit or a
                        // dot.
                        while (true)
                        {
                            if (pstrIso.Length > 1)
                            {
                                pstrIso = pstrIso.Substring(1, pstrIso.Length - 1);
                            }
                            else
                            {
                                // The number ran to the end of the text, so nothing is left to
                                // scan.
                                pstrIso = "";
                                break;
                            }
                            pstrCar = pstrIso.Substring(0, 1);
                            if (pstrCar != "." && pstrCar != "1" && pstrCar != "2" && pstrCar != "3" && pstrCar != "4" && pstrCar != "5" && pstrCar != "6" && pstrCar != "7" && pstrCar != "8" && pstrCar != "9" && pstrCar != "0")
                            {
                                pstrIso = pstrIso.Trim();
                                // After a number, the just-opened state ends, so from here on a
                                // '-' means subtraction again.
                                bRip = false;
                                break;
                            }
                            else
                            {
                                sOpen = sOpen + pstrCar;
                            }
                        }
                        dOper_1 = Convert.ToDouble(sOpen);
                        if (bNeg)
                        {
                            dOper_1 = dOper_1 * -1;
                            bNeg = false;
                        }
                        break;
                    // Letters, parentheses and any other character end evaluation with false, so
                    // brackets and function names must already have been reduced by
                    // CercaParentesi.
                    default:
                        return false;
                }
            }

            // At the end of the text, an open term is finished with the last number and joined to
            // the total; otherwise the last number joins the total directly. For "2+3*4", dOper_2
            // becomes 3*4 = 12 and then dRisTmp becomes 2+12 = 14.
            if (bFindOP)
            {
                switch (sOpe)
                {
                    case "+":
                        GestAdd(dOper_2, dOper_1, out dOper_2);
                        break;
                    case "-":
                        GestSub(dOper_2, dOper_1, out dOper_2);
                        break;
                    case "*":
                        GestMul(dOper_2, dOper_1, out dOper_2);
                        break;
                    case "/":
                        if (!GestDiv(dOper_2, dOper_1, out dOper_2))
                        {
                            return false;
                        }
                        break;
                }
                switch (sOpePr)
                {
                    case "+":
                        GestAdd(dRisTmp, dOper_2, out dRisTmp);
                        break;
                    case "-":
                        GestSub(dRisTmp, dOper_2, out dRisTmp);
                        break;
                    case "*":
                        GestMul(dRisTmp, dOper_2, out dRisTmp);
                        break;
                    case "/":
                        if (!GestDiv(dRisTmp, dOper_2, out dRisTmp))
                        {
                            return false;
                        }
                        break;
                }
            }
            else
            {
                switch (sOpePr)
                {
                    case "+":
                        GestAdd(dRisTmp, dOper_1, out dRisTmp);
                        break;
                    case "-":
                        GestSub(dRisTmp, dOper_1, out dRisTmp);
                        break;
                    case "*":
                        GestMul(dRisTmp, dOper_1, out dRisTmp);
                        break;
                    case "/":
                        if (!GestDiv(dRisTmp, dOper_1, out dRisTmp))
                        {
                            return false;
                        }
                        break;
                }
            }

            // Rounds to 5 decimals, so "1/3" gives 0.33333.
            Prisultato = Math.Round(dRisTmp, 5);
            return true;
        }

        /// <summary>
        /// The four arithmetic helpers share one shape: the result goes in an out parameter and a
        /// bool is returned. Of the four, only GestDiv can return false.
        /// </summary>
        public bool GestAdd(double pOperando1, double pOperando2, out double Prisultato)
        {
            Prisultato = 0;
            Prisultato = pOperando1 + pOperando2;
            return true;
        }

        public bool GestSub(double pOperando1, double pOperando2, out double Prisultato)
        {
            Prisultato = 0;
            Prisultato = pOperando1 - pOperando2;
            return true;
        }

        public bool GestMul(double pOperando1, double pOperando2, out double Prisultato)
        {
            Prisultato = 0;
            Prisultato = pOperando1 * pOperando2;
            return true;
        }

        /// <summary>
        /// Only an exact zero divisor is rejected, and the result is left at 0. A tiny nonzero
        /// divisor still divides.
        /// </summary>
        public bool GestDiv(double pOperando1, double pOperando2, out double Prisultato)
        {
            Prisultato = 0;
            if (pOperando2 == 0)
            {
                return false;
            }
            Prisultato = pOperando1 / pOperando2;
            return true;
        }

        /// <summary>
        /// Accepts text that is non-empty, contains at least one digit, and consists only of
        /// digits, '-' and '.'. The positions of these characters are not checked: "-1.5" and "1-2"
        /// both pass. A lone "-" or "." fails for lack of a digit, and "1e5" or " 1" fails on the
        /// other character.
        /// </summary>
        public bool TestNumero(string sValore)
        {
            if (sValore.Length == 0)
            {
                return false;
            }
            bool bNumer = false;
            for (int J = 0; J < sValore.Length; J++)
            {
                if (sValore[J] >= '0' && sValore[J] <= '9')
                {
                    bNumer = true;
                }
            }
            for (int J = 0; J < sValore.Length; J++)
            {
                if (sValore[J] < '0' || sValore[J] > '9')
                {
                    if (sValore[J] != '-' && sValore[J] != '.')
                    {
                        return false; //ERRORE
                    }
                }
            }
            if (bNumer)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the decimal text of any integer from nInizio to nFine, inclusive,
        /// occurs anywhere in sLavorazione. The match is a plain substring test, so with the range
        /// 5 to 7, "G15" matches on its "5". An empty range, where nInizio is greater than nFine,
        /// returns false.
        /// </summary>
        public bool CodiciNonGestiti(string sLavorazione, int nInizio, int nFine)
        {
            for (int J = nInizio; J <= nFine; J++)
            {
                string sCodice = J.ToString();
                if (sLavorazione.IndexOf(sCodice) >= 0)
                {
                    return true; //ERRORE
                }
            }
            return false;
        }

        /// <summary>
        /// Builds sNuovoMessaggio from sMessaggio by replacing sCerca2 and sCerca3, each only when
        /// non-empty, and then sCerca with their new texts. It returns true only when sCerca occurs
        /// in the original message. An empty sMessaggio, sCerca or sNuovo returns false with the
        /// message copied unchanged.
        /// </summary>
        public bool StringaRisorse(string sMessaggio, string sCerca, string sNuovo, string sCerca2, string sNuovo2
            , string sCerca3, string sNuovo3, out string sNuovoMessaggio)
        {
            sNuovoMessaggio = sMessaggio;
            if (sMessaggio == "" || sCerca == "" || sNuovo == "")
            {
                return false;
            }
            // These replacements are applied before sCerca is checked, so they remain in
            // sNuovoMessaggio even when the method returns false.
            if (!string.IsNullOrEmpty(sCerca2))
            {
                sNuovoMessaggio = sNuovoMessaggio.Replace(sCerca2, sNuovo2);
            }
            if (!string.IsNullOrEmpty(sCerca3))
            {
                sNuovoMessaggio = sNuovoMessaggio.Replace(sCerca3, sNuovo3);
            }
            // The presence test uses the original sMessaggio, so an occurrence of sCerca produced
            // only by the earlier replacements neither counts nor gets replaced.
            if (sMessaggio.IndexOf(sCerca) >= 0)
            {
                sNuovoMessaggio = sNuovoMessaggio.Replace(sCerca, sNuovo);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends a backslash unless the path already ends in '\' or '/'. "C:\dir" becomes
        /// "C:\dir\", and "a/b/" is left as it is. A null path is left untouched. An empty string
        /// stays empty, because both LastIndexOf results and nLenPath - 1 are then -1.
        /// </summary>
        public void AggiungeSep(ref string strPathName)
        {
            int nLenPath;
            int nPosLastBackSlash;
            int nPosLastSlash;

            if (strPathName == null)
            {
                return;
            }

            nLenPath = strPathName.Length;
            nPosLastBackSlash = strPathName.LastIndexOf('\\');
            nPosLastSlash = strPathName.LastIndexOf('/');
            if (nPosLastBackSlash != nLenPath - 1 && nPosLastSlash != nLenPath - 1)
            {
                strPathName = strPathName + "\\";
            }
        }

        /// <summary>
        /// Removes a single trailing '\' or '/' if one is present. "C:\dir\" becomes "C:\dir", and
        /// a path ending in two separators keeps one of them. Null and empty strings are left
        /// unchanged.
        /// </summary>
        public void RimuoveSep(ref string strPathName)
        {
            int nLenPath;
            int nPosLastBackSlash;
            int nPosLastSlash;

            if (strPathName == null)
            {
                return;
            }

            nLenPath = strPathName.Length;
            nPosLastBackSlash = strPathName.LastIndexOf('\\');
            nPosLastSlash = strPathName.LastIndexOf('/');
            if (nLenPath > 0 && (nPosLastBackSlash == nLenPath - 1 || nPosLastSlash == nLenPath - 1))
            {
                strPathName = strPathName.Substring(0, nLenPath - 1);
            }
        }

        /// <summary>
        /// Appends one semicolon-separated line to the error log (nTipo 0) or the warning log
        /// (nTipo 1), taking both paths from frmMain1, and can also show the message in a modal
        /// message box. The line holds the local date-time and milliseconds, then the file name,
        /// the number and the message, each followed by ';'. The message is written exactly as
        /// given.
        /// </summary>
        public void ScriveDebug(string sNomeFile, int nProgressivo, int nRisorsa, string sMessaggio, string sParametro1, string sParametro2, int nTipo, string sLingua, bool bMessageBox)
        {
            const int ERRORE = 0;
            const int AVVISO = 1;

            MainForm.stErrore stErrore1 = new MainForm.stErrore();
            MainForm.stAvviso stAvviso1 = new MainForm.stAvviso();

            stErrore1.nErrore = nProgressivo;
            stErrore1.sNomeFile = sNomeFile;

            stAvviso1.nAvviso = nProgressivo;
            stAvviso1.sNomeFile = sNomeFile;

            string sMesaggio;
            sMesaggio = sMessaggio;
            stErrore1.sErrore = sMesaggio;
            stAvviso1.sAvviso = sMesaggio;

            StreamWriter MyStreamWriter = null;
            // The file is opened for each call and closed after its single line, so nothing stays
            // open between calls. A missing file is created.
            if (nTipo == ERRORE)
            {
                if (File.Exists(frmMain1.AG_sFileErrori))
                {
                    MyStreamWriter = File.AppendText(frmMain1.AG_sFileErrori);
                }
                else
                {
                    MyStreamWriter = File.CreateText(frmMain1.AG_sFileErrori);
                }
            }
            else if (nTipo == AVVISO)
            {
                if (File.Exists(frmMain1.AG_sFileAvvisi))
                {
                    MyStreamWriter = File.AppendText(frmMain1.AG_sFileAvvisi);
                }
                else
                {
                    MyStreamWriter = File.CreateText(frmMain1.AG_sFileAvvisi);
                }
            }

            // Only ERRORE and AVVISO open a writer, so both the write below and the Close rely on
            // nTipo being 0 or 1.
            if (nTipo == ERRORE)
            {
                // Date and time follow the thread culture's format, which shows no milliseconds,
                // so the milliseconds are appended after a '.'.
                MyStreamWriter.WriteLine(DateTime.Now.ToString() + "." + DateTime.Now.Millisecond.ToString() + ";" + stErrore1.sNomeFile + ";"
                    + stErrore1.nErrore.ToString() + ";" + stErrore1.sErrore + ";");
            }
            else if (nTipo == AVVISO)
            {
                MyStreamWriter.WriteLine(DateTime.Now.ToString() + "." + DateTime.Now.Millisecond.ToString() + ";" + stAvviso1.sNomeFile + ";"
                + stAvviso1.nAvviso.ToString() + ";" + stAvviso1.sAvviso + ";");
            }
            MyStreamWriter.Close();

            // The box is shown only after the file has been closed, so the entry is already
            // written while the box waits for the user.
            if (bMessageBox)
            {
                System.Windows.Forms.MessageBox.Show(sMesaggio);
            }
        }

        /// <summary>
        /// Works like ScriveDebug, with three differences: it fills the placeholders |1 and |2 in
        /// the message with sParametro1 and sParametro2, it writes the timestamp without
        /// milliseconds, and it sends every nTipo other than 0 to the warning log. "File |1
        /// missing" with sParametro1 "a.txt" is logged as "File a.txt missing".
        /// </summary>
        public void ScriveDebug5(string sNomeFile, int nProgressivo, int nRisorsa, string sMessaggio, string sParametro1, string sParametro2, int nTipo, string sLingua, bool bMessageBox)
        {
            const int ERRORE = 0;

            MainForm.stErrore stErrore1 = new MainForm.stErrore();
            MainForm.stAvviso stAvviso1 = new MainForm.stAvviso();

            stErrore1.nErrore = nProgressivo;
            stErrore1.sNomeFile = sNomeFile;

            stAvviso1.nAvviso = nProgressivo;
            stAvviso1.sNomeFile = sNomeFile;

            string sMesaggio;
            sMesaggio = sMessaggio;
            // An empty parameter leaves its placeholder in the text. The replacement is a plain
            // substring match, so the "|1" inside "|12" is replaced as well.
            if (sParametro1 != "")
            {
                sMesaggio = sMesaggio.Replace("|1", sParametro1);
            }
            if (sParametro2 != "")
            {
                sMesaggio = sMesaggio.Replace("|2", sParametro2);
            }

            stErrore1.sErrore = sMesaggio;
            stAvviso1.sAvviso = sMesaggio;

            StreamWriter MyStreamWriter;
            // A writer is opened for every value of nTipo, since anything other than ERRORE goes
            // to the warnings file.
            if (nTipo == ERRORE)
            {
                if (File.Exists(frmMain1.AG_sFileErrori))
                {
                    MyStreamWriter = File.AppendText(frmMain1.AG_sFileErrori);
                }
                else
                {
                    MyStreamWriter = File.CreateText(frmMain1.AG_sFileErrori);
                }
            }
            else
            {
                if (File.Exists(frmMain1.AG_sFileAvvisi))
                {
                    MyStreamWriter = File.AppendText(frmMain1.AG_sFileAvvisi);
                }
                else
                {
                    MyStreamWriter = File.CreateText(frmMain1.AG_sFileAvvisi);
                }
            }

            if (nTipo == ERRORE)
            {
                MyStreamWriter.WriteLine(DateTime.Now.ToString() + ";" + stErrore1.sNomeFile + ";"
                  + stErrore1.nErrore.ToString() + ";" + stErrore1.sErrore + ";");
            }
            else
            {
            MyStreamWriter.WriteLine(DateTime.Now.ToString() + ";" + stAvviso1.sNomeFile + ";"
                    + stAvviso1.nAvviso.ToString() + ";" + stAvviso1.sAvviso + ";");
            }
            MyStreamWriter.Close();

            // As in ScriveDebug, the box appears only after the log line has been written and the
            // file closed.
            if (bMessageBox)
            {
                System.Windows.Forms.MessageBox.Show(sMesaggio);
            }
        }
    }
}
