/*
 * Turns the component's COM connection-point notifications into .NET events. The sink helper
 * implements the event interface and forwards each callback to a delegate field. The event
 * provider exposes five events. Each add finds the connection point lazily through Init, creates a
 * fresh sink for that one handler, calls Advise to get a cookie, and records the sink in a shared
 * list. Each remove looks for the first sink holding an equal handler, calls Unadvise with its
 * cookie, and releases the connection point once the last sink is gone. All add and remove work
 * runs under lock(this).
 */
namespace pellator {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Runtime.InteropServices.ComTypes;
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _ISimulationEvents_SinkHelper : _ISimulationEvents {
        
        /// <summary>
        /// An add sets exactly one of these five fields on a new sink, so every other callback on
        /// that sink finds null and does nothing.
        /// </summary>
        public _ISimulationEvents_SimulationLoadedEventHandler m_SimulationLoadedDelegate;
        
        public _ISimulationEvents_AxisMotionEndedEventHandler m_AxisMotionEndedDelegate;
        
        public _ISimulationEvents_CollisionEnterEventHandler m_CollisionEnterDelegate;
        
        public _ISimulationEvents_CollisionExitEventHandler m_CollisionExitDelegate;
        
        public _ISimulationEvents_PickedEventHandler m_PickedDelegate;
        
        /// <summary>
        /// Holds the cookie that Advise returned. Remove needs it to pass to Unadvise.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The component calls this when a load completes. The null check skips sinks that were
        /// created for a different event, and hRes is forwarded untouched.
        /// </summary>
        public void SimulationLoaded(string bstrFilename, int hRes) {
            if (m_SimulationLoadedDelegate != null) {
                m_SimulationLoadedDelegate(bstrFilename, hRes);
            }
        }
        
        /// <summary>
        /// Forwards the motion-ended result code only when this sink was created for
        /// AxisMotionEnded.
        /// </summary>
        public void AxisMotionEnded(int hRes) {
            if (m_AxisMotionEndedDelegate != null) {
                m_AxisMotionEndedDelegate(hRes);
            }
        }
        
        /// <summary>
        /// Passes both object ids through in the order the component supplied them.
        /// </summary>
        public void CollisionEnter(string id1, string id2) {
            if (m_CollisionEnterDelegate != null) {
                m_CollisionEnterDelegate(id1, id2);
            }
        }
        
        public void CollisionExit(string id1, string id2) {
            if (m_CollisionExitDelegate != null) {
                m_CollisionExitDelegate(id1, id2);
            }
        }
        
        /// <summary>
        /// Forwards the picked id only when this sink was created for Picked.
        /// </summary>
        public void Picked(string id) {
            if (m_PickedDelegate != null) {
                m_PickedDelegate(id);
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly creates sinks. Each one starts with a zero
        /// cookie until Advise assigns a real one.
        /// </summary>
        internal _ISimulationEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_SimulationLoadedDelegate = null;
            this.m_AxisMotionEndedDelegate = null;
            this.m_CollisionEnterDelegate = null;
            this.m_CollisionExitDelegate = null;
            this.m_PickedDelegate = null;
        }
    }
    
    internal sealed partial class _ISimulationEvents_EventProvider : _ISimulationEvents_Event, System.IDisposable {
        
        /// <summary>
        /// Set once by the constructor. Init uses it to look up the connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink per live subscription across all five events. It is null before the first
        /// add and again after the last sink is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means not yet initialized or already released. Every add checks it to decide
        /// whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Asks the container for the connection point of the event interface identified by the IID
        /// below. It also replaces the sink list with an empty one, so any earlier list is
        /// discarded.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // These bytes must equal the event interface's IID in the layout that Guid(byte[])
            // expects. Changing any byte makes the lookup target a different interface.
            System.Guid tmpIID = new System.Guid(new System.Byte[] {
                        7,
                        151,
                        212,
                        159,
                        14,
                        101,
                        183,
                        77,
                        133,
                        8,
                        47,
                        12,
                        115,
                        173,
                        149,
                        19});
            // The signature requires the IID by ref. The connection point comes back through the
            // out parameter.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            this.m_ConnectionPoint = tmpConnectionPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public event _ISimulationEvents_SimulationLoadedEventHandler SimulationLoaded {
            // Each subscription gets its own sink and its own Advise. Adding the same handler
            // twice therefore makes it run twice per notification.
            add {
                lock(this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    _ISimulationEvents_SinkHelper tmpSink = new _ISimulationEvents_SinkHelper();
                    int cookie = 0;
                    // Advise runs before the delegate is stored. A notification that arrives
                    // before the assignment below finds the field null and is dropped.
                    this.m_ConnectionPoint.Advise(tmpSink, out cookie);
                    tmpSink.m_dwCookie = cookie;
                    // Combining null with value just yields value, so the field ends up holding
                    // this single handler.
                    tmpSink.m_SimulationLoadedDelegate = ((_ISimulationEvents_SimulationLoadedEventHandler)(System.Delegate.Combine(tmpSink.m_SimulationLoadedDelegate, value)));
                    // The sink goes into the shared list only after Advise succeeds. If Advise
                    // throws, nothing is recorded.
                    this.m_aEventSinkHelpers.Add(tmpSink);
                }
            }
            // A null list means nothing is subscribed, and a handler that matches no sink is
            // ignored without error.
            remove {
                lock(this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < helperCount)) {
                            do  {
                                _ISimulationEvents_SinkHelper tmpSinkHelper = ((_ISimulationEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                // Delegate equality compares method and target rather than
                                // reference. Any equal handler matches, and only sinks created for
                                // this event can match, because the other sinks hold null here.
                                if (((tmpSinkHelper.m_SimulationLoadedDelegate != null) 
                                            && (tmpSinkHelper.m_SimulationLoadedDelegate.Equals(value) == true))) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    // helperCount was read before RemoveAt, so 1 means the list is
                                    // now empty. Releasing the connection point and nulling both
                                    // fields makes the next add run Init again.
                                    if ((helperCount == 1)) {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    // Stops after one removal. Because helperCount is stale once
                                    // RemoveAt has run, continuing the loop would read past the
                                    // end of the list. One remove undoes one add.
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < helperCount));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same subscribe and unsubscribe scheme as SimulationLoaded, but the handler is stored in
        /// m_AxisMotionEndedDelegate.
        /// </summary>
        public event _ISimulationEvents_AxisMotionEndedEventHandler AxisMotionEnded {
            add {
                lock(this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    _ISimulationEvents_SinkHelper tmpSink = new _ISimulationEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSink, out cookie);
                    tmpSink.m_dwCookie = cookie;
                    // A handler added here fires only when the component reports axis motion
                    // ended.
                    tmpSink.m_AxisMotionEndedDelegate = ((_ISimulationEvents_AxisMotionEndedEventHandler)(System.Delegate.Combine(tmpSink.m_AxisMotionEndedDelegate, value)));
                    this.m_aEventSinkHelpers.Add(tmpSink);
                }
            }
            remove {
                lock(this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < helperCount)) {
                            do  {
                                _ISimulationEvents_SinkHelper tmpSinkHelper = ((_ISimulationEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                if (((tmpSinkHelper.m_AxisMotionEndedDelegate != null) 
                                            && (tmpSinkHelper.m_AxisMotionEndedDelegate.Equals(value) == true))) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    // As above, the count comes from before the removal, so this
                                    // branch releases the connection only after the final sink of
                                    // any event is gone.
                                    if ((helperCount == 1)) {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < helperCount));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same scheme again, routed through m_CollisionEnterDelegate.
        /// </summary>
        public event _ISimulationEvents_CollisionEnterEventHandler CollisionEnter {
            add {
                lock(this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    _ISimulationEvents_SinkHelper tmpSink = new _ISimulationEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSink, out cookie);
                    tmpSink.m_dwCookie = cookie;
                    // The sink created for CollisionEnter ignores the other four callbacks because
                    // their fields stay null.
                    tmpSink.m_CollisionEnterDelegate = ((_ISimulationEvents_CollisionEnterEventHandler)(System.Delegate.Combine(tmpSink.m_CollisionEnterDelegate, value)));
                    this.m_aEventSinkHelpers.Add(tmpSink);
                }
            }
            remove {
                lock(this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < helperCount)) {
                            do  {
                                _ISimulationEvents_SinkHelper tmpSinkHelper = ((_ISimulationEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                if (((tmpSinkHelper.m_CollisionEnterDelegate != null) 
                                            && (tmpSinkHelper.m_CollisionEnterDelegate.Equals(value) == true))) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    // Removing the last CollisionEnter handler tears down the
                                    // connection only when no sinks for other events remain.
                                    if ((helperCount == 1)) {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < helperCount));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same scheme, routed through m_CollisionExitDelegate.
        /// </summary>
        public event _ISimulationEvents_CollisionExitEventHandler CollisionExit {
            add {
                lock(this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    _ISimulationEvents_SinkHelper tmpSink = new _ISimulationEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSink, out cookie);
                    tmpSink.m_dwCookie = cookie;
                    // CollisionEnter and CollisionExit handlers live on separate sinks, so each
                    // one can be removed without affecting the other.
                    tmpSink.m_CollisionExitDelegate = ((_ISimulationEvents_CollisionExitEventHandler)(System.Delegate.Combine(tmpSink.m_CollisionExitDelegate, value)));
                    this.m_aEventSinkHelpers.Add(tmpSink);
                }
            }
            remove {
                lock(this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < helperCount)) {
                            do  {
                                _ISimulationEvents_SinkHelper tmpSinkHelper = ((_ISimulationEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                if (((tmpSinkHelper.m_CollisionExitDelegate != null) 
                                            && (tmpSinkHelper.m_CollisionExitDelegate.Equals(value) == true))) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    // Releasing here also drops the list, so any later add for any
                                    // event starts from a fresh Init.
                                    if ((helperCount == 1)) {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < helperCount));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same scheme, routed through m_PickedDelegate.
        /// </summary>
        public event _ISimulationEvents_PickedEventHandler Picked {
            add {
                lock(this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    _ISimulationEvents_SinkHelper tmpSink = new _ISimulationEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSink, out cookie);
                    tmpSink.m_dwCookie = cookie;
                    // This handler receives only the id string the component reports for a pick.
                    tmpSink.m_PickedDelegate = ((_ISimulationEvents_PickedEventHandler)(System.Delegate.Combine(tmpSink.m_PickedDelegate, value)));
                    this.m_aEventSinkHelpers.Add(tmpSink);
                }
            }
            remove {
                lock(this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < helperCount)) {
                            do  {
                                _ISimulationEvents_SinkHelper tmpSinkHelper = ((_ISimulationEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                if (((tmpSinkHelper.m_PickedDelegate != null) 
                                            && (tmpSinkHelper.m_PickedDelegate.Equals(value) == true))) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    // When the final sink is removed, the connection point is
                                    // released and the provider returns to its uninitialized
                                    // state.
                                    if ((helperCount == 1)) {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < helperCount));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The explicit cast throws if the object does not implement IConnectionPointContainer. No
        /// connection point is looked up until the first add.
        /// </summary>
        public _ISimulationEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Invokes Finalize directly, then calls GC.SuppressFinalize so the runtime does not run it
        /// a second time.
        /// </summary>
        public void Dispose() {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
