/*
 * Writes a filled-in copy of the template file sFileComandiStampaCampione to sFileComandiStampa,
 * replacing $(...) tokens in each line with the piece's data, localized captions, edge values, up
 * to fifteen extra parameters, piece counters and the current date and time. Captions are looked
 * up by number in the language AG_sLingua, and the parameter captions come from the
 * AG_aPiecesParam list. Edge strings are cut at " -" and added to length and height to give
 * finished sizes. Each template line then runs through a fixed chain of substitutions, and a line
 * whose edge token has no edge is left out of the output. Any exception ends the run, fills
 * sErrore and is logged through Funzioni.ScriveDebug.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Data.Common;
using Microsoft.Win32;
using Tao.OpenGl;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization.Configuration;
using System.Xml.Serialization.Advanced;
using System.Xml.XPath;

using RalneVo.ProgList.v2;
using RalneVo.DBConf.v2;
using RalneVo.CncInizialization.v2;


using DevComponents.DotNetBar;
using RalneVo.CadLibrary.v2;

namespace BeamBoard
{
    partial class BeamMainForm : Office2007RibbonForm
    {

        /// <summary>
        /// Expects sLunghezza and sAltezza to parse as numbers in the current culture, and each
        /// edge string to hold a number, optionally followed by " -" and a description. sPannello
        /// may be a path, because only its file name without extension is printed. On return,
        /// sErrore is empty when the whole template was processed and holds the exception message
        /// otherwise. Nothing is returned, so a caller has to check sErrore to tell success from
        /// failure.
        /// </summary>
        public void RigeneraFileComandiStampa(string sFileComandiStampa, string sFileComandiStampaCampione, string sCodice, string sLunghezza, string sAltezza, string sSpessore,
                string sDescrizione, string sMateriale, string sBordoSx, string sBordoDx, string sBordoAlto, string sBordoBasso,
                string sProg, string sCliente,
                string sParam1, string sParam2, string sParam3, string sParam4, string sParam5,
                string sParam6, string sParam7, string sParam8, string sParam9, string sParam10,
                string sParam11, string sParam12, string sParam13, string sParam14, string sParam15,
                string sPannello, ref ArrayList AG_aPezzoEtichetta, out string sErrore)
        {
            // Cleared before any work, so an empty sErrore after the call means no exception was
            // raised; the catch block at the end is the only place that sets it to something else.
            sErrore = "";
            try
            {
                // Holds the template line while it is being rewritten. Each substitution rebuilds
                // it from the text before the token, the inserted value and the text after the
                // token, so it changes length after every replacement.
                string sDaSostituire = "";

                // Captions for the DESCR_ tokens. Each is filled once per call, before the
                // template is opened, and stays the same for every line.
                string sDescrCodice = "";
                string sDescrMateriale = "";
                string sDescrLarghezza = "";
                string sDescrAltezza = "";
                string sDescrDescrizione = "";
                string sDescrBordoAlto = "";
                string sDescrBordoBasso = "";
                string sDescrBordoDestro = "";
                string sDescrBordoSinistro = "";
                string sDescrProgramma = "";
                string sDescrCliente = "";
                string sDescrPannello = "";

                // These four captions are used by the counter and date/time blocks and are loaded
                // further down, after the parameter captions.
                string sDescrProgrPezzo = "";
                string sDescrProgrQta = "";
                string sDescrData = "";
                string sDescrOrario = "";

                // The resource numbers fix which caption each DESCR_ token gets: 135 goes into
                // sDescrLarghezza, which feeds $(DESCR_DIM), and 255 goes into sDescrAltezza,
                // which feeds $(DESCR_DIM_FIN), whatever the variable names suggest.
                Funzioni.RisorsaStringa(134, AG_sLingua, out sDescrCodice);
                Funzioni.RisorsaStringa(135, AG_sLingua, out sDescrLarghezza);
                Funzioni.RisorsaStringa(255, AG_sLingua, out sDescrAltezza);
                Funzioni.RisorsaStringa(136, AG_sLingua, out sDescrMateriale);
                Funzioni.RisorsaStringa(137, AG_sLingua, out sDescrDescrizione);
                Funzioni.RisorsaStringa(138, AG_sLingua, out sDescrBordoSinistro);
                Funzioni.RisorsaStringa(139, AG_sLingua, out sDescrBordoDestro);
                Funzioni.RisorsaStringa(140, AG_sLingua, out sDescrBordoAlto);
                Funzioni.RisorsaStringa(141, AG_sLingua, out sDescrBordoBasso);
                Funzioni.RisorsaStringa(163, AG_sLingua, out sDescrProgramma);
                Funzioni.RisorsaStringa(174, AG_sLingua, out sDescrCliente);
                Funzioni.RisorsaStringa(363, AG_sLingua, out sDescrPannello);

                // sParametro1 to sParametro15 hold the captions for $(DESCR_PARAM_1) to
                // $(DESCR_PARAM_15). Any slot that the list does not reach stays "", so its DESCR
                // token is replaced by nothing.
                string sDescrParametro = "";
                string sParametro1 = "";
                string sParametro2 = "";
                string sParametro3 = "";
                string sParametro4 = "";
                string sParametro5 = "";
                string sParametro6 = "";
                string sParametro7 = "";
                string sParametro8 = "";
                string sParametro9 = "";
                string sParametro10 = "";
                string sParametro11 = "";
                string sParametro12 = "";
                string sParametro13 = "";
                string sParametro14 = "";
                string sParametro15 = "";

                BeamMainForm.stPiecesParam stParametri = new BeamMainForm.stPiecesParam();
                // When AG_aPiecesParam is null, the loop is skipped and all fifteen parameter
                // captions stay empty, while the $(PARAM_n) values still come from the arguments.
                if (AG_aPiecesParam != null)
                {
                    for (int i = 0; i < AG_aPiecesParam.Count; i++)
                    {
                        // Each list element is unboxed as stPiecesParam. An element of another
                        // type throws InvalidCastException, which ends the whole call in the catch
                        // block before the output file is opened.
                        stParametri = (BeamMainForm.stPiecesParam)AG_aPiecesParam[i];
                        // sMsg is converted to an int and used as the resource number for the
                        // caption. A non-numeric sMsg throws FormatException here, and because the
                        // writer is created later, the output file is left untouched in that case.
                        Funzioni.RisorsaStringa4(Convert.ToInt32(stParametri.sMsg), AG_sLingua, out sDescrParametro);

                        // The list position picks the slot: position 0 fills sParametro1, and so
                        // on up to position 14. Later entries are still converted and looked up
                        // but match no case, so with 17 entries the captions of positions 15 and
                        // 16 are dropped.
                        switch (i)
                        {
                            case 0:
                                sParametro1 = sDescrParametro;
                                break;
                            case 1:
                                sParametro2 = sDescrParametro;
                                break;
                            case 2:
                                sParametro3 = sDescrParametro;
                                break;
                            case 3:
                                sParametro4 = sDescrParametro;
                                break;
                            case 4:
                                sParametro5 = sDescrParametro;
                                break;
                            case 5:
                                sParametro6 = sDescrParametro;
                                break;
                            case 6:
                                sParametro7 = sDescrParametro;
                                break;
                            case 7:
                                sParametro8 = sDescrParametro;
                                break;
                            case 8:
                                sParametro9 = sDescrParametro;
                                break;
                            case 9:
                                sParametro10 = sDescrParametro;
                                break;
                            case 10:
                                sParametro11 = sDescrParametro;
                                break;
                            case 11:
                                sParametro12 = sDescrParametro;
                                break;
                            case 12:
                                sParametro13 = sDescrParametro;
                                break;
                            case 13:
                                sParametro14 = sDescrParametro;
                                break;
                            case 14:
                                sParametro15 = sDescrParametro;
                                break;
                        }
                    }
                }

                Funzioni.RisorsaStringa(269, AG_sLingua, out sDescrData);
                Funzioni.RisorsaStringa(270, AG_sLingua, out sDescrOrario);
                Funzioni.RisorsaStringa(271, AG_sLingua, out sDescrProgrPezzo);
                Funzioni.RisorsaStringa(272, AG_sLingua, out sDescrProgrQta);

                // Only the bare name is printed for $(PANNELLO) and $(PANEL): a value of
                // "panels/P01.xml" becomes "P01".
                sPannello = Path.GetFileNameWithoutExtension(sPannello);

                // Each edge string is copied and cut at the first " -", leaving only the number:
                // "1.5 - ABS" gives "1.5". The originals sBordoAlto and the others are kept
                // unchanged, because the edge tokens print the full text with its description.
                string sBo_Alto = sBordoAlto;
                int iFindIndex = sBo_Alto.IndexOf(" -");
                if (iFindIndex >= 0)
                {
                    sBo_Alto = sBo_Alto.Substring(0, iFindIndex);
                }

                // An empty or blank edge becomes "0" so that the sums and the zero tests below can
                // parse it. A value of " -x" is cut to "" here and also becomes "0".
                if (sBo_Alto.Trim() == "")
                {
                    sBo_Alto = "0";
                }

                // Same cut-and-default rule for the bottom edge, which is added to the height
                // below.
                string sBo_Basso = sBordoBasso;
                iFindIndex = sBo_Basso.IndexOf(" -");
                if (iFindIndex >= 0)
                {
                    sBo_Basso = sBo_Basso.Substring(0, iFindIndex);
                }
                if (sBo_Basso.Trim() == "")
                {
                    sBo_Basso = "0";
                }

                // Same rule for the left edge, which is added to the length below.
                string sBo_Sx = sBordoSx;
                iFindIndex = sBo_Sx.IndexOf(" -");
                if (iFindIndex >= 0)
                {
                    sBo_Sx = sBo_Sx.Substring(0, iFindIndex);
                }
                if (sBo_Sx.Trim() == "")
                {
                    sBo_Sx = "0";
                }

                // Same rule for the right edge, which is added to the length below.
                string sBo_Dx = sBordoDx;
                iFindIndex = sBo_Dx.IndexOf(" -");
                if (iFindIndex >= 0)
                {
                    sBo_Dx = sBo_Dx.Substring(0, iFindIndex);
                }
                if (sBo_Dx.Trim() == "")
                {
                    sBo_Dx = "0";
                }

                // The finished length is the raw length plus the left and right edges. For
                // example, "600" with edges "2 - ABS" and "1" gives 600 + 2 + 1 = 603, written as
                // "603". Parsing and ToString both follow the current culture, so "600,5" is valid
                // only where the comma is the decimal separator. A parse failure jumps to the
                // catch block before the output file is touched.
                string sLungezzaFin = (Convert.ToDouble(sLunghezza) + Convert.ToDouble(sBo_Sx) + Convert.ToDouble(sBo_Dx)).ToString();
                // The finished height adds the top and bottom edges in the same way: "400" with
                // edges "" and "2" gives 400 + 0 + 2 = 402. Thickness is not part of either sum.
                string sAltezzaFin = (Convert.ToDouble(sAltezza) + Convert.ToDouble(sBo_Alto) + Convert.ToDouble(sBo_Basso)).ToString();

                // The writer is created before the template is opened, so it truncates or creates
                // the output file first. If the template cannot be opened, an empty output file is
                // left behind. Both using blocks close their files even when an exception escapes,
                // so lines already written stay on disk.
                using (StreamWriter sw = new StreamWriter(sFileComandiStampa))
                {
                    using (StreamReader sr = new StreamReader(sFileComandiStampaCampione))
                    {
                        String line;
                        // Each template line gives at most one output line. It is read without its
                        // line ending and written back with the writer's own newline.
                        while ((line = sr.ReadLine()) != null)
                        {
                            sDaSostituire = line;

                            // A token counts only when IndexOf returns more than zero, so a token
                            // at the very start of a line is left as written. Only the first
                            // occurrence is handled, so a second $(CODE) on the same line stays as
                            // it is.
                            int index = sDaSostituire.IndexOf("$(CODE)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sCodice + sDaSostituire.Substring(index + "$(CODE)".Length);

                                // The caption token is looked up only on lines that also carry
                                // $(CODE), and only after that replacement. A fresh IndexOf is
                                // needed because the inserted code has shifted the text.
                                // "$(DESCR_CODE)" never matches "$(CODE)", because the value token
                                // is searched with its "$(" prefix.
                                index = sDaSostituire.IndexOf("$(DESCR_CODE)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sDescrCodice + sDaSostituire.Substring(index + "$(DESCR_CODE)".Length);
                                }
                            }

                            // These indexes are reused by every block below for different tokens,
                            // so each block sets the ones it reads before using them.
                            int index0, index1, index2, index3, index4, index10, index20, index30;

                            // The positions are collected first only to decide whether the
                            // dimension block runs. Inside the block, each token is searched again
                            // before it is replaced.
                            index0 = sDaSostituire.IndexOf("$(DESCR_DIM)");
                            index1 = sDaSostituire.IndexOf("$(DIM1)");
                            index2 = sDaSostituire.IndexOf("$(DIM2)");
                            index3 = sDaSostituire.IndexOf("$(DIM3)");

                            index10 = sDaSostituire.IndexOf("$(DESCR_DIM_FIN)");
                            index20 = sDaSostituire.IndexOf("$(DIM1_FIN)");
                            index30 = sDaSostituire.IndexOf("$(DIM2_FIN)");

                            // Only the five value tokens open the block. A line that holds only
                            // $(DESCR_DIM) or $(DESCR_DIM_FIN) keeps those captions unreplaced,
                            // while any single value token lets all seven dimension tokens be
                            // filled.
                            if ((index1 > 0) || (index2 > 0) || (index3 > 0) || (index20 > 0) || (index30 > 0))
                            {
                                if (index0 > 0)
                                {
                                    // The caption goes in first, so every later position must be
                                    // found again. Reusing the index saved earlier would cut the
                                    // line at the wrong place.
                                    index0 = sDaSostituire.IndexOf("$(DESCR_DIM)");
                                    sDaSostituire = sDaSostituire.Substring(0, index0) + sDescrLarghezza + sDaSostituire.Substring(index0 + "$(DESCR_DIM)".Length);
                                }

                                if (index1 > 0)
                                {
                                    // Example of why the search is repeated: in "L=$(DIM1)
                                    // H=$(DIM2)", $(DIM2) starts at 12. After $(DIM1), which is 7
                                    // characters, is replaced by "1200", which is 4, it starts at
                                    // 9. The stale 12 would slice the wrong text.
                                    index1 = sDaSostituire.IndexOf("$(DIM1)");
                                    // $(DIM1) and $(DIM2) print the raw arguments exactly as
                                    // passed, without edges. The finished sizes are available only
                                    // through the _FIN tokens.
                                    sDaSostituire = sDaSostituire.Substring(0, index1) + sLunghezza + sDaSostituire.Substring(index1 + "$(DIM1)".Length);
                                }

                                if (index2 > 0)
                                {
                                    index2 = sDaSostituire.IndexOf("$(DIM2)");
                                    sDaSostituire = sDaSostituire.Substring(0, index2) + sAltezza + sDaSostituire.Substring(index2 + "$(DIM2)".Length);
                                }

                                if (index3 > 0)
                                {
                                    index3 = sDaSostituire.IndexOf("$(DIM3)");
                                    // Thickness is printed as passed and is never parsed, so any
                                    // text is accepted here.
                                    sDaSostituire = sDaSostituire.Substring(0, index3) + sSpessore + sDaSostituire.Substring(index3 + "$(DIM3)".Length);
                                }

                                if (index10 > 0)
                                {
                                    index10 = sDaSostituire.IndexOf("$(DESCR_DIM_FIN)");
                                    // $(DESCR_DIM_FIN) is filled from the caption loaded from
                                    // resource 255.
                                    sDaSostituire = sDaSostituire.Substring(0, index10) + sDescrAltezza + sDaSostituire.Substring(index10 + "$(DESCR_DIM_FIN)".Length);
                                }

                                if (index20 > 0)
                                {
                                    index20 = sDaSostituire.IndexOf("$(DIM1_FIN)");
                                    // This inserts the sum computed before the loop, for example
                                    // "603" for 600 mm plus edges of 2 and 1.
                                    sDaSostituire = sDaSostituire.Substring(0, index20) + sLungezzaFin + sDaSostituire.Substring(index20 + "$(DIM1_FIN)".Length);
                                }

                                if (index30 > 0)
                                {
                                    index30 = sDaSostituire.IndexOf("$(DIM2_FIN)");
                                    sDaSostituire = sDaSostituire.Substring(0, index30) + sAltezzaFin + sDaSostituire.Substring(index30 + "$(DIM2_FIN)".Length);
                                }

                            }

                            // Material follows the same pattern as code: its caption token is
                            // filled only on lines that also carry $(MAT). Because the
                            // substitutions run in sequence on one string, text inserted by an
                            // earlier step is also searched by the steps that follow.
                            index = sDaSostituire.IndexOf("$(MAT)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sMateriale + sDaSostituire.Substring(index + "$(MAT)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_MAT)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sDescrMateriale + sDaSostituire.Substring(index + "$(DESCR_MAT)".Length);
                                }
                            }

                            // Description uses the same value-then-caption pattern as code and
                            // material.
                            index = sDaSostituire.IndexOf("$(DES)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sDescrizione + sDaSostituire.Substring(index + "$(DES)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_DES)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sDescrDescrizione + sDaSostituire.Substring(index + "$(DESCR_DES)".Length);
                                }
                            }

                            // Reset for every line. Any of the eight edge tokens can set it, and
                            // then the whole line is skipped at the end, although the remaining
                            // substitutions still run on it.
                            bool bStampa = false;

                            // Each edge token has two tests, chosen by
                            // AG_bStampaEtichetteDescrBordo. When the flag is false, the decision
                            // uses the number parsed from the cut edge. When it is true, the
                            // decision uses the raw edge string. Either way, a printed token
                            // receives the full original string, description included.
                            index = sDaSostituire.IndexOf("$(BORDO_SX)");
                            if (index > 0)
                            {
                                // With the flag false, the stripped left edge is passed to
                                // Funzioni.Uguale with 0 and 0.001. For "0 - none", the stripped
                                // value is "0", so the line is dropped. For "2 - ABS", the line
                                // keeps its token, which is replaced by "2 - ABS".
                                if (AG_bStampaEtichetteDescrBordo == false)
                                {
                                    if (!Funzioni.Uguale(Convert.ToDouble(sBo_Sx), 0d, 0.001))
                                    {
                                        // The unstripped argument is inserted, not sBo_Sx, so the
                                        // printed text includes anything after " -".
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoSx + sDaSostituire.Substring(index + "$(BORDO_SX)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_BORDO_SX)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoSinistro + sDaSostituire.Substring(index + "$(DESCR_BORDO_SX)".Length);
                                        }
                                    }
                                    else
                                    {
                                        // The token is left unreplaced, and the line is dropped
                                        // because this flag is set.
                                        bStampa = true;
                                    }
                                }
                                else
                                {
                                    // With the flag true, only an exactly empty argument drops the
                                    // line. "0 - none" or a blank string is printed as written,
                                    // even though its parsed value is zero.
                                    if (sBordoSx != "")
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoSx + sDaSostituire.Substring(index + "$(BORDO_SX)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_BORDO_SX)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoSinistro + sDaSostituire.Substring(index + "$(DESCR_BORDO_SX)".Length);
                                        }

                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                            }

                            // $(EDGE_LEFT) is a second spelling of $(BORDO_SX), with the same
                            // value, caption and tests. A line holding both is tested twice, and
                            // either test can drop it.
                            index = sDaSostituire.IndexOf("$(EDGE_LEFT)");
                            if (index > 0)
                            {
                                if (AG_bStampaEtichetteDescrBordo == false)
                                {
                                    if (!Funzioni.Uguale(Convert.ToDouble(sBo_Sx), 0d, 0.001))
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoSx + sDaSostituire.Substring(index + "$(EDGE_LEFT)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_EDGE_LEFT)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoSinistro + sDaSostituire.Substring(index + "$(DESCR_EDGE_LEFT)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                                else
                                {
                                    if (sBordoSx != "")
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoSx + sDaSostituire.Substring(index + "$(EDGE_LEFT)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_EDGE_LEFT)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoSinistro + sDaSostituire.Substring(index + "$(DESCR_EDGE_LEFT)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                            }

                            // The right edge follows the same two-mode rule, using the stripped
                            // sBo_Dx for the numeric test and the full sBordoDx for the printed
                            // text.
                            index = sDaSostituire.IndexOf("$(BORDO_DX)");
                            if (index > 0)
                            {
                                if (AG_bStampaEtichetteDescrBordo == false)
                                {
                                    if (!Funzioni.Uguale(Convert.ToDouble(sBo_Dx), 0d, 0.001))
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoDx + sDaSostituire.Substring(index + "$(BORDO_DX)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_BORDO_DX)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoDestro + sDaSostituire.Substring(index + "$(DESCR_BORDO_DX)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                                else
                                {
                                    // With the flag true, only an empty sBordoDx drops the line. A
                                    // string such as "0" is still printed.
                                    if (sBordoDx != "")
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoDx + sDaSostituire.Substring(index + "$(BORDO_DX)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_BORDO_DX)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoDestro + sDaSostituire.Substring(index + "$(DESCR_BORDO_DX)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                            }

                            // $(EDGE_RIGHT) mirrors $(BORDO_DX) exactly and has its own caption
                            // token, $(DESCR_EDGE_RIGHT).
                            index = sDaSostituire.IndexOf("$(EDGE_RIGHT)");
                            if (index > 0)
                            {
                                if (AG_bStampaEtichetteDescrBordo == false)
                                {
                                    if (!Funzioni.Uguale(Convert.ToDouble(sBo_Dx), 0d, 0.001))
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoDx + sDaSostituire.Substring(index + "$(EDGE_RIGHT)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_EDGE_RIGHT)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoDestro + sDaSostituire.Substring(index + "$(DESCR_EDGE_RIGHT)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                                else
                                {
                                    if (sBordoDx != "")
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoDx + sDaSostituire.Substring(index + "$(EDGE_RIGHT)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_EDGE_RIGHT)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoDestro + sDaSostituire.Substring(index + "$(DESCR_EDGE_RIGHT)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                            }

                            // The top edge uses sBo_Alto for the zero test and prints sBordoAlto.
                            // It is also one of the terms of the finished height.
                            index = sDaSostituire.IndexOf("$(BORDO_ALTO)");
                            if (index > 0)
                            {
                                if (AG_bStampaEtichetteDescrBordo == false)
                                {
                                    if (!Funzioni.Uguale(Convert.ToDouble(sBo_Alto), 0d, 0.001))
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoAlto + sDaSostituire.Substring(index + "$(BORDO_ALTO)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_BORDO_ALTO)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoAlto + sDaSostituire.Substring(index + "$(DESCR_BORDO_ALTO)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                                else
                                {
                                    if (sBordoAlto != "")
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoAlto + sDaSostituire.Substring(index + "$(BORDO_ALTO)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_BORDO_ALTO)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoAlto + sDaSostituire.Substring(index + "$(DESCR_BORDO_ALTO)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                            }

                            // $(EDGE_TOP) is the second spelling of $(BORDO_ALTO), with identical
                            // tests.
                            index = sDaSostituire.IndexOf("$(EDGE_TOP)");
                            if (index > 0)
                            {
                                if (AG_bStampaEtichetteDescrBordo == false)
                                {
                                    if (!Funzioni.Uguale(Convert.ToDouble(sBo_Alto), 0d, 0.001))
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoAlto + sDaSostituire.Substring(index + "$(EDGE_TOP)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_EDGE_TOP)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoAlto + sDaSostituire.Substring(index + "$(DESCR_EDGE_TOP)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                                else
                                {
                                    if (sBordoAlto != "")
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoAlto + sDaSostituire.Substring(index + "$(EDGE_TOP)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_EDGE_TOP)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoAlto + sDaSostituire.Substring(index + "$(DESCR_EDGE_TOP)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                            }

                            // The bottom edge uses sBo_Basso for the zero test and prints
                            // sBordoBasso.
                            index = sDaSostituire.IndexOf("$(BORDO_BASSO)");
                            if (index > 0)
                            {
                                if (AG_bStampaEtichetteDescrBordo == false)
                                {
                                    if (!Funzioni.Uguale(Convert.ToDouble(sBo_Basso), 0d, 0.001))
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoBasso + sDaSostituire.Substring(index + "$(BORDO_BASSO)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_BORDO_BASSO)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoBasso + sDaSostituire.Substring(index + "$(DESCR_BORDO_BASSO)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                                else
                                {
                                    if (sBordoBasso != "")
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoBasso + sDaSostituire.Substring(index + "$(BORDO_BASSO)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_BORDO_BASSO)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoBasso + sDaSostituire.Substring(index + "$(DESCR_BORDO_BASSO)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                            }

                            // $(EDGE_BOTTOM) is the second spelling of $(BORDO_BASSO). It is the
                            // last of the eight tokens that can set bStampa.
                            index = sDaSostituire.IndexOf("$(EDGE_BOTTOM)");
                            if (index > 0)
                            {
                                if (AG_bStampaEtichetteDescrBordo == false)
                                {
                                    if (!Funzioni.Uguale(Convert.ToDouble(sBo_Basso), 0d, 0.001))
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoBasso + sDaSostituire.Substring(index + "$(EDGE_BOTTOM)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_EDGE_BOTTOM)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoBasso + sDaSostituire.Substring(index + "$(DESCR_EDGE_BOTTOM)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                                else
                                {
                                    if (sBordoBasso != "")
                                    {
                                        sDaSostituire = sDaSostituire.Substring(0, index) + sBordoBasso + sDaSostituire.Substring(index + "$(EDGE_BOTTOM)".Length);

                                        index = sDaSostituire.IndexOf("$(DESCR_EDGE_BOTTOM)");
                                        if (index > 0)
                                        {
                                            sDaSostituire = sDaSostituire.Substring(0, index) + sDescrBordoBasso + sDaSostituire.Substring(index + "$(DESCR_EDGE_BOTTOM)".Length);
                                        }
                                    }
                                    else
                                    {
                                        bStampa = true;
                                    }
                                }
                            }

                            // $(PROGRAMMA) and $(PROGRAM) both print sProg. Their names do not
                            // collide, because "$(PROGRAM" in "$(PROGRAMMA)" is followed by "M"
                            // and not ")".
                            index = sDaSostituire.IndexOf("$(PROGRAMMA)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sProg + sDaSostituire.Substring(index + "$(PROGRAMMA)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PROGRAMMA)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sDescrProgramma + sDaSostituire.Substring(index + "$(DESCR_PROGRAMMA)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(PROGRAM)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sProg + sDaSostituire.Substring(index + "$(PROGRAM)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PROGRAM)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sDescrProgramma + sDaSostituire.Substring(index + "$(DESCR_PROGRAM)".Length);
                                }
                            }

                            // $(CLIENTE) and the $(CUSTOMER) pair below both print sCliente with
                            // the same caption.
                            index = sDaSostituire.IndexOf("$(CLIENTE)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sCliente + sDaSostituire.Substring(index + "$(CLIENTE)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_CLIENTE)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sDescrCliente + sDaSostituire.Substring(index + "$(DESCR_CLIENTE)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(CUSTOMER)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sCliente + sDaSostituire.Substring(index + "$(CUSTOMER)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_CUSTOMER)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sDescrCliente + sDaSostituire.Substring(index + "$(DESCR_CUSTOMER)".Length);
                                }
                            }

                            // These tokens print the panel name reduced before the loop, so no
                            // folder or extension appears.
                            index = sDaSostituire.IndexOf("$(PANNELLO)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sPannello + sDaSostituire.Substring(index + "$(PANNELLO)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PANNELLO)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sDescrPannello + sDaSostituire.Substring(index + "$(DESCR_PANNELLO)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(PANEL)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sPannello + sDaSostituire.Substring(index + "$(PANEL)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PANEL)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sDescrPannello + sDaSostituire.Substring(index + "$(DESCR_PANEL)".Length);
                                }
                            }

                            // Each $(PARAM_n) prints the matching sParamN argument. Its caption
                            // token takes the caption from list position n - 1. The closing
                            // parenthesis keeps "$(PARAM_1)" from matching inside "$(PARAM_10)" to
                            // "$(PARAM_15)".
                            index = sDaSostituire.IndexOf("$(PARAM_1)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam1 + sDaSostituire.Substring(index + "$(PARAM_1)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_1)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro1 + sDaSostituire.Substring(index + "$(DESCR_PARAM_1)".Length);
                                }
                            }

                            // The second parameter takes its caption from list position 1. The
                            // remaining parameters continue the same numbering.
                            index = sDaSostituire.IndexOf("$(PARAM_2)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam2 + sDaSostituire.Substring(index + "$(PARAM_2)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_2)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro2 + sDaSostituire.Substring(index + "$(DESCR_PARAM_2)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(PARAM_3)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam3 + sDaSostituire.Substring(index + "$(PARAM_3)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_3)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro3 + sDaSostituire.Substring(index + "$(DESCR_PARAM_3)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(PARAM_4)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam4 + sDaSostituire.Substring(index + "$(PARAM_4)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_4)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro4 + sDaSostituire.Substring(index + "$(DESCR_PARAM_4)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(PARAM_5)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam5 + sDaSostituire.Substring(index + "$(PARAM_5)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_5)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro5 + sDaSostituire.Substring(index + "$(DESCR_PARAM_5)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(PARAM_6)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam6 + sDaSostituire.Substring(index + "$(PARAM_6)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_6)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro6 + sDaSostituire.Substring(index + "$(DESCR_PARAM_6)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(PARAM_7)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam7 + sDaSostituire.Substring(index + "$(PARAM_7)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_7)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro7 + sDaSostituire.Substring(index + "$(DESCR_PARAM_7)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(PARAM_8)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam8 + sDaSostituire.Substring(index + "$(PARAM_8)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_8)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro8 + sDaSostituire.Substring(index + "$(DESCR_PARAM_8)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(PARAM_9)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam9 + sDaSostituire.Substring(index + "$(PARAM_9)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_9)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro9 + sDaSostituire.Substring(index + "$(DESCR_PARAM_9)".Length);
                                }
                            }

                            // "$(PARAM_10)" is searched separately from "$(PARAM_1)", and the two
                            // tokens never overlap, so the order of these blocks does not change
                            // the result.
                            index = sDaSostituire.IndexOf("$(PARAM_10)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam10 + sDaSostituire.Substring(index + "$(PARAM_10)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_10)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro10 + sDaSostituire.Substring(index + "$(DESCR_PARAM_10)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(PARAM_11)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam11 + sDaSostituire.Substring(index + "$(PARAM_11)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_11)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro11 + sDaSostituire.Substring(index + "$(DESCR_PARAM_11)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(PARAM_12)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam12 + sDaSostituire.Substring(index + "$(PARAM_12)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_12)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro12 + sDaSostituire.Substring(index + "$(DESCR_PARAM_12)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(PARAM_13)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam13 + sDaSostituire.Substring(index + "$(PARAM_13)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_13)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro13 + sDaSostituire.Substring(index + "$(DESCR_PARAM_13)".Length);
                                }
                            }

                            index = sDaSostituire.IndexOf("$(PARAM_14)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam14 + sDaSostituire.Substring(index + "$(PARAM_14)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_14)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro14 + sDaSostituire.Substring(index + "$(DESCR_PARAM_14)".Length);
                                }
                            }

                            // The fifteenth parameter is the last slot. Its caption is filled only
                            // when AG_aPiecesParam has at least fifteen entries.
                            index = sDaSostituire.IndexOf("$(PARAM_15)");
                            if (index > 0)
                            {
                                sDaSostituire = sDaSostituire.Substring(0, index) + sParam15 + sDaSostituire.Substring(index + "$(PARAM_15)".Length);

                                index = sDaSostituire.IndexOf("$(DESCR_PARAM_15)");
                                if (index > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index) + sParametro15 + sDaSostituire.Substring(index + "$(DESCR_PARAM_15)".Length);
                                }
                            }


                            //----------- progressivo pezzo ---------

                            index0 = sDaSostituire.IndexOf("$(PROGR_PEZZO)");
                            // Either counter token opens the block. Its caption tokens are
                            // replaced only inside it, so a caption placed alone on a line is left
                            // as written.
                            index1 = sDaSostituire.IndexOf("$(PROGR_QTA)");
                            if ((index0 > 0) || (index1 > 0))
                            {
                                if (index0 > 0)
                                {
                                    int ir;
                                    string sValore = "0";
                                    // _edt.PezzoEtichettaStampa is asked with the piece code. When
                                    // it returns true, the first out value is printed. Otherwise
                                    // the token becomes "0". The call is made again on every
                                    // template line that carries the token.
                                    if (_edt.PezzoEtichettaStampa(sCodice, out ir, out int iq))
                                    {
                                        sValore = ir.ToString();
                                    }

                                    index0 = sDaSostituire.IndexOf("$(PROGR_PEZZO)");
                                    sDaSostituire = sDaSostituire.Substring(0, index0) + sValore + sDaSostituire.Substring(index0 + "$(PROGR_PEZZO)".Length);
                                }

                                // The caption is filled whenever either counter token is present,
                                // even if $(PROGR_PEZZO) itself is missing from the line.
                                index2 = sDaSostituire.IndexOf("$(DESCR_PROGR_PEZZO)");
                                if (index2 > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index2) + sDescrProgrPezzo + sDaSostituire.Substring(index2 + "$(DESCR_PROGR_PEZZO)".Length);
                                }

                                if (index1 > 0)
                                {
                                    int ir;
                                    string sValore = "0";
                                    // This uses _edt.PezzoEtichettaStampaQta and prints its second
                                    // out value, iq, or "0" when the call returns false.
                                    if (_edt.PezzoEtichettaStampaQta(sCodice, out ir, out int iq))
                                    {
                                        sValore = iq.ToString();
                                    }

                                    index1 = sDaSostituire.IndexOf("$(PROGR_QTA)");
                                    sDaSostituire = sDaSostituire.Substring(0, index1) + sValore + sDaSostituire.Substring(index1 + "$(PROGR_QTA)".Length);
                                }

                                index3 = sDaSostituire.IndexOf("$(DESCR_PROGR_QTA)");
                                if (index3 > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index3) + sDescrProgrQta + sDaSostituire.Substring(index3 + "$(DESCR_PROGR_QTA)".Length);
                                }
                            }

                            // $(PROGR_PIECE) and $(PROGR_QTY) are second spellings of the counter
                            // tokens. They make the same calls and share the same captions.
                            index0 = sDaSostituire.IndexOf("$(PROGR_PIECE)");
                            index1 = sDaSostituire.IndexOf("$(PROGR_QTY)");
                            if ((index0 > 0) || (index1 > 0))
                            {
                                if (index0 > 0)
                                {
                                    int ir;
                                    string sValore = "0";
                                    // This is the same call as for $(PROGR_PEZZO), made again. A
                                    // line carrying both spellings triggers two calls.
                                    if (_edt.PezzoEtichettaStampa(sCodice, out ir, out int iq))
                                    {
                                        sValore = ir.ToString();
                                    }

                                    index0 = sDaSostituire.IndexOf("$(PROGR_PIECE)");
                                    sDaSostituire = sDaSostituire.Substring(0, index0) + sValore + sDaSostituire.Substring(index0 + "$(PROGR_PIECE)".Length);
                                }

                                index2 = sDaSostituire.IndexOf("$(DESCR_PROGR_PIECE)");
                                if (index2 > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index2) + sDescrProgrPezzo + sDaSostituire.Substring(index2 + "$(DESCR_PROGR_PIECE)".Length);
                                }

                                if (index1 > 0)
                                {
                                    int ir;
                                    string sValore = "0";
                                    // The quantity value comes from the second out value, as in
                                    // the $(PROGR_QTA) block.
                                    if (_edt.PezzoEtichettaStampaQta(sCodice, out ir, out int iq))
                                    {
                                        sValore = iq.ToString();
                                    }

                                    index1 = sDaSostituire.IndexOf("$(PROGR_QTY)");
                                    sDaSostituire = sDaSostituire.Substring(0, index1) + sValore + sDaSostituire.Substring(index1 + "$(PROGR_QTY)".Length);
                                }

                                index3 = sDaSostituire.IndexOf("$(DESCR_PROGR_QTY)");
                                if (index3 > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index3) + sDescrProgrQta + sDaSostituire.Substring(index3 + "$(DESCR_PROGR_QTY)".Length);
                                }
                            }

                            //-------------- orario -------------------------
                            index0 = sDaSostituire.IndexOf("$(DATA_GIORNO)");
                            // Any of the five date and time tokens opens the block. The date and
                            // time captions are replaced only inside it.
                            index1 = sDaSostituire.IndexOf("$(DATA_MESE)");
                            index2 = sDaSostituire.IndexOf("$(DATA_ANNO)");

                            index3 = sDaSostituire.IndexOf("$(ORARIO_ORE)");
                            index4 = sDaSostituire.IndexOf("$(ORARIO_MINUTI)");

                            if ((index0 > 0) || (index1 > 0) || (index2 > 0) || (index3 > 0) || (index4 > 0))
                            {
                                if (index0 > 0)
                                {
                                    // Each token reads the local clock on its own. The day is
                                    // padded to two digits, so 7 becomes "07".
                                    string s = DateTime.Now.Date.Day.ToString();
                                    s = s.PadLeft(2, '0');

                                    index0 = sDaSostituire.IndexOf("$(DATA_GIORNO)");
                                    sDaSostituire = sDaSostituire.Substring(0, index0) + s + sDaSostituire.Substring(index0 + "$(DATA_GIORNO)".Length);
                                }

                                if (index1 > 0)
                                {
                                    // The month is padded in the same way, so March becomes "03".
                                    string s = DateTime.Now.Date.Month.ToString();
                                    s = s.PadLeft(2, '0');

                                    index1 = sDaSostituire.IndexOf("$(DATA_MESE)");
                                    sDaSostituire = sDaSostituire.Substring(0, index1) + s + sDaSostituire.Substring(index1 + "$(DATA_MESE)".Length);
                                }

                                if (index2 > 0)
                                {
                                    string s = DateTime.Now.Date.Year.ToString();
                                    // The year is padded to four digits. This changes nothing for
                                    // current years, but a year below 1000 would get leading
                                    // zeros.
                                    s = s.PadLeft(4, '0');

                                    index2 = sDaSostituire.IndexOf("$(DATA_ANNO)");
                                    sDaSostituire = sDaSostituire.Substring(0, index2) + s + sDaSostituire.Substring(index2 + "$(DATA_ANNO)".Length);
                                }

                                // The date caption is filled even when the line carries only time
                                // tokens, because the block was opened by any of the five.
                                index10 = sDaSostituire.IndexOf("$(DESCR_DATA)");
                                if (index10 > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index10) + sDescrData + sDaSostituire.Substring(index10 + "$(DESCR_DATA)".Length);
                                }

                                if (index3 > 0)
                                {
                                    // Hour is on the 24-hour scale from 0 to 23, padded, so 9 in
                                    // the morning becomes "09" and 9 in the evening becomes "21".
                                    string s = DateTime.Now.Hour.ToString();
                                    s = s.PadLeft(2, '0');

                                    index3 = sDaSostituire.IndexOf("$(ORARIO_ORE)");
                                    sDaSostituire = sDaSostituire.Substring(0, index3) + s + sDaSostituire.Substring(index3 + "$(ORARIO_ORE)".Length);
                                }

                                if (index4 > 0)
                                {
                                    // Minutes are padded to two digits, so 5 becomes "05".
                                    string s = DateTime.Now.Minute.ToString();
                                    s = s.PadLeft(2, '0');

                                    index4 = sDaSostituire.IndexOf("$(ORARIO_MINUTI)");
                                    sDaSostituire = sDaSostituire.Substring(0, index4) + s + sDaSostituire.Substring(index4 + "$(ORARIO_MINUTI)".Length);
                                }

                                // The time caption follows the same rule as the date caption: it
                                // is replaced only when some date or time token opened the block.
                                index20 = sDaSostituire.IndexOf("$(DESCR_ORARIO)");
                                if (index20 > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index20) + sDescrOrario + sDaSostituire.Substring(index20 + "$(DESCR_ORARIO)".Length);
                                }
                            }

                            // $(DATE_DAY) and the other tokens here are second spellings of the
                            // date and time tokens above. They use the same padding and the same
                            // two captions.
                            index0 = sDaSostituire.IndexOf("$(DATE_DAY)");
                            index1 = sDaSostituire.IndexOf("$(DATE_MONTH)");
                            index2 = sDaSostituire.IndexOf("$(DATE_YEAR)");

                            index3 = sDaSostituire.IndexOf("$(TIME_HOURS)");
                            index4 = sDaSostituire.IndexOf("$(TIME_MINUTES)");

                            if ((index0 > 0) || (index1 > 0) || (index2 > 0) || (index3 > 0) || (index4 > 0))
                            {
                                if (index0 > 0)
                                {
                                    string s = DateTime.Now.Date.Day.ToString();
                                    s = s.PadLeft(2, '0');

                                    index0 = sDaSostituire.IndexOf("$(DATE_DAY)");
                                    sDaSostituire = sDaSostituire.Substring(0, index0) + s + sDaSostituire.Substring(index0 + "$(DATE_DAY)".Length);
                                }

                                if (index1 > 0)
                                {
                                    string s = DateTime.Now.Date.Month.ToString();
                                    s = s.PadLeft(2, '0');

                                    index1 = sDaSostituire.IndexOf("$(DATE_MONTH)");
                                    sDaSostituire = sDaSostituire.Substring(0, index1) + s + sDaSostituire.Substring(index1 + "$(DATE_MONTH)".Length);
                                }

                                if (index2 > 0)
                                {
                                    string s = DateTime.Now.Date.Year.ToString();
                                    s = s.PadLeft(4, '0');

                                    index2 = sDaSostituire.IndexOf("$(DATE_YEAR)");
                                    sDaSostituire = sDaSostituire.Substring(0, index2) + s + sDaSostituire.Substring(index2 + "$(DATE_YEAR)".Length);
                                }

                                // $(DESCR_DATE) receives the same caption as $(DESCR_DATA).
                                index10 = sDaSostituire.IndexOf("$(DESCR_DATE)");
                                if (index10 > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index10) + sDescrData + sDaSostituire.Substring(index10 + "$(DESCR_DATE)".Length);
                                }

                                if (index3 > 0)
                                {
                                    string s = DateTime.Now.Hour.ToString();
                                    s = s.PadLeft(2, '0');

                                    index3 = sDaSostituire.IndexOf("$(TIME_HOURS)");
                                    sDaSostituire = sDaSostituire.Substring(0, index3) + s + sDaSostituire.Substring(index3 + "$(TIME_HOURS)".Length);
                                }

                                if (index4 > 0)
                                {
                                    string s = DateTime.Now.Minute.ToString();
                                    s = s.PadLeft(2, '0');

                                    index4 = sDaSostituire.IndexOf("$(TIME_MINUTES)");
                                    sDaSostituire = sDaSostituire.Substring(0, index4) + s + sDaSostituire.Substring(index4 + "$(TIME_MINUTES)".Length);
                                }

                                // $(DESCR_TIME) receives the same caption as $(DESCR_ORARIO).
                                index20 = sDaSostituire.IndexOf("$(DESCR_TIME)");
                                if (index20 > 0)
                                {
                                    sDaSostituire = sDaSostituire.Substring(0, index20) + sDescrOrario + sDaSostituire.Substring(index20 + "$(DESCR_TIME)".Length);
                                }
                            }

                            // A line that any edge token marked for dropping is not written at
                            // all, so the output can have fewer lines than the template.
                            if (bStampa == false)
                            {
                                sw.WriteLine(sDaSostituire);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is all the caller receives. The output file keeps whatever lines
                // were written before the exception, because the using blocks closed it.
                sErrore = ex.Message;
                // The log entry adds the stack trace to the message, giving more detail than
                // sErrore provides.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "RigeneraFileComandiStampa-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
    }
}
