/*
 * Forwards calls made on one shared object to handlers supplied through events, so code holding a
 * reference to it, directly or through a .NET Remoting proxy since it derives from
 * MarshalByRefObject, can query and drive application and list state without seeing the code that
 * does the work. Each operation has three parts: a public delegate type, a private field of that
 * type, and a public event whose synchronized add and remove accessors combine handlers into that
 * field. Each public method reads one field, invokes it synchronously and returns the handler's
 * result where the delegate has one. A handler has to be subscribed before its method is called,
 * because the methods invoke the field with no null check. The lifetime override keeps a remoted
 * instance from expiring.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Remoting;

namespace RalneVo.CncBoardNet.v2
{
    /// <summary>
    /// The instance is the only state shared between the side that subscribes handlers and the side
    /// that calls the methods. When it is marshaled by reference, remote calls run against this one
    /// object in the domain where it lives.
    /// </summary>
    public class cTransfer : MarshalByRefObject
    {
        //--- Dichiarazione dei delegati. I delegati hanno il compito di stabilire la
        //---interfacci tra il client e il server
        public delegate void del_SetAppVisibleState(bool visible);
        /// <summary>
        /// Stays null until a handler is added. Set_AppVisibleState invokes it directly, so calling
        /// that method with no subscriber throws NullReferenceException. The same holds for every
        /// delegate field below and the method that invokes it.
        /// </summary>
        private del_SetAppVisibleState setAppVisibleState;
        public delegate bool del_GetAppVisibleState();
        /// <summary>
        /// When several handlers are added to a value-returning delegate like this one, all of them
        /// run in order, but the caller gets only the return value of the last handler in the
        /// invocation list. With handlers returning true then false, Get_AppVisibleState returns
        /// false.
        /// </summary>
        private del_GetAppVisibleState getAppVisibleState;
        public delegate bool del_GetAppHwConnectState();
        private del_GetAppHwConnectState getAppHwConnectState;
        public delegate int del_GetAppPassword();
        /// <summary>
        /// Its type is del_GetAppPassword, but it is exposed as the GetAccessLevel event and read
        /// by Get_AccessLevel. The int the handler returns reaches the caller unchanged, with no
        /// range check here.
        /// </summary>
        private del_GetAppPassword getAccessLevel;
        public delegate void del_SetAppWindowState(FormWindowState stato);
        private del_SetAppWindowState setAppWindowState;
        public delegate FormWindowState del_GetAppWindowState();
        /// <summary>
        /// The FormWindowState value goes from the handler to the caller as is; this class does not
        /// keep the last state it reported.
        /// </summary>
        private del_GetAppWindowState getAppWindowState;
        public delegate int del_GetAppCountListOpen();
        private del_GetAppCountListOpen getAppCountListOpen;
        public delegate void del_AppQuit();
        /// <summary>
        /// QuitApplication only invokes this field. Whether and how the application exits is up to
        /// the handler, and the call returns to its caller only after the handler returns or
        /// throws.
        /// </summary>
        private del_AppQuit appQuit;
        public delegate int del_OpenExeList(string listname);
        /// <summary>
        /// The list name, including null or empty, is passed through untouched. The int result
        /// comes straight from the handler, and this class gives it no meaning of its own.
        /// </summary>
        private del_OpenExeList openExeList;
        public delegate int del_OpenNewList();
        private del_OpenNewList openNewList;
        public delegate void del_Start();
        /// <summary>
        /// Exposed as the StarList event and invoked by StartList, so subscribers attach to
        /// StarList.
        /// </summary>
        private del_Start starList;
        public delegate void del_Hold();
        /// <summary>
        /// Its type is del_Hold, it is exposed as StopList and it is invoked by HoldList.
        /// </summary>
        private del_Hold stopList;
        public delegate void del_End();
        /// <summary>
        /// Its type is del_End, it is exposed as EndList and it is invoked by TerminaList.
        /// </summary>
        private del_End endList;
        public delegate void del_Setpoint();
        /// <summary>
        /// Exposed as EsecuzioneSetpointTotale and invoked by SetPoint.
        /// </summary>
        private del_Setpoint esecuzioneSetpointTotale;
        public delegate void del_EnableOpenList(bool stato);
        /// <summary>
        /// Each of the three Enable fields forwards a bool unchanged. Nothing here stores the last
        /// value sent, so a handler that subscribes later does not learn a state set before it
        /// attached.
        /// </summary>
        private del_EnableOpenList enableMenuOpenList;
        public delegate void del_EnableSaveList(bool stato);
        private del_EnableSaveList enableMenuSaveList;
        public delegate void del_EnableNewList(bool stato);
        private del_EnableNewList enableMenuNewList;
        public delegate void del_ShowAppOnTop(bool stato);
        private del_ShowAppOnTop showAppOnTop;
        public delegate void del_CloseAllList();
        private del_CloseAllList closeAllList;
        public delegate int del_GetActiveList();
        /// <summary>
        /// GetListActive returns the handler's int without checking it against the count from
        /// GetAppCountListOpen.
        /// </summary>
        private del_GetActiveList getActiveList;
        public delegate string del_ElaboratorOnFieldExp2(string fileName, int nField, int execMode, double dimL, double dimH, double dimS, double offsetX, double offsetY, double offsetZ, string varList, int rotationPiece, bool hookOptimization);
        /// <summary>
        /// Carries twelve arguments in a fixed order, and OptimizeOnFieldExp2 passes them by
        /// position. If the order here changes, that method and every handler must follow.
        /// Otherwise values of the same type, such as the three dim and three offset doubles, would
        /// be swapped with no compile error.
        /// </summary>
        private del_ElaboratorOnFieldExp2 elaboratorOnFieldExp2;
        public delegate void del_ServerConnctionState(bool Active);
        /// <summary>
        /// Its type is del_ServerConnctionState and it is exposed as SetServerConnectionState.
        /// Set_ServerConnectionState forwards the bool only; no connection state is kept in this
        /// class.
        /// </summary>
        private del_ServerConnctionState setServerConnectionState;
        public delegate void del_SetListVisibleState(bool visible, int idlist);
        /// <summary>
        /// Every delegate from here on takes an idlist that selects the target list. It is
        /// forwarded without any check, so an unknown id is for the handler to deal with. Unlike
        /// the others, this delegate takes visible before idlist.
        /// </summary>
        private del_SetListVisibleState setListVisibleState;
        public delegate bool del_GetListVisibleState(int idlist);
        private del_GetListVisibleState getListVisibleState;
        public delegate bool del_GetListInRunState(int idlist);
        private del_GetListInRunState getListInRunState;
        public delegate bool del_GetListReadOnlyState(int idlist);
        private del_GetListReadOnlyState getListReadOnlyState;
        public delegate int del_GetColumn(int idlist);
        /// <summary>
        /// Its type is del_GetColumn, it is exposed as GetColumns and it is read by Get_NumColumns.
        /// </summary>
        private del_GetColumn getColumns;
        public delegate int del_Rows(int idlist);
        /// <summary>
        /// Its type is del_Rows, it is exposed as GetRows and it is read by Get_NumRows.
        /// </summary>
        private del_Rows getRows;
        public delegate void del_SetRepetitions(int idlist, int NumRip);
        /// <summary>
        /// NumRip is forwarded as is; zero and negative counts are not filtered here.
        /// </summary>
        private del_SetRepetitions setRepetitions;
        public delegate int del_GetRepetitions(int idlist);
        private del_GetRepetitions getRepetitions;
        public delegate int del_GetExeRow(int idlist);
        private del_GetExeRow getExeRow;
        public delegate string[] del_GetColumnsInfo(int idlist);
        /// <summary>
        /// The array the handler returns, or null, is handed back to the caller without change.
        /// </summary>
        private del_GetColumnsInfo getColumnsInfo;
        public delegate string del_FileName(int idlist);
        private del_FileName getFileName;
        public delegate bool del_Addline(int idlist, string data);
        /// <summary>
        /// The line operations pair idlist with a line index or line text. The index base and the
        /// meaning of the bool results are defined by the handlers, not by this class.
        /// </summary>
        private del_Addline addLine;
        public delegate bool del_Delline(int idlist, int line);
        private del_Delline delLine;
        public delegate string del_Getline(int idlist, int line);
        private del_Getline getLine;
        public delegate bool del_Setline(int idlist, int line, string data);
        private del_Setline setLine;
        public delegate bool del_AppendList(int idlist, string listname);
        private del_AppendList appendList;
        public delegate void del_ClearList(int idlist);
        private del_ClearList clearList;
        public delegate bool del_SaveListAs(int idlist, string listname);
        /// <summary>
        /// Exposed as SaveListAs but invoked by Set_SaveList.
        /// </summary>
        private del_SaveListAs saveListAs;
        public delegate void del_ViewWorks(int idlist);
        private del_ViewWorks viewWorks;
        public delegate void del_ViewWorksThrought(int idlist);
        private del_ViewWorksThrought viewWorksThrought;
        public delegate void del_CloseList(int idlist, bool withoutSave);
        /// <summary>
        /// withoutSave is passed through unchanged; the choice between saving and discarding is
        /// made only in the handler.
        /// </summary>
        private del_CloseList closeList;
        public delegate void del_SendQuoteToDisplay(int idlist);
        private del_SendQuoteToDisplay sendQuoteToDisplay;
        public delegate void del_LoadFileVen(int idlist, string fileven);
        private del_LoadFileVen loadFileVen;
        public delegate void del_ListConnectionTerminate(int idlist);
        /// <summary>
        /// Set_ListConnectionTerminate forwards only the id; nothing in this class is released or
        /// reset for that list.
        /// </summary>
        private del_ListConnectionTerminate listConnectionTerminate;

        //---------------- Dichiarazione degli eventi associati ai delegati: 
        //---------------- Stabiliscono il collegamento tra l'evento e la funzione.
        public event del_SetAppVisibleState SetAppVisibleState
        {
            // Synchronized on an instance accessor locks on this object, so concurrent adds and
            // removes cannot lose a handler while the immutable delegate is recombined. The
            // forwarding methods take no lock and invoke whatever combined delegate the field
            // holds at that moment. Every event below uses the same pattern.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.setAppVisibleState += value; }
            // Removing a handler that was never added leaves the field unchanged. Removing the
            // last one sets the field back to null, after which Set_AppVisibleState throws again.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.setAppVisibleState -= value; }
        }
        public event del_GetAppVisibleState GetAppVisibleState
        {
            // Adding the same handler twice puts it in the invocation list twice, so it runs twice
            // per call, and one remove takes out only its last occurrence.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getAppVisibleState += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getAppVisibleState -= value; }
        }
        public event del_GetAppHwConnectState GetAppHwConnectState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getAppHwConnectState += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getAppHwConnectState -= value; }
        }
        /// <summary>
        /// The event name differs from both its delegate type and its field, so subscribers must
        /// use GetAccessLevel.
        /// </summary>
        public event del_GetAppPassword GetAccessLevel
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getAccessLevel += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getAccessLevel -= value; }
        }
        public event del_SetAppWindowState SetAppWindowState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.setAppWindowState += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.setAppWindowState -= value; }
        }
        public event del_GetAppWindowState GetAppWindowState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getAppWindowState += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getAppWindowState -= value; }
        }
        public event del_GetAppCountListOpen GetAppCountListOpen
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getAppCountListOpen += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getAppCountListOpen -= value; }
        }
        public event del_AppQuit AppQuit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.appQuit += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.appQuit -= value; }
        }
        public event del_OpenExeList OpenExeList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.openExeList += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.openExeList -= value; }
        }
        public event del_OpenNewList OpenNewList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.openNewList += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.openNewList -= value; }
        }
        /// <summary>
        /// The event is spelled StarList, while the method that raises it is StartList.
        /// </summary>
        public event del_Start StarList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.starList += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.starList -= value; }
        }
        public event del_Hold StopList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.stopList += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.stopList -= value; }
        }
        public event del_End EndList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.endList += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.endList -= value; }
        }
        public event del_Setpoint EsecuzioneSetpointTotale
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.esecuzioneSetpointTotale += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.esecuzioneSetpointTotale -= value; }
        }
        public event del_EnableOpenList EnableMenuOpenList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.enableMenuOpenList += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.enableMenuOpenList -= value; }
        }
        public event del_EnableSaveList EnableMenuSaveList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.enableMenuSaveList += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.enableMenuSaveList -= value; }
        }
        public event del_EnableNewList EnableMenuNewList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.enableMenuNewList += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.enableMenuNewList -= value; }
        }
        public event del_ShowAppOnTop ShowAppOnTop
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.showAppOnTop += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.showAppOnTop -= value; }
        }
        public event del_CloseAllList CloseAllList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.closeAllList += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.closeAllList -= value; }
        }
        public event del_GetActiveList GetActiveList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getActiveList += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getActiveList -= value; }
        }
        /// <summary>
        /// A single subscriber is expected to do the work. With several subscribers every one runs,
        /// and only the last one's string reaches OptimizeOnFieldExp2.
        /// </summary>
        public event del_ElaboratorOnFieldExp2 ElaboratorOnFieldExp2
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.elaboratorOnFieldExp2 += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.elaboratorOnFieldExp2 -= value; }
        }
        public event del_ServerConnctionState SetServerConnectionState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.setServerConnectionState += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.setServerConnectionState -= value; }
        }
        /// <summary>
        /// The handler receives visible first and idlist second, matching the delegate rather than
        /// the idlist-first order of the events that follow.
        /// </summary>
        public event del_SetListVisibleState SetListVisibleState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.setListVisibleState += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.setListVisibleState -= value; }
        }
        public event del_GetListVisibleState GetListVisibleState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getListVisibleState += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getListVisibleState -= value; }
        }
        public event del_GetListInRunState GetListInRunState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getListInRunState += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getListInRunState -= value; }
        }
        public event del_GetListReadOnlyState GetListReadOnlyState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getListReadOnlyState += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getListReadOnlyState -= value; }
        }
        public event del_GetColumn GetColumns
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getColumns += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getColumns -= value; }
        }
        public event del_Rows GetRows
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getRows += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getRows -= value; }
        }
        public event del_SetRepetitions SetRepetitions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.setRepetitions += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.setRepetitions -= value; }
        }
        public event del_GetRepetitions GetRepetitions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getRepetitions += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getRepetitions -= value; }
        }
        public event del_GetExeRow GetExeRow
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getExeRow += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getExeRow -= value; }
        }
        public event del_GetColumnsInfo GetColumnsInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getColumnsInfo += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getColumnsInfo -= value; }
        }
        public event del_FileName GetFileName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getFileName += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getFileName -= value; }
        }
        public event del_Addline AddLine
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.addLine += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.addLine -= value; }
        }
        public event del_Delline DelLine
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.delLine += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.delLine -= value; }
        }
        public event del_Getline GetLine
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.getLine += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.getLine -= value; }
        }
        public event del_Setline SetLine
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.setLine += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.setLine -= value; }
        }
        public event del_AppendList AppendList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.appendList += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.appendList -= value; }
        }
        public event del_ClearList ClearList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.clearList += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.clearList -= value; }
        }
        public event del_SaveListAs SaveListAs
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.saveListAs += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.saveListAs -= value; }
        }
        public event del_ViewWorks ViewWorks
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.viewWorks += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.viewWorks -= value; }
        }
        public event del_ViewWorksThrought ViewWorksThrought
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.viewWorksThrought += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.viewWorksThrought -= value; }
        }
        public event del_CloseList CloseList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.closeList += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.closeList -= value; }
        }
        public event del_SendQuoteToDisplay SendQuoteToDisplay
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.sendQuoteToDisplay += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.sendQuoteToDisplay -= value; }
        }
        public event del_LoadFileVen LoadFileVen
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.loadFileVen += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.loadFileVen -= value; }
        }
        public event del_ListConnectionTerminate ListConnectionTerminate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.listConnectionTerminate += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.listConnectionTerminate -= value; }
        }

        //---------- Dichiarazione dei metodi associati.
        public void Set_ServerConnectionState(bool Active)
        {
            // The handler runs synchronously on the calling thread. No switch to a UI thread
            // happens here, so a handler that touches Windows Forms controls must marshal the call
            // itself.
            this.setServerConnectionState(Active);
        }
        public void Set_AppVisibleState(bool Visible)
        {
            // An exception from a handler propagates out of this method to the caller. With
            // several handlers, any after the failing one are skipped.
            this.setAppVisibleState(Visible);
        }
        public bool Get_AppVisibleState()
        {
            return this.getAppVisibleState();
        }
        public bool Get_AppHwConnectionState()
        {
            return this.getAppHwConnectState();
        }
        public int Get_AccessLevel()
        {
            // The access level comes only from the handler; this class neither caches nor checks
            // it.
            return this.getAccessLevel();
        }
        public void Set_WindowState(System.Windows.Forms.FormWindowState stato)
        {
            this.setAppWindowState(stato);
        }
        public System.Windows.Forms.FormWindowState Get_WindowState()
        {
            return this.getAppWindowState();
        }
        public int Get_CountListOpen()
        {
            return this.getAppCountListOpen();
        }
        public void QuitApplication()
        {
            this.appQuit();
        }
        public int OpenExecutionList(String name)
        {
            // The name parameter is typed String and forwarded as the delegate's listname.
            return this.openExeList(name);
        }
        public int OpenListNew()
        {
            return this.openNewList();
        }
        public void StartList()
        {
            // Start, hold and end are separate delegates, and this class keeps no run state. It
            // does not enforce their order or reject HoldList or TerminaList before StartList.
            this.starList();
        }
        public void HoldList()
        {
            this.stopList();
        }
        public void TerminaList()
        {
            this.endList();
        }
        public void SetPoint()
        {
            // Raises EsecuzioneSetpointTotale with no arguments and returns nothing, so the
            // outcome is visible only through the handler's own side effects.
            this.esecuzioneSetpointTotale();
        }
        public void EnableOpenList(bool stato)
        {
            // The bool reaches the EnableMenuOpenList handlers unchanged; the Save and New
            // variants below behave the same way.
            this.enableMenuOpenList(stato);
        }
        public void EnableSaveList(bool stato)
        {
            this.enableMenuSaveList(stato);
        }
        public void EnableNewList(bool stato)
        {
            this.enableMenuNewList(stato);
        }
        public void ShowApplicationOnTop(bool stato)
        {
            // Forwards the bool to ShowAppOnTop handlers; any window change is made by the
            // handler.
            this.showAppOnTop(stato);
        }
        public void CloseCompleteList()
        {
            // Invokes closeAllList with no arguments, so nothing here chooses between saving and
            // discarding, unlike Set_CloseList.
            this.closeAllList();
        }
        public int GetListActive()
        {
            // A value returned here is a handler's result and may not be a valid idlist for the
            // list methods below.
            return this.getActiveList();
        }
        public string OptimizeOnFieldExp2(string fileName, int nField, int execMode, double dimL, double dimH, double dimS, double offsetX, double offsetY, double offsetZ, string varList, int rotationPiece, bool hookOptimization)
        {
            // Returns the string from the last handler in the invocation list. Arguments are
            // passed in the same order the method receives them.
            return this.elaboratorOnFieldExp2(fileName, nField, execMode, dimL, dimH, dimS, offsetX, offsetY, offsetZ, varList, rotationPiece, hookOptimization);
        }
        public void Set_ListVisibleState(bool Visible, int idlist)
        {
            // Keeps the delegate's visible-then-idlist order, so the two arguments are not swapped
            // on the way through.
            this.setListVisibleState(Visible, idlist);
        }
        public bool Get_ListVisibleState(int idlist)
        {
            return this.getListVisibleState(idlist);
        }
        public bool Get_ListInRunState(int idlist)
        {
            return this.getListInRunState(idlist);
        }
        public bool Get_ListReadOnlyState(int idlist)
        {
            return this.getListReadOnlyState(idlist);
        }
        public int Get_NumColumns(int idlist)
        {
            // Reads getColumns, raised through the GetColumns event.
            return this.getColumns(idlist);
        }
        public int Get_NumRows(int idlist)
        {
            // Reads getRows, raised through the GetRows event.
            return this.getRows(idlist);
        }
        public void Set_NumRepetitions(int idlist, int NumRip)
        {
            // Argument order is idlist first, then NumRip, as in the delegate.
            this.setRepetitions(idlist, NumRip);
        }
        public int Get_NumRepetitions(int idlist)
        {
            return this.getRepetitions(idlist);
        }
        public int Get_ExeRow(int idlist)
        {
            // Returns the handler's row value for idlist; its base and its value for a list that
            // is not running depend on the handler.
            return this.getExeRow(idlist);
        }
        public String[] Get_ColumnsInfo(int idlist)
        {
            // Returns the handler's array reference, or null, without copying or checking its
            // length against Get_NumColumns.
            return this.getColumnsInfo(idlist);
        }
        public String Get_FileName(int idlist)
        {
            return this.getFileName(idlist);
        }
        public bool Set_AddLine(int idlist, String Data)
        {
            // Although it is prefixed Set_, this method returns the handler's bool, so callers can
            // test whether the line was accepted.
            return this.addLine(idlist, Data);
        }
        public bool Set_DelLine(int idlist, int line)
        {
            // The line index goes straight to the handler, with no bounds check against
            // Get_NumRows.
            return this.delLine(idlist, line);
        }
        public String Get_GetLine(int idlist, int line)
        {
            // Despite the doubled name, this is a single read. A null or empty result comes from
            // the handler as is.
            return this.getLine(idlist, line);
        }
        public bool Set_SetLine(int idlist, int line, String data)
        {
            // The arguments keep the delegate's order of idlist, line index, then text.
            return this.setLine(idlist, line, data);
        }
        public bool Set_AppendList(int idlist, String listname)
        {
            // Returns the handler's bool for appending the named list onto the list selected by
            // idlist.
            return this.appendList(idlist, listname);
        }
        public void Set_ClearList(int idlist)
        {
            // Returns nothing, so a caller cannot learn from this call whether the clear took
            // place.
            this.clearList(idlist);
        }
        public bool Set_SaveList(int idlist, String listname)
        {
            // Invokes saveListAs, which is exposed as the SaveListAs event; the bool result is the
            // handler's.
            return this.saveListAs(idlist, listname);
        }
        public void Set_ViewWorks(int idlist)
        {
            this.viewWorks(idlist);
        }
        public void Set_ViewWorksThrought(int idlist)
        {
            // Forwards to viewWorksThrought, a different delegate from viewWorks, so each has its
            // own subscribers.
            this.viewWorksThrought(idlist);
        }
        public void Set_CloseList(int idlist, bool withoutsave)
        {
            // The lowercase withoutsave is passed as the delegate's withoutSave, unchanged.
            this.closeList(idlist, withoutsave);
        }
        public void Set_SendQuoteToDisplay(int idlist)
        {
            // Forwards only idlist; no quote data passes through this class.
            this.sendQuoteToDisplay(idlist);
        }
        public void Set_LoadFileVen(int idlist, String fileven)
        {
            // The fileven string, including null or empty, is passed to the handler unchanged.
            this.loadFileVen(idlist, fileven);
        }
        public void Set_ListConnectionTerminate(int idlist)
        {
            // Only notifies the handler; the list's delegates and subscriptions in this class stay
            // as they are.
            this.listConnectionTerminate(idlist);
        }
        public override object InitializeLifetimeService()
        {
            // Returning null gives the object an infinite remoting lease, so it is never
            // disconnected for being idle. It stays reachable, and its delegate fields keep their
            // handler targets referenced, until it is disconnected or its application domain
            // unloads.
            return null;
        }
        public override ObjRef CreateObjRef(Type requestedType)
        {
            // Adds no behavior; the ObjRef used to marshal this instance comes entirely from
            // MarshalByRefObject.
            return base.CreateObjRef(requestedType);
        }
    }
}
