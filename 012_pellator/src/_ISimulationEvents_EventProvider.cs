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
            Guid tmp0 = new Guid(new byte[] {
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
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp0, out pLocalConnectionPoint);
            m_ConnectionPoint = ((IConnectionPoint)(pLocalConnectionPoint));
            m_aEventSinkHelpers = new ArrayList();
        }
        
        public void add_SimulationLoaded(_ISimulationEvents_SimulationLoadedEventHandler value)
        {
            // Locking the instance serialises every add and remove, since all five events share
            // m_ConnectionPoint and m_aEventSinkHelpers.
            System.Threading.Monitor.Enter(this);
            try
            {
                // This is the first subscription, or the first since the last one was removed, so
                // the provider must connect before advising.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                // A fresh helper is made on every call, so adding the same handler twice advises
                // two helpers and the handler runs twice per event until it is removed twice.
                _ISimulationEvents_SinkHelper sinkHelper = new _ISimulationEvents_SinkHelper();
                int cookie = 0;
                // Advise registers the helper with the component and returns the cookie; if it
                // throws, the finally block still releases the lock and the helper is never
                // recorded.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_SimulationLoadedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one subscription of value for this event; it does nothing when no helper matches
        /// or when nothing has been added.
        /// </summary>
        public void remove_SimulationLoaded(_ISimulationEvents_SimulationLoadedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1))
                    {
                        _ISimulationEvents_SinkHelper sinkHelper = ((_ISimulationEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Delegate equality compares target and method, so a new delegate for the
                        // same method and object removes an earlier subscription. Only helpers
                        // whose SimulationLoaded field is set can match, so the same handler added
                        // for another event is left alone.
                        if (((sinkHelper.m_SimulationLoadedDelegate != null) 
                                    && (sinkHelper.m_SimulationLoadedDelegate.Equals(value) != false)))
                        {
                            // RemoveAt shifts the later entries, which does no harm only because
                            // the loop breaks right after.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // count was read before RemoveAt, so 1 means the list just became
                            // empty. Example: with one SimulationLoaded and one Picked handler,
                            // count is 2 here and the point stays connected for Picked.
                            if ((count == 1))
                            {
                                // Releasing and clearing both the point and the list returns the
                                // provider to its unconnected state, so the next add runs Init
                                // again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same steps as add_SimulationLoaded; only the helper field that is set differs, and this
        /// helper also gets the other four event calls and drops them.
        /// </summary>
        public void add_AxisMotionEnded(_ISimulationEvents_AxisMotionEndedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ISimulationEvents_SinkHelper sinkHelper = new _ISimulationEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_AxisMotionEndedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Matches only helpers whose m_AxisMotionEndedDelegate is set, so a handler object added
        /// for two events is removed from just this one.
        /// </summary>
        public void remove_AxisMotionEnded(_ISimulationEvents_AxisMotionEndedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1))
                    {
                        _ISimulationEvents_SinkHelper sinkHelper = ((_ISimulationEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_AxisMotionEndedDelegate != null) 
                                    && (sinkHelper.m_AxisMotionEndedDelegate.Equals(value) != false)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((count == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same steps as the other add accessors, with the handler stored in
        /// m_CollisionEnterDelegate to receive the component's two strings.
        /// </summary>
        public void add_CollisionEnter(_ISimulationEvents_CollisionEnterEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ISimulationEvents_SinkHelper sinkHelper = new _ISimulationEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_CollisionEnterDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same search as remove_SimulationLoaded, keyed on m_CollisionEnterDelegate; a
        /// CollisionExit subscription of the same method stays in place.
        /// </summary>
        public void remove_CollisionEnter(_ISimulationEvents_CollisionEnterEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1))
                    {
                        _ISimulationEvents_SinkHelper sinkHelper = ((_ISimulationEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_CollisionEnterDelegate != null) 
                                    && (sinkHelper.m_CollisionEnterDelegate.Equals(value) != false)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((count == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same steps as the other add accessors, storing the handler in m_CollisionExitDelegate.
        /// </summary>
        public void add_CollisionExit(_ISimulationEvents_CollisionExitEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ISimulationEvents_SinkHelper sinkHelper = new _ISimulationEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_CollisionExitDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Keyed on m_CollisionExitDelegate; removing the last helper of any event kind releases
        /// the connection point.
        /// </summary>
        public void remove_CollisionExit(_ISimulationEvents_CollisionExitEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1))
                    {
                        _ISimulationEvents_SinkHelper sinkHelper = ((_ISimulationEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_CollisionExitDelegate != null) 
                                    && (sinkHelper.m_CollisionExitDelegate.Equals(value) != false)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((count == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same steps as the other add accessors, storing the handler in m_PickedDelegate.
        /// </summary>
        public void add_Picked(_ISimulationEvents_PickedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ISimulationEvents_SinkHelper sinkHelper = new _ISimulationEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_PickedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Keyed on m_PickedDelegate; if no Picked handler is registered, the loop ends without any
        /// change.
        /// </summary>
        public void remove_Picked(_ISimulationEvents_PickedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1))
                    {
                        _ISimulationEvents_SinkHelper sinkHelper = ((_ISimulationEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_PickedDelegate != null) 
                                    && (sinkHelper.m_PickedDelegate.Equals(value) != false)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((count == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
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
        /// Runs the Finalize cleanup directly, then SuppressFinalize keeps the garbage collector
        /// from calling it a second time.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
#pragma warning restore 1591
