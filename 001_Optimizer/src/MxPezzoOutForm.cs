/*
 * Grid form whose closing is intercepted so that the window is hidden rather than disposed. The
 * same instance can therefore be shown again later.
 */
using System.Collections;
using System.Windows.Forms;
using RalneVo.ClassLibraries;
using Infragistics.Win.UltraWinGrid;

namespace Optimizer
{
	internal partial class MxPezzoOutForm : System.Windows.Forms.Form
	{
        ArrayList _table;

		#region Costructor - Showed
		public MxPezzoOutForm()
		{
			InitializeComponent();
		}
		public void Empty() {
		}
		public void Fill() {
		}
		#endregion
		private void mxpezzo_ug_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
		}
		private void MxPezzoOutForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Cancelling the close and clearing Visible keeps the form and its grid alive for
			// reuse.
			e.Cancel=true;
			Visible=false;
		}
	}
}
