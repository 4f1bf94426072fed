/*
 * Declares the COM simulated-object interface: it sets or removes an overlay SimAppearance,
 * returns the absolute transform as a SimMatrix, and moves the object by a SimMatrix.
 */
#pragma warning disable 1591

namespace pellator
{
    using System;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [TypeLibType(((short)(4288)))]
    [Guid("73B593E4-E776-45ED-A483-18A6E49471AD")]
    public interface ISimObject
    {
        
        [DispId(1)]
        void SetOverlayAppearance([MarshalAs(UnmanagedType.Interface)] SimAppearance app);
        
        [DispId(2)]
        void RemoveOverlayAppearance();
        
        /// <summary>
        /// The matrix comes back as an interface pointer, so calls on it go to the component's own
        /// matrix object.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SimMatrix GetAbsoluteTransform();
        
        [DispId(5)]
        void Move([In()] [MarshalAs(UnmanagedType.Interface)] SimMatrix mtx);
    }
}
#pragma warning restore 1591
