// Stand-in for the ActiveX synoptic viewer of the CNC controller program (AxTpaViewSyn), a renderer of the
// controller's own synoptic files: it takes the files it is told to open and shows nothing.
namespace AxInterop.TpaViewSynLib
{
    public class AxTpaViewSyn : AxStandIn
    {
        public void OpenSyn(string synFile, string iniFile)
        {
        }
    }
}
