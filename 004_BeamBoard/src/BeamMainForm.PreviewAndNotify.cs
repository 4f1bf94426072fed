/*
 * Moves the _edt.prev control into or out of the container named by AG_sSplitInPresa, either
 * splitListe.Panel2 or _edt itself. A one-shot timer tick attaches this form's handlers to the CNC
 * error and message events and then starts notification. EliminaPreview and AggiungePreview work
 * as a pair, so the same AG_sSplitInPresa value should be in effect for both calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalneVo.CncInizialization.v2;
using DevComponents.DotNetBar;
using Infragistics.Win;
using RalneVo.ProgList.v2;
using System.Resources;

namespace BeamBoard
{
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        private void EliminaPreview()
        {
            try
            {
                // Any value other than LISTER or EDITOR leaves every control untouched.
                if (AG_sSplitInPresa == "LISTER")
                {
                    splitListe.Panel2.Controls.Remove(_edt.prev);
                }
                else if (AG_sSplitInPresa == "EDITOR")
                {
                    _edt.Controls.Remove(_edt.prev);
                }
            }
            catch (Exception excErr)
            {
                // Failures are logged with message and stack trace and are not rethrown, so the
                // caller carries on.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "EliminaPreview-" + excErr.Message.ToString() + excErr.StackTrace.ToString(),
                    "", "", 0, AG_sLingua, false);
            }
        }

        private void AggiungePreview()
        {
            try
            {
                if (AG_sSplitInPresa == "LISTER")
                {
                    splitListe.Panel2.Controls.Add(_edt.prev);
                }
                else if (AG_sSplitInPresa == "EDITOR")
                {
                    _edt.Controls.Add(_edt.prev);
                }
            }
            catch (Exception excErr)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "AggiungePreview-" + excErr.Message.ToString() + excErr.StackTrace.ToString(),
                    "", "", 0, AG_sLingua, false);
            }
        }

        #region TIMERS
        private void tmrNotifyStart_Tick(object sender, EventArgs e)
        {
            // Disabling first makes this tick run once, so the handlers are attached only once
            // rather than on every interval.
            tmrNotifyStart.Enabled = false;
            Program.CncOleInitialization.NewError +=
             new CncError.NewErrorEventHandler(CncOleInitialization_NewError);
            Program.CncOleInitialization.NewCycleError +=
            new CncError.NewCycleErrorEventHandler(CncOleInitialization_NewCycleError);
            Program.CncOleInitialization.NewMessage +=
            new CncError.NewMessageEventHandler(CncOleInitialization_NewMessage);
            // Called after the three subscriptions so the handlers are in place when notification
            // starts.
            Program.CncOleInitialization.StartNotify();
        }
        #endregion
    }
}
