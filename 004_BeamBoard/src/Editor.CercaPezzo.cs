/*
 * Part of the Editor user control: it records a checkbox toggle as an editor change, looks up a
 * piece by code and returns a localized column label and that column's value, and disposes the
 * control's components. The checkbox handler reads BeamMainForm1.AG_sSplitInPresa and keeps
 * AG_sSovrapEsclInit as a "0"/"1" copy of the box state. CercaPezzo takes its column choice and
 * label switch from BeamMainForm1 and returns results only through its ref parameters, logging any
 * exception instead of rethrowing it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BeamBoard
{
	/// <summary>
	/// Summary description for Editor.
	/// </summary>
	public partial class Editor : System.Windows.Forms.UserControl
	{
        #region chkSovrapEscl
        private void chkSovrapEscl_CheckedChanged(object sender, System.EventArgs e)
        {
            // The null check keeps the handler from touching BeamMainForm1 before it is set;
            // otherwise it acts only when AG_sSplitInPresa is exactly "EDITOR".
            if (BeamMainForm1 != null && BeamMainForm1.AG_sSplitInPresa == "EDITOR")
            {
                // Only a real mismatch between the stored flag and the box counts as a change:
                // stored "1" with the box unchecked becomes "0" and sets the modified flag. A
                // stored value other than "0" or "1" never matches, so nothing happens.
                if ((AG_sSovrapEsclInit == "1" && chkSovrapEscl.Checked == false) || (AG_sSovrapEsclInit == "0" && chkSovrapEscl.Checked == true))
                {
                    if (chkSovrapEscl.Checked == false)
                        AG_sSovrapEsclInit = "0";
                    else
                        AG_sSovrapEsclInit = "1";
                    // Setting AG_bModificaEditor marks the editor as changed for code that reads
                    // this flag.
                    AG_bModificaEditor = true;
                }
            }
        }
        #endregion



        /// <summary>
        /// Metodo per cercare un pezzo all'interno dell'editor dei pezzi e restituire il campo della colonna scelta
        /// </summary>
        public void CercaPezzo(string sCodice, ref string sRisorsaCodice, ref string sCampo)
        {
            try
            {
                // On a null or empty list both ref parameters keep the values the caller passed
                // in.
                if (AG_aPezzi != null && AG_aPezzi.Count > 0)
                {
                    // The loop does not stop at the first match, so if several pieces share the
                    // code, the last matching piece sets the results.
                    for (int i = 0; i < AG_aPezzi.Count; i++)
                    {
                        // Each element must be an stPezzo; any other element throws
                        // InvalidCastException, which the catch below logs.
                        stPezzo pezzo = (stPezzo)AG_aPezzi[i];
                        if (pezzo.AG_sCodice == sCodice)
                        {
                            // Column numbers 1 to 15 each choose a resource number for the label
                            // and a piece field for the value. Any other number leaves both ref
                            // parameters unchanged, yet ": " is still appended below.
                            switch (BeamMainForm1.AG_nColumnTabPieces)
                            {
                                case 1: //Codice
                                    Funzioni.RisorsaStringa(162, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sCodice;
                                    break;
                                case 2: //PROG
                                    Funzioni.RisorsaStringa(163, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sProg;
                                    break;
                                case 3: //Lg
                                    Funzioni.RisorsaStringa(153, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sLunghezza;
                                    break;
                                case 4: //Sz
                                    Funzioni.RisorsaStringa(154, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sAltezza;
                                    break;
                                case 5: //Descrizione
                                    Funzioni.RisorsaStringa(164, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sDescr;
                                    break;
                                case 6: //Materiale
                                    Funzioni.RisorsaStringa(165, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sMateriale;
                                    break;
                                case 7: //Mat.bordo1
                                    Funzioni.RisorsaStringa(166, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sMatBordo1;
                                    break;
                                case 8: //Spes.bordo1
                                    Funzioni.RisorsaStringa(167, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sSpesBordo1;
                                    break;
                                case 9: //Mat.bordo2
                                    Funzioni.RisorsaStringa(168, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sMatBordo2;
                                    break;
                                case 10: //Spes.bordo2
                                    Funzioni.RisorsaStringa(169, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sSpesBordo2;
                                    break;
                                case 11: //Mat.bordo3
                                    Funzioni.RisorsaStringa(170, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sMatBordo3;
                                    break;
                                case 12: //Spes.bordo3
                                    Funzioni.RisorsaStringa(171, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sSpesBordo3;
                                    break;
                                case 13: //Mat.bordo4
                                    Funzioni.RisorsaStringa(172, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sMatBordo4;
                                    break;
                                case 14: //Spes.bordo4
                                    Funzioni.RisorsaStringa(173, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sSpesBordo4;
                                    break;
                                case 15: //Cliente
                                    Funzioni.RisorsaStringa(174, BeamMainForm1.AG_sLingua, out sRisorsaCodice);
                                    sCampo = pezzo.AG_sCliente;
                                    break;
                            }
                            // With a label "X", the caller gets "X: ". When
                            // AG_bDescrColumnTabPieces is false, the label becomes an empty string
                            // and only sCampo carries information.
                            sRisorsaCodice += ": ";
                            if (!BeamMainForm1.AG_bDescrColumnTabPieces)
                                sRisorsaCodice = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The log entry holds the exception message followed by the stack trace. Any value
                // assigned to the ref parameters before the failure stays with the caller.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0,
                                                    "CercaPezzo-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "",
                                                    0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Components are released only on an explicit dispose (disposing true), while base.Dispose
        /// runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
	}
}
