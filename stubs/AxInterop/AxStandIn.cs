// Stand-in for what the ActiveX wrappers of the CNC controller program (AxHost) share: a plain control that takes
// the designer's state and its initialisation calls, and shows nothing. The controls themselves cannot run here.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxInterop
{
    public abstract class AxStandIn : Control, ISupportInitialize
    {
        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
