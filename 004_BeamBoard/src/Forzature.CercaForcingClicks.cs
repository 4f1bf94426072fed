/*
 * Handles button clicks on the Forzature control. Each click handler passes a fixed key string to
 * BeamMainForm1.CercaForcing; the string equals the handler's own name without the _Click_1
 * suffix. Every handler does nothing while BeamMainForm1 is null, and shows any exception message
 * in a message box instead of letting it leave the event. The load handler sets AG_bForzatureLoad
 * and runs the resize handler once. Dispose releases the components container before the base
 * control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using DevComponents.DotNetBar;

namespace BeamBoard
{
	public partial class Forzature : System.Windows.Forms.UserControl
	{

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit Dispose call, not from a finalizer, and
			// only when it was created; base.Dispose runs in both cases.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		/// <summary>
		/// The key is written as a literal, so it stays the same if the button or this method is
		/// renamed; the handlers below use the same convention.
		/// </summary>
		private void btnTastiFunNewP1R5F7_Click_1(object sender, System.EventArgs e)
		{

			try {

				// The null check turns a click before BeamMainForm1 is assigned into a silent
				// no-op.
				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R5F7");
				}

			} catch (Exception ex) {
				// Only the message is shown; the stack trace is dropped and the click event ends
				// normally, without rethrowing.
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunP1R2F3", with the same null guard and error box as the handler
		/// above.
		/// </summary>
		private void btnTastiFunP1R2F3_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R2F3");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}


		/// <summary>
		/// Passes key "btnTastiFunP1R2F4"; if CercaForcing throws, its message appears and the
		/// button stays usable.
		/// </summary>
		private void btnTastiFunP1R2F4_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R2F4");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunP1R1F6"; a null BeamMainForm1 skips the call with no message.
		/// </summary>
		private void btnTastiFunP1R1F6_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R1F6");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunP1R1F7", which differs from the New variant's key
		/// btnTastiFunNewP1R1F7 further down.
		/// </summary>
		private void btnTastiFunP1R1F7_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R1F7");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R1F9_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R1F9");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R2F5_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R2F5");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R2F2_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R2F2");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunNewP1R1F7"; the "New" part of the name is kept in the key, so the
		/// two P1R1F7 buttons reach CercaForcing with different text.
		/// </summary>
		private void btnTastiFunNewP1R1F7_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R1F7");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R1F5_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R1F5");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R1F8_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R1F8");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunP1R4F7"; errors are reported in a message box and not rethrown.
		/// </summary>
		private void btnTastiFunP1R4F7_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R4F7");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R4F6_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R4F6");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunNewP1R2F6", kept distinct from the plain btnTastiFunP1R2F6 key
		/// handled below.
		/// </summary>
		private void btnTastiFunNewP1R2F6_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R2F6");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R2F7_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R2F7");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunP1R2F6"; same guard and message box as every other handler here.
		/// </summary>
		private void btnTastiFunP1R2F6_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R2F6");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R3F4_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R3F4");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R1F3_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R1F3");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunNewP1R3F4". The New row-3 handlers for F4 to F7 follow in order,
		/// each with its own name as the key.
		/// </summary>
		private void btnTastiFunNewP1R3F4_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R3F4");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R3F5_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R3F5");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R3F6_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R3F6");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R3F7_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R3F7");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunP1R2F8"; a null BeamMainForm1 makes the click do nothing.
		/// </summary>
		private void btnTastiFunP1R2F8_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R2F8");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R2F9_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R2F9");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunP1R3F2"; its exception message is shown and the event returns
		/// normally.
		/// </summary>
		private void btnTastiFunP1R3F2_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R3F2");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R3F3_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R3F3");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R3F5_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R3F5");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunP1R4F2". The plain row-4 handlers are not declared in column
		/// order: F2, F5, F3 and F4 follow here, with F6 and F7 above.
		/// </summary>
		private void btnTastiFunP1R4F2_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R4F2");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R4F5_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R4F5");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R4F3_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R4F3");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP1R4F4_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP1R4F4");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// First of the P2 handlers, R1F2 to R1F5, whose keys start with btnTastiFunP2 and
		/// otherwise follow the same pattern.
		/// </summary>
		private void btnTastiFunP2R1F2_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP2R1F2");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP2R1F3_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP2R1F3");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunP2R1F4_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP2R1F4");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunP2R1F5", the last of the P2 keys; same guard and message box.
		/// </summary>
		private void btnTastiFunP2R1F5_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunP2R1F5");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// First of the New handlers for rows 6 and 7, F1 to F7 each, fourteen in all; each sends
		/// its own name as the key.
		/// </summary>
		private void btnTastiFunNewP1R6F1_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R6F1");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R6F2_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R6F2");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R6F3_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R6F3");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R6F4_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R6F4");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunNewP1R6F5"; when BeamMainForm1 is null, the call is skipped.
		/// </summary>
		private void btnTastiFunNewP1R6F5_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R6F5");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R6F6_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R6F6");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R6F7_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R6F7");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunNewP1R7F1", the start of the row-7 series that runs to F7.
		/// </summary>
		private void btnTastiFunNewP1R7F1_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R7F1");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R7F2_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R7F2");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R7F3_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R7F3");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R7F4_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R7F4");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R7F5_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R7F5");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void btnTastiFunNewP1R7F6_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R7F6");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Passes key "btnTastiFunNewP1R7F7", the last click handler; same guard and message box as
		/// the rest.
		/// </summary>
		private void btnTastiFunNewP1R7F7_Click_1(object sender, System.EventArgs e)
		{

			try {

				if (this.BeamMainForm1 != null) {
					BeamMainForm1.CercaForcing("btnTastiFunNewP1R7F7");
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		private void Forzature_Load(object sender, System.EventArgs e)
		{

			// The flag is already true while Forzature_Resize runs; that call receives null sender
			// and arguments because no event triggered it.
			AG_bForzatureLoad = true;

			// resize per sistemare eventuali problemi di visualizzazione dell'icona
			Forzature_Resize(null, null);

		}
    private void btnTastiFunNewP1R6F1_CheckedChanged(object sender, EventArgs e)
    {
    }

	}
}
