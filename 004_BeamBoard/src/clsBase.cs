using System;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace BeamBoard
{
    // Tipo di riga scritta da ScriveDebug: 0 nel file errori, 1 nel file avvisi
    public enum TIPI_DEBUG { Error = 0, Liv1 = 1 }

    /// <summary>
    /// The only instance field is frmMain1; the other methods depend on their arguments, on the
    /// message objects reached through Program and on the file system.
    /// </summary>
    public class FunzioniGlobali
    {
         /// <summary>
         /// Must be set before ScriveDebug or ScriveDebug5 runs: both read AG_sFileErrori and
         /// AG_sFileAvvisi from it, and nothing in this class assigns it, so an unset field makes
         /// them throw NullReferenceException.
         /// </summary>
         public BeamMainForm frmMain1;
         // Numero e risorsa dei messaggi di ScriveDebug scritti dagli script delle forzature
         public enum TYL { ScriptError = 1 }
         public enum CopyType { NO_COPY = 0 }

        /// <summary>
        /// Changes the culture only of the thread that creates the object, so formulas must be
        /// evaluated on that same thread for '.' to be the decimal mark. Under Italian settings
        /// Convert.ToString would otherwise write 2.5 as "2,5", and CalcolaFunzione, which reads
        /// only digits and '.', would then reject the ','.
        /// </summary>
        public FunzioniGlobali()
        {
            // CurrentCulture can be read-only, and changing its NumberFormat would then throw
            // InvalidOperationException, so a writable clone is edited and installed in its place.
            System.Globalization.CultureInfo ci = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            ci.NumberFormat.NumberDecimalSeparator = ".";
            ci.NumberFormat.NumberGroupSeparator = "";
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            
        }


        /// <summary>
        /// Returns true only when the gap is strictly below dRis: Uguale(10.0004, 10, 0.001) is
        /// true, while a gap exactly equal to dRis, or any zero or negative dRis, gives false.
        /// </summary>
        public bool	Uguale(double dValore, double dUguale, double dRis)
        {
            if (Math.Abs(dValore - dUguale ) < dRis)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Finds the first occurrence of sChiave and returns in sChiaveOk everything after it: line
        /// "NOME=Trave" with key "NOME=" gives "Trave". The key may sit anywhere, not only at the
        /// start; when it is absent the result is false and sChiaveOk is empty. An empty key
        /// matches at position 0 and returns the whole line.
        /// </summary>
        public bool	CercaChiave(string sRigaFile,string sChiave,out string sChiaveOk)
        {
            sChiaveOk="";
            if (sRigaFile.IndexOf(sChiave)==-1)
            {
                return false;
            }
            sChiaveOk=sRigaFile.Substring(sRigaFile.IndexOf(sChiave)+sChiave.Length);
            return true;
        }

        /// <summary>
        /// Like the previous overload, but it also returns in sChiaveOk2 the text before the key:
        /// "X=5" with key "=" gives "5" and "X". When the key starts the line the prefix stays
        /// empty.
        /// </summary>
        public bool CercaChiave(string sRigaFile, string sChiave, out string sChiaveOk, out string sChiaveOk2)
        {
            sChiaveOk = "";
            sChiaveOk2 = "";
            int nIndice = 0;
            nIndice = sRigaFile.IndexOf(sChiave);
            if (nIndice == -1)
            {
                return false;
            }
            sChiaveOk = sRigaFile.Substring(nIndice + sChiave.Length);
            if (nIndice >= 1)
            {
                sChiaveOk2 = sRigaFile.Substring(0, nIndice);
            }
            return true;
        }

        /// <summary>
        /// Matches only when the first occurrence of the key is at index 0, so the key must begin
        /// the line: "X=10" with "X=" gives "10", while "AX=10" gives false even though the key
        /// occurs later.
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
        /// Replaces, in place, each variable name that stands alone in sValore with the matching
        /// value text, always returning true. Matching ignores case because the search runs on an
        /// upper-case copy, while edits go to sValore itself. A name counts only when Delimita
        /// finds an operator, a parenthesis or a string end on both sides, so letters inside
        /// function words such as ABS or LN stay intact. Example: "l/2+a" with sLunghezza "1000"
        /// and sParamA "5" becomes "1000/2+5".
        /// </summary>
        public bool VariabiliFormula(ref string sValore,string sLunghezza,string sLarghezza,string sQuotaX,string sQuotaY,string sParamA,string sParamB,string sParamC,string sParamD,string sParamE,string sParamF,string sParamG,string sParamH,string sParamI)
        {
            string sFormula=sValore.ToUpperInvariant();
            int nPos=0;
            int nPosCerca=0;
            // nPos is where the scanned tail starts and nPosCerca is the match index inside that
            // tail, so the absolute position of a match is nPos+nPosCerca. Each pass ends once the
            // tail holds no further match.
            do
            {
                // Searching the upper-case copy keeps positions valid for sValore, because
                // ToUpperInvariant maps char by char without changing the length.
                nPosCerca=sFormula.Substring(nPos).IndexOf("LARG");
                if (nPosCerca>=0)
                {
                    if (Delimita(sValore.Substring(nPos),"LARG",nPosCerca))
                    {
                        // Rebuilds sValore as everything before the match, then the value, then
                        // everything after the name; the two leading Substring calls together
                        // cover the text up to nPos+nPosCerca.
                        sValore=sValore.Substring(0,nPos)+sValore.Substring(nPos,nPosCerca)+sLarghezza+sValore.Substring(nPos+nPosCerca+"LARG".Length);
                        // Refreshes the upper-case copy, since the value may differ in length from
                        // the name and the next search must see the same positions as sValore.
                        sFormula=sValore.ToUpperInvariant();
                    }
                    // Advances only one character past the start of the match, not past the
                    // inserted value, so the next search also scans inside the value just written.
                    nPos+=nPosCerca+1;
                }
            
            } while (nPosCerca>=0 && nPosCerca<sValore.Length);
            
            nPos=0;
            nPosCerca=0;
            do
            {
                // The single letter L is the length; a standalone LARG is already gone at this
                // point, and an L inside a longer word fails the delimiter test.
                nPosCerca=sFormula.Substring(nPos).IndexOf("L");
                if (nPosCerca>=0)
                {
                    if (Delimita(sValore.Substring(nPos),"L",nPosCerca))
                    {
                        sValore=sValore.Substring(0,nPos)+sValore.Substring(nPos,nPosCerca)+sLunghezza+sValore.Substring(nPos+nPosCerca+"L".Length);
                        sFormula=sValore.ToUpperInvariant();
                    }
                    nPos+=nPosCerca+1;
                }
            
            } while (nPosCerca>=0 && nPosCerca<sValore.Length);


            nPos=0;
            nPosCerca=0;
            do
            {
                nPosCerca=sFormula.Substring(nPos).IndexOf("H");
                if (nPosCerca>=0)
                {
                    if (Delimita(sValore.Substring(nPos),"H",nPosCerca))
                    {
                        // H takes sLarghezza, the same value as LARG.
                        sValore=sValore.Substring(0,nPos)+sValore.Substring(nPos,nPosCerca)+sLarghezza+sValore.Substring(nPos+nPosCerca+"H".Length);
                        sFormula=sValore.ToUpperInvariant();
                    }
                    nPos+=nPosCerca+1;
                }
            
            } while (nPosCerca>=0 && nPosCerca<sValore.Length);

            nPos = 0;
            nPosCerca = 0;
            do
            {
                nPosCerca = sFormula.Substring(nPos).IndexOf("POSX");
                if (nPosCerca >= 0)
                {
                    if (Delimita(sValore.Substring(nPos), "POSX", nPosCerca))
                    {
                        sValore = sValore.Substring(0, nPos) + sValore.Substring(nPos, nPosCerca) + sQuotaX + sValore.Substring(nPos + nPosCerca + "POSX".Length);
                        sFormula = sValore.ToUpperInvariant();
                    }
                    nPos += nPosCerca + 1;
                }
            } while (nPosCerca >= 0 && nPosCerca < sValore.Length);

            nPos = 0;
            nPosCerca = 0;
            do
            {
                nPosCerca = sFormula.Substring(nPos).IndexOf("POSY");
                if (nPosCerca >= 0)
                {
                    if (Delimita(sValore.Substring(nPos), "POSY", nPosCerca))
                    {
                        sValore = sValore.Substring(0, nPos) + sValore.Substring(nPos, nPosCerca) + sQuotaY + sValore.Substring(nPos + nPosCerca + "POSY".Length);
                        sFormula = sValore.ToUpperInvariant();
                    }
                    nPos += nPosCerca + 1;
                }
            } while (nPosCerca >= 0 && nPosCerca < sValore.Length);

            nPos = 0;
            nPosCerca = 0;
            do
            {
                // From here each pass replaces one parameter letter; an A inside a longer word
                // such as ABS or ARCSIN fails the right-hand delimiter test and is left in place
                // for CercaFunzioneMatematica.
                nPosCerca = sFormula.Substring(nPos).IndexOf("A");
                if (nPosCerca >= 0)
                {
                    if (Delimita(sValore.Substring(nPos), "A", nPosCerca))
                    {
                        sValore = sValore.Substring(0, nPos) + sValore.Substring(nPos, nPosCerca) + sParamA + sValore.Substring(nPos + nPosCerca + "A".Length);
                        sFormula = sValore.ToUpperInvariant();
                    }
                    nPos += nPosCerca + 1;
                }
            } while (nPosCerca >= 0 && nPosCerca < sValore.Length);

            nPos = 0;
            nPosCerca = 0;
            do
            {
                nPosCerca = sFormula.Substring(nPos).IndexOf("B");
                if (nPosCerca >= 0)
                {
                    if (Delimita(sValore.Substring(nPos), "B", nPosCerca))
                    {
                        sValore = sValore.Substring(0, nPos) + sValore.Substring(nPos, nPosCerca) + sParamB + sValore.Substring(nPos + nPosCerca + "B".Length);
                        sFormula = sValore.ToUpperInvariant();
                    }
                    nPos += nPosCerca + 1;
                }
            } while (nPosCerca >= 0 && nPosCerca < sValore.Length);

            nPos = 0;
            nPosCerca = 0;
            do
            {
                nPosCerca = sFormula.Substring(nPos).IndexOf("C");
                if (nPosCerca >= 0)
                {
                    if (Delimita(sValore.Substring(nPos), "C", nPosCerca))
                    {
                        sValore = sValore.Substring(0, nPos) + sValore.Substring(nPos, nPosCerca) + sParamC + sValore.Substring(nPos + nPosCerca + "C".Length);
                        sFormula = sValore.ToUpperInvariant();
                    }
                    nPos += nPosCerca + 1;
                }
            } while (nPosCerca >= 0 && nPosCerca < sValore.Length);

            nPos = 0;
            nPosCerca = 0;
            do
            {
                nPosCerca = sFormula.Substring(nPos).IndexOf("D");
                if (nPosCerca >= 0)
                {
                    if (Delimita(sValore.Substring(nPos), "D", nPosCerca))
                    {
                        sValore = sValore.Substring(0, nPos) + sValore.Substring(nPos, nPosCerca) + sParamD + sValore.Substring(nPos + nPosCerca + "D".Length);
                        sFormula = sValore.ToUpperInvariant();
                    }
                    nPos += nPosCerca + 1;
                }
            } while (nPosCerca >= 0 && nPosCerca < sValore.Length);

            nPos = 0;
            nPosCerca = 0;
            do
            {
                // An E is replaced only when isolated, so the E of EXP, followed by X, survives.
                nPosCerca = sFormula.Substring(nPos).IndexOf("E");
                if (nPosCerca >= 0)
                {
                    if (Delimita(sValore.Substring(nPos), "E", nPosCerca))
                    {
                        sValore = sValore.Substring(0, nPos) + sValore.Substring(nPos, nPosCerca) + sParamE + sValore.Substring(nPos + nPosCerca + "E".Length);
                        sFormula = sValore.ToUpperInvariant();
                    }
                    nPos += nPosCerca + 1;
                }

            } while (nPosCerca >= 0 && nPosCerca < sValore.Length);           

            nPos = 0;
            nPosCerca = 0;
            do
            {
                nPosCerca = sFormula.Substring(nPos).IndexOf("F");
                if (nPosCerca >= 0)
                {
                    if (Delimita(sValore.Substring(nPos), "F", nPosCerca))
                    {
                        sValore = sValore.Substring(0, nPos) + sValore.Substring(nPos, nPosCerca) + sParamF + sValore.Substring(nPos + nPosCerca + "F".Length);
                        sFormula = sValore.ToUpperInvariant();
                    }
                    nPos += nPosCerca + 1;
                }
            } while (nPosCerca >= 0 && nPosCerca < sValore.Length);

            nPos = 0;
            nPosCerca = 0;
            do
            {
                nPosCerca = sFormula.Substring(nPos).IndexOf("G");
                if (nPosCerca >= 0)
                {
                    if (Delimita(sValore.Substring(nPos), "G", nPosCerca))
                    {
                        sValore = sValore.Substring(0, nPos) + sValore.Substring(nPos, nPosCerca) + sParamG + sValore.Substring(nPos + nPosCerca + "G".Length);
                        sFormula = sValore.ToUpperInvariant();
                    }
                    nPos += nPosCerca + 1;
                }
            } while (nPosCerca >= 0 && nPosCerca < sValore.Length);

            nPos = 0;
            nPosCerca = 0;
            do
            {
                nPosCerca = sFormula.Substring(nPos).IndexOf("I");
                if (nPosCerca >= 0)
                {
                    if (Delimita(sValore.Substring(nPos), "I", nPosCerca))
                    {
                        sValore = sValore.Substring(0, nPos) + sValore.Substring(nPos, nPosCerca) + sParamI + sValore.Substring(nPos + nPosCerca + "I".Length);
                        sFormula = sValore.ToUpperInvariant();
                    }
                    nPos += nPosCerca + 1;
                }
            } while (nPosCerca >= 0 && nPosCerca < sValore.Length);

            return true;
        }

        /// <summary>
        /// Returns true when the characters just before and just after the name at nPos are each
        /// one of ( ) + - * / or lie outside the string. For "2*L" with L at 2, the left '*' passes
        /// and nothing follows, so the result is true; for "LN(5)" the N after L fails. Spaces are
        /// not delimiters, so "2 * L" does not match. sValore is the tail passed in by
        /// VariabiliFormula, so index 0 of that tail counts as a string start.
        /// </summary>
        public bool Delimita(string sValore, string sVariabile, int nPos)
        {
            bool bIzq = true;
            bool bDer = true;
            char[] cDelim = new char[] { '(', ')', '+', '-', '*', '/' };
            if (nPos > 0)
            {
                if (sValore.Substring(nPos - 1, 1).IndexOfAny(cDelim) < 0) bIzq = false;
            }
            // When the name ends the string the right-hand check is skipped and bDer stays true.
            if (nPos + sVariabile.Length < sValore.Length)
            {
                if (sValore.Substring(nPos + sVariabile.Length, 1).IndexOfAny(cDelim) < 0) bDer = false;
            }

            if (bIzq && bDer)
            {
                return true;
            }
            else return false;

        }

        /// <summary>
        /// Evaluates parenthesised groups from the inside out and writes each result back into
        /// sValore as text, until no '(' with a later ')' is left. A function name written right
        /// before a group is applied and removed together with it. The text outside all parentheses
        /// is not evaluated here, but a "*-" left behind by a negative result is rewritten at the
        /// end. Returns false when CalcolaFunzione fails on a group; text with no '(' or no ')'
        /// comes back unchanged with true.
        /// </summary>
        public  bool CercaParentesi(ref string sValore)
        {
            int nParIni=sValore.IndexOf("(");
            int nParFin=sValore.IndexOf(")");
            if (nParIni==-1 || nParFin==-1) return true;
            double dRisultato=0;
            int nPos = 0;
            do
            {
                nParIni=sValore.IndexOf("(");
                // Takes the first '(' and the first ')' after it; when either is missing the loop
                // stops and any leftover brackets remain in the text.
                nParFin=sValore.IndexOf(")",nParIni+1);
                if (nParIni==-1 || nParFin==-1) break;
                int nInterno=-1;
                // Moves nParIni to the last '(' that still comes before nParFin, which selects an
                // innermost group. In "(2*(3+1))" the first '(' is at 0 and the ')' at 7; the '('
                // at 3 lies before it, so the group taken is "3+1".
                do
                {
                    nInterno=sValore.IndexOf("(",nParIni+1);
                    if (nInterno==-1 || nInterno>nParFin) break;
                    nParIni=nInterno;
                }while (nInterno>=0);
                string sTemp=sValore.Substring(nParIni+1,nParFin-nParIni-1);


                // A product by a negative number is rewritten so the minus sits before the left
                // factor: "5+2*-3" first loses the minus, giving "5+2*3"; the scan back from the
                // '2' meets '+' and inserts '-' after it, giving "5+-2*3", which CalcolaFunzione
                // reads as 5-6 = -1. Only the first "*-" of the group is rewritten.
                nPos=sTemp.IndexOf("*-");
                if (nPos>=0)
                {
                    char[] cDelim = new char[] { '(',')', '+', '-', '*', '/' };
                    sTemp=sTemp.Substring(0,nPos)+"*"+sTemp.Substring(nPos+"*-".Length);
                    bool bSegnato=false;
                    int nIndice2=nPos-1;
                    for (nIndice2=nPos-1;nIndice2>=0;nIndice2--)
                    {
                        string sChar=sTemp.Substring(nIndice2,1);
                        if (sChar.IndexOfAny(cDelim)>=0)
                        {
                            // A '-' already in front of the left factor is flipped to '+':
                            // "5-2*-3" becomes "5+2*3", which is 11.
                            if (sChar=="-")
                            {
                                sTemp=sTemp.Substring(0,nIndice2)+"+"+sTemp.Substring(nIndice2+1);
                            }
                            else
                            {
                                sTemp=sTemp.Insert(nIndice2+1,"-");
                            }
                            bSegnato=true;
                            break;
                        }
                    }
                    // With no operator before the factor the loop ends at -1 and the minus goes at
                    // index 0: "2*-3" becomes "-2*3".
                    if (!bSegnato)
                    {
                        sTemp=sTemp.Insert(nIndice2+1,"-");
                    }
                }

                if (CalcolaFunzione(sTemp,out dRisultato))
                {
                    double dRisFunzMath=0;
                    int nLunFunzMath=0;
                    // nParIni still points at the group's '(' in sValore, so any function name is
                    // read from the characters just before it.
                    if (CercaFunzioneMatematica(sValore,nParIni,dRisultato,out dRisFunzMath,out nLunFunzMath))
                    {
                        // Cuts nLunFunzMath characters before the '(' so the function name
                        // disappears with the group: "2+SQR(9)" has '(' at 5 and a 3-letter name,
                        // giving "2+" + "3" + "" = "2+3".
                        sValore=sValore.Substring(0,nParIni-nLunFunzMath)+System.Convert.ToString(dRisFunzMath)+sValore.Substring(nParFin+1);
                    }
                    else
                    {
                        // Without a function the group becomes its value; Convert.ToString uses
                        // the thread culture set in the constructor, so the text keeps '.'
                        // decimals. A negative value can leave text such as "2*-3", which is
                        // handled below.
                        sValore=sValore.Substring(0,nParIni)+System.Convert.ToString(dRisultato)+sValore.Substring(nParFin+1);
                    }
                }
                else
                {
                    return false;
                }
            }while(nParIni>=0);

            // After all groups are gone, a "*-" created by a negative result is moved the same way
            // as inside a group: "2*(0-3)" becomes "2*-3", then "-2*3".
            nPos=sValore.IndexOf("*-");
            if (nPos>=0)
            {
                char[] cDelim = new char[] { '(',')', '+', '-', '*', '/' };
                sValore=sValore.Substring(0,nPos)+"*"+sValore.Substring(nPos+"*-".Length);
                bool bSegnato2=false;
                int nIndice2=nPos-1;
                for (nIndice2=nPos-1;nIndice2>=0;nIndice2--)
                {
                    string sChar2=sValore.Substring(nIndice2,1);
                    if (sChar2.IndexOfAny(cDelim)>=0)
                    {
                        if (sChar2 == "-")
                        {
                            sValore=sValore.Substring(0,nIndice2)+"+"+sValore.Substring(nIndice2+1);
                        }
                        else
                        {
                            sValore=sValore.Insert(nIndice2+1,"-");
                        }
                        bSegnato2=true;
                        break;
                    }
                }
                if (!bSegnato2)
                {
                    sValore=sValore.Insert(nIndice2+1,"-");
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether a function name ends right before the '(' at nIndice and, if so, applies
        /// it to dRisultato. Names are tried by length: two letters (LN), then three (SND, CSD,
        /// TGD, EXP, MOD, ABS, SQR), then six (ARCSIN, ARCCOS, ARCTAN); matching is case-sensitive,
        /// upper case only. nLunFunzMath tells the caller how many characters to remove and only
        /// matters when the method returns true.
        /// </summary>
        public  bool CercaFunzioneMatematica(string sValore,int nIndice,double dRisultato,out double dRisultatoMath,out int nLunFunzMath)
        {
            dRisultatoMath=0;
            nLunFunzMath=0;
            bool bTrovato=false;
            if (nIndice>="LN".Length)
            {
                string sFunz=sValore.Substring(nIndice-"LN".Length,"LN".Length);
                switch (sFunz)
                {       
                    case "LN" :
                        dRisultatoMath=Math.Log(dRisultato);
                        bTrovato=true;
                        break;
                 }
                // The length is written even when the name did not match; a later block overwrites
                // it, and on no match the caller ignores it.
                nLunFunzMath="LN".Length;
            }

            if (nIndice>="SIN".Length && !bTrovato)
            {
                string sFunz=sValore.Substring(nIndice-"SIN".Length,"SIN".Length);
                switch (sFunz)
                {                
                    case "SND":
                        // The trigonometric names work in degrees: the argument is multiplied by
                        // π/180 and the result rounded to 5 decimals, so SND(30) gives 0.5 and
                        // CSD(90) gives 0.
                        dRisultatoMath=Math.Round(Math.Sin(dRisultato*0.0174532925199433),5);
                        bTrovato=true;
                        break;

                    case "CSD":
                        dRisultatoMath=Math.Round(Math.Cos(dRisultato*0.0174532925199433),5);
                        bTrovato=true;
                        break;
                    
                    case "TGD":
                        dRisultatoMath=Math.Round(Math.Tan(dRisultato*0.0174532925199433),5);
                        bTrovato=true;
                        break;

                    case "EXP":
                        dRisultatoMath=Math.Exp(dRisultato);
                        bTrovato=true;
                        break;

                    case "MOD":
                        // MOD keeps the integer part by truncating toward zero: MOD(7.8) is 7 and
                        // MOD(-7.8) is -7.
                        dRisultatoMath=Math.Truncate(dRisultato);
                        bTrovato=true;
                        break;

                    case "ABS":
                        dRisultatoMath=Math.Abs(dRisultato);
                        bTrovato=true;
                        break;

                    case "SQR":
                        // SQR of a negative number, like LN of zero or less, yields NaN or an
                        // infinity instead of failing here.
                        dRisultatoMath=Math.Sqrt(dRisultato);
                        bTrovato=true;
                        break;

                }
                nLunFunzMath="SIN".Length;
            }

            // Six-letter names are checked last; "ARCSIN(" gets here because its last two and
            // three letters, "IN" and "SIN", match none of the shorter names.
            if (nIndice>="ARCSIN".Length && !bTrovato)
            {
                string sFunz=sValore.Substring(nIndice-"ARCSIN".Length,"ARCSIN".Length);
                switch (sFunz)
                {
                    case "ARCSIN":
                        // The inverse functions return degrees by dividing the radian result by
                        // π/180, without rounding.
                        dRisultatoMath=Math.Asin(dRisultato)/0.0174532925199433;
                        bTrovato=true;
                        break;
                    
                    case "ARCCOS":
                        dRisultatoMath=Math.Acos(dRisultato)/0.0174532925199433;
                        bTrovato=true;
                        break;
                    
                    case "ARCTAN":
                        dRisultatoMath=Math.Atan(dRisultato)/0.0174532925199433;
                        bTrovato=true;
                        break;
                }
                nLunFunzMath="ARCSIN".Length;
            }

            if (!bTrovato)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Evaluates a flat expression of numbers and + - * / with the usual precedence, without
        /// parentheses or names; any other character makes it return false. x holds the total of
        /// finished terms and pszOperatoreAttuale the sign for the next term; while
        /// bOperatorePrecedente is true, y1 holds the running product or quotient of the current
        /// term, with its operator in pszOperatorePrec. numeroStack is the last number read,
        /// applied only when the next operator or the end arrives. The result is rounded to 5
        /// decimals, and division by zero returns false.
        /// </summary>
        public bool CalcolaFunzione(string pstrIso, out double Prisultato)
        {
            string num = "";
            double x = 0;
            double y1 = 0;
            string pszOperatoreAttuale = "";
            string pszOperatorePrec = "";
            bool bOperatorePrecedente = false;
            double numeroStack = 0;
            string palfa;
            bool bMenosUnario = false;
            bool bFattore = false;

            // Spaces are dropped and doubled signs folded before scanning, in this order: "3--2"
            // becomes "3+2" and "5+-2" becomes "5-2"; "1---2" turns into "1+-2" and then "1-2".
            pstrIso = pstrIso.Replace(" ", "").Replace("--", "+").Replace("+-", "-");
            x = 0;
            y1 = 0;
            // Starting with x = 0 and sign '+' makes a leading minus work: in "-3" the '-' adds 0
            // to x and switches the sign to '-', and the 3 is subtracted at the end.
            pszOperatoreAttuale = "+";
            pszOperatorePrec = "+";
            bOperatorePrecedente = false;
            numeroStack = 0;
            Prisultato = 0;

            palfa = pstrIso.Trim();
            while (palfa != "")
            {
                switch (palfa.Substring(0, 1))
                {
                    // On '+' with a pending * or / term whose right operand is already read, the
                    // term is finished (y1 op numeroStack), added to or subtracted from x, and '+'
                    // becomes the sign for the next term; for "2*3+4" this gives y1 = 6 and x = 6
                    // at the '+'. With nothing pending the last number goes straight into x under
                    // the current sign.
                    case "+":
                        if (bOperatorePrecedente)
                        {
                            if (pszOperatorePrec == "+" || pszOperatorePrec == "-")
                            {
                                switch (pszOperatorePrec)
                                {
                                    case "+":
                                        GestAdd(y1, numeroStack, out y1);
                                        break;
                                    case "-":
                                        GestSub(y1, numeroStack, out y1);
                                        break;
                                }
                                pszOperatorePrec = palfa.Substring(0, 1);
                            }
                            else
                            {
                                if (!bFattore)
                                {
                                    switch (pszOperatorePrec)
                                    {
                                        case "*":
                                            GestMul(y1, numeroStack, out y1);
                                            break;
                                        case "/":
                                            if (!(GestDiv(y1, numeroStack, out y1))) return false;
                                            break;
                                    }
                                    switch (pszOperatoreAttuale)
                                    {
                                        case "+":
                                            GestAdd(x, y1, out x);
                                            break;
                                        case "-":
                                            GestSub(x, y1, out x);
                                            break;
                                    }
                                    bOperatorePrecedente = false;
                                    pszOperatoreAttuale = palfa.Substring(0, 1);
                                }
                            }
                        }
                        else
                        {
                            if (pszOperatoreAttuale == "+" || pszOperatoreAttuale == "-")
                            {
                                switch (pszOperatoreAttuale)
                                {
                                    case "+":
                                        GestAdd(x, numeroStack, out x);
                                        break;
                                    case "-":
                                        GestSub(x, numeroStack, out x);
                                        break;
                                }
                                pszOperatoreAttuale = palfa.Substring(0, 1);
                            }
                            else
                            {
                                y1 = numeroStack;
                                pszOperatorePrec = palfa.Substring(0, 1);
                                bOperatorePrecedente = true;
                            }
                        }
                        palfa = palfa.Substring(1, palfa.Length - 1);
                        break;

                    case "-":
                        if (bOperatorePrecedente)
                        {
                            if (pszOperatorePrec == "+" || pszOperatorePrec == "-")
                            {
                                switch (pszOperatorePrec)
                                {
                                    case "+":
                                        GestAdd(y1, numeroStack, out y1);
                                        break;
                                    case "-":
                                        GestSub(y1, numeroStack, out y1);
                                        break;
                                }
                                pszOperatorePrec = palfa.Substring(0, 1);
                            }
                            else
                            {
                                if (!bFattore)
                                {
                                    switch (pszOperatorePrec)
                                    {
                                        case "*":
                                            GestMul(y1, numeroStack, out y1);
                                            break;
                                        case "/":
                                            if (!(GestDiv(y1, numeroStack, out y1))) return false;
                                            break;
                                    }
                                    switch (pszOperatoreAttuale)
                                    {
                                        case "+":
                                            GestAdd(x, y1, out x);
                                            break;
                                        case "-":
                                            GestSub(x, y1, out x);
                                            break;
                                    }
                                    bOperatorePrecedente = false;
                                    pszOperatoreAttuale = palfa.Substring(0, 1);
                                }
                                else
                                {
                                    // bFattore still true means this '-' directly follows the '*'
                                    // or '/' that opened the term, before any number, so it is the
                                    // sign of the next number: "2*-3" sets bMenosUnario and
                                    // evaluates to -6.
                                    bMenosUnario = true;
                                }
                            }
                        }
                        else
                        {
                            if (pszOperatoreAttuale == "+" || pszOperatoreAttuale == "-")
                            {
                                switch (pszOperatoreAttuale)
                                {
                                    case "+":
                                        GestAdd(x, numeroStack, out x);
                                        break;
                                    case "-":
                                        GestSub(x, numeroStack, out x);
                                        break;
                                }
                                pszOperatoreAttuale = palfa.Substring(0, 1);
                            }
                            else
                            {
                                y1 = numeroStack;
                                pszOperatorePrec = palfa.Substring(0, 1);
                                bOperatorePrecedente = true;
                            }
                        }
                        palfa = palfa.Substring(1, palfa.Length - 1);
                        break;

                    // On '*' with nothing pending and a + or - sign, the last number starts a new
                    // term: in "2+3*4" x is already 2, y1 becomes 3 and pszOperatorePrec '*',
                    // while bFattore records that the term's right operand is still missing. If a
                    // * or / term is already pending the product just grows, so "2*3*4" has y1 = 6
                    // at the second '*'.
                    case "*":
                        if (bOperatorePrecedente)
                        {
                            if (pszOperatorePrec == "*" || pszOperatorePrec == "/")
                            {
                                switch (pszOperatorePrec)
                                {
                                    case "*":
                                        GestMul(y1, numeroStack, out y1);
                                        break;
                                    case "/":
                                        if (!(GestDiv(y1, numeroStack, out y1))) return false;
                                        break;
                                }
                                pszOperatorePrec = palfa.Substring(0, 1);
                            }
                            else
                            {
                                switch (pszOperatorePrec)
                                {
                                    case "+":
                                        GestAdd(y1, numeroStack, out y1);
                                        break;
                                    case "-":
                                        GestSub(y1, numeroStack, out y1);
                                        break;
                                }
                                switch (pszOperatoreAttuale)
                                {
                                    case "*":
                                        GestMul(x, y1, out x);
                                        break;
                                    case "/":
                                        if (!(GestDiv(x, y1, out x))) return false;
                                        break;
                                }
                                bOperatorePrecedente = false;
                                pszOperatoreAttuale = palfa.Substring(0, 1);
                            }
                        }
                        else
                        {
                            if (pszOperatoreAttuale == "*" || pszOperatoreAttuale == "/")
                            {
                                switch (pszOperatoreAttuale)
                                {
                                    case "*":
                                        GestMul(x, numeroStack, out x);
                                        break;
                                    case "/":
                                        if (!(GestDiv(x, numeroStack, out x))) return false;
                                        break;
                                }
                                pszOperatoreAttuale = palfa.Substring(0, 1);
                            }
                            else
                            {
                                y1 = numeroStack;
                                pszOperatorePrec = palfa.Substring(0, 1);
                                bOperatorePrecedente = true;
                                bFattore = true;
                            }
                        }
                        palfa = palfa.Substring(1, palfa.Length - 1);
                        break;

                    // '/' follows the same rules as '*', but its division goes through GestDiv,
                    // and a zero divisor makes the whole evaluation return false.
                    case "/":
                        if (bOperatorePrecedente)
                        {
                            if (pszOperatorePrec == "*" || pszOperatorePrec == "/")
                            {
                                switch (pszOperatorePrec)
                                {
                                    case "*":
                                        GestMul(y1, numeroStack, out y1);
                                        break;
                                    case "/":
                                        if (!(GestDiv(y1, numeroStack, out y1))) return false;
                                        break;
                                }
                                pszOperatorePrec = palfa.Substring(0, 1);
                            }
                            else
                            {

                                switch (pszOperatorePrec)
                                {
                                    case "+":
                                        GestAdd(y1, numeroStack, out y1);
                                        break;
                                    case "-":
                                        GestSub(y1, numeroStack, out y1);
                                        break;
                                }
                                switch (pszOperatoreAttuale)
                                {
                                    case "*":
                                        GestMul(x, y1, out x);
                                        break;
                                    case "/":
                                        if (!(GestDiv(x, y1, out x))) return false;
                                        break;
                                }
                                bOperatorePrecedente = false;
                                pszOperatoreAttuale = palfa.Substring(0, 1);
                            }
                        }
                        else
                        {
                            if (pszOperatoreAttuale == "*" || pszOperatoreAttuale == "/")
                            {
                                switch (pszOperatoreAttuale)
                                {
                                    case "*":
                                        GestMul(x, numeroStack, out x);
                                        break;
                                    case "/":
                                        if (!(GestDiv(x, numeroStack, out x))) return false;
                                        break;
                                }
                                pszOperatoreAttuale = palfa.Substring(0, 1);
                            }
                            else
                            {
                                y1 = numeroStack;
                                pszOperatorePrec = palfa.Substring(0, 1);
                                bOperatorePrecedente = true;
                                bFattore = true;
                            }
                        }
                        palfa = palfa.Substring(1, palfa.Length - 1);
                        break;

                    // A digit or '.' starts a number; the inner loop gathers the following digits
                    // and dots, leaving palfa at the first other character, or empty at the end of
                    // the text.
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
                    case ".":
                        num = palfa.Substring(0, 1);

                        while (true)
                        {
                            if (palfa.Length>1)
                            {
                                palfa = palfa.Substring(1, palfa.Length - 1);
                            }
                            else
                            {
                                palfa="";
                                break;
                            }
                            string sTemp=palfa.Substring(0, 1);

                            if (sTemp == "." ||
                                sTemp == "1" ||
                                sTemp == "2" ||
                                sTemp == "3" ||
                                sTemp == "4" ||
                                sTemp == "5" ||
                                sTemp == "6" ||
                                sTemp == "7" ||
                                sTemp == "8" ||
                                sTemp == "9" ||
                                sTemp == "0")
                            {
                                num = num + sTemp;
                                continue;
                            }
                            else
                            {
                                palfa = palfa.Trim();
                                // Reading a number clears bFattore, so a later '-' after an
                                // operand is treated as subtraction again.
                                bFattore = false;
                                break;
                            }
                        }
                        // The text is parsed with the thread culture, in which the constructor
                        // made '.' the decimal separator.
                        numeroStack = System.Convert.ToDouble(num);
                        if (bMenosUnario)
                        {
                            // A pending unary minus is applied to this number only and then
                            // cleared.
                            numeroStack = numeroStack * -1;
                            bMenosUnario=false;
                        }
                        break;
                    // Letters, commas and any other symbol end the evaluation with false, so names
                    // VariabiliFormula did not replace, or a group result written as "NaN", are
                    // rejected.
                    default:
                        {
                            return false;
                        }

                }
            }
            
            // At the end the last number is folded in: a pending term first takes numeroStack and
            // then joins x. For "2+3*4", y1 = 3*4 = 12 and x = 2+12 = 14.
            if (bOperatorePrecedente)
            {
                switch (pszOperatorePrec)
                {
                    case "+":
                        GestAdd(y1, numeroStack, out y1);
                        break;
                    case "-":
                        GestSub(y1, numeroStack, out y1);
                        break;
                    case "*":
                        GestMul(y1, numeroStack, out y1);
                        break;
                    case "/":
                        if (!(GestDiv(y1, numeroStack, out y1))) return false;
                        break;
                }
                switch (pszOperatoreAttuale)
                {
                    case "+":
                        GestAdd(x, y1, out x);
                        break;
                    case "-":
                        GestSub(x, y1, out x);
                        break;
                    case "*":
                        GestMul(x, y1, out x);
                        break;
                    case "/":
                        if (!(GestDiv(x, y1, out x))) return false;
                        break;
                }
            }
            else
            {
                switch (pszOperatoreAttuale)
                {
                    case "+":
                        GestAdd(x, numeroStack, out x);
                        break;
                    case "-":
                        GestSub(x, numeroStack, out x);
                        break;
                    case "*":
                        GestMul(x, numeroStack, out x);
                        break;
                    case "/":
                        if (!(GestDiv(x, numeroStack, out x))) return false;
                        break;
                }
            }

            // Rounding to 5 decimals makes 1/3 come out as 0.33333; an empty expression skips the
            // loop and returns true with 0.
            Prisultato = System.Math.Round(x, 5);
            return true;
        }

        /// <summary>
        /// GestAdd, GestSub and GestMul always return true, so among the four operations only
        /// division can make the evaluation fail.
        /// </summary>
        public bool GestAdd(double pOperando1, double pOperando2, out double Prisultato)
        {
            Prisultato = pOperando1 + pOperando2;
            return true;
        }

        public  bool GestSub(double pOperando1, double pOperando2, out double Prisultato)
        {
            Prisultato = pOperando1 - pOperando2;
            return true;
        }

        public bool GestMul(double pOperando1, double pOperando2, out double Prisultato)
        {
            Prisultato = pOperando1 * pOperando2;
            return true;
        }

        /// <summary>
        /// Only an exact zero divisor is refused: the result is then 0 and false, which
        /// CalcolaFunzione passes on as a failed evaluation; any nonzero divisor, however small, is
        /// used.
        /// </summary>
        public  bool GestDiv(double pOperando1, double pOperando2, out double Prisultato)
        {
            Prisultato = 0;
            if (pOperando2 == 0) return false;
            Prisultato = pOperando1 / pOperando2;
            return true;
        }

        /// <summary>
        /// True when the text is non-empty, contains only digits, '-' and '.', and has at least one
        /// digit. Position and count of signs and dots are not checked: "-12.5" and "1-2." both
        /// pass, while "-." has no digit and "12a" has a letter, so both fail.
        /// </summary>
        public bool TestNumero(string sValore)
        {
            if (sValore.Length==0) return false;
            bool bDigitoTrovato = false;
            int nIndice = 0;
            for (nIndice = 0; nIndice < sValore.Length; nIndice++)
            {
                if (sValore[nIndice] >= '0' && sValore[nIndice] <= '9')
                {
                    bDigitoTrovato=true;
                }
            }
            for (nIndice = 0; nIndice < sValore.Length; nIndice++)
            {
                if (sValore[nIndice] < '0' || sValore[nIndice] > '9')
                {
                    if (sValore[nIndice] != '-' && sValore[nIndice] != '.')
                    {                    
                        return false;
                    }
                }
            }
            if (bDigitoTrovato)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Returns true as soon as the decimal text of any integer from nInizio to nFine, both
        /// included, occurs anywhere in sLavorazione. Matching is by substring, so with the range
        /// 10 to 12 the text "X110" matches. An empty range, with nInizio greater than nFine,
        /// returns false.
        /// </summary>
        public bool CodiciNonGestiti(string sLavorazione,int nInizio,int nFine)
        {
            for (int i=nInizio;i<=nFine;i++)
            {
                string sCerca = i.ToString();
                if (sLavorazione.IndexOf(sCerca) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces up to three search strings in sMessaggio and returns the result in
        /// sNuovoMessaggio. sCerca2 and sCerca3 are replaced first when non-empty; the return value
        /// depends only on whether sCerca occurs in the original sMessaggio, so the secondary
        /// replacements are kept even when false is returned. An empty message, sCerca or sNuovo
        /// returns false with the message unchanged. Example: "Part |1 of |2" with |1 to 5 and |2
        /// to 10 gives "Part 5 of 10" and true.
        /// </summary>
        public bool StringaRisorse(string sMessaggio, string sCerca, string sNuovo, string sCerca2, string sNuovo2, string sCerca3, string sNuovo3,out string sNuovoMessaggio)
        { 
            sNuovoMessaggio=sMessaggio;
            if (sMessaggio==""||sCerca==""||sNuovo=="")
            {
                return false;
            }
            if (!string.IsNullOrEmpty(sCerca2))
            {
                sNuovoMessaggio=sNuovoMessaggio.Replace(sCerca2,sNuovo2);
            }
            if (!string.IsNullOrEmpty(sCerca3))
            {
                sNuovoMessaggio=sNuovoMessaggio.Replace(sCerca3,sNuovo3);
            }
            if (sMessaggio.IndexOf(sCerca)>=0)
            {
                sNuovoMessaggio=sNuovoMessaggio.Replace(sCerca,sNuovo);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fetches message text for nRisorsa from Program.OptiErrors1: the number is passed to
        /// SetErrMessage first and GetMessage is read afterwards, so the two calls must stay in
        /// this order. Any exception from either makes the method return false with sRisorsaLingua
        /// empty; otherwise it returns true.
        /// </summary>
        public bool RisorsaStringa(int nRisorsa, string sLingua, out string sRisorsaLingua)
        {
            sRisorsaLingua = "";
            try
            {
                string sRicStringa = nRisorsa.ToString().PadLeft(3, '0');
                if (sLingua == "ITA")
                {
                    sRicStringa = "String00" + sRicStringa;
                }
                else if (sLingua == "ENG" || sLingua == "ENU")
                {
                    sRicStringa = "String05" + sRicStringa;
                }
                else if (sLingua == "FRA")
                {
                    sRicStringa = "String10" + sRicStringa;
                }
                else if (sLingua == "DEU")
                {
                    sRicStringa = "String15" + sRicStringa;
                }
                else if (sLingua == "ESP")
                {
                    sRicStringa = "String20" + sRicStringa;
                }
                else
                {
                    sRicStringa = "String00" + sRicStringa;
                }

                Program.OptiErrors1.SetErrMessage(nRisorsa);
                sRisorsaLingua = Program.OptiErrors1.GetMessage();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same lookup as RisorsaStringa but through Program.OptiErrors2; ScriveDebug and
        /// ScriveDebug5 use only RisorsaStringa.
        /// </summary>
        public bool RisorsaStringa2(int nRisorsa, string sLingua, out string sRisorsaLingua)
        {
            sRisorsaLingua = "";
            try
            {
                string sRicStringa = nRisorsa.ToString().PadLeft(3, '0');
                if (sLingua == "ITA")
                {
                    sRicStringa = "String00" + sRicStringa;
                }
                else if (sLingua == "ENG" || sLingua == "ENU")
                {
                    sRicStringa = "String05" + sRicStringa;
                }
                else if (sLingua == "FRA")
                {
                    sRicStringa = "String10" + sRicStringa;
                }
                else if (sLingua == "DEU")
                {
                    sRicStringa = "String15" + sRicStringa;
                }
                else if (sLingua == "ESP")
                {
                    sRicStringa = "String20" + sRicStringa;
                }
                else
                {
                    sRicStringa = "String00" + sRicStringa;
                }

                Program.OptiErrors2.SetErrMessage(nRisorsa);
                sRisorsaLingua = Program.OptiErrors2.GetMessage();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same lookup as RisorsaStringa but through Program.OptiErrors3.
        /// </summary>
        public bool RisorsaStringa3(int nRisorsa, string sLingua, out string sRisorsaLingua)
        {
            sRisorsaLingua = "";
            try
            {
                string sRicStringa = nRisorsa.ToString().PadLeft(3, '0');
                if (sLingua == "ITA")
                {
                    sRicStringa = "String00" + sRicStringa;
                }
                else if (sLingua == "ENG" || sLingua == "ENU")
                {
                    sRicStringa = "String05" + sRicStringa;
                }
                else if (sLingua == "FRA")
                {
                    sRicStringa = "String10" + sRicStringa;
                }
                else if (sLingua == "DEU")
                {
                    sRicStringa = "String15" + sRicStringa;
                }
                else if (sLingua == "ESP")
                {
                    sRicStringa = "String20" + sRicStringa;
                }
                else
                {
                    sRicStringa = "String00" + sRicStringa;
                }

                Program.OptiErrors3.SetErrMessage(nRisorsa);
                sRisorsaLingua = Program.OptiErrors3.GetMessage();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same lookup as RisorsaStringa but through Program.OptiErrors4.
        /// </summary>
        public bool RisorsaStringa4(int nRisorsa, string sLingua, out string sRisorsaLingua)
        {
            sRisorsaLingua = "";
            try
            {
                string sRicStringa = nRisorsa.ToString().PadLeft(3, '0');
                if (sLingua == "ITA")
                {
                    sRicStringa = "String00" + sRicStringa;
                }
                else if (sLingua == "ENG" || sLingua == "ENU")
                {
                    sRicStringa = "String05" + sRicStringa;
                }
                else if (sLingua == "FRA")
                {
                    sRicStringa = "String10" + sRicStringa;
                }
                else if (sLingua == "DEU")
                {
                    sRicStringa = "String15" + sRicStringa;
                }
                else if (sLingua == "ESP")
                {
                    sRicStringa = "String20" + sRicStringa;
                }
                else
                {
                    sRicStringa = "String00" + sRicStringa;
                }

                Program.OptiErrors4.SetErrMessage(nRisorsa);
                sRisorsaLingua = Program.OptiErrors4.GetMessage();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends the platform separator unless the path already ends with '\' or '/': "C:\Dati"
        /// gains one, "C:\Dati/" is left alone. Null is ignored, and in effect so is an empty
        /// string: LastIndexOf returns -1, which equals nLength - 1, so nothing is appended.
        /// </summary>
        public void AggiungeSep(ref string strPathName)
        {
            int charPos;
            int nLength;

            if (strPathName == null)
                return;

            nLength = strPathName.Length;

            charPos = strPathName.LastIndexOf('\\');
            if (charPos != nLength - 1)
            {
                charPos = strPathName.LastIndexOf('/');
                if (charPos != nLength - 1)
                    strPathName = strPathName + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Removes a single trailing '\' or '/', checking the backslash first; a path ending in two
        /// separators keeps one of them. Null or empty input is left as is.
        /// </summary>
        public void RimuoveSep(ref string strPathName)
        {
            int charPos;
            int nLength;

            if (string.IsNullOrEmpty(strPathName))
                return;

            nLength = strPathName.Length;

            charPos = strPathName.LastIndexOf('\\');
            if (charPos == nLength - 1)
            {
                strPathName = strPathName.Substring(0, nLength - 1);
            }
            else
            {
                charPos = strPathName.LastIndexOf('/');
                if (charPos == nLength - 1)
                    strPathName = strPathName.Substring(0, nLength - 1);
            }
        }

        /// <summary>
        /// Writes one log line for nProgressivo: nTipo 0 appends to frmMain1.AG_sFileErrori, nTipo
        /// 1 to frmMain1.AG_sFileAvvisi. When nRisorsa is positive the text comes from
        /// RisorsaStringa, which replaces sMessaggio entirely and yields an empty text if the
        /// lookup fails; otherwise sMessaggio is used. Placeholders |1 and |2 are then filled from
        /// the two parameters, and the line reads date-time.millisecond;file;number;text;.
        /// </summary>
        public void ScriveDebug(string sNomeFile, int nProgressivo, int nRisorsa, string sMessaggio, string sParametro1 = "", string sParametro2 = "", int nTipo = 1, string sLingua = "", bool bMessageBox = false)
        {
            BeamMainForm.stErrore stErrori;
            stErrori.nErrore = nProgressivo;
            stErrori.sNomeFile = sNomeFile;
                       
            BeamMainForm.stAvviso stAvvisi;
            stAvvisi.nAvviso = nProgressivo;
            stAvvisi.sNomeFile = sNomeFile;
            
            string sRisorsaLingua = sMessaggio;
            
            if (nRisorsa > 0)
            {
                RisorsaStringa(nRisorsa, sLingua, out sRisorsaLingua);
            }

            // |1 is replaced before |2, so a first parameter that itself contains "|2" is also
            // rewritten by the second replacement; an empty parameter leaves its placeholder in
            // the text.
            if (sParametro1 != "")
            {
                sRisorsaLingua = sRisorsaLingua.Replace("|1", sParametro1);
            }

            if (sParametro2 != "")
            {
                sRisorsaLingua = sRisorsaLingua.Replace("|2", sParametro2);
            }
            
            // Both structures get the same text; only the one matching nTipo is written below.
            stErrori.sErrore = sRisorsaLingua;
            stAvvisi.sAvviso = sRisorsaLingua;
            
            System.IO.StreamWriter ioErrori = null;
            if (nTipo == 0)
            {
                if (System.IO.File.Exists(frmMain1.AG_sFileErrori))
                {
                    // Whichever branch runs, the writer is positioned at the end of the file, so
                    // earlier lines are kept.
                    ioErrori = System.IO.File.AppendText(frmMain1.AG_sFileErrori);
                }
                else
                {
                    ioErrori = System.IO.File.CreateText(frmMain1.AG_sFileErrori);
                }                
            }
            else if (nTipo == 1)
            {
                if (System.IO.File.Exists(frmMain1.AG_sFileAvvisi))
                {
                    ioErrori = System.IO.File.AppendText(frmMain1.AG_sFileAvvisi);
                }
                else
                {
                    ioErrori = System.IO.File.CreateText(frmMain1.AG_sFileAvvisi);
                }
            }


            if (nTipo == 0)
            {
                // The millisecond is added after the culture's default date-time text without zero
                // padding, so 7 ms prints as ".7" and 70 ms as ".70".
                ioErrori.WriteLine(System.DateTime.Now.ToString() + "." + System.DateTime.Now.Millisecond.ToString() + ";" + stErrori.sNomeFile + ";" 
                    + stErrori.nErrore.ToString() + ";" + stErrori.sErrore + ";");
            }
            else if (nTipo == 1)
            {
                ioErrori.WriteLine(System.DateTime.Now.ToString() + "." + System.DateTime.Now.Millisecond.ToString() + ";" + stAvvisi.sNomeFile + ";"
                    + stAvvisi.nAvviso.ToString() + ";" + stAvvisi.sAvviso + ";");
            }

            // Closing right after the write flushes the line and releases the file before the
            // optional MessageBox, which blocks until the user dismisses it.
            ioErrori.Close();
            if (bMessageBox)
            {
                MessageBox.Show(sRisorsaLingua);
            }
        }

        /// <summary>
        /// Same as ScriveDebug but with every argument required, no milliseconds in the timestamp,
        /// and any nTipo other than 0 written to the warning file.
        /// </summary>
        public void ScriveDebug5(string sNomeFile, int nProgressivo, int nRisorsa, string sMessaggio, string sParametro1, string sParametro2, int nTipo, string sLingua, bool bMessageBox)
        {
            BeamMainForm.stErrore stErrori;
            stErrori.nErrore = nProgressivo;
            stErrori.sNomeFile = sNomeFile;

            BeamMainForm.stAvviso stAvvisi;
            stAvvisi.nAvviso = nProgressivo;
            stAvvisi.sNomeFile = sNomeFile;

            string sRisorsaLingua = sMessaggio;

            if (nRisorsa > 0)
            {
                RisorsaStringa(nRisorsa, sLingua, out sRisorsaLingua);
            }

            if (sParametro1 != "")
            {
                sRisorsaLingua = sRisorsaLingua.Replace("|1", sParametro1);
            }

            if (sParametro2 != "")
            {
                sRisorsaLingua = sRisorsaLingua.Replace("|2", sParametro2);
            }

            stErrori.sErrore = sRisorsaLingua;
            stAvvisi.sAvviso = sRisorsaLingua;

            System.IO.StreamWriter ioErrori;
            if (nTipo == 0)
            {
                if (System.IO.File.Exists(frmMain1.AG_sFileErrori))
                {
                    ioErrori = System.IO.File.AppendText(frmMain1.AG_sFileErrori);
                }
                else
                {
                    ioErrori = System.IO.File.CreateText(frmMain1.AG_sFileErrori);
                }
            }
            else
            {
                if (System.IO.File.Exists(frmMain1.AG_sFileAvvisi))
                {
                    ioErrori = System.IO.File.AppendText(frmMain1.AG_sFileAvvisi);
                }
                else
                {
                    ioErrori = System.IO.File.CreateText(frmMain1.AG_sFileAvvisi);
                }
            }

            if (nTipo == 0)
            {
                ioErrori.WriteLine(System.DateTime.Now.ToString() + ";" + stErrori.sNomeFile + ";"
                    + stErrori.nErrore.ToString() + ";" + stErrori.sErrore + ";");
            }
            else
            {
                ioErrori.WriteLine(System.DateTime.Now.ToString() + ";" + stAvvisi.sNomeFile + ";"
                    + stAvvisi.nAvviso.ToString() + ";" + stAvvisi.sAvviso + ";");
            }


            ioErrori.Close();
            if (bMessageBox)
            {
                MessageBox.Show(sRisorsaLingua);
            }
        }
        
        /// <summary>
        /// Keeps two counts and returns the factorial of either; the clamp in the constructor keeps
        /// every result within the range of long.
        /// </summary>
        public class CalcComb
        {
           private int m_n;
            private int m_k;

        //Contructor
           public CalcComb (int n, int k)
           {
              // Values above 20 are cut to 20, since 21! exceeds the range of long; negative
              // values pass through unchanged.
              if ( n > 20 ) n = 20;
              if ( k > 20 ) k = 20;

              m_n = n;
              m_k = k;
           }


            //Calculate factorial
           public long Fattoriale (bool bN)
           {
              // bN picks the number: true uses m_n, false m_k. With 5 the loop computes 5·4·3·2·1
              // = 120, while 0 or a negative value runs no iteration and gives 1.
              long lFatt = 1;

              for (int j=(bN?m_n:m_k);j >0 ; j--)
              {
                 lFatt*= j;
              }

              return lFatt;
            }
        }
    }

    /// <summary>
    /// Pairs an int key with an int value and converts implicitly to and from DictionaryEntry, so
    /// it can stand in for the entries of non-generic collections such as Hashtable.
    /// </summary>
    [Serializable]
    public struct intintEntry
    {
        private int _key;
        private int _value;

        public intintEntry(int key, int value)
        {
            _key = key;
            _value = value;
        }

        public int Key { get { return _key; } set { _key = value; } }
        public int Value { get { return _value; } set { _value = value; } }

        /// <summary>
        /// Unboxes key and value as int: a null part leaves 0, and a boxed value of any other type,
        /// even a long, throws InvalidCastException.
        /// </summary>
        public static implicit operator intintEntry(DictionaryEntry entry)
        {
            intintEntry item = new intintEntry();
            if (entry.Key != null) item.Key = (int)entry.Key;
            if (entry.Value != null)item.Value = (int)entry.Value;
            return item;
        }

        public static implicit operator DictionaryEntry(intintEntry pair)
        {
            return new DictionaryEntry(pair.Key, pair.Value);
        }

        
    }
}
