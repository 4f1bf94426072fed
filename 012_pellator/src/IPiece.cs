/*
 * Declares the COM piece interface, with calls bound by dispatch IDs 3, 4 and 6 to 11 and the Guid
 * as the interface ID the runtime queries for.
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
        
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        piece SplitPoint([In()] [MarshalAs(UnmanagedType.BStr)] string newPieceName, [In()] double px, [In()] double py, [In()] double pz);
        
        [DispId(7)]
        void CreateCollisionStructure([In()] double delta);
        
        [DispId(8)]
        void PrintCollisionStructure();
        
        [DispId(9)]
        void UpdateCollisionStructure([In()] double delta);
        
        [DispId(10)]
        void RemoveCollisionStructure();
        
        [DispId(11)]
        int LoadCollision([In()] [MarshalAs(UnmanagedType.BStr)] string filename, [In()] [MarshalAs(UnmanagedType.BStr)] string pieceId);
    }
}
#pragma warning restore 1591
