/*
 * Declares the COM transform-matrix interface. Every member returns void, so each call acts on the
 * matrix object itself and results are seen only through that object. Dispatch IDs 3 and 5 are not
 * used here.
 */
#pragma warning disable 1591

namespace pellator
{
    using System;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [TypeLibType(((short)(4288)))]
    [Guid("F177D138-E7F8-43CC-B9D8-3F187AF21A35")]
    public interface ISimMatrix
    {
        
        [DispId(1)]
        void SetTranslation([In()] double x, [In()] double y, [In()] double z);
        
        [DispId(2)]
        void SetAxisAngle([In()] double x, [In()] double y, [In()] double z, [In()] double a);
        
        /// <summary>
        /// Takes another matrix as a SimMatrix interface pointer.
        /// </summary>
        [DispId(4)]
        void Multiply([In()] [MarshalAs(UnmanagedType.Interface)] SimMatrix m);
        
        /// <summary>
        /// Marked Struct, so the object crosses as a VARIANT; its contents are whatever the
        /// component accepts.
        /// </summary>
        [DispId(6)]
        void MultiplyArrays([In()] [MarshalAs(UnmanagedType.Struct)] object m);
        
        /// <summary>
        /// Sets one element by integer index; which element each index addresses is decided by the
        /// component.
        /// </summary>
        [DispId(7)]
        void SetValue([In()] int index, [In()] double value);
        
        /// <summary>
        /// The three rotation setters each take one angle parameter named degree.
        /// </summary>
        [DispId(8)]
        void SetRotationX([In()] double degree);
        
        [DispId(9)]
        void SetRotationY([In()] double degree);
        
        [DispId(10)]
        void SetRotationZ([In()] double degree);
        
        [DispId(11)]
        void SetToIdentity();
        
        [DispId(12)]
        void Invert();
    }
}
#pragma warning restore 1591
