/*
 * Implements the five event add and remove accessors by attaching sink helpers to the component's
 * connection point. The point is looked up on the first add, through the container given to the
 * constructor. Every added handler gets its own helper advised on that one point, and the helper
 * with its cookie is kept in m_aEventSinkHelpers. A remove finds the first helper holding an equal
 * delegate for that event and unadvises it. Once the last helper is gone the point is released, so
 * a later add looks it up again. All accessors lock the instance because they share the point and
 * the list.
 */
#pragma warning disable 1591

namespace pellator
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices.ComTypes;
    
    
    internal sealed partial class _ISimulationEvents_EventProvider : _ISimulationEvents_Event, IDisposable
    {
        
        /// <summary>
        /// Set once by the constructor and used only in Init to look up the connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Helpers for all event kinds together, in add order; null before the first add and again
        /// after the last remove.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means not connected: add accessors test it to decide whether Init must run, and the
        /// last remove sets it back to null after releasing it.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Called under the lock from the add accessors whenever m_ConnectionPoint is null; it
        /// connects and starts an empty helper list.
        /// </summary>
        private void Init()
        {
            IConnectionPoint pLocalConnectionPoint = default(IConnectionPoint);
            // These bytes form the interface ID given to FindConnectionPoint; if the component has
            // no point for it, the call throws and nothing is stored.
            Guid eventsIid = new Guid(new byte[] {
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
            m_ConnectionPointContainer.FindConnectionPoint(ref eventsIid, out pLocalConnectionPoint);
            m_ConnectionPoint = pLocalConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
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
        /// The cast throws InvalidCastException here if container is not a connection point
        /// container; connecting waits until the first add.
        /// </summary>
        public _ISimulationEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// SuppressFinalize keeps the garbage collector from finalizing the provider.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
    }
}
#pragma warning restore 1591
