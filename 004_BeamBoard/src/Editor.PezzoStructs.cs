/*
 * Declares four value-type records nested in Editor, each a flat set of public string and number
 * fields with a Resetta method that puts every field back to a fixed default. Resetta matters
 * because a default-constructed struct leaves its strings null. Being structs, they are copied on
 * assignment, so Resetta changes only the variable it is called on, not a copy taken from a list
 * or property.
 */
namespace BeamBoard
{
    #region Using directives

    using System.Windows.Forms;

    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;
    using Tao.OpenGl;
    using Tao.Platform.Windows;

    using RalneVo.ProgList.v2;
    using RalneVo.CncInizialization.v2;
    #endregion

    public partial class Editor : System.Windows.Forms.UserControl
    {
/// <summary>
/// Resetta sets both strings to empty and the repetition count and both sizes to zero; the sizes
/// here are doubles, unlike the string sizes in the other structs.
/// </summary>
public struct stEtichetta {
			public string AG_sCodice;
			public string AG_sId;
			public int AG_nRip;
			public double AG_dDimX;
			public double AG_dDimY;

			public void Resetta() {
				AG_sCodice = "";
				AG_sId = "";
				AG_nRip = 0;
				AG_dDimX = 0;
				AG_dDimY = 0;
			}
		}
		/// <summary>
		/// Sizes, edge values and the numbered parameters are all kept as strings, so any
		/// arithmetic on AG_sLunghezza or AG_sAltezza needs a parse where it is used.
		/// </summary>
		public struct stPezzo {
			public int AG_nPezzo;
			public string AG_sCodice;
			public string AG_sCodice5;
			public string AG_sLunghezza;
			public string AG_sAltezza;
			public string AG_sProg;
			public string AG_sDescr;
			public string AG_sMateriale;
			public string AG_sMatBordo1;
			public string AG_sSpesBordo1;
			public string AG_sMatBordo2;
			public string AG_sSpesBordo2;
			public string AG_sMatBordo3;
			public string AG_sSpesBordo3;
			public string AG_sMatBordo4;
			public string AG_sSpesBordo4;
			public string AG_sCliente;
			public string AG_sCsv;
			public string AG_sParam1;
			public string AG_sParam2;
			public string AG_sParam3;
			public string AG_sParam4;
			public string AG_sParam5;
			public string AG_sParam6;
			public string AG_sParam7;
			public string AG_sParam8;
			public string AG_sParam9;
			public string AG_sParam10;
			public string AG_sParam11;
			public string AG_sParam12;
			public string AG_sParam13;
			public string AG_sParam14;
			public string AG_sParam15;

			public void Resetta() {
				// The piece count defaults to 1, not 0 as the counts in the other structs do, and
				// the two sizes get "0" rather than empty so a later numeric parse still succeeds.
				AG_nPezzo = 1;
				AG_sCodice = "";
				AG_sCodice5 = "";
				AG_sLunghezza = "0";
				AG_sAltezza = "0";
				AG_sProg = "";
				AG_sDescr = "";
				AG_sMateriale = "";
				AG_sMatBordo1 = "";
				AG_sSpesBordo1 = "";
				AG_sMatBordo2 = "";
				AG_sSpesBordo2 = "";
				AG_sMatBordo3 = "";
				AG_sSpesBordo3 = "";
				AG_sMatBordo4 = "";
				AG_sSpesBordo4 = "";
				AG_sCliente = "";
				AG_sCsv = "";
				AG_sParam1 = "";
				AG_sParam2 = "";
				AG_sParam3 = "";
				AG_sParam4 = "";
				AG_sParam5 = "";
				AG_sParam6 = "";
				AG_sParam7 = "";
				AG_sParam8 = "";
				AG_sParam9 = "";
				AG_sParam10 = "";
				AG_sParam11 = "";
				AG_sParam12 = "";
				AG_sParam13 = "";
				AG_sParam14 = "";
				AG_sParam15 = "";
			}
		}
	
		/// <summary>
		/// Resetta empties the code and zeroes both counters.
		/// </summary>
		public struct stPezzoEtichetta {
			public string AG_sCodice;
			public int AG_nQuantita;
			public int AG_nProgressivo;

			public void Resetta() {
				AG_sCodice = "";
				AG_nQuantita = 0;
				AG_nProgressivo = 0;
			}
		}

		public struct stPezzoOttimizzato {
			public string AG_sCodice;
			public string AG_sLunghezza;
			public string AG_sAltezza;
			public string AG_sBordoSuperiore;
			public string AG_sBordoInferiore;
			public string AG_sBordoDestro;
			public string AG_sBordoSinistro;
			public int AG_nQuantita;
			public int AG_nQuantitaOttim;

			/// <summary>
			/// Sizes and the four edge fields reset to "0" while the code resets to empty; both
			/// quantities go back to zero.
			/// </summary>
			public void Resetta() {
				AG_sCodice = "";
				AG_sLunghezza = "0";
				AG_sAltezza = "0";
				AG_sBordoSuperiore = "0";
				AG_sBordoInferiore = "0";
				AG_sBordoDestro = "0";
				AG_sBordoSinistro = "0";
				AG_nQuantita = 0;
				AG_nQuantitaOttim = 0;
			}
		}
    }
}
