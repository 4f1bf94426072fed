/*
 * Loads a tree of cutting pieces from XML, checks their sizes against their parents, and turns
 * their grooves and windows into blade passes. A PannelloMain holds Pannello panels, which hold
 * Striscia stripes, then Elemento, ElementoZ and ElementoW pieces. Each level reads its own
 * attributes and GROOVE and WINDOW children, and then builds its child pieces. SetRotation travels
 * down the tree and makes DimX and DimY swap, while the raw _dimX and _dimY stay as loaded.
 * Grooves added by ElaboraFinestre go into the same LstSolchi that ElaboraSolchi expands and
 * OrdinaSolchi regroups. The list classes at the end group stripes and elements into stacks and
 * check whether two stripe sets can sit side by side.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace RalneVo.OptiCutter.v2
{
    /// <summary>
    /// Base of every level in the piece tree. It holds the identifier, the rotation and executed
    /// flags, the raw size, and the owned lists of grooves and windows that the shared processing
    /// methods read and change in place.
    /// </summary>
    internal abstract class Pezzo
    {

        // attributi
        internal string _iD;
        /// <summary>
        /// When true, DimX and DimY return the swapped sizes. The raw _dimX and _dimY keep their
        /// loaded values.
        /// </summary>
        internal bool _isRotate;
        /// <summary>
        /// Set through Executed. The GetXToExec filters of the parent classes read it directly to
        /// skip pieces that are already done.
        /// </summary>
        internal bool _executed;
        /// <summary>
        /// Raw width as parsed from XML. ElaboraSolchi and ElaboraFinestre use the raw fields, so
        /// rotation does not affect the groove geometry they compute.
        /// </summary>
        internal double _dimX;
        internal double _dimY;

        /// <summary>
        /// Owned groove list. ElaboraSolchi inserts split passes into it, ElaboraFinestre appends
        /// to it, and OrdinaSolchi refills it. The getter hands out this same instance, so a
        /// caller's changes are seen by the piece.
        /// </summary>
        private List<Solco> _lstSolchi = new List<Solco>();
        /// <summary>
        /// Windows loaded from XML. ElaboraFinestre reads them and turns each one into four
        /// grooves, but never removes them from this list.
        /// </summary>
        private List<Finestra> _lstFinestre = new List<Finestra>();

        // costruttore

        internal Pezzo()
        {
        }

        // metodi
        internal abstract bool IsTerminated
        {
            // Each level reports completion as true when both its child list and its groove list
            // are empty. ElementoW always reports true, and PannelloMain only checks its panels.
            get;
        }

        /// <summary>
        /// Each override reads the node's attributes with TryParse. A value that fails to parse
        /// under the current culture leaves the field at 0, while a missing node or attribute
        /// throws NullReferenceException.
        /// </summary>
        internal abstract void CaricaNodi(XmlNode NodeXML);

        /// <summary>
        /// Overrides store the flag and pass it down to every child, so one call on the root flips
        /// the whole subtree.
        /// </summary>
        internal abstract void SetRotation(Boolean IsRotate);

        internal string ID
        {
            get { return this._iD; }
        }

        internal bool Executed
        {
            get { return this._executed; }
            set { this._executed = value; }
        }

        internal double DimX
        {
            // Example: with _dimX 600 and _dimY 300, DimX is 600 when not rotated and 300 when
            // rotated.
            get { return this._isRotate ? this._dimY : this._dimX; }
        }
        internal double DimY
        {
            get { return this._isRotate ? this._dimX : this._dimY; }
        }

        internal List<Solco> LstSolchi
        {
            get { return this._lstSolchi; }
        }

        internal List<Finestra> LstFinestre
        {
            get { return this._lstFinestre; }
        }

        /// <summary>
        /// Tells whether the pusher clamps can hold this piece when it starts at PosXInit. It looks
        /// for clamps whose centre lies within the piece span [PosXInit, PosXInit + DimX]. Two or
        /// more such clamps are enough. A single clamp must lie near both ends. No clamp means
        /// false.
        /// </summary>
        internal bool IsFixable(TecnoSpintore TecnoSP, double PosXInit)
        {

            double qxInizio = 0;
            double qxFine = 0;

            int indxInizio = -1;
            int indxFine = -1;

            // indxInizio keeps the first matching index and indxFine keeps the last one. Both stay
            // -1 when no clamp centre falls inside the span.
            for (int i = 0; i < TecnoSP.LstPinze.Count; i++)
            {
                // Start and end are both set to the clamp centre, so the test is simply whether
                // the centre lies inside the span, ends included.
                qxInizio = TecnoSP.LstPinze[i].QxCentro;
                qxFine = TecnoSP.LstPinze[i].QxCentro;
                if (qxInizio >= PosXInit
                  && qxFine <= PosXInit + this.DimX)
                {
                    if (indxInizio == -1)
                        indxInizio = i;
                    indxFine = i;
                }

            }

            if (indxInizio >= 0)
            {
                // Two different matching indices mean at least two clamps grip the piece.
                if ((indxFine - indxInizio) > 0)
                    return true;
                else
                {
                    // With one clamp, the clamp must be within 50 of the start and the piece must
                    // not reach more than 110 past it. Example: with start 100 and DimX 150, a
                    // clamp at 140 passes (140 ≤ 150 and 250 − 140 = 110). A clamp at 130 fails,
                    // because 250 − 130 = 120.
                    qxInizio = TecnoSP.LstPinze[indxInizio].QxCentro;
                    qxFine = TecnoSP.LstPinze[indxFine].QxCentro;
                    return (qxInizio <= (PosXInit + 50)
                      && ((PosXInit + this.DimX) - qxFine) <= 110);
                }
            }
            else
                return false;

        }

        /// <summary>
        /// Checks this piece's grooves and splits wide ones into blade-wide passes. It returns 0 on
        /// success, or the first error code. It stops at once on error, so the list can be left
        /// partly formatted or split. The rules are that an ElementoW may have no grooves and that
        /// a stack of more than one sheet may have none either.
        /// </summary>
        internal int ElaboraSolchi(TecnoLama TecnoL, PannelloMain PanMain)
        {

            int numErr = 0;

            Solco solcoCurr = null;

            // Regole per solchi
            if ((this is ElementoW) && LstSolchi.Count > 0)
                return OptiErrors.ERR_ELEMW_SOLCO_FIN; // solchi ammessi solo _dimX > 65

            if ((PanMain.NumRip > 1) && LstSolchi.Count > 0)
                return OptiErrors.ERR_NUMPAN_SOLCO_FIN; // solchi ammessi solo su pacco singolo

            // First pass, over vertical grooves only. Each is formatted from the raw piece size.
            // On a Pannello, or on a Striscia that has no elements, its base is then moved back by
            // the transverse trim.
            foreach (Solco solco in this.LstSolchi)
            {

                solcoCurr = solco;
                if (solcoCurr.IsVertical)
                {
                    // attributi solco-verticale da attrib. pezzo
                    solcoCurr.FormattaSolcoVerticale(this._dimX, this._dimY);
                    if (this is Pannello)
                        solcoCurr.SetQuotaBase(solcoCurr.QuotaBaseTaglio
                            - PanMain.RifiloTaglioTrasv);
                    else if (this is Striscia)
                    {
                        Striscia stripeCurr = (Striscia)this;
                        if (stripeCurr.LstElementi.Count == 0)
                            // striscia solo di solchi verticali
                            solcoCurr.SetQuotaBase(solcoCurr.QuotaBaseTaglio
                                - PanMain.RifiloTaglioTrasv);
                    }
                }

            }

            // The loop is index-based because new passes are inserted right after the current one.
            // The next iteration visits the inserted pass, so it is checked and split again until
            // every pass is blade-wide.
            for (int indx = 0; indx < LstSolchi.Count; indx++)
            {

                solcoCurr = LstSolchi[indx];

                // Depth beyond the blade radius may not pass the blade's position limit.
                if (solcoCurr.Profondita - TecnoL.Radius
                   > TecnoL.LimPos)
                    return OptiErrors.ERR_LAV_LIMPOSZ; // profondità eccessiva

                // gestione solchi "profondi"
                if (solcoCurr.Larghezza - TecnoL.Spessore > ConstGen.SCARTO)
                {
                    Solco solcoToAdd = solcoCurr.Clone();

                    if (TecnoL.Spessore + TecnoL.StepAvSolchi
                        < solcoCurr.Larghezza)
                    {
                        solcoToAdd.SetLarghezza(solcoCurr.Larghezza - TecnoL.StepAvSolchi);
                        solcoToAdd.SetQuotaBase(solcoCurr.QuotaBaseTaglio + TecnoL.StepAvSolchi);
                    }
                    else
                    {
                        solcoToAdd.SetLarghezza(TecnoL.Spessore);
                        solcoToAdd.SetQuotaBase(solcoCurr.QuotaBaseTaglio
                            + solcoCurr.Larghezza - TecnoL.Spessore);
                    }

                    // The clone is inserted before the current groove is shortened, so the clone
                    // was taken with the original width.
                    this.LstSolchi.Insert(indx + 1, solcoToAdd);
                    // accorcio solco
                    solcoCurr.SetLarghezza(TecnoL.Spessore);
                }

                // Entry and exit points are computed only after the width is final. QuotaInit may
                // then not exceed QuotaFin by more than the tolerance.
                solcoCurr.CalcolaPuntiInOut(TecnoL);

                if (solcoCurr.QuotaInit - solcoCurr.QuotaFin > ConstGen.SCARTO)
                    return OptiErrors.ERR_SOLCO_LUNG_NULL; // punti di entarta-uscita-ritrazione non in ordine sequenziale

            } // solchi - for

            return numErr;

        } // ----------- fine ElaboraSolchi ----------

        /// <summary>
        /// Turns each window into four blade-wide grooves appended to LstSolchi: bottom, top, left
        /// and right. It applies the same two rejection rules as ElaboraSolchi and otherwise
        /// returns 0. Windows stay in their list, so each further call appends four more grooves
        /// per window.
        /// </summary>
        internal int ElaboraFinestre(TecnoLama TecnoL, PannelloMain PanMain)
        {

            if ((this is ElementoW) && LstFinestre.Count > 0)
                return OptiErrors.ERR_ELEMW_SOLCO_FIN; // solchi e finestre ammessi solo _dimX > 65

            if ((PanMain.NumRip > 1) && LstFinestre.Count > 0)
                return OptiErrors.ERR_NUMPAN_SOLCO_FIN; // finestre ammesse solo su pacco singolo

            foreach (Finestra finestra in this.LstFinestre)
            {

                // solco orizzontale inferiore
                Solco solcoOrInf = new Solco();
                solcoOrInf.SetSolcoOrizzontaleDaFinestra(
                  TecnoL, finestra);
                this.LstSolchi.Add(solcoOrInf);

                // solco orizzontale superiore
                Solco solcoOrSup = solcoOrInf.Clone();
                // The top groove starts one blade thickness below the window top. Example: with
                // base 100, height 50 and thickness 4, it starts at 146 and ends at 150.
                solcoOrSup.SetQuotaBase(finestra.QuotaBaseTaglio
                    + finestra.Altezza
                    - TecnoL.Spessore);
                this.LstSolchi.Add(solcoOrSup);

                // solco verticale sinistro
                Solco solcoVertSx = new Solco();
                solcoVertSx.SetSolcoVerticaleDaFinestra(TecnoL, finestra,
                  this._dimX);
                // This is the same trim rule that ElaboraSolchi applies to vertical grooves on a
                // Pannello or on a Striscia that has no elements.
                if (this is Pannello)
                    solcoVertSx.SetQuotaBase(solcoVertSx.QuotaBaseTaglio
                        - PanMain.RifiloTaglioTrasv);
                else if (this is Striscia)
                {
                    Striscia stripeCurr = (Striscia)this;
                    if (stripeCurr.LstElementi.Count == 0)
                        // striscia solo di solchi verticali
                        solcoVertSx.SetQuotaBase(solcoVertSx.QuotaBaseTaglio
                            - PanMain.RifiloTaglioTrasv);
                }
                this.LstSolchi.Add(solcoVertSx);

                // solco verticale destro
                Solco solcoVertDx = solcoVertSx.Clone();
                // The right groove starts from the left groove's base after the trim shift, so it
                // inherits that shift. It then moves by the window width (QuotaFin − QuotaInit)
                // minus one blade thickness.
                solcoVertDx.SetQuotaBase(solcoVertSx.QuotaBaseTaglio
                    + finestra.QuotaFin - finestra.QuotaInit
                    - TecnoL.Spessore);
                this.LstSolchi.Add(solcoVertDx);

            } // finestre - foreach

            return 0;

        } // ----------- fine ElaboraFinestre ----------

        /// <summary>
        /// Rebuilds the groove list with all horizontal grooves first and all vertical ones after,
        /// each group sorted by Solco.SortSolchi. It clears and refills the same list instance, so
        /// holders of LstSolchi see the new order.
        /// </summary>
        internal void OrdinaSolchi()
        {

            // solchi orizzontali
            List<Solco> lstSolchiX = GetSolchiOrizzontali();
            lstSolchiX.Sort(new Solco.SortSolchi());

            // solchi verticali
            List<Solco> lstSolchiY = GetSolchiVerticali();
            lstSolchiY.Sort(new Solco.SortSolchi());

            this._lstSolchi.Clear();
            this._lstSolchi.AddRange(lstSolchiX);
            this._lstSolchi.AddRange(lstSolchiY);

        } // ----------- fine OrdinaSolchi ----------


        /// <summary>
        /// Returns a new list, but the Solco objects in it are shared. Editing a groove from the
        /// result changes the piece, while adding to or removing from the result does not.
        /// </summary>
        internal List<Solco> GetSolchiOrizzontali()
        {
            return LstSolchi.FindAll(delegate (Solco delSolco)
            {
                return !delSolco.IsVertical;
            });
        } // --------------------------------

        internal List<Solco> GetSolchiVerticali()
        {
            return LstSolchi.FindAll(delegate (Solco delSolco)
            {
                return delSolco.IsVertical;
            });
        } // --------------------------------




    } // fine Classe Pezzo
    // ===============================================================
    // ===============================================================
    // ===============================================================

    internal class PannelloMain : Pezzo
    {

        // attributi
        private double _spessPan;
        /// <summary>
        /// Pre-cut trim. VerificaDati only requires it and the other trims to be non-negative.
        /// </summary>
        private double _rifPreTaglio;
        private double _rifTaglioTrasv;
        private double _rifTaglioLong;
        private double _rifTaglioZ;
        private double _velTaglio;

        /// <summary>
        /// Count of stacked sheets. CaricaNodi raises a parsed 0 to 1, while negative values stay
        /// and fail in VerificaDati.
        /// </summary>
        private int _numRipPan;
        private short _seqInsStrisce;
        /// <summary>
        /// Any positive value turns on ProgrTagliRipetuti. The raw value also goes into the program
        /// header.
        /// </summary>
        private short _tagliRip;

        private List<Pannello> _lstPanelli = new List<Pannello>();

        // costruttore
        internal PannelloMain()
        {
        }

        internal override bool IsTerminated
        {
            // Only the panel list counts here; the main panel's own grooves are not considered.
            get { return this._lstPanelli.Count == 0; }
        }

        /// <summary>Numero di ripetizioni / fogli in pila</summary>
        internal int NumRip
        {
            get { return this._numRipPan; }
        }

        /// <summary>Spessore totale pacco</summary>
        internal double SpessPacco
        {
            // Thickness of the whole stack. Example: 18 per sheet × 3 sheets = 54, which
            // VerificaDati compares with MaxAltPacco.
            get { return this._spessPan * this._numRipPan; }
        }

        /// <summary>Rifilo pretaglio trasversale</summary>
        internal double RifiloPreTaglio
        {
            get { return this._rifPreTaglio; }
        }

        /// <summary>Rifilo taglio trasversale</summary>
        internal double RifiloTaglioTrasv
        {
            get { return this._rifTaglioTrasv; }
        }

        /// <summary>Rifilo taglio longitudinale</summary>
        internal double RifiloTaglioLong
        {
            get { return this._rifTaglioLong; }
        }

        /// <summary>RifiloTaglioZVerticale</summary>
        internal double RifiloTaglioZ
        {
            get { return this._rifTaglioZ; }
        }

        internal double VelTaglio
        {
            get { return this._velTaglio; }
        }

        /// <summary>Lista dei pannelli</summary>
        internal List<Pannello> LstPanelli
        {
            get { return this._lstPanelli; }
        }

        internal short SeqInserStrisce
        {
            get { return this._seqInsStrisce; }
        }
        internal bool ProgrTagliRipetuti
        {
            get { return this._tagliRip > 0; }
        }

        /// <summary>
        /// Resets the root to ID "0", unrotated and not executed. It then reads the DIM, DIMTRIMS
        /// and DATA child nodes and loads each PANEL child. The panel list is cleared first, so
        /// reloading replaces the old panels instead of adding to them.
        /// </summary>
        internal override void CaricaNodi(XmlNode NodePannello)
        {

            this._executed = false;
            this._iD = "0";
            this._isRotate = false;

            // parte relativa alle misure del pezzo "Pannello"
            this._lstPanelli.Clear();

            XmlNode nodeDimensions = NodePannello.SelectSingleNode("DIM");
            // misure del pezzo "Pannello"
            Double.TryParse(nodeDimensions.Attributes["L"].Value, out this._dimX);
            Double.TryParse(nodeDimensions.Attributes["H"].Value, out this._dimY);
            Double.TryParse(nodeDimensions.Attributes["T"].Value, out this._spessPan);

            nodeDimensions = NodePannello.SelectSingleNode("DIMTRIMS");
            Double.TryParse(nodeDimensions.Attributes["PreCut"].Value, out this._rifPreTaglio);
            Double.TryParse(nodeDimensions.Attributes["LongCut"].Value, out this._rifTaglioLong);
            Double.TryParse(nodeDimensions.Attributes["TransvCut"].Value, out this._rifTaglioTrasv);
            Double.TryParse(nodeDimensions.Attributes["ZCut"].Value, out this._rifTaglioZ);

            XmlNode nodeDati = NodePannello.SelectSingleNode("DATA");

            Int32.TryParse(nodeDati.Attributes["NumRepPan"].Value, out this._numRipPan);
            // Both a failed parse and an explicit 0 end up as 1 sheet.
            if (_numRipPan == 0)
                _numRipPan++;

            Double.TryParse(nodeDati.Attributes["CutSpeed"].Value, out this._velTaglio);

            Int16.TryParse(nodeDati.Attributes["StripesSeq"].Value, out this._seqInsStrisce);
            Int16.TryParse(nodeDati.Attributes["RepCuts"].Value, out this._tagliRip);

            XmlNodeList lstPanels = NodePannello.SelectNodes("PANEL");

            // Each Pannello loads its own grooves, windows and stripes, so this loop builds the
            // whole tree.
            foreach (XmlNode nodoPannello in lstPanels)
            {

                Pannello retPan1 = new Pannello();
                retPan1.CaricaNodi(nodoPannello);

                this._lstPanelli.Add(retPan1);

            }

        } // ---------------------

        internal override void SetRotation(Boolean IsRotate)
        {
            this._isRotate = IsRotate;

            // Rotation passes from panels down to stripes, elements, Z and W pieces.
            foreach (Pannello panCurr in this.LstPanelli)
                panCurr.SetRotation(IsRotate);
        }


        /// <summary>
        /// Runs checks in a fixed order and reports only the first failure through GestError. Sizes
        /// are read through DimX and DimY, so the outcome depends on the current rotation. The
        /// number-of-sheets check is reached only for negative input, since loading turns 0 into 1.
        /// </summary>
        internal void VerificaDati(OptiErrors GestError, TecnoMacchina TecnoMac)
        {
            if (this.DimX <= 0
                || this.DimX > TecnoMac.MaxDimXPan)
            {
                GestError.SetErrMessage(OptiErrors.ERR_DIMX);
                return;
            }
            else if (this.DimY <= 0
                || this.DimY > TecnoMac.MaxDimYPan)
            {
                GestError.SetErrMessage(OptiErrors.ERR_DIMY);
                return;
            }
            else if (this.SpessPacco <= 0
                || this.SpessPacco > TecnoMac.MaxAltPacco)
            {
                GestError.SetErrMessage(OptiErrors.ERR_PACCO_SPESS);
                return;
            }
            else if (this.VelTaglio < TecnoMac.CarroLame.VelMinTaglio)
            {
                GestError.SetErrMessage(OptiErrors.ERR_VELTAGLIO_MIN);
                return;
            }
            else if (this.RifiloPreTaglio < 0)
            {
                GestError.SetErrMessage(OptiErrors.ERR_RIFPRETAGLIO);
                return;
            }
            else if (this.RifiloTaglioLong < 0)
            {
                GestError.SetErrMessage(OptiErrors.ERR_RIFTAGLIOLONG);
                return;
            }
            else if (this.RifiloTaglioTrasv < 0)
            {
                GestError.SetErrMessage(OptiErrors.ERR_RIFTAGLIOTRASV);
                return;
            }
            else if (this.RifiloTaglioZ < 0)
            {
                GestError.SetErrMessage(OptiErrors.ERR_RIFTAGLIOZETA);
                return;
            }
            else if (this._numRipPan <= 0)
            {
                GestError.SetErrMessage(OptiErrors.ERR_NUMPAN);
            }

        } // ---------------------------

        /// <summary>
        /// Resets the rotation of the whole tree to false as a side effect. It then reports whether
        /// the first panel is narrower than the main panel. Only the first panel is examined, and
        /// an empty panel list gives false.
        /// </summary>
        internal bool VerificaEsistenzaPreTagli()
        {

            if (this._lstPanelli.Count > 0)
            {
                Pannello panCurr = this._lstPanelli[0];
                SetRotation(false);
                // Both widths are read after the reset, so they are compared unrotated.
                return panCurr.DimX < this.DimX;
            }
            return false;

        } // ---------------------------

        internal RowProgrOut CompilaFineProgramma()
        {

            RowProgrOut retRowProgram = new RowProgrOut();

            // The end row carries only 32000 in its first long slot; every other slot keeps the
            // RowProgrOut default.
            retRowProgram.longValues[0] = 32000;

            return retRowProgram;

        } // --------------------------------

        internal RowProgrOut CompilaHeaderProgramma(
            TecnoMacchina TecnoMac,
            List<RowProgrOut> LstRowsOut)
        {

            RowProgrOut retRowProgram = new RowProgrOut();

            retRowProgram.longValues[0] = 1;
            // The row count includes the header itself. Example: 20 rows already built gives 21.
            retRowProgram.longValues[1] = LstRowsOut.Count + 1;
            retRowProgram.longValues[2] = this._numRipPan;
            retRowProgram.longValues[3] = this._tagliRip;
            // The raw sizes are used rather than DimX and DimY, so the header ignores rotation.
            // Each value is rounded to 3 decimals.
            retRowProgram.doubleValues[2] = Math.Round(this._dimX, 3);
            retRowProgram.doubleValues[4] = Math.Round(this._dimY, 3);
            retRowProgram.doubleValues[5] = Math.Round(this._spessPan, 3);
            retRowProgram.doubleValues[6] = Math.Round(this._velTaglio, 3);

            return retRowProgram;

        } // --------------------------------

    } // fine Classe PannelloMain
    // ===============================================================
    // ===============================================================
    // ===============================================================

    /// <summary>Classe Pannello</summary>
    internal class Pannello : Pezzo
    {

        // attributi

        private List<Striscia> _lstStrisce = new List<Striscia>();

        // costruttore

        internal Pannello()
        {
        }

        internal override bool IsTerminated
        {
            get
            {
                // Windows are not counted, and stripes count whether or not they are executed.
                return (
                    this._lstStrisce.Count
                    + this.LstSolchi.Count
                    ) == 0;
            }
        }

        internal List<Striscia> LstStrisce
        {
            get { return this._lstStrisce; }
        }
        // ---------------------------------------

        internal override void CaricaNodi(XmlNode NodePannello)
        {

            // A missing ID, L or H attribute throws. Children load in the order grooves, windows,
            // then stripes.
            this._iD = NodePannello.Attributes["ID"].Value;
            Double.TryParse(NodePannello.Attributes["L"].Value, out this._dimX);
            Double.TryParse(NodePannello.Attributes["H"].Value, out this._dimY);

            XmlNodeList lstSolchi = NodePannello.SelectNodes("GROOVE");

            foreach (XmlNode nodeSolco in lstSolchi)
            {

                Solco retSolco1 = new Solco();
                retSolco1.CaricaNodi(nodeSolco);

                this.LstSolchi.Add(retSolco1);

            }

            XmlNodeList lstFinestre = NodePannello.SelectNodes("WINDOW");

            foreach (XmlNode nodoFinestra in lstFinestre)
            {

                Finestra retFin1 = new Finestra();
                retFin1.CaricaNodi(nodoFinestra);

                this.LstFinestre.Add(retFin1);

            }


            XmlNodeList lstPile = NodePannello.SelectNodes("STRIPE");

            foreach (XmlNode nodoStriscia in lstPile)
            {

                Striscia retStrs1 = new Striscia();
                retStrs1.CaricaNodi(nodoStriscia);

                this._lstStrisce.Add(retStrs1);

            }

        } // ----- Pannello.CaricaNodi

        /// <summary>
        /// Passes the flag to every stripe, which passes it on to the elements below.
        /// </summary>
        internal override void SetRotation(Boolean IsRotate)
        {
            this._isRotate = IsRotate;

            foreach (Striscia strsCurr in this.LstStrisce)
                strsCurr.SetRotation(IsRotate);
        }

        // ---------------------------------------
        internal void VerificaDati(OptiErrors GestError, PannelloMain PanIniziale)
        {
            // Checks the ID, then the rotated size against the main panel, then stacking with
            // grooves. Only the first failure is reported, tagged with this ID.
            if (String.IsNullOrEmpty(this._iD))
            {
                GestError.SetErrMessage(OptiErrors.ERR_ID_PANEL_NOTVALID);
                return;
            }
            else if (this.DimX <= 0
                || this.DimX > PanIniziale.DimX)
            {
                GestError.SetErrMessage(OptiErrors.ERR_DIMX, this._iD);
                return;
            }
            else if (this.DimY <= 0
                || this.DimY > PanIniziale.DimY)
            {
                GestError.SetErrMessage(OptiErrors.ERR_DIMY, this._iD);
                return;
            }
            else if (PanIniziale.NumRip > 1
                   && LstSolchi.Count > 0)
            {
                GestError.SetErrMessage(OptiErrors.ERR_NUMPAN_SOLCO_FIN, this._iD);
            }
        } // --------------------

        /// <summary>
        /// Picks the stripes not yet executed that still have an element or a vertical groove. A
        /// stripe with only horizontal grooves is left out.
        /// </summary>
        internal List<Striscia> GetStrisceToExec()
        {
          return LstStrisce.FindAll(delegate (Striscia delStriscia)
                {
                    return !delStriscia._executed && delStriscia.LstElementi.Count + delStriscia.GetSolchiVerticali().Count > 0;
                });
        } // --------------------------------

    } // fine Classe Pannello
    // ===============================================================
    // ===============================================================
    // ===============================================================

    /// <summary>Classe Striscia</summary>
    internal class Striscia : Pezzo
    {

        // attributi
        private List<Elemento> _lstElementi = new List<Elemento>();

        // costruttore
        internal Striscia()
        {
        }

        /// <summary>
        /// Done when it has neither elements nor grooves; windows are ignored.
        /// </summary>
        internal override bool IsTerminated
        {
            get
            {
                return (
                    this._lstElementi.Count
                    + this.LstSolchi.Count
                    ) == 0;
            }
        }

        internal List<Elemento> LstElementi
        {
            get { return this._lstElementi; }
        }

        // -----------------

        internal override void CaricaNodi(XmlNode NodeStriscia)
        {

            // Loads grooves, windows and then ELEMENT children, each Elemento building its own
            // subtree.
            this._iD = NodeStriscia.Attributes["ID"].Value;
            Double.TryParse(NodeStriscia.Attributes["L"].Value, out this._dimX);
            Double.TryParse(NodeStriscia.Attributes["H"].Value, out this._dimY);

            XmlNodeList lstSolchi = NodeStriscia.SelectNodes("GROOVE");

            foreach (XmlNode nodeSolco in lstSolchi)
            {

                Solco retSolco1 = new Solco();
                retSolco1.CaricaNodi(nodeSolco);

                this.LstSolchi.Add(retSolco1);

            }

            XmlNodeList lstFinestre = NodeStriscia.SelectNodes("WINDOW");

            foreach (XmlNode nodoFinestra in lstFinestre)
            {

                Finestra retFin1 = new Finestra();
                retFin1.CaricaNodi(nodoFinestra);

                this.LstFinestre.Add(retFin1);

            }

            XmlNodeList lstElementi = NodeStriscia.SelectNodes("ELEMENT");

            foreach (XmlNode nodoElemento in lstElementi)
            {

                Elemento retElem1 = new Elemento();
                retElem1.CaricaNodi(nodoElemento);

                this._lstElementi.Add(retElem1);

            }
        }

        internal override void SetRotation(Boolean IsRotate)
        {
            this._isRotate = IsRotate;

            foreach (Elemento elemCurr in this.LstElementi)
                elemCurr.SetRotation(IsRotate);
        }

        /// <summary>
        /// Checks the ID and the rotated size against the parent panel and reports the first
        /// failure only.
        /// </summary>
        internal void VerificaDati(OptiErrors GestError, Pannello Panel)
        {
            if (String.IsNullOrEmpty(this._iD))
            {
                GestError.SetErrMessage(OptiErrors.ERR_ID_STRISCIA_NOTVALID);
                return;
            }

            else if (this.DimX <= 0
                || this.DimX > Panel.DimX)
            {
                GestError.SetErrMessage(OptiErrors.ERR_DIMX, this._iD);
                return;
            }
            else if (this.DimY <= 0
                || this.DimY > Panel.DimY)
            {
                GestError.SetErrMessage(OptiErrors.ERR_DIMY, this._iD);
            }

        } // --------------------

        /// <summary>
        /// True only for two different stripes (same ID gives false), with no grooves on either,
        /// the same DimX and DimY within the tolerance, and the same number of elements with
        /// matching DimY at each index. Element widths are not compared, and element order matters.
        /// </summary>
        internal bool IsEqual(Striscia StrsToMatch)
        {
            if (this.ID.Equals(StrsToMatch.ID))
                return false;
            if (this.LstSolchi.Count
                + StrsToMatch.LstSolchi.Count > 0)
                return false;

            if (Math.Abs(this.DimY - StrsToMatch.DimY) > ConstGen.SCARTO)
                return false;
            if (Math.Abs(this.DimX - StrsToMatch.DimX) > ConstGen.SCARTO)
                return false;

            if (this.LstElementi.Count != StrsToMatch.LstElementi.Count)
                return false;

            for (int i = 0; i < this.LstElementi.Count; i++)
                if (Math.Abs(this.LstElementi[i].DimY - StrsToMatch.LstElementi[i].DimY) > ConstGen.SCARTO)
                    return false;

            return true;
        } // --------------

        /// <summary>
        /// Same as IsEqual without the stripe width check. Example: 600×300 and 580×300 stripes
        /// whose elements are 100 and 200 high are similar but not equal.
        /// </summary>
        internal bool IsSimilar(Striscia StrsToMatch)
        {
            if (this.ID.Equals(StrsToMatch.ID))
                return false;
            if (this.LstSolchi.Count
                + StrsToMatch.LstSolchi.Count > 0)
                return false;

            if (Math.Abs(this.DimY - StrsToMatch.DimY) > ConstGen.SCARTO)
                return false;

            if (this.LstElementi.Count != StrsToMatch.LstElementi.Count)
                return false;

            for (int i = 0; i < this.LstElementi.Count; i++)
                if (Math.Abs(this.LstElementi[i].DimY - StrsToMatch.LstElementi[i].DimY) > ConstGen.SCARTO)
                    return false;

            return true;
        } // --------------


        /// <summary>
        /// Elements not yet executed that still have Z pieces or horizontal grooves. Levels
        /// alternate: stripes are selected on vertical grooves, elements on horizontal ones, and Z
        /// pieces on vertical ones.
        /// </summary>
        internal List<Elemento> GetElementiToExec()
        {
            return LstElementi.FindAll(delegate(Elemento delElem)
                {
                  return !delElem._executed
                    && (delElem.LstElementiZ.Count
                        + delElem.GetSolchiOrizzontali().Count > 0);
                });
        } // --------------------------------

    } // fine Classe Striscia
    // ===============================================================
    // ===============================================================
    // ===============================================================

    /// <summary>Classe Elemento</summary>
    internal class Elemento : Pezzo
    {

        // attributi
        private List<ElementoZ> _lstElementiZ = new List<ElementoZ>();

        // costruttore
        internal Elemento()
        {
        }

        internal override bool IsTerminated
        {
            get
            {
                // Done when it has neither Z pieces nor grooves.
                return (this._lstElementiZ.Count
                    + this.LstSolchi.Count) == 0;
            }
        }

        internal List<ElementoZ> LstElementiZ
        {
            get { return this._lstElementiZ; }
        }

        // ------------------------

        internal override void CaricaNodi(XmlNode NodeElemento)
        {
            // Loads grooves, windows and then ELEMENTZ children.
            this._iD = NodeElemento.Attributes["ID"].Value;
            Double.TryParse(NodeElemento.Attributes["L"].Value, out this._dimX);
            Double.TryParse(NodeElemento.Attributes["H"].Value, out this._dimY);

            XmlNodeList lstSolchi = NodeElemento.SelectNodes("GROOVE");

            foreach (XmlNode nodeSolco in lstSolchi)
            {

                Solco retSolco1 = new Solco();
                retSolco1.CaricaNodi(nodeSolco);

                this.LstSolchi.Add(retSolco1);

            }

            XmlNodeList lstFinestre = NodeElemento.SelectNodes("WINDOW");

            foreach (XmlNode nodoFinestra in lstFinestre)
            {

                Finestra retFin1 = new Finestra();
                retFin1.CaricaNodi(nodoFinestra);

                this.LstFinestre.Add(retFin1);

            }

            // altezze taglio "finto" verticale

            XmlNodeList lstAltezzeZ = NodeElemento.SelectNodes("ELEMENTZ");

            foreach (XmlNode nodoElementoZ in lstAltezzeZ)
            {

                ElementoZ retElemZ1 = new ElementoZ();
                retElemZ1.CaricaNodi(nodoElementoZ);

                _lstElementiZ.Add(retElemZ1);

            }
        }

        internal override void SetRotation(Boolean IsRotate)
        {
            this._isRotate = IsRotate;

            foreach (ElementoZ elemZCurr in this.LstElementiZ)
                elemZCurr.SetRotation(IsRotate);
        }

        /// <summary>
        /// Checks the ID and the rotated size against the parent stripe and reports the first
        /// failure only.
        /// </summary>
        internal void VerificaDati(OptiErrors GestError, Striscia StrsCurr)
        {
            if (String.IsNullOrEmpty(this._iD))
            {
                GestError.SetErrMessage(OptiErrors.ERR_ID_ELEMENT_NOTVALID);
                return;
            }
            else if (this.DimX <= 0
                || this.DimX > StrsCurr.DimX)
            {
                GestError.SetErrMessage(OptiErrors.ERR_DIMX, this._iD);
                return;
            }
            else if (this.DimY <= 0
                || this.DimY > StrsCurr.DimY)
            {
                GestError.SetErrMessage(OptiErrors.ERR_DIMY, this._iD);
            }

        } // --------------------

        /// <summary>
        /// Same rules as Striscia.IsEqual, with the Z pieces' DimY compared by index in place of
        /// elements.
        /// </summary>
        internal bool IsEqual(Elemento ElemToMatch)
        {
            if (this.ID.Equals(ElemToMatch.ID))
                return false;
            if (this.LstSolchi.Count
                + ElemToMatch.LstSolchi.Count > 0)
                return false;

            if (Math.Abs(this.DimY - ElemToMatch.DimY) > ConstGen.SCARTO)
                return false;
            if (Math.Abs(this.DimX - ElemToMatch.DimX) > ConstGen.SCARTO)
                return false;

            if (this.LstElementiZ.Count != ElemToMatch.LstElementiZ.Count)
                return false;

            for (int i = 0; i < this.LstElementiZ.Count; i++)
                if (Math.Abs(this.LstElementiZ[i].DimY - ElemToMatch.LstElementiZ[i].DimY) > ConstGen.SCARTO)
                    return false;

            return true;
        } // --------------

        /// <summary>
        /// Like IsEqual but without the DimX check.
        /// </summary>
        internal bool IsSimilar(Elemento ElemToMatch)
        {
            if (this.ID.Equals(ElemToMatch.ID))
                return false;
            if (this.LstSolchi.Count
                + ElemToMatch.LstSolchi.Count > 0)
                return false;

            if (Math.Abs(this.DimY - ElemToMatch.DimY) > ConstGen.SCARTO)
                return false;

            if (this.LstElementiZ.Count != ElemToMatch.LstElementiZ.Count)
                return false;

            for (int i = 0; i < this.LstElementiZ.Count; i++)
                if (Math.Abs(this.LstElementiZ[i].DimY - ElemToMatch.LstElementiZ[i].DimY) > ConstGen.SCARTO)
                    return false;

            return true;
        } // --------------

        /// <summary>
        /// Z pieces not yet executed that still have W pieces or vertical grooves.
        /// </summary>
        internal List<ElementoZ> GetElementiZToExec()
        {
            return LstElementiZ.FindAll(delegate (ElementoZ delElemZ)
                {
                    return !delElemZ._executed
                    && (delElemZ.LstElementiW.Count
                        + delElemZ.GetSolchiVerticali().Count)
                        > 0;
                });
        } // --------------------------------

    } // fine Classe Elemento
    // ===============================================================
    // ===============================================================
    // ===============================================================

    /// <summary>Classe ElementoZ</summary>
    internal class ElementoZ : Pezzo
    {

        // attributi
        private List<ElementoW> _lstElementiW = new List<ElementoW>();

        // costruttore
        internal ElementoZ()
        {
        }

        internal override bool IsTerminated
        {
            get
            {
                // Done when it has neither W pieces nor grooves.
                return (
                    this._lstElementiW.Count
                    + this.LstSolchi.Count
                    ) == 0;
            }
        }

        internal List<ElementoW> LstElementiW
        {
            get { return this._lstElementiW; }
        }
        // --------------------------

        internal override void CaricaNodi(XmlNode NodeElementoZ)
        {
            // Loads grooves, windows and then ELEMENTW children.
            this._iD = NodeElementoZ.Attributes["ID"].Value;
            Double.TryParse(NodeElementoZ.Attributes["L"].Value, out this._dimX);
            Double.TryParse(NodeElementoZ.Attributes["H"].Value, out this._dimY);

            XmlNodeList lstSolchi = NodeElementoZ.SelectNodes("GROOVE");

            foreach (XmlNode nodeSolco in lstSolchi)
            {

                Solco retSolco1 = new Solco();
                retSolco1.CaricaNodi(nodeSolco);

                this.LstSolchi.Add(retSolco1);

            }

            XmlNodeList lstFinestre = NodeElementoZ.SelectNodes("WINDOW");

            foreach (XmlNode nodoFinestra in lstFinestre)
            {

                Finestra retFin1 = new Finestra();
                retFin1.CaricaNodi(nodoFinestra);

                this.LstFinestre.Add(retFin1);

            }

            XmlNodeList lstElementiW = NodeElementoZ.SelectNodes("ELEMENTW");

            foreach (XmlNode nodoElementoW in lstElementiW)
            {

                ElementoW retElemW1 = new ElementoW();
                retElemW1.CaricaNodi(nodoElementoW);

                this._lstElementiW.Add(retElemW1);

            }
        }

        internal override void SetRotation(Boolean IsRotate)
        {
            this._isRotate = IsRotate;

            foreach (ElementoW elemWCurr in this.LstElementiW)
                elemWCurr.SetRotation(IsRotate);
        }

        /// <summary>
        /// Checks the ID and the rotated size against the parent element and reports the first
        /// failure only.
        /// </summary>
        internal void VerificaDati(OptiErrors GestError, Elemento ElemCurr)
        {
            if (String.IsNullOrEmpty(this._iD))
            {
                GestError.SetErrMessage(OptiErrors.ERR_ID_ELEMENTZ_NOTVALID);
                return;
            }
            else if (this.DimX <= 0
                || this.DimX > ElemCurr.DimX)
            {
                GestError.SetErrMessage(OptiErrors.ERR_DIMX, this._iD);
                return;
            }
            else if (this.DimY <= 0
                || this.DimY > ElemCurr.DimY)
            {
                GestError.SetErrMessage(OptiErrors.ERR_DIMY, this._iD);
            }

        } // --------------------


        /// <summary>
        /// Same rules as the other IsEqual methods, comparing the W pieces' DimY by index.
        /// </summary>
        internal bool IsEqual(ElementoZ ElemZToMatch)
        {
            if (this.ID.Equals(ElemZToMatch.ID))
                return false;
            if (this.LstSolchi.Count
                + ElemZToMatch.LstSolchi.Count > 0)
                return false;

            if (Math.Abs(this.DimY - ElemZToMatch.DimY) > ConstGen.SCARTO)
                return false;
            if (Math.Abs(this.DimX - ElemZToMatch.DimX) > ConstGen.SCARTO)
                return false;

            if (this.LstElementiW.Count != ElemZToMatch.LstElementiW.Count)
                return false;

            for (int i = 0; i < this.LstElementiW.Count; i++)
                if (Math.Abs(this.LstElementiW[i].DimY - ElemZToMatch.LstElementiW[i].DimY) > ConstGen.SCARTO)
                    return false;

            return true;
        } // --------------

        /// <summary>
        /// Like IsEqual but without the DimX check.
        /// </summary>
        internal bool IsSimilar(ElementoZ ElemZToMatch)
        {

            if (this.ID.Equals(ElemZToMatch.ID))
                return false;
            if (this.LstSolchi.Count
                + ElemZToMatch.LstSolchi.Count > 0)
                return false;

            if (Math.Abs(this.DimY - ElemZToMatch.DimY) > ConstGen.SCARTO)
                return false;

            if (this.LstElementiW.Count != ElemZToMatch.LstElementiW.Count)
                return false;

            for (int i = 0; i < this.LstElementiW.Count; i++)
                if (Math.Abs(this.LstElementiW[i].DimY - ElemZToMatch.LstElementiW[i].DimY) > ConstGen.SCARTO)
                    return false;

            return true;
        } // --------------

    } // fine Classe ElementoZ
    // ===============================================================
    // ===============================================================
    // ===============================================================

    /// <summary>Classe ElementoW</summary>
    internal class ElementoW : Pezzo
    {

        // costruttore
        internal ElementoW()
        {
        }

        internal override bool IsTerminated
        {
            get
            {
                // A W piece is the leaf level with no children, so it always counts as done.
                return true;
            }
        }

        internal override void CaricaNodi(XmlNode NodeElementoW)
        {
            // Grooves and windows are still loaded here, but ElaboraSolchi and ElaboraFinestre
            // return an error for an ElementoW that has any.
            this._iD = NodeElementoW.Attributes["ID"].Value;
            Double.TryParse(NodeElementoW.Attributes["L"].Value, out this._dimX);
            Double.TryParse(NodeElementoW.Attributes["H"].Value, out this._dimY);

            XmlNodeList lstSolchi = NodeElementoW.SelectNodes("GROOVE");

            foreach (XmlNode nodeSolco in lstSolchi)
            {

                Solco retSolco1 = new Solco();
                retSolco1.CaricaNodi(nodeSolco);

                this.LstSolchi.Add(retSolco1);

            }

            XmlNodeList lstFinestre = NodeElementoW.SelectNodes("WINDOW");

            foreach (XmlNode nodoFinestra in lstFinestre)
            {

                Finestra retFin1 = new Finestra();
                retFin1.CaricaNodi(nodoFinestra);

                this.LstFinestre.Add(retFin1);

            }
        }

        internal override void SetRotation(Boolean IsRotate)
        {
            this._isRotate = IsRotate;
        }

        /// <summary>
        /// Checks the ID and the rotated size against the parent Z piece and reports the first
        /// failure only.
        /// </summary>
        internal void VerificaDati(OptiErrors GestError, ElementoZ ElemZCurr)
        {

            if (String.IsNullOrEmpty(this._iD))
            {
                GestError.SetErrMessage(OptiErrors.ERR_ID_ELEMENTW_NOTVALID);
                return;
            }
            else if (this.DimX <= 0
                || this.DimX > ElemZCurr.DimX)
            {
                GestError.SetErrMessage(OptiErrors.ERR_DIMX, this._iD);
                return;
            }
            else if (this.DimY <= 0
                || this.DimY > ElemZCurr.DimY)
            {
                GestError.SetErrMessage(OptiErrors.ERR_DIMY, this._iD);
            }

        } // --------------------

    } // fine Classe ElementoW
    // ===============================================================
    // ===============================================================
    // ===============================================================

    /// <summary>Classe PilaStrisce</summary>
    internal class PilaStrisce : List<Striscia>
    {

        // costruttore
        internal PilaStrisce()
        {
        }

        internal int NumFile
        {
            // The number of stripes in the stack.
            get { return this.Count; }
        }

        internal void SetRotation(Boolean IsRotate)
        {
            foreach (Striscia stri in this)
                stri.SetRotation(IsRotate);
        }

    } // fine Classe PilaStrisce
    // ===============================================================
    // ===============================================================
    // ===============================================================

    /// <summary>Classe InsiemePileStrisce</summary>
    internal class InsiemePileStrisce : List<PilaStrisce>
    {

        // costruttore
        internal InsiemePileStrisce()
        {
        }

        /// <summary>Ritorna il numero di file \ pile di strisce presenti</summary>
        internal int NumFile
        {
            // Reads the first stack only, so an empty set throws ArgumentOutOfRangeException.
            // Stacks of other lengths are not considered.
            get { return this[0].NumFile; }
        }

        /// <summary>Ritorna se insiemi di pile di strisce si possono affiancare (in lavorazione)</summary>
        internal bool MatchAffiancamento(TecnoMacchina TecnoMacc, InsiemePileStrisce InsiemeToMatch)
        {

            Striscia stri1 = null;
            TecnoSpintore TecSp = TecnoMacc.Spintore;

            double qPosInizio = 0;

            // stesso numero di file (pile in verticale)
            if (this.NumFile != InsiemeToMatch.NumFile)
                return false;

            // somma dimensioni del lato in comune
            foreach (PilaStrisce pilaCurr in this)
                qPosInizio += pilaCurr[0].DimX;

            foreach (PilaStrisce pilaCurr in InsiemeToMatch)
            {
                // Each stripe is checked for clamping at the current position. The position then
                // moves past the stripe, and the stripe's far end must stay within
                // MaxQuotaInterventoAllineat. Example: a 400-wide stripe at 500 brings the
                // position to 900.
                stri1 = pilaCurr[0];
                if (!stri1.IsFixable(TecSp, qPosInizio))
                    return false;
                qPosInizio += stri1.DimX;
                if (qPosInizio > TecnoMacc.MaxQuotaInterventoAllineat)
                    return false;

            }
            // dimensioni uguali
            if (!base[0][0].IsSimilar(InsiemeToMatch[0][0]))
                return false;

            return true;

        } // --------------------

        internal void SetRotation(Boolean IsRotate)
        {
            foreach (PilaStrisce pilaCurr in this)
                pilaCurr.SetRotation(IsRotate);
        }

        /// <summary>
        /// Collects the pending elements of every stripe, stack by stack and stripe by stripe, into
        /// one new list.
        /// </summary>
        internal List<Elemento> GetElementiToExec()
        {
          List<Elemento> retLstElementi = null;
          List<Elemento> retLstElementiToExec = new List<Elemento>();
          foreach (PilaStrisce pilaCurr in this)
            foreach (Striscia striCurr in pilaCurr)
            {
                retLstElementi = striCurr.GetElementiToExec();
                foreach(Elemento elemCurr in retLstElementi)
                    retLstElementiToExec.Add(elemCurr);
            }
            
            return retLstElementiToExec;
        } // --------------------------------


    } // fine Classe InsiemePileStrisce
    // ===============================================================
    // ===============================================================
    // ===============================================================

    /// <summary>Classe PilaElementi</summary>
    internal class PilaElementi : List<Elemento>
    {

        // costruttore
        internal PilaElementi()
        {
        }

        internal int NumFile
        {
            // The number of elements in the stack.
            get { return this.Count; }
        }

        internal void SetRotation(Boolean IsRotate)
        {
            foreach (Elemento elemCurr in this)
                elemCurr.SetRotation(IsRotate);
        }

    } // fine Classe PilaElementi

}
