// Stand-in for the ActiveX diagnostic panel of the CNC controller program (AxTpaDiagnose), which shows the
// controller's own diagnostic pages: it takes the workspace it is told to open and shows nothing.
namespace AxInterop.TpaDiagnoseLib
{
    public class AxTpaDiagnose : AxStandIn
    {
        public void Workspace(int workspace, string iniFile)
        {
        }
    }
}
