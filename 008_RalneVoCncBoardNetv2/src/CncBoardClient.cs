/*
 * Publishes a cTransfer object over a .NET Remoting TCP channel on the given port, so that other
 * processes can call it, and relays every call into events that the host application handles. The
 * constructor builds and registers the channel, marshals the object, then subscribes one private
 * handler to each cTransfer event. Each handler raises the public event of this class with the
 * same arguments and, for value-returning calls, passes the host's answer back to the remote
 * caller. Two facts are cached here: the server connection flag, exposed as a read-only property,
 * and the last requested visibility.
 */
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Windows.Forms;

namespace RalneVo.CncBoardNet.v2
{
    /// <summary>
    /// Classe di intercomunicazione fra applicazioni esterne e CncBoard
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CncBoardClient
    {
        #region Dichiarazioni oggetti
        //oggento per la creazione del trasferimento dati
        cTransfer _mitransfer;

        //handle del servizio di comunicazione
        ObjRef _miService;
        //canale di comunicazione
        TcpChannel _miChannel;
        //variabile contenente lo stato di connessione con il server
        bool _mserverconnected;

        //variabile contenente lo stato di visibilità della classe
        bool _visible;

        #endregion

        #region delegati
        //Eventi
        public delegate void del_ServerConnctionState(bool Active);
        /// <summary>
        /// The delegate types below give the public events their signatures. Each one matches,
        /// parameter for parameter, the cTransfer delegate wired to the handler of the same call,
        /// so a handler can pass its arguments straight through and return the event's result
        /// unchanged.
        /// </summary>
        public delegate bool del_GetAppHwConnectState();
        public delegate int del_GetAppCountListOpen();
        public delegate void del_SetAppVisibleState(bool visible);
        public delegate int del_GetAppPassword();
        public delegate bool del_GetAppVisibleState();
        public delegate void del_SetAppWindowState(FormWindowState stato);
        public delegate FormWindowState del_GetAppWindowState();
        public delegate void del_AppQuit();
        public delegate int del_OpenExeList(string listname);
        public delegate int del_OpenNewList();
        public delegate void del_Start();
        public delegate void del_Hold();
        public delegate void del_End();
        public delegate void del_Setpoint();
        public delegate void del_EnableOpenList(bool stato);
        public delegate void del_EnableSaveList(bool stato);
        public delegate void del_EnableNewList(bool stato);
        public delegate void del_ShowAppOnTop(bool stato);
        public delegate void del_CloseAllList();
        public delegate int del_GetActiveList();
        /// <summary>
        /// Carries twelve values and returns a string. The forwarding handler passes them on in
        /// exactly this order, so a change to the parameter order here must be made in the handler
        /// and in the cTransfer delegate too.
        /// </summary>
        public delegate string del_ElaboratorOnFieldExp2(string fileName, int nField, int execMode,double dimL, double dimH, double dimS, double offsetX, double offsetY, double offsetZ, string varList, int rotationPiece, bool hookOptimization);
        public delegate void del_SetListVisibleState(bool visible, int idlist);
        public delegate bool del_GetListVisibleState(int idlist);
        public delegate bool del_GetListInRunState(int idlist);
        public delegate bool del_GetListReadOnlyState(int idlist);
        public delegate int del_GetColumn(int idlist);
        public delegate int del_Rows(int idlist);
        public delegate void del_SetRepetitions(int idlist , int NumRip);
        public delegate int del_GetRepetitions(int idlist);
        public delegate int del_GetExeRow(int idlist);
        public delegate string[] del_GetColumnsInfo(int idlist);
        public delegate string del_FileName(int idlist);
        public delegate bool del_Addline(int idlist, string data);
        public delegate bool del_Delline(int idlist, int line);
        public delegate string del_Getline(int idlist, int line);
        public delegate bool del_Setline(int idlist, int line , string data);
        public delegate bool del_AppendList(int idlist, string listname);
        public delegate void del_ClearList(int idlist);
        public delegate bool del_SaveListAs(int idlist, string listname);
        public delegate void del_ViewWorks(int idlist);
        public delegate void del_ViewWorksThrought(int idlist);
        public delegate void del_CloseList(int idlist, bool withoutSave);
        public delegate void del_SendQuoteToDisplay(int idlist);
        public delegate void del_LoadFileVen(int idlist , string fileven);
        /// <summary>
        /// InitConnection and TerminateConnection are not wired to a cTransfer event of their own.
        /// The handler for the server connection state raises one or the other, depending on the
        /// flag it receives.
        /// </summary>
        public delegate void del_InitConnection();
        public delegate void del_TerminateConnection();
        /// <summary>
        /// Forwarded unchanged from the cTransfer event of the same name and carries the id of the
        /// list concerned.
        /// </summary>
        public delegate void del_ListConnectionTerminate(int idlist);
        #endregion

        #region Eventi
        //Eventi per richiesta di informazioni ad applicazione
        public event del_GetAppHwConnectState GetConnected;
        /// <summary>
        /// Query events. The host returns the requested value, and it goes back to the remote
        /// caller through the matching handler. If several handlers are subscribed, C# delegate
        /// semantics make the caller receive the value of the last one invoked.
        /// </summary>
        public event del_GetAppCountListOpen OpenedLists;
        public event del_SetAppVisibleState SetAppVisibleState;
        public event del_GetAppPassword GetAccessLevel;
        public event del_GetAppVisibleState GetAppVisibleState;
        public event del_SetAppWindowState SetShowWindow;
        public event del_GetAppWindowState GetShowWindow;

        //Eventi di controllo dell'applicazione
        public event del_AppQuit AppQuit;
        /// <summary>
        /// Several public names differ from the cTransfer events they mirror: OpenNewList is raised
        /// as NewExeList, StopList as HoldLista then StopList, and EsecuzioneSetpointTotale as
        /// Setpoint. Keep the mapping in the constructor when renaming.
        /// </summary>
        public event del_OpenExeList OpenExeList;
        public event del_OpenNewList NewExeList;
        public event del_Start StarList;
        public event del_Hold StopList;
        public event del_End EndList;
        public event del_Setpoint Setpoint;
        public event del_EnableOpenList EnableOpenList;
        public event del_EnableSaveList EnableSaveList;
        public event del_EnableNewList EnableNewList;
        /// <summary>
        /// Raised when cTransfer reports its ShowAppOnTop event. The flag is passed to the host
        /// unchanged.
        /// </summary>
        public event del_ShowAppOnTop ShowAlwaysOnTop;

        public event del_CloseAllList CloseAllLists;
        public event del_GetActiveList GetActiveList;
        /// <summary>
        /// Per-list events take an idlist argument, which is passed unchanged. This class does not
        /// check its range; the host decides what an unknown id means.
        /// </summary>
        public event del_ElaboratorOnFieldExp2 ElaboratorOnFieldExp2;
        public event del_SetListVisibleState SetListVisibleState;
        public event del_GetListVisibleState GetListVisibleState;
        public event del_GetListInRunState GetListInRun;
        public event del_GetListReadOnlyState GetListReadOnly;
        public event del_GetColumn GetColumns;
        public event del_Rows GetRows;
        public event del_SetRepetitions SetRepetitions;
        public event del_GetRepetitions GetRepetitions;
        public event del_GetExeRow GetExeRow;

        //Eventi per modifica struttura e valori delle liste
        public event del_GetColumnsInfo GetColumnsInfo;
        /// <summary>
        /// List-editing events. The bool results returned by the host for AddLine, DelLine,
        /// SetLine, AppendList and SaveListAs travel back to the remote caller as they are.
        /// </summary>
        public event del_FileName GetFileName;
        public event del_Addline AddLine;
        public event del_Delline DelLine;
        public event del_Getline GetLine;
        public event del_Setline SetLine;
        public event del_AppendList AppendList;
        public event del_ClearList ClearList;
        public event del_SaveListAs SaveListAs;
        public event del_ViewWorks ViewWorks;
        public event del_ViewWorksThrought ViewWorksThrought;
        public event del_CloseList CloseList;
        public event del_SendQuoteToDisplay SendQuoteToDisplay;
        public event del_LoadFileVen LoadFileVen;
        /// <summary>
        /// Raised only from _mitransfer_SetServerConnectionState, after the cached connection flag
        /// has been updated.
        /// </summary>
        public event del_InitConnection InitConnection;
        public event del_TerminateConnection TerminateConnection;
        public event del_ListConnectionTerminate ListConnectionTerminate;
        #endregion

        #region Costruttore-Distruttore
        /// <summary>
        /// Costruttore della classe
        /// </summary>
        public CncBoardClient(int port)
        {
            //Mi disconnetto se ero connesso
            StopListen();

            // Create a new channel using a TCP protocol
            IDictionary channelProps = new Hashtable();
            // The channel listens on this port. A port already in use by another listener makes
            // the channel construction fail, and no object is published.
            channelProps["port"] = port;
            // The TcpChannel option rejectRemoteRequests limits the server side to requests coming
            // from the local computer, so only processes on the same machine can reach the
            // published object.
            channelProps["rejectRemoteRequests"] = true;
            // The two null sink providers leave the channel on its default formatter sinks. The
            // client and server sides are both created from channelProps.
            _miChannel = new TcpChannel(channelProps, null, null);

            //registro il canale con il sistema
            ChannelServices.RegisterChannel(_miChannel,false);
            
            //inizializzo il router degli eventi
            _mitransfer = new cTransfer();

            //per disconnettere il server dall'oggetto locale modificare questa riga di codice
            _miService = RemotingServices.Marshal(_mitransfer, "TestService");
         
            //gestisco gli eventi
            _mitransfer.SetAppVisibleState += new cTransfer.del_SetAppVisibleState(_mitransfer_SetAppVisibleState);
            // Handlers are attached after Marshal has published the object. Each line connects one
            // cTransfer event to the private relay that raises the matching public event.
            _mitransfer.GetAccessLevel += new cTransfer.del_GetAppPassword(_mitransfer_GetAppPassword);
            // This is the only subscription that does more than relay. Its handler also stores the
            // connection flag and chooses between InitConnection and TerminateConnection.
            _mitransfer.SetServerConnectionState += new cTransfer.del_ServerConnctionState(_mitransfer_SetServerConnectionState);
            _mitransfer.GetAppVisibleState += new cTransfer.del_GetAppVisibleState(_mitransfer_GetAppVisibleState);
            _mitransfer.GetAppHwConnectState += new cTransfer.del_GetAppHwConnectState(_mitransfer_GetAppHwConnectState);
            _mitransfer.SetAppWindowState += new cTransfer.del_SetAppWindowState(_mitransfer_SetAppWindowState);
            _mitransfer.GetAppWindowState += new cTransfer.del_GetAppWindowState(_mitransfer_GetAppWindowState);
            _mitransfer.GetAppCountListOpen += new cTransfer.del_GetAppCountListOpen(_mitransfer_GetAppCountListOpen);
            _mitransfer.AppQuit += new cTransfer.del_AppQuit(_mitransfer_AppQuit);
            _mitransfer.OpenExeList += new cTransfer.del_OpenExeList(_mitransfer_OpenExeList);
            _mitransfer.OpenNewList += new cTransfer.del_OpenNewList(_mitransfer_OpenNewList);
            _mitransfer.StarList += new cTransfer.del_Start(_mitransfer_StarList);
            // The cTransfer StopList event goes to _mitransfer_HoldLista, which raises the public
            // StopList event.
            _mitransfer.StopList += new cTransfer.del_Hold(_mitransfer_HoldLista);
            _mitransfer.EndList += new cTransfer.del_End(_mitransfer_EndLista);
            // EsecuzioneSetpointTotale on the cTransfer side ends up as the public Setpoint event.
            _mitransfer.EsecuzioneSetpointTotale += new cTransfer.del_Setpoint(_mitransfer_EsecuzioneSetpointTotale);
            _mitransfer.EnableMenuOpenList += new cTransfer.del_EnableOpenList(_mitransfer_EnableMenuOpenList);
            _mitransfer.EnableMenuSaveList += new cTransfer.del_EnableSaveList(_mitransfer_EnableMenuSaveList);
            _mitransfer.EnableMenuNewList += new cTransfer.del_EnableNewList(_mitransfer_EnableMenuNewList);
            _mitransfer.ShowAppOnTop += new cTransfer.del_ShowAppOnTop(_mitransfer_ShowAppOnTop);
            _mitransfer.CloseAllList += new cTransfer.del_CloseAllList(_mitransfer_CloseAllList);
            _mitransfer.GetActiveList += new cTransfer.del_GetActiveList(_mitransfer_GetActiveList);
            // Uses the same compact += form as the other lines; the handler forwards all twelve
            // arguments.
            _mitransfer.ElaboratorOnFieldExp2 +=new cTransfer.del_ElaboratorOnFieldExp2(_mitransfer_ElaboratorOnFieldExp2);
            _mitransfer.SetListVisibleState += new cTransfer.del_SetListVisibleState(_mitransfer_SetListVisibleState);
            _mitransfer.GetListVisibleState += new cTransfer.del_GetListVisibleState(_mitransfer_GetListVisibleState);
            _mitransfer.GetListInRunState += new cTransfer.del_GetListInRunState(_mitransfer_GetListInRunState);
            _mitransfer.GetListReadOnlyState += new cTransfer.del_GetListReadOnlyState(_mitransfer_GetListReadOnlyState);
            _mitransfer.GetColumns += new cTransfer.del_GetColumn(_mitransfer_GetColumns);
            _mitransfer.GetRows += new cTransfer.del_Rows(_mitransfer_GetRows);
            _mitransfer.SetRepetitions += new cTransfer.del_SetRepetitions(_mitransfer_SetRepetitions);
            _mitransfer.GetRepetitions += new cTransfer.del_GetRepetitions(_mitransfer_GetRepetitions);
            _mitransfer.GetExeRow += new cTransfer.del_GetExeRow(_mitransfer_GetExeRow);
            _mitransfer.GetColumnsInfo += new cTransfer.del_GetColumnsInfo(_mitransfer_GetColumnsInfo);
            _mitransfer.GetFileName += new cTransfer.del_FileName(_mitransfer_GetFileName);
            _mitransfer.AddLine += new cTransfer.del_Addline(_mitransfer_AddLine);
            _mitransfer.DelLine += new cTransfer.del_Delline(_mitransfer_DelLine);
            _mitransfer.GetLine += new cTransfer.del_Getline(_mitransfer_GetLine);
            _mitransfer.SetLine += new cTransfer.del_Setline(_mitransfer_SetLine);
            _mitransfer.AppendList += new cTransfer.del_AppendList(_mitransfer_AppendList);
            _mitransfer.ClearList += new cTransfer.del_ClearList(_mitransfer_ClearList);
            _mitransfer.SaveListAs += new cTransfer.del_SaveListAs(_mitransfer_SaveListAs);
            _mitransfer.ViewWorks += new cTransfer.del_ViewWorks(_mitransfer_ViewWorks);
            _mitransfer.ViewWorksThrought += new cTransfer.del_ViewWorksThrought(_mitransfer_ViewWorksThrought);
            _mitransfer.CloseList += new cTransfer.del_CloseList(_mitransfer_CloseList);
            _mitransfer.SendQuoteToDisplay += new cTransfer.del_SendQuoteToDisplay(_mitransfer_SendQuoteToDisplay);
            _mitransfer.LoadFileVen += new cTransfer.del_LoadFileVen(_mitransfer_LoadFileVen);
            // Last subscription. No cTransfer event feeds InitConnection or TerminateConnection
            // directly, because those come from the connection-state handler above.
            _mitransfer.ListConnectionTerminate += new cTransfer.del_ListConnectionTerminate(_mitransfer_ListConnectionTerminate);
        }

        /// <summary>
        /// La classe viene deallocata solo se l'applicazione viene chiusa
        /// perciò non ha senso gestire la chiusura delle connesioni
        /// e/o del server
        /// </summary>
        ~CncBoardClient()
        {
          
        }
        #endregion

        #region Eventi propagazione

        /// <summary>
        /// Richiama l'evento che ritorna il livello di accesso corrente
        /// </summary>
        /// <returns></returns>
        private int _mitransfer_GetAppPassword()
        {
            // The int returned by the host's GetAccessLevel handler is the value the remote caller
            // receives, with no conversion here.
            return GetAccessLevel();
        }

        private bool _mitransfer_GetAppVisibleState()
        {
            // Asks the host every time instead of returning the cached _visible field, so the
            // answer reflects the host's current state.
            return GetAppVisibleState();
        }

        /// <summary>
        /// Called when cTransfer reports that the server side became active (true) or inactive
        /// (false).
        /// </summary>
        private void _mitransfer_SetServerConnectionState(bool Active)
        {
            //nel caso di inizializzazione del Server eseguo l'evento di init
            //altrimenti lancio l'evendo di disconnessione
            _mserverconnected =Active;
            
            // The flag is stored before either event is raised, so a host handler that reads
            // Get_ServerConnectionState inside InitConnection already sees true, and false inside
            // TerminateConnection. For example, a report of false first sets the flag to false and
            // then raises TerminateConnection.
            if (Active==true)
                InitConnection();
            else
                TerminateConnection();
        }

        private void _mitransfer_SetAppVisibleState(bool visible)
        {
            // Records the last visibility requested through the remote object before the host acts
            // on it.
            _visible = visible;
            SetAppVisibleState(visible);
        }

        private bool _mitransfer_GetAppHwConnectState()
        {
            // Returns the host's answer about its hardware connection, not the server connection
            // tracked in _mserverconnected.
            return GetConnected();
        }

        private void _mitransfer_SetAppWindowState(FormWindowState stato)
        {
            SetShowWindow(stato);
        }

        private FormWindowState _mitransfer_GetAppWindowState()
        {
            // The FormWindowState value (Normal, Minimized or Maximized) comes from the host and
            // is returned as it is.
            return GetShowWindow();
        }

        private int _mitransfer_GetAppCountListOpen()
        {
            return OpenedLists();
        }

        private void _mitransfer_AppQuit()
        {
            AppQuit();
        }

        /// <summary>
        /// The list name is passed through unchanged, and the int returned by the host goes back to
        /// the remote caller. What that number means is decided by the host's handler.
        /// </summary>
        private int _mitransfer_OpenExeList(string listname)
        {
            return OpenExeList(listname);
        }

        private int _mitransfer_OpenNewList()
        {
            // cTransfer calls this OpenNewList, but the public event is NewExeList.
            return NewExeList();
        }

        private void _mitransfer_StarList()
        {
            StarList();
        }

        /// <summary>
        /// The cTransfer event is StopList and this handler raises the public event of the same
        /// name.
        /// </summary>
        private void _mitransfer_HoldLista()
        {
            StopList();
        }

        private void _mitransfer_EndLista()
        {
            EndList();
        }

        /// <summary>
        /// Takes no arguments and returns nothing; it only signals the host through Setpoint.
        /// </summary>
        private void _mitransfer_EsecuzioneSetpointTotale()
        {
            Setpoint();
        }

        private void _mitransfer_EnableMenuOpenList(bool stato)
        {
            EnableOpenList(stato);
        }

        private void _mitransfer_EnableMenuSaveList(bool stato)
        {
            EnableSaveList(stato);
        }

        private void _mitransfer_EnableMenuNewList(bool stato)
        {
            EnableNewList(stato);
        }

        private void _mitransfer_ShowAppOnTop(bool stato)
        {
            ShowAlwaysOnTop(stato);
        }

        private void _mitransfer_CloseAllList()
        {
            CloseAllLists();
        }

        private void _mitransfer_SetListVisibleState(bool visible, int idlist)
        {
            SetListVisibleState(visible, idlist);
        }

        private bool _mitransfer_GetListVisibleState(int idlist)
        {
            return GetListVisibleState(idlist);
        }

        private bool _mitransfer_GetListInRunState(int idlist)
        {
            return GetListInRun(idlist);
        }

        private int _mitransfer_GetActiveList()
        {
            return GetActiveList();
        }

        /// <summary>
        /// A straight relay of all twelve arguments. The string produced by the host handler is
        /// handed back to the remote caller.
        /// </summary>
        private string _mitransfer_ElaboratorOnFieldExp2(string fileName, int nField, int execMode, double dimL, double dimH, double dimS, double offsetX, double offsetY, double offsetZ, string varList, int rotationPiece, bool hookOptimization)
        {
            return ElaboratorOnFieldExp2(fileName, nField, execMode, dimL, dimH, dimS, offsetX, offsetY, offsetZ, varList, rotationPiece, hookOptimization);
        }

        private bool _mitransfer_GetListReadOnlyState(int idlist)
        {
            return GetListReadOnly(idlist);
        }

        private int _mitransfer_GetColumns(int idlist)
        {
            return GetColumns(idlist);
        }

        private int _mitransfer_GetRows(int idlist)
        {
            return GetRows(idlist);
        }

        /// <summary>
        /// Both ints go to the host unchanged. No bounds are applied here to the repetition count.
        /// </summary>
        private void _mitransfer_SetRepetitions(int idlist, int NumRip)
        {
            SetRepetitions(idlist, NumRip);
        }

        private int _mitransfer_GetRepetitions(int idlist)
        {
            return GetRepetitions(idlist);
        }

        private int _mitransfer_GetExeRow(int idlist)
        {
            return GetExeRow(idlist);
        }

        /// <summary>
        /// The array reference returned by the host is what cTransfer hands back, so its length and
        /// contents are set entirely by the host.
        /// </summary>
        private string[] _mitransfer_GetColumnsInfo(int idlist)
        {
            return GetColumnsInfo(idlist);
        }

        private string _mitransfer_GetFileName(int idlist)
        {
            return GetFileName(idlist);
        }

        /// <summary>
        /// The text of the line is passed as a single string. The host handler decides how it maps
        /// onto the list's columns.
        /// </summary>
        private bool _mitransfer_AddLine(int idlist, string data)
        {
            return AddLine(idlist, data);
        }

        private bool _mitransfer_DelLine(int idlist, int line)
        {
            return DelLine(idlist, line);
        }

        /// <summary>
        /// Returns the host's string for the given list and line index. This class does not convert
        /// indexes between zero-based and one-based numbering.
        /// </summary>
        private string _mitransfer_GetLine(int idlist, int line)
        {
            return GetLine(idlist, line);
        }

        private bool _mitransfer_SetLine(int idlist, int line, string data)
        {
            return SetLine(idlist, line, data);
        }

        private bool _mitransfer_AppendList(int idlist, string listname)
        {
            return AppendList(idlist, listname);
        }

        private void _mitransfer_ClearList(int idlist)
        {
            ClearList(idlist);
        }

        private bool _mitransfer_SaveListAs(int idlist, string listname)
        {
            return SaveListAs(idlist, listname);
        }

        private void _mitransfer_ViewWorks(int idlist)
        {
            ViewWorks(idlist);
        }

        private void _mitransfer_ViewWorksThrought(int idlist)
        {
            ViewWorksThrought(idlist);
        }

        /// <summary>
        /// withoutSave is passed through unchanged, so the host decides whether unsaved changes are
        /// dropped.
        /// </summary>
        private void _mitransfer_CloseList(int idlist, bool withoutSave)
        {
            CloseList(idlist, withoutSave);
        }

        private void _mitransfer_SendQuoteToDisplay(int idlist)
        {
            SendQuoteToDisplay(idlist);
        }

        /// <summary>
        /// The file name is forwarded together with the list id, and nothing is returned to the
        /// caller.
        /// </summary>
        private void _mitransfer_LoadFileVen(int idlist , string fileven)
        {
            LoadFileVen(idlist , fileven);
        }

        private void _mitransfer_ListConnectionTerminate(int idlist)
        {
            // Passes the list id on to the host's ListConnectionTerminate handler.
            ListConnectionTerminate(idlist);
        }

        #endregion

        #region Proprietà
        /// <summary>
        /// ritorna lo stato di connessione con il server
        /// </summary>
        public bool Get_ServerConnectionState
        {
            get
            {
                // Holds the last value reported through _mitransfer_SetServerConnectionState.
                // Until the first report it is false, the default for a bool field.
                return _mserverconnected;
            }
        }
        #endregion

        #region private funct
        /// <summary>
        /// termina il thread del listener se attivo
        /// e chiude il socket
        /// </summary>
        private void StopListen()
        {
            // Every field is checked for null, so the method can run on an object whose channel,
            // service or transfer object was never created.
            if (_miService != null)
                RemotingServices.Unmarshal(_miService);

            // RemotingServices.Disconnect stops the published object from receiving further remote
            // calls.
            if (_mitransfer != null)
                RemotingServices.Disconnect(_mitransfer);

            // Unregistering the channel stops it listening, which frees the port for a new
            // registration.
            if (_miChannel != null)
                ChannelServices.UnregisterChannel(_miChannel);

            // The fields are cleared last, so a second call finds everything null and does
            // nothing.
            _miService = null;
            _mitransfer = null;
            _miChannel = null;
        }

        #endregion
    }
}
