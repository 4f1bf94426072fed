/*
 * Receives the component's event calls as the COM sink object and passes each one to the delegate
 * stored for that event, doing nothing when that delegate is null. The event provider creates one
 * helper per subscribed handler, sets exactly one of its five delegate fields, and stores the
 * cookie from Advise in m_dwCookie so it can Unadvise it later. Each helper is advised on the
 * shared connection point, so it receives all five event calls and ignores the four it holds no
 * delegate for.
 */
#pragma warning disable 1591

namespace pellator
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// Hidden from the type library and given no generated class interface, so COM callers see it
    /// only through _ISimulationEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISimulationEvents_SinkHelper : _ISimulationEvents
    {
        
        /// <summary>
        /// Public so the provider can assign the handler after Advise and read it back when looking
        /// for a handler to remove.
        /// </summary>
        public _ISimulationEvents_SimulationLoadedEventHandler m_SimulationLoadedDelegate;
        public _ISimulationEvents_AxisMotionEndedEventHandler m_AxisMotionEndedDelegate;
        public _ISimulationEvents_CollisionEnterEventHandler m_CollisionEnterDelegate;
        public _ISimulationEvents_CollisionExitEventHandler m_CollisionExitDelegate;
        public _ISimulationEvents_PickedEventHandler m_PickedDelegate;
        /// <summary>
        /// Connection cookie returned by IConnectionPoint.Advise; it stays 0 until the provider
        /// sets it.
        /// </summary>
        public int m_dwCookie;
        
        public void SimulationLoaded(string name, int value)
        {
            // For a helper created for another event this field is null, so the call is dropped.
            if ((m_SimulationLoadedDelegate != null))
            {
                m_SimulationLoadedDelegate(name, value);
                return;
            }
        }
        
        public void AxisMotionEnded(int axis)
        {
            if ((m_AxisMotionEndedDelegate != null))
            {
                m_AxisMotionEndedDelegate(axis);
                return;
            }
        }
        
        public void CollisionEnter(string first, string second)
        {
            if ((m_CollisionEnterDelegate != null))
            {
                m_CollisionEnterDelegate(first, second);
                return;
            }
        }
        
        public void CollisionExit(string first, string second)
        {
            if ((m_CollisionExitDelegate != null))
            {
                m_CollisionExitDelegate(first, second);
                return;
            }
        }
        
        public void Picked(string name)
        {
            if ((m_PickedDelegate != null))
            {
                m_PickedDelegate(name);
                return;
            }
        }
        
        internal _ISimulationEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_SimulationLoadedDelegate = null;
            m_AxisMotionEndedDelegate = null;
            m_CollisionEnterDelegate = null;
            m_CollisionExitDelegate = null;
            m_PickedDelegate = null;
        }
    }
}
#pragma warning restore 1591
