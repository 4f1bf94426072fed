/*
 * Checks four configuration text boxes when focus leaves them, and lets the user pick the folder
 * for error PDFs. txtRitCmd3D and txtVel3D must parse as whole numbers, and the two trim boxes
 * must parse as decimals. On a failure, the handler shows a localized message fetched through
 * Funzioni.RisorsaStringa in the BeamMainForm1 language and sets e.Cancel, so focus stays in the
 * box. A thrown exception is only logged through ScriveDebug, and in that path the input is not
 * blocked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using BeamBoard.Properties;
namespace BeamBoard
{
    public partial class frmConfigurazione : System.Windows.Forms.Form
    {
		#region eventia controlli


        private void txtRitCmd3D_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
					 int  iValoreInt;
					 // Int32.TryParse uses the current culture and allows surrounding spaces and a
					 // leading sign, so " -5 " passes. "12.5", an empty box and "3000000000"
					 // (beyond Int32) all fail.
					 if (Int32.TryParse(txtRitCmd3D.Text, out iValoreInt))
						 {
						 iValoreInt = Convert.ToInt32(txtRitCmd3D.Text);
						 }
					 else
						 {
						  string sRisorsa = "";
						  BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sRisorsa);
						  MessageBox.Show(sRisorsa, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
						  // Cancelling Validating keeps focus in this box until the text parses.
						  // Resource 250 is the message that every integer box in this form shows.
						  e.Cancel = true;
						 }
								
            }

            catch ( System.Exception excep)
            {
				// Only an exception reaches here; e.Cancel is still false, so focus is free to
				// leave the box.
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtRitCmd3D_Validating-" + excep.Message.ToString() + excep.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }
        
        private void txtVel3D_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
				int iValoreInt;
				// This is the same integer rule as txtRitCmd3D, with resource 250 on failure.
				if (Int32.TryParse(txtVel3D.Text, out iValoreInt))
				{
					iValoreInt = Convert.ToInt32(txtVel3D.Text);
				}
				else
				{
				string sRisorsa = "";
						  BeamMainForm1.Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out sRisorsa);
						  MessageBox.Show(sRisorsa, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
						  e.Cancel = true;
				}
			}

            catch ( System.Exception excep)
            {
				BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtVel3D_Validating-" + excep.Message.ToString() + excep.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        private void btnDirErrorsPdf_Click(object sender, EventArgs e)
        {
            // fbSfoglia is the folder browser shared by every browse button, so its start path is
            // reset to this box's text each time. Cancel leaves the box untouched.
            fbSfoglia.SelectedPath = txtDirErrorsPdf.Text;
            if (fbSfoglia.ShowDialog() == DialogResult.OK)
            {
                txtDirErrorsPdf.Text = fbSfoglia.SelectedPath;
            }
        }

        private void txtRifiloSupArdis_Validating(object sender, CancelEventArgs e)
        {
            try
            {
				Double dValoreDouble;
				// This is a decimal check. Double.TryParse's default style also accepts exponent
				// forms such as "25e2" and the culture's group separators. A failure shows
				// resource 249, the message the decimal boxes use.
				if (Double.TryParse(txtRifiloSupArdis.Text, out dValoreDouble))
				{
					dValoreDouble = Convert.ToDouble(txtRifiloSupArdis.Text);
				}
				else
				{
				string sRisorsa = "";
						  BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sRisorsa);
						  MessageBox.Show(sRisorsa, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
						  e.Cancel = true;
				}
			}

            catch ( System.Exception excep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtRifiloSupArdis_TextChanged-" + excep.Message.ToString() + excep.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        private void txtRifiloSinArdis_Validating(object sender, CancelEventArgs e)
        {
            try
            {
				Double dValoreDouble ;
				// This is the same decimal rule and resource 249 message as the upper trim box.
				if (Double.TryParse(txtRifiloSinArdis.Text, out dValoreDouble))
				{
					dValoreDouble = Convert.ToDouble(txtRifiloSinArdis.Text);
				}
				else
				{
				string sRisorsa = "";
						  BeamMainForm1.Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sRisorsa);
						  MessageBox.Show(sRisorsa, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
						  e.Cancel = true;
				}
			}

            catch ( System.Exception excep)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Configurazione", 1, 0, "txtRifiloSupArdis_TextChanged-" + excep.Message.ToString() + excep.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }
        #endregion
    }
}
