/*
 * Keeps a per-code tally of labels in the shared list AG_aPezzoEtichetta and hands out print
 * numbers from it. PezzoEtichetta counts calls per code, PezzoEtichettaQta then multiplies every
 * count, and the two lookup methods report an entry's progressive and quantity. Counting therefore
 * has to happen before the multiply and the lookups, and each method logs any exception through
 * ScriveDebug instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BeamBoard{
	public partial class Editor : UserControl	{
		//========================================================
		public void		PezzoEtichetta(string sCodice)	{
			try{
				bool	bTrovato=false;
				//cerco il codice
				for(int i=0;i<AG_aPezzoEtichetta.Count;i++){
					stPezzoEtichetta stStatusElem1=(stPezzoEtichetta)AG_aPezzoEtichetta[i];
					if(stStatusElem1.AG_sCodice==sCodice){
						// A repeated code only adds one; for example, three calls with "A" leave a
						// single entry with quantity 3.
						stStatusElem1.AG_nQuantita++;
						AG_aPezzoEtichetta[i]=stStatusElem1;
						bTrovato=true;
						break;
					}
				}
				//aggiungo
				if(!bTrovato){
					stPezzoEtichetta	stStatusElem1=new stPezzoEtichetta();
					// Resetta runs before the code and quantity are set, so the new entry starts
					// from its reset state.
					stStatusElem1.Resetta();
					stStatusElem1.AG_sCodice=sCodice;
					stStatusElem1.AG_nQuantita=1;
					AG_aPezzoEtichetta.Add(stStatusElem1);
				}
			}catch(Exception e){
				this.BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "PezzoEtichetta-"+e.Message.ToString()+e.StackTrace.ToString(), "", "", 0, this.BeamMainForm1.AG_sLingua, false);
			}
		}
		//========================================================
		public void		PezzoEtichettaQta(int nNumPann)	{
			try{
				for(int i=0;i<AG_aPezzoEtichetta.Count;i++){
					stPezzoEtichetta	stStatusElem1=(stPezzoEtichetta)AG_aPezzoEtichetta[i];
					// Every entry is scaled; for example, quantity 3 with nNumPann 2 becomes 6,
					// and a second call would make it 12.
					stStatusElem1.AG_nQuantita*=nNumPann;
					AG_aPezzoEtichetta[i]=stStatusElem1;
				}
			}catch(Exception e){
				this.BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "PezzoEtichettaQta-"+e.Message.ToString()+e.StackTrace.ToString(), "", "", 0, this.BeamMainForm1.AG_sLingua, false);
			}
		}
		//========================================================
		public bool		PezzoEtichettaStampa(string sCodice, out int nProgr, out int nQta){
			// The outputs are zeroed first, so an unknown code or an exception gives false with 0
			// and 0.
			nProgr=0;
			nQta=0;
			try{
				for(int i=0;i<AG_aPezzoEtichetta.Count;i++){
					stPezzoEtichetta	stStatusElem1=(stPezzoEtichetta)AG_aPezzoEtichetta[i];
					if(stStatusElem1.AG_sCodice==sCodice){
						// The progressive is advanced before it is read and stored back, so each
						// call returns the next number.
						stStatusElem1.AG_nProgressivo++;//prendo il seguente
						nProgr=stStatusElem1.AG_nProgressivo;
						nQta=stStatusElem1.AG_nQuantita;
						AG_aPezzoEtichetta[i]=stStatusElem1;
						return(true);
					}
				}
			}catch(Exception e){
				this.BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "PezzoEtichettaStampa-"+e.Message.ToString()+e.StackTrace.ToString(), "", "", 0, this.BeamMainForm1.AG_sLingua, false);
			}
			//non trovato
			return(false);
		}
		//========================================================
		public bool		PezzoEtichettaStampaQta(string sCodice, out int nProgr, out int nQta){
			nProgr=0;
			nQta=0;
			try{
				for(int i=0;i<AG_aPezzoEtichetta.Count;i++){
					stPezzoEtichetta	stStatusElem1=(stPezzoEtichetta)AG_aPezzoEtichetta[i];
					if(stStatusElem1.AG_sCodice==sCodice){
						// The progressive is read without advancing, so this returns the number
						// most recently issued by PezzoEtichettaStampa.
						nProgr=stStatusElem1.AG_nProgressivo;//il precedente
						nQta=stStatusElem1.AG_nQuantita;
						AG_aPezzoEtichetta[i]=stStatusElem1;
						return(true);
					}
				}
			}catch(Exception e){
				this.BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "PezzoEtichettaStampaQta-"+e.Message.ToString()+e.StackTrace.ToString(), "", "", 0, this.BeamMainForm1.AG_sLingua, false);
			}
			//non trovato
			return(false);
		}
	}
}
