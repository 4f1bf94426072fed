/*
 * Turns a loaded cutting program into output program rows and a .Txn file. Elabora first checks
 * and prepares the whole piece tree held by the main panel: Pannello, Striscia, Elemento,
 * ElementoZ and ElementoW levels. It then builds one Sequenza per pass, depth first: optional
 * pre-cuts on the main panel, then per panel a longitudinal pass, then transverse, Z and W passes
 * on grouped pieces. Compila turns the Sequenza list into RowProgrOut rows and their strings, and
 * ScriviFileSuDisco writes them to the path chosen during Elabora. Every stage reports through the
 * shared OptiErrors, and the run stops at the first recorded error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RalneVo.ClassLibraries;

namespace RalneVo.OptiCutter.v2 {
    /// <summary>
    /// One instance holds the state of one run, so Elabora, Compila and ScriviFileSuDisco must be
    /// called on the same object in that order. Compila reads the Sequenza list that Elabora fills,
    /// and the write reads both the rows from Compila and the path set during Elabora.
    /// </summary>
    internal class ProgramOut {
        /// <summary>
        /// Shared error sink. Each stage checks NumError after its calls and stops as soon as it is
        /// non-zero. SetErrMessage receives either a code alone or a code plus the ID of the piece
        /// that caused it.
        /// </summary>
        private OptiErrors _gestError;
        private ProgramLoad _progrLoad;
        /// <summary>
        /// Supplies Lama.Spessore and the Spintore limit check used in every position calculation.
        /// It also supplies MaxAltPacco and AbAffiancPanSuTagliTrasv, which bound how pieces are
        /// grouped.
        /// </summary>
        private TecnoMacchina _tecnoMacc;
        /// <summary>
        /// Root of the piece tree, read once from ProgrLoad.PannelloIniziale. Trims, SpessPacco and
        /// SeqInserStrisce come from it. Its panel and Striscia lists are reversed in place during
        /// Elabora when SeqInserStrisce is 0, and that order stays after Elabora returns.
        /// </summary>
        private PannelloMain _panMain;
        /// <summary>
        /// Passes in the order they are built; Compila emits them in this same order.
        /// </summary>
        private List<Sequenza> _lstSequenze;
        /// <summary>
        /// Output rows, filled only by Compila and cleared only by Inizializza.
        /// </summary>
        private List<RowProgrOut> _lstRowsOut;
        private List<string> _lstRowsOutStr;
        /// <summary>
        /// Set by Inizializza during Elabora; ScriviFileSuDisco writes to this path, so it must not
        /// run before Elabora.
        /// </summary>
        private string _fullNameProgrTXN;
        /// <summary>
        /// Set by EsecuzionePreTagli. When true, the per-panel vertical Solco pass is skipped and
        /// each longitudinal pass gets true for SetLoadProperties.
        /// </summary>
        private bool _esistenzaPreTagli;

        /// <summary>
        /// Stores its collaborators and creates empty lists; no processing happens until Elabora.
        /// ProgrLoad must already expose PannelloIniziale, because it is read here only once.
        /// </summary>
        internal ProgramOut(OptiErrors GestError, ProgramLoad ProgrLoad, TecnoMacchina TecnoMac) {
            this._gestError = GestError;
            this._progrLoad = ProgrLoad;
            this._tecnoMacc = TecnoMac;
            this._panMain = this._progrLoad.PannelloIniziale;
            this._lstSequenze = new List<Sequenza>();
            this._lstRowsOut = new List<RowProgrOut>();
            this._lstRowsOutStr = new List<string>();
        }

        internal List<RowProgrOut> LstRowsOut {
            get {
                return this._lstRowsOut;
            }
        }

        internal List<string> LstRowsOutStr {
            get {
                return this._lstRowsOutStr;
            }
        }

        /// <summary>
        /// The stages run in a fixed order. Checking, Solco preparation, ElaboraFinestre and
        /// OrdinaSolchi each cover the whole tree before any Sequenza is built. EsecuzionePreTagli
        /// runs before the LstPanelli reversal, so the pre-cut pass sees the panels in their loaded
        /// order. Each nested list of sets is built only after its parent's pass has been added. On
        /// the first error the method returns, and _lstSequenze keeps the passes built so far.
        /// </summary>
        internal void Elabora() {
            Inizializza();
            VerificaDati();
            if (this._gestError.NumError != 0) {
                return;
            }
            ElaboraSolchi();
            if (this._gestError.NumError != 0) {
                return;
            }
            ElaboraFinestre();
            if (this._gestError.NumError != 0) {
                return;
            }
            OrdinaSolchi();
            EsecuzionePreTagli();
            if (this._gestError.NumError != 0) {
                return;
            }
            // The reversal changes the shared tree itself. Every later per-panel pass, and the
            // Striscia reversal in EstraiElencoOttimizzatoStrisce, follow the same SeqInserStrisce
            // rule.
            if (this._panMain.SeqInserStrisce == 0) {
                this._panMain.LstPanelli.Reverse();
            }

            foreach (Pannello panCurr in this._panMain.LstPanelli) {
                EsecuzioneTagliLongitudinali(panCurr);
                if (this._gestError.NumError != 0) {
                    return;
                }
                // When the pre-cut pass exists, it has already used and removed the vertical Solco
                // entries of each panel except the last. In that case this step is skipped for
                // every panel.
                if (!this._esistenzaPreTagli) {
                    EsecuzioneSolchiVerticaliNelPannello(panCurr);
                }
                if (this._gestError.NumError != 0) {
                    return;
                }

                // Each InsiemePileStrisce gets its transverse pass first. Its Elemento entries are
                // then grouped into sets for Z passes, and each of those into ElementoZ sets for W
                // passes. Passes are therefore added parent before child.
                System.Collections.Generic.List<InsiemePileStrisce> insPileStrisce = EstraiElencoOttimizzatoStrisce(panCurr);
                if (this._gestError.NumError != 0) {
                    return;
                }
                foreach (InsiemePileStrisce insPileStrisceCurr in insPileStrisce) {
                    EsecuzioneTagliTrasversali(insPileStrisceCurr);
                    if (this._gestError.NumError != 0) {
                        return;
                    }

                    System.Collections.Generic.List<InsiemePileElementi> insPileElementi = EstraiElencoOttimizzatoElementi(insPileStrisceCurr);
                    if (this._gestError.NumError != 0) {
                        return;
                    }
                    foreach (InsiemePileElementi insPileElementiCurr in insPileElementi) {
                        EsecuzioneTagliZ(insPileElementiCurr);
                        if (this._gestError.NumError != 0) {
                            return;
                        }

                        System.Collections.Generic.List<InsiemePileElementiZ> insPileElementiZ = EstraiElencoOttimizzatoElementiZ(insPileElementiCurr);
                        if (this._gestError.NumError != 0) {
                            return;
                        }
                        foreach (InsiemePileElementiZ insPileElementiZCurr in insPileElementiZ) {
                            EsecuzioneTagliW(insPileElementiZCurr);
                            if (this._gestError.NumError != 0) {
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each Sequenza, rows are appended in this order: its CompilaPrelievo row, which
        /// receives the rows produced so far, then the CompilaInfoPezziPrelevati rows, the
        /// CompilaTagli rows and the CompilaEspulsione row. The end-of-program row follows. The
        /// header is built last, from the complete list, and inserted at index 0 so it comes out
        /// first. Compila does not clear the lists, so a second call without a new Elabora appends
        /// everything again.
        /// </summary>
        internal void Compila() {
            foreach (Sequenza s in this._lstSequenze) {
                this._lstRowsOut.Add(s.CompilaPrelievo(this._lstRowsOut));

                foreach (RowProgrOut r in s.CompilaInfoPezziPrelevati()) {
                    this._lstRowsOut.Add(r);
                }

                foreach (RowProgrOut r in s.CompilaTagli()) {
                    this._lstRowsOut.Add(r);
                }

                this._lstRowsOut.Add(s.CompilaEspulsione());
            }
            this._lstRowsOut.Add(this._panMain.CompilaFineProgramma());
            this._lstRowsOut.Insert(0, this._panMain.CompilaHeaderProgramma(this._tecnoMacc, this._lstRowsOut));
            // String forms are made only after the header insertion, so LstRowsOutStr has the same
            // order as LstRowsOut.
            foreach (RowProgrOut rout in this._lstRowsOut) {
                this._lstRowsOutStr.Add(rout.ToString());
            }
        }

        /// <summary>
        /// Writes every Compila string on its own line, then AssemblyVersion as the final line.
        /// FileMode.Create replaces any existing file at the Inizializza path. Any exception during
        /// open or write becomes ERR_MXOUT_WRITE. The finally block closes the writer and stream
        /// whether or not the write succeeded.
        /// </summary>
        internal void ScriviFileSuDisco(string AssemblyVersion) {
            FileStream fs = null;
            StreamWriter sw = null;
            try {
                fs = File.Open(this._fullNameProgrTXN, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                sw = new StreamWriter(fs);
                foreach (string s in this._lstRowsOutStr) {
                    sw.WriteLine(s);
                }
                sw.WriteLine(AssemblyVersion);
            } catch {
                this._gestError.SetErrMessage(OptiErrors.ERR_MXOUT_WRITE);
            } finally {
                if (sw != null) {
                    sw.Close();
                }
                if (fs != null) {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Empties the three lists so a new Elabora starts from nothing. It then builds the .Txn
        /// path from the PrinefenIni report directory and the input program name without its
        /// extension; an input ending in Job1.xyz gives Job1.Txn in that directory. An existing
        /// file there is deleted. Exceptions from these steps are caught and ignored.
        /// </summary>
        private void Inizializza() {
            this._lstSequenze.Clear();
            this._lstRowsOut.Clear();
            this._lstRowsOutStr.Clear();
            try {
                string strNomeFileProgr = Path.GetFileNameWithoutExtension(this._progrLoad.FullNameProgr);
                this._fullNameProgrTXN = Path.Combine(PrinefenIni.GetDirReport(), strNomeFileProgr + ".Txn");
                if (File.Exists(this._fullNameProgrTXN)) {
                    File.Delete(this._fullNameProgrTXN);
                }
            } catch {
            }
        }

        /// <summary>
        /// Checks the tree top-down, giving each node its direct parent. The main panel is checked
        /// against the machine, each Pannello against the main panel, each Striscia against its
        /// Pannello, and so on down to ElementoW against its ElementoZ. The walk ends at the first
        /// error, so later nodes are not checked.
        /// </summary>
        private void VerificaDati() {
            this._panMain.VerificaDati(this._gestError, this._tecnoMacc);
            if (this._gestError.NumError != 0) {
                return;
            }
            foreach (Pannello p in this._panMain.LstPanelli) {
                p.VerificaDati(this._gestError, this._panMain);
                if (this._gestError.NumError != 0) {
                    return;
                }
                foreach (Striscia s in p.LstStrisce) {
                    s.VerificaDati(this._gestError, p);
                    if (this._gestError.NumError != 0) {
                        return;
                    }
                    foreach (Elemento el in s.LstElementi) {
                        el.VerificaDati(this._gestError, s);
                        if (this._gestError.NumError != 0) {
                            return;
                        }
                        foreach (ElementoZ elZ in el.LstElementiZ) {
                            elZ.VerificaDati(this._gestError, el);
                            if (this._gestError.NumError != 0) {
                                return;
                            }
                            foreach (ElementoW elW in elZ.LstElementiW) {
                                elW.VerificaDati(this._gestError, elZ);
                                if (this._gestError.NumError != 0) {
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks every node, in the same top-down order, to prepare its Solco data from the Lama and
        /// the main panel. Unlike VerificaDati, nodes return a code instead of writing to
        /// OptiErrors. Any code above 0 is recorded with that node's ID and ends the walk.
        /// </summary>
        private void ElaboraSolchi() {
            int er = 0;
            foreach (Pannello p in this._panMain.LstPanelli) {
                er = p.ElaboraSolchi(this._tecnoMacc.Lama, this._panMain);
                if (er > 0) {
                    this._gestError.SetErrMessage(er, p.ID);
                    return;
                }
                foreach (Striscia s in p.LstStrisce) {
                    er = s.ElaboraSolchi(this._tecnoMacc.Lama, this._panMain);
                    if (er > 0) {
                        this._gestError.SetErrMessage(er, s.ID);
                        return;
                    }
                    foreach (Elemento el in s.LstElementi) {
                        er = el.ElaboraSolchi(this._tecnoMacc.Lama, this._panMain);
                        if (er > 0) {
                            this._gestError.SetErrMessage(er, el.ID);
                            return;
                        }
                        foreach (ElementoZ elZ in el.LstElementiZ) {
                            er = elZ.ElaboraSolchi(this._tecnoMacc.Lama, this._panMain);
                            if (er > 0) {
                                this._gestError.SetErrMessage(er, elZ.ID);
                                return;
                            }
                            foreach (ElementoW elW in elZ.LstElementiW) {
                                er = elW.ElaboraSolchi(this._tecnoMacc.Lama, this._panMain);
                                if (er > 0) {
                                    this._gestError.SetErrMessage(er, elW.ID);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same walk and error rule as ElaboraSolchi, for each node's ElaboraFinestre step. It runs
        /// only after every node's Solco data has been prepared.
        /// </summary>
        private void ElaboraFinestre() {
            int er = 0;
            foreach (Pannello p in this._panMain.LstPanelli) {
                er = p.ElaboraFinestre(this._tecnoMacc.Lama, this._panMain);
                if (er > 0) {
                    this._gestError.SetErrMessage(er, p.ID);
                    return;
                }
                foreach (Striscia s in p.LstStrisce) {
                    er = s.ElaboraFinestre(this._tecnoMacc.Lama, this._panMain);
                    if (er > 0) {
                        this._gestError.SetErrMessage(er, s.ID);
                        return;
                    }
                    foreach (Elemento el in s.LstElementi) {
                        er = el.ElaboraFinestre(this._tecnoMacc.Lama, this._panMain);
                        if (er > 0) {
                            this._gestError.SetErrMessage(er, el.ID);
                            return;
                        }
                        foreach (ElementoZ elZ in el.LstElementiZ) {
                            er = elZ.ElaboraFinestre(this._tecnoMacc.Lama, this._panMain);
                            if (er > 0) {
                                this._gestError.SetErrMessage(er, elZ.ID);
                                return;
                            }
                            foreach (ElementoW elW in elZ.LstElementiW) {
                                er = elW.ElaboraFinestre(this._tecnoMacc.Lama, this._panMain);
                                if (er > 0) {
                                    this._gestError.SetErrMessage(er, elW.ID);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls OrdinaSolchi on every node. It returns nothing, so no error check follows. It runs
        /// after Solco preparation and before any pass reads Solco lists.
        /// </summary>
        private void OrdinaSolchi() {
            foreach (Pannello p in this._panMain.LstPanelli) {
                p.OrdinaSolchi();
                foreach (Striscia s in p.LstStrisce) {
                    s.OrdinaSolchi();
                    foreach (Elemento el in s.LstElementi) {
                        el.OrdinaSolchi();
                        foreach (ElementoZ elZ in el.LstElementiZ) {
                            elZ.OrdinaSolchi();
                            foreach (ElementoW elW in elZ.LstElementiW) {
                                elW.OrdinaSolchi();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one Sequenza on the whole main panel, but only when VerificaEsistenzaPreTagli is
        /// true. The position yNew starts at the main panel DimY and moves down. First comes an
        /// optional RifiloPreTaglio trim. Then, for each panel except the last, its vertical Solco
        /// entries are placed and a SetTaglio removes that panel's DimY plus Lama.Spessore. Every
        /// position is passed to Spintore.VerificaLimiti before it is used, and a code above 0 ends
        /// the method.
        /// </summary>
        private void EsecuzionePreTagli() {
            Pannello panRif, panCurr;
            double yNew = 0.0d;
            double yOld = 0.0d;
            double yOldTmp = 0.0d;
            bool existInterrotto = false;
            int er = 0;
            this._esistenzaPreTagli = this._panMain.VerificaEsistenzaPreTagli();
            if (this._esistenzaPreTagli) {
                this._panMain.SetRotation(true);
                Sequenza seq = new Sequenza(this._tecnoMacc);

                seq.AddLoadPiece(this._panMain, 0, "0");
                seq.SetLoadProperties(true);

                // Worked numbers: main DimY 2000, RifiloPreTaglio 10, Spessore 4, first panel DimY
                // 600. The trim SetTaglio is at 1990, and that panel's SetTaglio at 1990 - 604 =
                // 1386. yOldTmp always holds the previous SetTaglio position and is passed along
                // with the new one.
                yNew = this._panMain.DimY;
                yOldTmp = yNew;
                // The trim step is added only for a positive trim. Its amount is passed as the
                // last SetTaglio argument, where ordinary cuts pass 0.
                if (this._panMain.RifiloPreTaglio > 0.0d) {
                    yNew -= this._panMain.RifiloPreTaglio;
                    er = this._tecnoMacc.Spintore.VerificaLimiti(yNew);
                    if (er > 0) {
                        this._gestError.SetErrMessage(er, this._panMain.ID);
                        return;
                    }
                    seq.SetTaglio(yNew, yOldTmp, this._panMain.SpessPacco, this._panMain.RifiloPreTaglio);
                    yOldTmp = yNew;
                }
                // Starts at 1 because each iteration handles panel i-1, so the last panel never
                // gets its own SetTaglio here. With a single panel the body never runs, and the
                // Sequenza holds only the load and the optional trim.
                for (int i = 1; i < this._panMain.LstPanelli.Count; i++) {
                    panRif = this._panMain.LstPanelli[i - 1];
                    List<Solco> lstSolchi = panRif.GetSolchiVerticali();
                    foreach (Solco s in lstSolchi) {
                        if (s.IsInterrotto) {
                            existInterrotto = true;
                        }
                        // A Solco is placed QuotaBaseTaglio plus one Lama.Spessore below the
                        // current yNew. With yNew 1990, QuotaBaseTaglio 300 and Spessore 4, that
                        // is 1686. SetSolco also receives yOldTmp, the last SetTaglio position.
                        yOld = yNew - (s.QuotaBaseTaglio + this._tecnoMacc.Lama.Spessore);
                        er = this._tecnoMacc.Spintore.VerificaLimiti(yOld);
                        if (er > 0) {
                            this._gestError.SetErrMessage(er, panRif.ID);
                            return;
                        }
                        seq.SetSolco(s, yOld, yOldTmp);
                        // Removing the Solco from the panel's own list keeps later passes on this
                        // panel from handling it again.
                        panRif.LstSolchi.Remove(s);
                    }
                    // Moves past the panel just handled plus the Lama kerf. The next panel's Solco
                    // positions and cut are measured from this new value.
                    yNew -= (panRif.DimY + this._tecnoMacc.Lama.Spessore);
                    er = this._tecnoMacc.Spintore.VerificaLimiti(yNew);
                    if (er > 0) {
                        this._gestError.SetErrMessage(er, panRif.ID);
                        return;
                    }
                    seq.SetTaglio(yNew, yOldTmp, this._panMain.SpessPacco, 0.0d);
                    yOldTmp = yNew;

                    seq.AddUnloadPiece(panRif);
                    // After the last cut, the final panel is what remains. It is unloaded here
                    // only if it still has Striscia or Solco entries; otherwise this pass unloads
                    // nothing for it.
                    if (i == this._panMain.LstPanelli.Count - 1) {
                        panCurr = this._panMain.LstPanelli[i];
                        if (panCurr.LstStrisce.Count + panCurr.LstSolchi.Count > 0) {
                            seq.AddUnloadPiece(panCurr);
                        }
                    }
                }
                // IndividuaLatoAccostamento gets false as its first argument, plus whether any
                // Solco handled in this pass was IsInterrotto.
                seq.IndividuaLatoAccostamento(false, existInterrotto);
                this._lstSequenze.Add(seq);
            }
        }

        /// <summary>
        /// Builds the pass that cuts one panel into its Striscia entries, using the same downward y
        /// walk as the pre-cut pass. It places the panel's horizontal Solco entries. Then, for each
        /// Striscia, it places that Striscia's own horizontal Solco entries and adds a SetTaglio at
        /// yNew minus (DimY + Spessore), then unloads that Striscia. No Sequenza is added when the
        /// panel has neither Striscia entries nor horizontal Solco entries.
        /// </summary>
        private void EsecuzioneTagliLongitudinali(Pannello PanCurr) {

            Striscia striCurr = null;
            double yNew = 0.0d;
            double yOld = 0.0d;
            double yOldTmp = 0.0d;
            bool existInterrotto = false;
            bool rifilato = false;
            int er = 0;
            // A panel whose only Striscia matches it in both DimX and DimY, within
            // ConstGen.SCARTO, needs no longitudinal pass, so the method returns without adding
            // anything.
            if (PanCurr.LstStrisce.Count == 1 && Math.Abs(PanCurr.LstStrisce[0].DimX - PanCurr.DimX) < ConstGen.SCARTO && Math.Abs(PanCurr.LstStrisce[0].DimY - PanCurr.DimY) < ConstGen.SCARTO) {
                return;
            }

            List<Solco> lstSolchi = PanCurr.GetSolchiOrizzontali();
            if (PanCurr.LstStrisce.Count + lstSolchi.Count > 0) {
                // The load here is unrotated, while the pre-cut, vertical Solco and Striscia
                // grouping steps call SetRotation(true).
                PanCurr.SetRotation(false);
                Sequenza seq = new Sequenza(this._tecnoMacc);
                seq.AddLoadPiece(PanCurr, 0, "0");
                seq.SetLoadProperties(this._esistenzaPreTagli);

                yNew = PanCurr.DimY;
                yOldTmp = yNew;
                // Trim rule when RifiloTaglioLong is positive. With pre-cuts, a panel whose parsed
                // _iD is below the panel count is trimmed only if it has Striscia entries. Without
                // pre-cuts, or when the parsed _iD is not below the count, the panel is always
                // trimmed. For example, with three panels whose _iD values are 1, 2 and 3 and
                // pre-cuts present, panels 1 and 2 need Striscia entries to be trimmed and panel 3
                // does not.
                if (this._panMain.RifiloTaglioLong > 0.0d) {
                    if (this._esistenzaPreTagli && int.Parse(PanCurr._iD) < this._panMain.LstPanelli.Count) {
                        if (PanCurr.LstStrisce.Count > 0) {
                            rifilato = true;
                        }
                    } else {
                        rifilato = true;
                    }
                }
                if (rifilato) {
                    yNew -= this._panMain.RifiloTaglioLong;
                    er = this._tecnoMacc.Spintore.VerificaLimiti(yNew);
                    if (er > 0) {
                        this._gestError.SetErrMessage(er, PanCurr.ID);
                        return;
                    }
                    seq.SetTaglio(yNew, yOldTmp, this._panMain.SpessPacco, this._panMain.RifiloTaglioLong);
                    yOldTmp = yNew;
                }

                yOld = yNew;
                foreach (Solco s in lstSolchi) {
                    if (s.IsInterrotto) {
                        existInterrotto = true;
                    }
                    // Panel-level Solco positions are all measured from yNew after the trim,
                    // because yNew does not change inside this loop.
                    yOld = yNew - (s.QuotaBaseTaglio + this._tecnoMacc.Lama.Spessore);
                    er = this._tecnoMacc.Spintore.VerificaLimiti(yOld);
                    if (er > 0) {
                        this._gestError.SetErrMessage(er, PanCurr.ID);
                        return;
                    }
                    seq.SetSolco(s, yOld, yOldTmp);
                    PanCurr.LstSolchi.Remove(s);
                }
                // A panel with horizontal Solco entries but no Striscia is unloaded whole once its
                // Solco steps are done.
                if (lstSolchi.Count > 0 && PanCurr.LstStrisce.Count == 0) {
                    seq.AddUnloadPiece(PanCurr);
                }

                // Worked numbers: DimY 1000, RifiloTaglioLong 5, Spessore 4, Striscia DimY 300
                // then 200. The trim is at 995, the first Striscia SetTaglio at 995 - 304 = 691,
                // and the second at 691 - 204 = 487. Each Striscia's Solco entries are measured
                // from yNew before its own SetTaglio.
                for (int i = 0; i < PanCurr.LstStrisce.Count; i++) {
                    striCurr = PanCurr.LstStrisce[i];
                    List<Solco> lstSolchiStri = striCurr.GetSolchiOrizzontali();
                    foreach (Solco s in lstSolchiStri) {
                        if (s.IsInterrotto) {
                            existInterrotto = true;
                        }
                        yOld = yNew - (s.QuotaBaseTaglio + this._tecnoMacc.Lama.Spessore);
                        er = this._tecnoMacc.Spintore.VerificaLimiti(yOld);
                        if (er > 0) {
                            this._gestError.SetErrMessage(er, striCurr.ID);
                            return;
                        }
                        seq.SetSolco(s, yOld, yOldTmp);
                        striCurr.LstSolchi.Remove(s);
                    }
                    yNew -= (striCurr.DimY + this._tecnoMacc.Lama.Spessore);
                    er = this._tecnoMacc.Spintore.VerificaLimiti(yNew);
                    if (er > 0) {
                        this._gestError.SetErrMessage(er, striCurr.ID);
                        return;
                    }
                    seq.SetTaglio(yNew, yOldTmp, this._panMain.SpessPacco, 0.0d);
                    yOldTmp = yNew;

                    seq.AddUnloadPiece(striCurr);
                }
                // Unlike the other passes, this one passes the main panel's ProgrTagliRipetuti as
                // the first IndividuaLatoAccostamento argument.
                seq.IndividuaLatoAccostamento(this._panMain.ProgrTagliRipetuti, existInterrotto);

                this._lstSequenze.Add(seq);
            }
        }

        /// <summary>
        /// Adds a pass only for a panel that has vertical Solco entries. The load is rotated, with
        /// an optional RifiloTaglioTrasv trim. Every vertical Solco is positioned from the trimmed
        /// yNew and removed from the panel's list. The panel is unloaded here only if it has no
        /// Striscia entries; otherwise it stays for the Striscia passes that follow.
        /// </summary>
        private void EsecuzioneSolchiVerticaliNelPannello(Pannello PanCurr) {
            double yNew = 0.0d;
            double yOld = 0.0d;
            double yOldTmp = 0.0d;
            bool existInterrotto = false;
            int er = 0;
            List<Solco> lstSolchi = PanCurr.GetSolchiVerticali();
            if (lstSolchi.Count > 0) {
                PanCurr.SetRotation(true);
                Sequenza seq = new Sequenza(this._tecnoMacc);
                seq.AddLoadPiece(PanCurr, 0, "0");
                seq.SetLoadProperties(true);

                yNew = PanCurr.DimY;
                yOldTmp = yNew;
                if (this._panMain.RifiloTaglioTrasv > 0.0d) {
                    yNew -= this._panMain.RifiloTaglioTrasv;
                    er = this._tecnoMacc.Spintore.VerificaLimiti(yNew);
                    if (er > 0) {
                        this._gestError.SetErrMessage(er, PanCurr.ID);
                        return;
                    }
                    seq.SetTaglio(yNew, yOldTmp, this._panMain.SpessPacco, this._panMain.RifiloTaglioTrasv);
                    yOldTmp = yNew;
                }

                yOld = yNew;
                foreach (Solco s in lstSolchi) {
                    if (s.IsInterrotto) {
                        existInterrotto = true;
                    }
                    yOld = yNew - (s.QuotaBaseTaglio + this._tecnoMacc.Lama.Spessore);
                    er = this._tecnoMacc.Spintore.VerificaLimiti(yOld);
                    if (er > 0) {
                        this._gestError.SetErrMessage(er, PanCurr.ID);
                        return;
                    }
                    seq.SetSolco(s, yOld, yOldTmp);
                    PanCurr.LstSolchi.Remove(s);
                }
                if (lstSolchi.Count > 0 && PanCurr.LstStrisce.Count == 0) {
                    seq.AddUnloadPiece(PanCurr);
                }
                seq.IndividuaLatoAccostamento(false, existInterrotto);

                this._lstSequenze.Add(seq);
            }
        }

        /// <summary>
        /// Builds one pass for a whole InsiemePileStrisce. Every Striscia in every PilaStrisce is
        /// loaded, but positions come only from the first Striscia of the first group, and each
        /// SetTaglio applies to the whole load. For Elemento index i, the i-th Elemento of every
        /// loaded Striscia is unloaded. Every loaded Striscia must therefore have at least as many
        /// Elemento entries as the reference one.
        /// </summary>
        private void EsecuzioneTagliTrasversali(InsiemePileStrisce ElencoPileStrisceCurr) {
            PilaStrisce pilaStrisceCurr;
            string prevIdAction = string.Empty;
            double yNew = 0.0d;
            double yOld, yOldTmp;
            Striscia striCurr = null;
            Elemento elCurr = null;
            int er = 0;
            // Thickness passed to every SetTaglio of this pass: SpessPacco times the set's
            // NumFile, e.g. NumFile 3 and SpessPacco 18 give 54.
            double spess = ElencoPileStrisceCurr.NumFile * this._panMain.SpessPacco;
            // Sequenza programma
            Sequenza seq = new Sequenza(this._tecnoMacc);
            for (int i = 0; i < ElencoPileStrisceCurr.Count; i++) {
                pilaStrisceCurr = ElencoPileStrisceCurr[i];
                // Each piece is loaded with its index j inside its group. In the first group the
                // previous ID is "0"; later groups use the ID of the piece at index j in the group
                // before. So each group is read up to the NumFile count, and the earlier group
                // must be at least that long.
                for (int j = 0; j < pilaStrisceCurr.NumFile; j++) {
                    if (i == 0) {
                        prevIdAction = "0";
                    } else {
                        prevIdAction = ElencoPileStrisceCurr[i - 1][j].ID;
                    }
                    seq.AddLoadPiece(pilaStrisceCurr[j], j, prevIdAction);
                }
            }
            seq.SetLoadProperties(true);

            // Reference Striscia: its DimY, Solco entries and Elemento list drive every position
            // in this pass.
            striCurr = ElencoPileStrisceCurr[0][0];
            yNew = striCurr.DimY;
            yOldTmp = yNew;
            if (this._panMain.RifiloTaglioTrasv > 0.0d) {
                yNew -= this._panMain.RifiloTaglioTrasv;
                er = this._tecnoMacc.Spintore.VerificaLimiti(yNew);
                if (er > 0) {
                    this._gestError.SetErrMessage(er, striCurr.ID);
                    return;
                }
                seq.SetTaglio(yNew, yOldTmp, spess, this._panMain.RifiloTaglioTrasv);
                yOldTmp = yNew;
            }

            List<Solco> lstSolchi = striCurr.GetSolchiVerticali();
            foreach (Solco s in lstSolchi) {
                yOld = yNew - (s.QuotaBaseTaglio + this._tecnoMacc.Lama.Spessore);
                er = this._tecnoMacc.Spintore.VerificaLimiti(yOld);
                if (er > 0) {
                    this._gestError.SetErrMessage(er, striCurr.ID);
                    return;
                }
                seq.SetSolco(s, yOld, yOldTmp);
                striCurr.LstSolchi.Remove(s);
            }
            // A reference with vertical Solco entries but no Elemento is unloaded after its Solco
            // steps. In that case the loop below adds no SetTaglio.
            if (lstSolchi.Count > 0 && striCurr.LstElementi.Count == 0) {
                seq.AddUnloadPiece(striCurr);
            }

            for (int i = 0; i < striCurr.LstElementi.Count; i++) {
                elCurr = striCurr.LstElementi[i];
                List<Solco> lstSolchiEl = elCurr.GetSolchiVerticali();
                foreach (Solco s in lstSolchiEl) {
                    yOld = yNew - (s.QuotaBaseTaglio + this._tecnoMacc.Lama.Spessore);
                    er = this._tecnoMacc.Spintore.VerificaLimiti(yOld);
                    if (er > 0) {
                        this._gestError.SetErrMessage(er, elCurr.ID);
                        return;
                    }
                    seq.SetSolco(s, yOld, yOldTmp);
                    elCurr.LstSolchi.Remove(s);
                }
                // Worked numbers: Striscia DimY 800, RifiloTaglioTrasv 0, Spessore 4, Elemento
                // DimY 250 and 300. The SetTaglio steps land at 546 and 242, and each Elemento's
                // Solco entries are measured from yNew before its own cut.
                yNew -= (elCurr.DimY + this._tecnoMacc.Lama.Spessore);
                er = this._tecnoMacc.Spintore.VerificaLimiti(yNew);
                if (er > 0) {
                    this._gestError.SetErrMessage(er, elCurr.ID);
                    return;
                }
                seq.SetTaglio(yNew, yOldTmp, spess, 0.0d);
                yOldTmp = yNew;

                // Each SetTaglio frees one Elemento from every loaded Striscia, so the same index
                // i is unloaded from all of them.
                for (int j = 0; j < ElencoPileStrisceCurr.Count; j++) {
                    pilaStrisceCurr = ElencoPileStrisceCurr[j];
                    for (int k = 0; k < pilaStrisceCurr.NumFile; k++) {
                        Striscia striPila = pilaStrisceCurr[k];
                        seq.AddUnloadPiece(striPila.LstElementi[i]);
                    }
                }
            }
            this._lstSequenze.Add(seq);
        }

        /// <summary>
        /// The same scheme as the transverse pass, one level down. Every Elemento of the
        /// InsiemePileElementi is loaded, and positions come from the first Elemento. Its
        /// horizontal Solco entries are placed, then its ElementoZ entries are cut off one by one.
        /// Each cut unloads the i-th ElementoZ of every loaded Elemento, so each of those must have
        /// at least as many ElementoZ entries as the reference. Loading here reads each group up to
        /// its Count.
        /// </summary>
        private void EsecuzioneTagliZ(InsiemePileElementi ElencoPileElementiCurr) {
            PilaElementi pilElementiCurr;
            string prevIdAction = string.Empty;
            double yNew = 0.0d;
            double yOld, yOldTmp;
            Elemento elCurr = null;
            ElementoZ elZCurr = null;
            int er = 0;
            double spess = ElencoPileElementiCurr.NumFile * this._panMain.SpessPacco;
            // Sequenza programma
            Sequenza seq = new Sequenza(this._tecnoMacc);
            for (int i = 0; i < ElencoPileElementiCurr.Count; i++) {
                pilElementiCurr = ElencoPileElementiCurr[i];
                for (int j = 0; j < pilElementiCurr.Count; j++) {
                    if (i == 0) {
                        prevIdAction = "0";
                    } else {
                        prevIdAction = ElencoPileElementiCurr[i - 1][j].ID;
                    }
                    seq.AddLoadPiece(pilElementiCurr[j], j, prevIdAction);
                }
            }
            seq.SetLoadProperties(true);

            elCurr = ElencoPileElementiCurr[0][0];
            yNew = elCurr.DimY;
            yOldTmp = yNew;
            // The RifiloTaglioZ trim is added only when the reference has ElementoZ entries. An
            // Elemento that only carries Solco entries is not trimmed before them.
            if (this._panMain.RifiloTaglioZ > 0.0d && elCurr.LstElementiZ.Count > 0) {
                yNew -= this._panMain.RifiloTaglioZ;
                er = this._tecnoMacc.Spintore.VerificaLimiti(yNew);
                if (er > 0) {
                    this._gestError.SetErrMessage(er, elCurr.ID);
                    return;
                }
                seq.SetTaglio(yNew, yOldTmp, spess, this._panMain.RifiloTaglioZ);
                yOldTmp = yNew;
            }

            List<Solco> lstSolchi = elCurr.GetSolchiOrizzontali();
            foreach (Solco s in lstSolchi) {
                yOld = yNew - (s.QuotaBaseTaglio + this._tecnoMacc.Lama.Spessore);
                er = this._tecnoMacc.Spintore.VerificaLimiti(yOld);
                if (er > 0) {
                    this._gestError.SetErrMessage(er, elCurr.ID);
                    return;
                }
                seq.SetSolco(s, yOld, yOldTmp);
                elCurr.LstSolchi.Remove(s);
            }
            // An Elemento with horizontal Solco entries but no ElementoZ is unloaded once those
            // steps are done.
            if (lstSolchi.Count > 0 && elCurr.LstElementiZ.Count == 0) {
                seq.AddUnloadPiece(elCurr);
            }

            for (int i = 0; i < elCurr.LstElementiZ.Count; i++) {
                elZCurr = elCurr.LstElementiZ[i];
                List<Solco> lstSolchiZ = elZCurr.GetSolchiOrizzontali();
                foreach (Solco s in lstSolchiZ) {
                    yOld = yNew - (s.QuotaBaseTaglio + this._tecnoMacc.Lama.Spessore);
                    er = this._tecnoMacc.Spintore.VerificaLimiti(yOld);
                    if (er > 0) {
                        this._gestError.SetErrMessage(er, elZCurr.ID);
                        return;
                    }
                    seq.SetSolco(s, yOld, yOldTmp);
                    elZCurr.LstSolchi.Remove(s);
                }
                // As in the other passes, yNew drops by each ElementoZ DimY plus one Spessore. For
                // example, 600 minus (200 + 4) gives 396.
                yNew -= (elZCurr.DimY + this._tecnoMacc.Lama.Spessore);
                er = this._tecnoMacc.Spintore.VerificaLimiti(yNew);
                if (er > 0) {
                    this._gestError.SetErrMessage(er, elZCurr.ID);
                    return;
                }
                seq.SetTaglio(yNew, yOldTmp, spess, 0.0d);
                yOldTmp = yNew;

                for (int j = 0; j < ElencoPileElementiCurr.Count; j++) {
                    pilElementiCurr = ElencoPileElementiCurr[j];
                    for (int k = 0; k < pilElementiCurr.Count; k++) {
                        Elemento elPila = pilElementiCurr[k];
                        seq.AddUnloadPiece(elPila.LstElementiZ[i]);
                    }
                }
            }
            this._lstSequenze.Add(seq);
        }

        /// <summary>
        /// The same scheme one level further down. Every ElementoZ of the set is loaded, and the
        /// reference ElementoZ's vertical Solco entries are placed. Then each ElementoW is cut off,
        /// unloading the i-th ElementoW of every loaded ElementoZ. ElementoW entries get no Solco
        /// step of their own.
        /// </summary>
        private void EsecuzioneTagliW(InsiemePileElementiZ ElencoPileElementiZCurr) {
            PilaElementiZ pilElementiZCurr;
            string prevIdAction = string.Empty;
            double yNew = 0.0d;
            double yOld, yOldTmp;
            ElementoZ elzCurr = null;
            ElementoW elwCurr = null;
            int er = 0;
            double spess = ElencoPileElementiZCurr.NumFile * this._panMain.SpessPacco;
            // Sequenza programma
            Sequenza seq = new Sequenza(this._tecnoMacc);
            for (int i = 0; i < ElencoPileElementiZCurr.Count; i++) {
                pilElementiZCurr = ElencoPileElementiZCurr[i];
                for (int j = 0; j < pilElementiZCurr.Count; j++) {
                    if (i == 0) {
                        prevIdAction = "0";
                    } else {
                        prevIdAction = ElencoPileElementiZCurr[i - 1][j].ID;
                    }
                    seq.AddLoadPiece(pilElementiZCurr[j], j, prevIdAction);
                }
            }
            seq.SetLoadProperties(true);

            elzCurr = ElencoPileElementiZCurr[0][0];
            yNew = elzCurr.DimY;
            yOldTmp = yNew;
            // The trim reuses RifiloTaglioZ and is added only when the reference ElementoZ has
            // ElementoW entries.
            if (this._panMain.RifiloTaglioZ > 0.0d && elzCurr.LstElementiW.Count > 0) {
                yNew -= this._panMain.RifiloTaglioZ;
                er = this._tecnoMacc.Spintore.VerificaLimiti(yNew);
                if (er > 0) {
                    this._gestError.SetErrMessage(er, elzCurr.ID);
                    return;
                }
                seq.SetTaglio(yNew, yOldTmp, spess, this._panMain.RifiloTaglioZ);
                yOldTmp = yNew;
            }

            List<Solco> lstSolchi = elzCurr.GetSolchiVerticali();
            foreach (Solco s in lstSolchi) {
                yOld = yNew - (s.QuotaBaseTaglio + this._tecnoMacc.Lama.Spessore);
                er = this._tecnoMacc.Spintore.VerificaLimiti(yOld);
                if (er > 0) {
                    this._gestError.SetErrMessage(er, elzCurr.ID);
                    return;
                }
                seq.SetSolco(s, yOld, yOldTmp);
                elzCurr.LstSolchi.Remove(s);
            }
            if (lstSolchi.Count > 0 && elzCurr.LstElementiW.Count == 0) {
                seq.AddUnloadPiece(elzCurr);
            }

            for (int i = 0; i < elzCurr.LstElementiW.Count; i++) {
                elwCurr = elzCurr.LstElementiW[i];
                // Worked numbers: ElementoZ DimY 400, no trim, Spessore 4, ElementoW DimY 150 and
                // 100. The SetTaglio steps land at 246 and 142.
                yNew -= (elwCurr.DimY + this._tecnoMacc.Lama.Spessore);
                er = this._tecnoMacc.Spintore.VerificaLimiti(yNew);
                if (er > 0) {
                    this._gestError.SetErrMessage(er, elwCurr.ID);
                    return;
                }
                seq.SetTaglio(yNew, yOldTmp, spess, 0.0d);
                yOldTmp = yNew;

                for (int j = 0; j < ElencoPileElementiZCurr.Count; j++) {
                    pilElementiZCurr = ElencoPileElementiZCurr[j];
                    for (int k = 0; k < pilElementiZCurr.Count; k++) {
                        ElementoZ elzPila = pilElementiZCurr[k];
                        seq.AddUnloadPiece(elzPila.LstElementiW[i]);
                    }
                }
            }
            this._lstSequenze.Add(seq);
        }

        /// <summary>
        /// Groups the panel's Striscia entries into InsiemePileStrisce sets in list order. Each
        /// Striscia not yet marked Executed starts a new set through
        /// IndividuaStrisceSovrapponibili, which marks every Striscia it takes. A later Striscia
        /// already taken is skipped, so each Striscia ends up in only one set. A panel with no
        /// Striscia gives an empty list. On an error the method returns null, and Elabora checks
        /// NumError before using the result.
        /// </summary>
        private List<InsiemePileStrisce> EstraiElencoOttimizzatoStrisce(Pannello PanCurr) {
            List<InsiemePileStrisce> lstInsStrisRet = new List<InsiemePileStrisce>();
            InsiemePileStrisce pss;
            int idx;
            List<Striscia> lstStrisceToExec;
            if (PanCurr.LstStrisce.Count > 0) {
                // Rotation and the optional reversal are set before GetStrisceToExec, so the
                // grouping sees the final order.
                PanCurr.SetRotation(true);
                if (this._panMain.SeqInserStrisce == 0) {
                    PanCurr.LstStrisce.Reverse();
                }
                lstStrisceToExec = PanCurr.GetStrisceToExec();

                foreach (Striscia astrisciaIter in lstStrisceToExec) {
                    if (!astrisciaIter.Executed) {
                        pss = IndividuaStrisceSovrapponibili(lstStrisceToExec, astrisciaIter);
                        if (this._gestError.NumError != 0) {
                            return null;
                        }
                        lstInsStrisRet.Add(pss);
                    }
                }

                // With AbAffiancPanSuTagliTrasv set, each set is tested with MatchAffiancamento
                // against the one after it. On a match, the next set's groups are appended to the
                // current set, the next set is removed, and idx steps back so the enlarged set is
                // compared with its new neighbour. For sets A, B and C that all match, A absorbs
                // B, then A is compared with C and absorbs it, leaving one set.
                if (this._tecnoMacc.AbAffiancPanSuTagliTrasv) {
                    for (idx = 0; idx < lstInsStrisRet.Count - 1; idx++) {
                        InsiemePileStrisce insiemePileStrisceCurr = lstInsStrisRet[idx];
                        InsiemePileStrisce insiemePileStrisceAfterr = lstInsStrisRet[idx + 1];
                        if (insiemePileStrisceCurr.MatchAffiancamento(this._tecnoMacc, insiemePileStrisceAfterr)) {
                            foreach (PilaStrisce pilaStrisce in insiemePileStrisceAfterr) {
                                insiemePileStrisceCurr.Add(pilaStrisce);
                            }
                            lstInsStrisRet.Remove(insiemePileStrisceAfterr);
                            idx--;
                        }
                    }
                }
            }
            return lstInsStrisRet;
        }

        /// <summary>
        /// The same grouping and merging one level down, on the Elemento list collected from every
        /// Striscia of the set. The collected list is reversed when SeqInserStrisce is 0, after an
        /// unrotated SetRotation.
        /// </summary>
        private List<InsiemePileElementi> EstraiElencoOttimizzatoElementi(InsiemePileStrisce InsiemePileStrisceCurr) {
            List<InsiemePileElementi> lstInsElemRet = new List<InsiemePileElementi>();
            InsiemePileElementi ps;
            int idx;
            InsiemePileStrisceCurr.SetRotation(false);
            List<Elemento> lstElementiToExec = InsiemePileStrisceCurr.GetElementiToExec();
            if (this._panMain.SeqInserStrisce == 0) {
                lstElementiToExec.Reverse();
            }

            foreach (Elemento aelementoIter in lstElementiToExec) {
                if (!aelementoIter.Executed) {
                    ps = IndividuaElementiSovrapponibili(lstElementiToExec, aelementoIter);
                    if (this._gestError.NumError != 0) {
                        return null;
                    }
                    lstInsElemRet.Add(ps);
                }
            }

            if (this._tecnoMacc.AbAffiancPanSuTagliTrasv) {
                for (idx = 0; idx < lstInsElemRet.Count - 1; idx++) {
                    InsiemePileElementi insiemePileElementiCurr = lstInsElemRet[idx];
                    InsiemePileElementi insiemePileElementiAfterr = lstInsElemRet[idx + 1];
                    if (insiemePileElementiCurr.MatchAffiancamento(this._tecnoMacc, insiemePileElementiAfterr)) {
                        foreach (PilaElementi pilElementi in insiemePileElementiAfterr) {
                            insiemePileElementiCurr.Add(pilElementi);
                        }
                        lstInsElemRet.Remove(insiemePileElementiAfterr);
                        idx--;
                    }
                }
            }
            return lstInsElemRet;
        }

        /// <summary>
        /// The same grouping and merging for the ElementoZ entries collected from an
        /// InsiemePileElementi, after SetRotation(true) and the optional reversal.
        /// </summary>
        private List<InsiemePileElementiZ> EstraiElencoOttimizzatoElementiZ(InsiemePileElementi InsiemePileElementiCurr) {
            List<InsiemePileElementiZ> lstInsElementiZRet = new List<InsiemePileElementiZ>();
            InsiemePileElementiZ ins;
            int idx;
            InsiemePileElementiCurr.SetRotation(true);
            List<ElementoZ> lstElementiZToExec = InsiemePileElementiCurr.GetElementiZToExec();
            if (this._panMain.SeqInserStrisce == 0) {
                lstElementiZToExec.Reverse();
            }

            foreach (ElementoZ aelementoZIter in lstElementiZToExec) {
                if (!aelementoZIter.Executed) {
                    ins = IndividuaElementiZSovrapponibili(lstElementiZToExec, aelementoZIter);
                    if (this._gestError.NumError != 0) {
                        return null;
                    }
                    lstInsElementiZRet.Add(ins);
                }
            }

            if (this._tecnoMacc.AbAffiancPanSuTagliTrasv) {
                for (idx = 0; idx < lstInsElementiZRet.Count - 1; idx++) {
                    InsiemePileElementiZ insiemePileElementiZCurr = lstInsElementiZRet[idx];
                    InsiemePileElementiZ insiemePileElementiZAfter = lstInsElementiZRet[idx + 1];
                    if (insiemePileElementiZCurr.MatchAffiancamento(this._tecnoMacc, insiemePileElementiZAfter)) {
                        foreach (PilaElementiZ pilElementiZ in insiemePileElementiZAfter) {
                            insiemePileElementiZCurr.Add(pilElementiZ);
                        }
                        lstInsElementiZRet.Remove(insiemePileElementiZAfter);
                        idx--;
                    }
                }
            }
            return lstInsElementiZRet;
        }

        /// <summary>
        /// Takes the reference Striscia plus the unbroken run after it of entries that are not
        /// Executed and are IsEqual to it. The first entry that breaks either rule ends the run.
        /// The run is split into ns PilaStrisce of dimPila entries each, choosing the split that
        /// leaves the fewest entries over. Taken entries are marked Executed. Leftovers stay
        /// unmarked, so the caller's loop starts another set with them.
        /// </summary>
        internal InsiemePileStrisce IndividuaStrisceSovrapponibili(List<Striscia> LstStrisceToExec, Striscia StrisciaRif) {
            int i, j;
            int idxLst = 0;
            int ns = 0;
            int dimPila = 0;
            int ncMin = 0, wMax = 0;
            int nf, nc, nr;
            int nRipMin = int.MaxValue;
            double w = 0;
            List<Striscia> lst = new List<Striscia>();

            lst.Add(StrisciaRif);
            i = LstStrisceToExec.IndexOf(StrisciaRif) + 1;
            for (int k = i; k < LstStrisceToExec.Count; k++) {
                Striscia str = LstStrisceToExec[k];
                if (str.Executed || !str.IsEqual(StrisciaRif)) {
                    break;
                }
                lst.Add(str);
            }
            // wMax is the most entries one PilaStrisce may hold. For example, MaxAltPacco 100 and
            // SpessPacco 18 give truncate(5.55) = 5.
            wMax = (int)Math.Truncate(this._tecnoMacc.MaxAltPacco / this._panMain.SpessPacco);

            // ncMin counts the leading entries that pass IsFixable, where w is the summed DimX of
            // the entries before each one. Without AbAffiancPanSuTagliTrasv the loop stops after
            // the first entry, so ncMin is at most 1. ncMin caps the number of PilaStrisce.
            for (i = 0; i < lst.Count; i++) {
                if (!lst[i].IsFixable(this._tecnoMacc.Spintore, w)) {
                    break;
                }
                ncMin++;
                w += lst[i].DimX;
                if (!this._tecnoMacc.AbAffiancPanSuTagliTrasv) {
                    break;
                }
            }
            // If even the reference fails IsFixable, ERR_DIMXPEZZO is recorded with its ID and
            // null is returned.
            if (ncMin == 0) {
                this._gestError.SetErrMessage(OptiErrors.ERR_DIMXPEZZO, StrisciaRif.ID);
                return null;
            } else {
                // Worked example: 7 entries, ncMin 3, wMax 5. nf 1 gives nc 5 and nr 2. nf 2 gives
                // nc 3 and nr 1. nf 3 gives nc 2 and nr 1, which is not better. The result is 2
                // groups of 3 with one entry left over. On a tie the smaller nf is kept, and nr 0
                // ends the search early.
                for (nf = 1; nf <= ncMin; nf++) {
                    nc = (int)Math.Truncate((double)lst.Count / (double)nf);
                    nc = Math.Min(nc, wMax);
                    nr = lst.Count - (nf * nc);
                    if (nr < nRipMin) {
                        nRipMin = nr;
                        ns = nf;
                        dimPila = nc;
                        if (nr == 0) {
                            break;
                        }
                    }
                }
            }

            // Groups are filled in run order, so the first dimPila entries form the first group,
            // and the loaded pieces follow this order.
            var retInsersPerStrisce = new InsiemePileStrisce();
            for (i = 0; i < ns; i++) {
                PilaStrisce aPilaStrisceCurr = new PilaStrisce();
                for (j = 0; j < dimPila; j++) {
                    aPilaStrisceCurr.Add(lst[idxLst]);
                    lst[idxLst++].Executed = true;
                }
                retInsersPerStrisce.Add(aPilaStrisceCurr);
            }
            return retInsersPerStrisce;
        }

        /// <summary>
        /// The same run collection, wMax and ncMin limits and split search as
        /// IndividuaStrisceSovrapponibili, applied to Elemento entries. The errors and the Executed
        /// marking follow the same rules.
        /// </summary>
        internal InsiemePileElementi IndividuaElementiSovrapponibili(List<Elemento> LstElementiToExec, Elemento ElementoRif) {
            int i, j;
            int idxLst = 0;
            int ns = 0;
            int dimPila = 0;
            int ncMin = 0, wMax = 0;
            int nf, nc, nr;
            int nRipMin = int.MaxValue;
            double w = 0;
            List<Elemento> lst = new List<Elemento>();

            lst.Add(ElementoRif);
            i = LstElementiToExec.IndexOf(ElementoRif) + 1;
            for (int k = i; k < LstElementiToExec.Count; k++) {
                Elemento el = LstElementiToExec[k];
                if (el.Executed || !el.IsEqual(ElementoRif)) {
                    break;
                }
                lst.Add(el);
            }
            wMax = (int)Math.Truncate(this._tecnoMacc.MaxAltPacco / this._panMain.SpessPacco);

            for (i = 0; i < lst.Count; i++) {
                if (!lst[i].IsFixable(this._tecnoMacc.Spintore, w)) {
                    break;
                }
                ncMin++;
                w += lst[i].DimX;
                if (!this._tecnoMacc.AbAffiancPanSuTagliTrasv) {
                    break;
                }
            }
            // A reference Elemento that fails IsFixable even alone records ERR_DIMXPEZZO with its
            // ID and returns null.
            if (ncMin == 0) {
                this._gestError.SetErrMessage(OptiErrors.ERR_DIMXPEZZO, ElementoRif.ID);
                return null;
            } else {
                for (nf = 1; nf <= ncMin; nf++) {
                    nc = (int)Math.Truncate((double)lst.Count / (double)nf);
                    nc = Math.Min(nc, wMax);
                    nr = lst.Count - (nf * nc);
                    if (nr < nRipMin) {
                        nRipMin = nr;
                        ns = nf;
                        dimPila = nc;
                        if (nr == 0) {
                            break;
                        }
                    }
                }
            }

            // With nf 1, ncMin 1, wMax 5 and 3 equal entries, this builds a single group of 3 and
            // marks all three Executed.
            var retInsersPerEl = new InsiemePileElementi();
            for (i = 0; i < ns; i++) {
                PilaElementi aPilaElementiCurr = new PilaElementi();
                for (j = 0; j < dimPila; j++) {
                    aPilaElementiCurr.Add(lst[idxLst]);
                    lst[idxLst++].Executed = true;
                }
                retInsersPerEl.Add(aPilaElementiCurr);
            }
            return retInsersPerEl;
        }

        /// <summary>
        /// The same selection once more, for ElementoZ entries that feed the W passes. The IsEqual
        /// run, IsFixable width sum, wMax cap and fewest-leftover split are all unchanged.
        /// </summary>
        internal InsiemePileElementiZ IndividuaElementiZSovrapponibili(List<ElementoZ> LstElementiZToExec, ElementoZ ElementoZRif) {
            int i, j;
            int idxLst = 0;
            int ns = 0;
            int dimPila = 0;
            int ncMin = 0, wMax = 0;
            int nf, nc, nr;
            int nRipMin = int.MaxValue;
            double w = 0;
            List<ElementoZ> lst = new List<ElementoZ>();

            lst.Add(ElementoZRif);
            i = LstElementiZToExec.IndexOf(ElementoZRif) + 1;
            for (int k = i; k < LstElementiZToExec.Count; k++) {
                ElementoZ elz = LstElementiZToExec[k];
                if (elz.Executed || !elz.IsEqual(ElementoZRif)) {
                    break;
                }
                lst.Add(elz);
            }
            wMax = (int)Math.Truncate(this._tecnoMacc.MaxAltPacco / this._panMain.SpessPacco);

            for (i = 0; i < lst.Count; i++) {
                if (!lst[i].IsFixable(this._tecnoMacc.Spintore, w)) {
                    break;
                }
                ncMin++;
                w += lst[i].DimX;
                if (!this._tecnoMacc.AbAffiancPanSuTagliTrasv) {
                    break;
                }
            }
            // A reference ElementoZ that fails IsFixable even alone records ERR_DIMXPEZZO with its
            // ID and returns null.
            if (ncMin == 0) {
                this._gestError.SetErrMessage(OptiErrors.ERR_DIMXPEZZO, ElementoZRif.ID);
                return null;
            } else {
                for (nf = 1; nf <= ncMin; nf++) {
                    nc = (int)Math.Truncate((double)lst.Count / (double)nf);
                    nc = Math.Min(nc, wMax);
                    nr = lst.Count - (nf * nc);
                    if (nr < nRipMin) {
                        nRipMin = nr;
                        ns = nf;
                        dimPila = nc;
                        if (nr == 0) {
                            break;
                        }
                    }
                }
            }

            // Entries taken here are marked Executed, so EstraiElencoOttimizzatoElementiZ skips
            // them when it moves on to later entries.
            var retInsersPerElZ = new InsiemePileElementiZ();
            for (i = 0; i < ns; i++) {
                PilaElementiZ aPilaElementiZCurr = new PilaElementiZ();
                for (j = 0; j < dimPila; j++) {
                    aPilaElementiZCurr.Add(lst[idxLst]);
                    lst[idxLst++].Executed = true;
                }
                retInsersPerElZ.Add(aPilaElementiZCurr);
            }
            return retInsersPerElZ;
        }
    }
}
