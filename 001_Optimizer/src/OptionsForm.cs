/*
 * Holds the handlers the designer code wires to form Load, area-combo selection and OK click; the
 * OK and Cancel buttons close the dialog through their DialogResult values.
 */
using System;
using System.Windows.Forms;

namespace Optimizer
{
    public partial class OptionsForm : System.Windows.Forms.Form
    {
        private void FillFields()
        {
        }

        private void cmbField_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {

        }

        private void OptionsForm_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
        }

        /// <summary>
        /// Runs before the dialog closes with OK, since cmdOk's DialogResult ends the modal loop
        /// after this handler returns.
        /// </summary>
        private void cmdOk_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
        }
    }
}
