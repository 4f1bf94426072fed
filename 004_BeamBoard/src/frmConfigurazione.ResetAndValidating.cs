/*
 * Ties the print-option checkboxes to chkStampa5, resets the label-print computer and printer
 * boxes from the local machine, and validates each numeric configuration box as focus leaves it.
 * The form's Load handler calls chkStampa_CheckedChanged directly with null arguments after
 * filling the print fields, so the enabled states match the loaded checkbox. Every Validating
 * handler parses its box as Int32 or Double. On failure it shows resource 250 for integers or 249
 * for decimals, in the BeamMainForm1 language, and sets e.Cancel so focus stays put. Only the
 * format is tested, never a range, and an exception is logged through ScriveDebug without blocking
 * focus.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using Tao.Platform.Windows;
using Tao.OpenGl;
using RalneVo.SelveZo;
using RalneVo.CadLibrary.v2;
using RalneVo.DigitalSynoptic.v2;
using Infragistics.Win.UltraWinGrid;
using RalneVo.ProgList.v2;

namespace BeamBoard
{
  public partial class frmConfigurazione : System.Windows.Forms.Form
  {

    /// <summary>
    /// This handler runs both on user clicks and from the Load handler with sender and e null, so
    /// it reads nothing from its arguments.
    /// </summary>
    private void chkStampa_CheckedChanged(object sender, System.EventArgs e)
		{
			// Below password level 2, gpStampa5 keeps whatever Enabled state it already had. Only
			// at level 2 or above does the group follow chkStampa5.
			if(BeamMainForm1._pswManager.CurrentPasswordLevel>= 2)
			{
				gpStampa5.Enabled=chkStampa5.Checked;
			}
			// These three options follow chkStampa5 at every password level, so unticking it greys
			// them out for any user.
			chkStampaBordoMateriale5.Enabled=chkStampa5.Checked;
			chkPanelLabel5.Enabled=chkStampa5.Checked;
			chkRepetitionsPieceLabel5.Enabled=chkStampa5.Checked;
		}

		private void btnReset_Click(object sender, System.EventArgs e)
		{
			string sStampanteStandard="";
			// A single PrintDocument is reused: each installed printer name is assigned in turn
			// and its settings are queried again. If no printer is both valid and default,
			// sStampanteStandard stays empty and the message shows a blank after its label.
			System.Drawing.Printing.PrintDocument pdDoc = new System.Drawing.Printing.PrintDocument();	
			for(int iCount=0; iCount<System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count; iCount++)
			{
				pdDoc.PrinterSettings.PrinterName=System.Drawing.Printing.PrinterSettings.InstalledPrinters[iCount];
				// If more than one printer were to report as default, the last one in the list
				// wins, because each match overwrites the name.
				if(pdDoc.PrinterSettings.IsValid && pdDoc.PrinterSettings.IsDefaultPrinter)
				{
					sStampanteStandard=pdDoc.PrinterSettings.PrinterName;				
				}
			}
			// When the machine name is empty, no dialog appears and both boxes keep their values.
			if(System.Environment.MachineName!="")
			{
				string sEscludi="";
				string sOut="";
				// Resources 346 and 347 are the same strings the Load handler puts on lblComputer5
				// and lblStampante5. For machine PC01 and default printer Lab, the message reads
				// "<346>: PC01", "<348>: Lab" and "<347>: " on three lines.
				Funzioni.RisorsaStringa(346,BeamMainForm1.AG_sLingua,out sEscludi);
				sOut=sEscludi;
				sOut=sOut + ": " + System.Environment.MachineName + "\r\n";
				Funzioni.RisorsaStringa(348,BeamMainForm1.AG_sLingua,out sEscludi);
				sOut=sOut + sEscludi;
				sOut=sOut + ": " + sStampanteStandard + "\r\n";
				Funzioni.RisorsaStringa(347,BeamMainForm1.AG_sLingua,out sEscludi);
				sOut=sOut + sEscludi;
				sOut=sOut + ": " + "\r\n";
				// Cancel leaves both boxes as they were.
				if(MessageBox.Show(this,sOut,Application.ProductName,MessageBoxButtons.OKCancel,MessageBoxIcon.Warning)==DialogResult.OK)
				{
					// OK writes the machine name into the computer box and clears the printer box.
					txtComputer5.Text=System.Environment.MachineName;
					txtStampante5.Text="";
				}
			}
		}

		private void txtLarghezza_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// The panel width is a decimal. Double.TryParse reads it with the current
				// culture's separators, and an empty box or letters fail.
				if (Double.TryParse(txtLarghezza.Text,out dVar))
				{
				   dVar=Convert.ToDouble(txtLarghezza.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					// Cancelling keeps focus on txtLarghezza, so the user cannot move to another
					// control until the width parses.
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				// The exception is only logged; the event is not cancelled in this path.
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtLarghezza_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtAltezza_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// The panel height uses the same decimal rule. An exponent form such as "25e2"
				// passes, because the default Double style allows it.
				if (Double.TryParse(txtAltezza.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtAltezza.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtAltezza_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtSpessore_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// Thickness is checked the same way. Zero or negative values pass, because only
				// the format is tested.
				if (Double.TryParse(txtSpessore.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtSpessore.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtSpessore_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtNumPannelli_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int dVar;
				// The panel count must be a whole number. "2.0" fails Int32.TryParse even though
				// its value is integral, and resource 250 is shown.
				if (Int32.TryParse(txtNumPannelli.Text,out dVar))
				{
					dVar=Convert.ToInt32(txtNumPannelli.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtNumPannelli_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtPretaglio_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// This trim value is checked as a decimal. The Load handler fills the box from the
				// stored text AG_sRifiloPretaglio, so stored text that does not parse in the
				// current culture is refused the first time focus leaves the box.
				if (Double.TryParse(txtPretaglio.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtPretaglio.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtPretaglio_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtLongitudinale_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// This is a decimal check with resource 249 on failure; negative values are
				// accepted.
				if (Double.TryParse(txtLongitudinale.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtLongitudinale.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtLongitudinale_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtTrasversale_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// Text with surrounding spaces, such as " 4 ", still parses, because the default
				// Double style allows leading and trailing white space.
				if (Double.TryParse(txtTrasversale.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtTrasversale.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtTrasversale_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtZeta_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// This is the decimal check for the Z trim. An empty box fails, so clearing the
				// field is refused rather than treated as zero.
				if (Double.TryParse(txtZeta.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtZeta.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtZeta_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtStepSimulazione_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int dVar;
				// The simulation step must be an integer. A value beyond Int32, such as
				// "2147483648", fails and shows resource 250.
				if (Int32.TryParse(txtStepSimulazione.Text,out dVar))
				{
					dVar=Convert.ToInt32(txtStepSimulazione.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtStepSimulazione_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtColumnTabPezzi_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int dVar;
				// This is the integer check for the piece-table column count. The Load handler
				// fills the box from AG_nColumnTabPieces.ToString(), so unedited loaded text
				// parses back.
				if (Int32.TryParse(txtColumnTabPezzi.Text,out dVar))
				{
					dVar=Convert.ToInt32(txtColumnTabPezzi.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtColumnTabPezzi_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtAltezzaBarraMessaggi_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int dVar;
				// This box is integer-only, so a height such as "25.5" is refused with resource
				// 250.
				if (Int32.TryParse(txtAltezzaBarraMessaggi.Text,out dVar))
				{
					dVar=Convert.ToInt32(txtAltezzaBarraMessaggi.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtAltezzaBarraMessaggi_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtAltezzaRibbon_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int dVar;
				// The same integer rule applies. A leading sign is allowed, so "-10" passes.
				if (Int32.TryParse(txtAltezzaRibbon.Text,out dVar))
				{
					dVar=Convert.ToInt32(txtAltezzaRibbon.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtAltezzaRibbon_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtSpaziForzRib_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int dVar;
				// The default Int32 style rejects group separators, so "1,000" fails here even
				// though the decimal boxes would accept it.
				if (Int32.TryParse(txtSpaziForzRib.Text,out dVar))
				{
					dVar=Convert.ToInt32(txtSpaziForzRib.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtSpaziForzRib_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtSpaziForzGal_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int dVar;
				// This has the same integer check and message as the ribbon spacing box.
				if (Int32.TryParse(txtSpaziForzGal.Text,out dVar))
				{
					dVar=Convert.ToInt32(txtSpaziForzGal.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtSpaziForzGal_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtFontEtichetta_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// The label font size is checked as a decimal with resource 249, so fractional
				// sizes pass here, unlike in the integer boxes.
				if (Double.TryParse(txtFontEtichetta.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtFontEtichetta.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtFontEtichetta_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtAngoloPos_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int dVar;
				// This angle is checked as an integer, with a value the Load handler fills from
				// AG_nAngoloPosizione. No range such as 0 to 360 is enforced.
				if (Int32.TryParse(txtAngoloPos.Text,out dVar))
				{
					dVar=Convert.ToInt32(txtAngoloPos.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtAngoloPos_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtAngoloPosY_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int dVar;
				// This has the same integer rule and resource 250 message as the first angle box.
				if (Int32.TryParse(txtAngoloPosY.Text,out dVar))
				{
					dVar=Convert.ToInt32(txtAngoloPosY.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtAngoloPosY_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtAngoloPosZ_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int dVar;
				// This has the same integer rule as the other two angle boxes, so "90.5" fails.
				if (Int32.TryParse(txtAngoloPosZ.Text,out dVar))
				{
					dVar=Convert.ToInt32(txtAngoloPosZ.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtAngoloPosZ_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtQuotaYPos_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// This distance is checked as a decimal with resource 249, so unlike the angle
				// boxes it accepts fractions.
				if (Double.TryParse(txtQuotaYPos.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtQuotaYPos.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtQuotaYPos_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtLimiteXCarico_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// This load limit is a decimal. The current culture's NaN and infinity symbols
				// also satisfy Double.TryParse, since only the format is tested.
				if (Double.TryParse(txtLimiteXCarico.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtLimiteXCarico.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtLimiteXCarico_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtQuotaYTavolaElev_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// This is a decimal check with resource 249; the Load handler fills the box from
				// AG_dQuotaYTavolaElev.ToString().
				if (Double.TryParse(txtQuotaYTavolaElev.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtQuotaYTavolaElev.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtQuotaYTavolaElev_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtQuotaXCatStr_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// The strip-stack X coordinate is checked as a decimal; negative coordinates pass.
				if (Double.TryParse(txtQuotaXCatStr.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtQuotaXCatStr.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtQuotaXCatStr_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtQuotaYCatStr_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// The strip-stack Y coordinate uses the same decimal rule and resource 249.
				if (Double.TryParse(txtQuotaYCatStr.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtQuotaYCatStr.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtQuotaYCatStr_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtQuotaXCatEle_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// The element-stack X coordinate is checked as a decimal, as are the strip-stack
				// boxes.
				if (Double.TryParse(txtQuotaXCatEle.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtQuotaXCatEle.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtQuotaXCatEle_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtQuotaYCatEle_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// The element-stack Y coordinate uses the same decimal rule and resource 249.
				if (Double.TryParse(txtQuotaYCatEle.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtQuotaYCatEle.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtQuotaYCatEle_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtQuotaXEsp_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// The X coordinate is checked as a decimal. The Load handler fills it from
				// AG_dQuotaEspulsioneX.
				if (Double.TryParse(txtQuotaXEsp.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtQuotaXEsp.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtQuotaXEsp_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}
		
		private void txtQuotaYEsp_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// The Y coordinate is checked the same way. The Load handler fills it from
				// AG_dQuotaEspulsione.
				if (Double.TryParse(txtQuotaYEsp.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtQuotaYEsp.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtQuotaYEsp_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtVelPezzi_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// This speed is loaded as raw text from AG_sVelocitaMov rather than from a number,
				// so its stored form is first checked here, when focus leaves the box.
				if (Double.TryParse(txtVelPezzi.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtVelPezzi.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtVelPezzi_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}

		private void txtVelSpintore_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double dVar;
				// Like txtVelPezzi, this box is filled from stored text (AG_sVelocitaMovAsseY) and
				// must parse as a decimal, or resource 249 is shown and focus is held.
				if (Double.TryParse(txtVelSpintore.Text,out dVar))
				{
					dVar=Convert.ToDouble(txtVelSpintore.Text);
				}	
				else
				{
					string sOut="";
					BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sOut);
					MessageBox.Show(sOut, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.Cancel=true;
				}
			}
			catch(Exception e2)
			{
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtVelSpintore_Validating-"+e2.Message.ToString()+e2.StackTrace.ToString(),"","",0,BeamMainForm1.AG_sLingua,false);
			}
		}
    
  }
}
