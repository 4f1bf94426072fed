/*
 * Declares the COM piece interface, with calls bound by dispatch IDs 3 and 4 and the Guid as the
 * interface ID the runtime queries for.
 */
#pragma warning disable 1591

namespace pellator
{
    using System;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [TypeLibType(((short)(4288)))]
    [Guid("75BB758F-D203-4E0F-943B-864440EC39A7")]
    public interface IPiece
    {
        
        [DispId(3)]
        void Dispose();
        
        /// <summary>
        /// The name is sent as a BSTR together with the coordinate triples nx to nz and px to pz
        /// and the cut flag; the returned interface pointer is wrapped as piece.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        piece SplitPlane([In()] [MarshalAs(UnmanagedType.BStr)] string newPieceName, [In()] double nx, [In()] double ny, [In()] double nz, [In()] double px, [In()] double py, [In()] double pz, [In()] bool cut);
    }
}
#pragma warning restore 1591
