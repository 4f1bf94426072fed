/*
 * The component's source interface and its .NET side: the dispinterface that the sink helper
 * implements (the interface ID is the one the event provider looks up), the event interface that
 * SimulationClass and the event provider implement, and one delegate per event.
 */
#pragma warning disable 1591

namespace pellator
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The component calls these methods through IDispatch by DispId, so each DispId and parameter
    /// type must stay as it is, or an event reaches the wrong member or its arguments fail to
    /// marshal.
    /// </summary>
    [ComImport()]
    [Guid("9FD49707-650E-4DB7-8508-2F0C73AD9513")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ISimulationEvents
    {
        
        /// <summary>
        /// Each BStr argument arrives as a .NET string, and value arrives as a 32-bit int.
        /// </summary>
        [DispId(1)]
        void SimulationLoaded([In()] [MarshalAs(UnmanagedType.BStr)] string name, [In()] int value);
        
        [DispId(2)]
        void AxisMotionEnded([In()] int axis);
        
        /// <summary>
        /// Both collision events carry two BStr names, in the order the component passes them.
        /// </summary>
        [DispId(3)]
        void CollisionEnter([In()] [MarshalAs(UnmanagedType.BStr)] string first, [In()] [MarshalAs(UnmanagedType.BStr)] string second);
        
        [DispId(4)]
        void CollisionExit([In()] [MarshalAs(UnmanagedType.BStr)] string first, [In()] [MarshalAs(UnmanagedType.BStr)] string second);
        
        [DispId(5)]
        void Picked([In()] [MarshalAs(UnmanagedType.BStr)] string name);
    }
    
    /// <summary>
    /// ComEventInterface ties this .NET interface to the dispinterface and to the provider type, so
    /// adding or removing a handler on these events goes through that provider, which connects to
    /// the component's events.
    /// </summary>
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComEventInterface(typeof(_ISimulationEvents), typeof(_ISimulationEvents_EventProvider))]
    public interface _ISimulationEvents_Event
    {
        /// <summary>
        /// Each event's delegate takes the same arguments as the dispinterface method of the same
        /// name.
        /// </summary>
        event _ISimulationEvents_SimulationLoadedEventHandler SimulationLoaded;
        event _ISimulationEvents_AxisMotionEndedEventHandler AxisMotionEnded;
        event _ISimulationEvents_CollisionEnterEventHandler CollisionEnter;
        event _ISimulationEvents_CollisionExitEventHandler CollisionExit;
        event _ISimulationEvents_PickedEventHandler Picked;
    }
    
    /// <summary>
    /// ComVisible(false) leaves the delegates out of COM export.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISimulationEvents_SimulationLoadedEventHandler([In()] string name, [In()] int value);
    
    [ComVisible(false)]
    public delegate void _ISimulationEvents_CollisionEnterEventHandler([In()] string first, [In()] string second);
    
    [ComVisible(false)]
    public delegate void _ISimulationEvents_CollisionExitEventHandler([In()] string first, [In()] string second);
    
    [ComVisible(false)]
    public delegate void _ISimulationEvents_PickedEventHandler([In()] string name);
}
#pragma warning restore 1591
