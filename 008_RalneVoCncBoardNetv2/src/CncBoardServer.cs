////////////////////////////////////////////////////////////////////////////////////////
// Classe: CncBoardServer
// Nome file: CncBoardServer.cs
//
// Classe di servizio da utilizzare come interfaccia per il canale COM/Automazione
// e l'effettivo canale di comunicazione tra il client e il server
////////////////////////////////////////////////////////////////////////////////////////


using System;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;

namespace RalneVo.CncBoardNet.v2
{
    /// <summary>
    /// Exposes a remote cTransfer object to COM clients, with nearly every member forwarding one
    /// call unchanged to a TCP remoting proxy and returning its result. Settings builds the proxy
    /// URL, obtains the proxy and announces the connection with Set_ServerConnectionState(true). If
    /// any of that throws, a one-second Windows Forms timer repeats the announcement until it
    /// succeeds. _miTransfer and _clientconnect are the state shared by all members. Settings, or
    /// the two-argument constructor, must run before any forwarding member, because until then
    /// _miTransfer is null and every forwarding call throws a NullReferenceException.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CncBoardServer 
    {
        /// <summary>
        /// Remoting proxy behind every forwarding member; it stays null until Settings has run.
        /// </summary>
        cTransfer _miTransfer;
        /// <summary>
        /// Retry timer, created only when Settings fails, and recreated if Settings fails again.
        /// </summary>
        Timer _ConnectTimer;

        string _sURL;

        /// <summary>
        /// Becomes true only after a successful Set_ServerConnectionState(true), either in Settings
        /// or in a timer tick; no shown code sets it back to false.
        /// </summary>
        bool _clientconnect = false;

        /// <summary>
        /// Leaves the proxy unset, so Settings must be called before any other member.
        /// </summary>
        public CncBoardServer()
        {
        }

        public CncBoardServer(string ipaddr, int port)
        {

            Settings(ipaddr, port);
        
        }

        /// <summary>
        /// Tells the server the connection is closed when the object is finalized; the empty catch
        /// swallows any failure, including a null proxy or an unreachable server.
        /// </summary>
        ~CncBoardServer()
        {
            try 
            {
                _miTransfer.Set_ServerConnectionState(false);
            }
            catch
            { 
            }
        }

        public bool IsClientConnect
        {
            get { return _clientconnect; }
        }

        /// <summary>
        /// Write-only; the value goes straight to the server and does not change _clientconnect.
        /// </summary>
        public bool ServerConnection
        {
            set { _miTransfer.Set_ServerConnectionState(value); }
        }

        public bool AppVisibile
        {
            get { return _miTransfer.Get_AppVisibleState(); }
            set { _miTransfer.Set_AppVisibleState(value); }
        }

        public bool Connected
        {
            get { return _miTransfer.Get_AppHwConnectionState(); }
        }

        public int AccessLevel
        {
            get { return _miTransfer.Get_AccessLevel(); }
        }

        public FormWindowState ShowWindow
        {
            get { return _miTransfer.Get_WindowState(); }
            set{ _miTransfer.Set_WindowState(value);}
        }

        public int OpenedLists
        {
            get { return _miTransfer.Get_CountListOpen(); }
        }

        public void Settings(string ipaddr, int port)
        {
            try
            {
                _sURL = String.Format("tcp://{0}:{1}/TestService", ipaddr, port);
                // This creates the proxy locally, so the first call on it, on the next line, is
                // where network failures show up.
                _miTransfer = (cTransfer)Activator.GetObject(typeof(cTransfer), _sURL);
                // Because this runs only after a proxy exists, a failure here leaves that proxy in
                // _miTransfer for the timer to reuse.
                _miTransfer.Set_ServerConnectionState(true);
                _clientconnect = true;
            }//try
            catch
            {
                // Disabling and disposing the old timer before replacing it keeps repeated failing
                // calls to Settings from leaving more than one retry timer ticking.
                if (_ConnectTimer != null)
                {
                    _ConnectTimer.Enabled = false;
                    _ConnectTimer.Dispose();
                }
                _ConnectTimer = new Timer();
                _ConnectTimer.Tick += new EventHandler(_ConnectTimer_Tick);
                // Interval in milliseconds, so a retry happens about once per second; ticks are
                // delivered through the message loop of the thread that created the timer.
                _ConnectTimer.Interval = 1000;
                _ConnectTimer.Enabled = true;
            }

        }//Settings

        public bool GetAppVisibleState()
        {
            return _miTransfer.Get_AppVisibleState();
        }//GetAppVisibleState

        public void QuitApplication()
        {
            _miTransfer.QuitApplication();
        }//QuitApplication

        public int OpenExeList(string listname)
        {
            return _miTransfer.OpenExecutionList(listname);
        }//OpenExeList

        public int NewExeList()
        {
            return _miTransfer.OpenListNew();
        }
        
        public void StartList()
        {
            _miTransfer.StartList();
        }//StartList

        /// <summary>
        /// Forwards to HoldList on the server.
        /// </summary>
        public void StopList()
        {
            _miTransfer.HoldList();
        }//StopList

        /// <summary>
        /// Forwards to TerminaList on the server.
        /// </summary>
        public void EndList()
        {
            _miTransfer.TerminaList();
        }//EndList

        public void SetPoint()
        {
            _miTransfer.SetPoint();
        }//SetPoint

        public void EnableOpenList(bool stato)
        {
            _miTransfer.EnableOpenList(stato);
        }//EnableOpenList

        public void EnableSaveList(bool stato)
        {
            _miTransfer.EnableSaveList(stato);
        }//EnableSaveList

        public void EnableNewList(bool stato)
        {
            _miTransfer.EnableNewList(stato);
        }//EnableNewList

        public void ShowAlwaysOnTop(bool stato)
        {
            _miTransfer.ShowApplicationOnTop(stato);
        }//ShowAlwaysOnTop

        public void CloseAllLists()
        {
            _miTransfer.CloseCompleteList();
        }//CloseAllLists

        public int GetActiveList()
        {
            return _miTransfer.GetListActive();
        }//GetActiveList

        /// <summary>
        /// Passes all twelve arguments through in the same order and returns the server's string
        /// unchanged.
        /// </summary>
        public string OptimizeOnFieldExp2(string fileName, int nField, int execMode, double dimL, double dimH, double dimS, double offsetX, double offsetY, double offsetZ, string varList, int rotationPiece, bool hookOptimization)
        {
            return _miTransfer.OptimizeOnFieldExp2(fileName, nField, execMode, dimL, dimH, dimS, offsetX, offsetY, offsetZ, varList, rotationPiece, hookOptimization);
        }

        /// <summary>
        /// Here and in the members below, idlist is passed to the server without any check in this
        /// class.
        /// </summary>
        public void SetListVisible(bool visible, int idlist)
        {
            _miTransfer.Set_ListVisibleState(visible, idlist);
        }

        public bool GetListVisible(int idlist)
        {
            return _miTransfer.Get_ListVisibleState( idlist );
        }

        public bool GetListInRun(int idlist)
        {
            return _miTransfer.Get_ListInRunState(idlist);
        }

        public bool GetListReadOnly(int idlist)
        {
            return _miTransfer.Get_ListReadOnlyState(idlist);
        }

        public int GetColumns(int idlist)
        {
            return _miTransfer.Get_NumColumns(idlist);
        }

        public int GetRows(int idlist)
        {
            return _miTransfer.Get_NumRows(idlist);
        }

        public void SetRepetitions(int idlist, int NumRip)
        {
             _miTransfer.Set_NumRepetitions(idlist, NumRip);
        }

        public int GetRepetitions(int idlist)
        {
            return _miTransfer.Get_NumRepetitions(idlist);
        }

        public int GetExeRow(int idlist)
        {
            return _miTransfer.Get_ExeRow(idlist);
        }

        public string[] GetColumnsInfo(int idlist)
        {
            return _miTransfer.Get_ColumnsInfo(idlist);
        }

        public string GetFileName(int idlist)
        {
            return _miTransfer.Get_FileName(idlist);
        }

        public bool AddLine(int idlist, string data)
        {
            return _miTransfer.Set_AddLine(idlist, data);
        }

        public bool DelLine(int idlist, int line)
        {
            return _miTransfer.Set_DelLine(idlist, line);
        }

        public string GetLine(int idlist, int line)
        {
            return _miTransfer.Get_GetLine(idlist, line);
        }

        public bool SetLine(int idlist, int line, string data)
        {
            return _miTransfer.Set_SetLine(idlist, line, data);
        }

        public bool AppendList(int idlist, string listname)
        {
            return _miTransfer.Set_AppendList(idlist, listname);
        }

        public void ClearList(int idlist)
        {
            _miTransfer.Set_ClearList(idlist);
        }

        public bool SaveListAs(int idlist, string listname)
        {
            return _miTransfer.Set_SaveList(idlist, listname);
        }

        public void ViewWorks(int idlist)
        {
            _miTransfer.Set_ViewWorks(idlist);
        }

        public void ViewWorksThrought(int idlist)
        {
            _miTransfer.Set_ViewWorksThrought(idlist);
        }

        public void CloseList(int idlist, bool withoutsave)
        {
            _miTransfer.Set_CloseList(idlist, withoutsave);
        }

        public void SendQuoteToDisplay(int idlist)
        {
            _miTransfer.Set_SendQuoteToDisplay( idlist);
        }

        public void LoadFileVen(int idlist, string fileven)
        {
            _miTransfer.Set_LoadFileVen( idlist,  fileven);
        }

        public void ListConnectionTerminate(int idlist)
        {
            _miTransfer.Set_ListConnectionTerminate(idlist);
        }

        /// <summary>
        /// Retries the connection announcement on the proxy already held in _miTransfer; any
        /// exception is swallowed so the timer keeps ticking.
        /// </summary>
        void _ConnectTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                _miTransfer.Set_ServerConnectionState(true);
                // Runs only when the call above did not throw, so the timer stops after the first
                // success and _clientconnect is set only then.
                _ConnectTimer.Enabled = false;
                _clientconnect = true;
            }//try
            catch
            { 
            }
        }
    }//CncBoardServer
}//RalneVo.CncBoardNet
