/*
 * Declares the COM interfaces the host uses to call into the simulation component: splitting
 * pieces and managing their collision structures, setting object appearance and overlays, reading
 * and applying object transforms, and building transform matrices. Two enums describe
 * render-buffer and anti-aliasing options. Each method is bound by its DispId, so a call reaches
 * the component by dispatch number rather than by name or by position in the declaration.
 */
using System;
using System.Runtime.InteropServices;

namespace pellator
{
    /// <summary>
    /// ComImport plus this Guid is how the runtime matches the interface to the component's own
    /// interface, so the Guid must stay as it is for casts to succeed.
    /// </summary>
    [ComImport]
    [TypeLibType(4288)]
    [Guid("75bb758f-d203-4e0f-943b-864440ec39a7")]
    public interface IPiece
    {
        [DispId(3)]
        void Dispose();

        /// <summary>
        /// Both split methods return the new piece as a COM interface; the name string is marshaled
        /// as a BSTR.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Piece SplitPlane([In, MarshalAs(UnmanagedType.BStr)] string newPieceName, [In] double nx, [In] double ny, [In] double nz, [In] double px, [In] double py, [In] double pz, [In] bool cut);


        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Piece SplitPoint([In, MarshalAs(UnmanagedType.BStr)] string newPieceName, [In] double px, [In] double py, [In] double pz);


        [DispId(7)]
        void CreateCollisionStructure([In] double delta);


        [DispId(8)]
        void PrintCollisionStructure();


        [DispId(9)]
        void UpdateCollisionStructure([In] double delta);


        [DispId(10)]
        void RemoveCollisionStructure();


        /// <summary>
        /// The filename and piece id both go over as BSTRs, and the int result is passed back
        /// unchanged.
        /// </summary>
        [DispId(11)]
        int LoadCollision([In, MarshalAs(UnmanagedType.BStr)] string filename, [In, MarshalAs(UnmanagedType.BStr)] string pieceId);
    }


    [ComImport]
    [TypeLibType(0x10C0)]
    [Guid("02275738-abb6-4c1d-8278-c4f74e850d83")]
    public interface ISimAppearance
    {
        /// <summary>
        /// Colors are passed as a single packed int rather than as separate channels.
        /// </summary>
        [DispId(1)]
        void SetDiffuse([In] int color);


        [DispId(2)]
        void SetAmbient([In] int color);


        [DispId(3)]
        void SetEmissive([In] int color);


        [DispId(4)]
        void SetTransparency([In] double value);


        [DispId(5)]
        void SetDiffuseOverlay([In] double overlay);


        [DispId(6)]
        void SetAmbientOverlay([In] double overlay);


        [DispId(7)]
        void SetEmissiveOverlay([In] double overlay);


        [DispId(8)]
        void SetTransparencyOverlay([In] double overlay);
    }


    [ComImport]
    [TypeLibType(0x10C0)]
    [Guid("73b593e4-e776-45ed-a483-18a6e49471ad")]
    public interface ISimObject
    {
        [DispId(1)]
        void SetOverlayAppearance([MarshalAs(UnmanagedType.Interface)] SimAppearance app);


        [DispId(2)]
        void RemoveOverlayAppearance();


        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SimMatrix GetAbsoluteTransform();


        [DispId(5)]
        void Move([In, MarshalAs(UnmanagedType.Interface)] SimMatrix mtx);
    }


    [ComImport]
    [TypeLibType(0x10C0)]
    [Guid("f177d138-e7f8-43cc-b9d8-3f187af21a35")]
    public interface ISimMatrix
    {
        [DispId(1)]
        void SetTranslation([In] double x, [In] double y, [In] double z);


        [DispId(2)]
        void SetAxisAngle([In] double x, [In] double y, [In] double z, [In] double a);


        [DispId(4)]
        void Multiply([In, MarshalAs(UnmanagedType.Interface)] SimMatrix m);


        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT, so the caller can
        /// pass an array or another value wrapped in a VARIANT.
        /// </summary>
        [DispId(6)]
        void MultiplyArrays([In, MarshalAs(UnmanagedType.Struct)] object m);


        [DispId(7)]
        void SetValue([In] int index, [In] double value);


        [DispId(8)]
        void SetRotationX([In] double degree);


        [DispId(9)]
        void SetRotationY([In] double degree);


        [DispId(10)]
        void SetRotationZ([In] double degree);


        [DispId(11)]
        void SetToIdentity();


        [DispId(12)]
        void Invert();
    }


    /// <summary>
    /// Members take the implicit values 0 through 3, so reordering them changes what the component
    /// receives.
    /// </summary>
    public enum BufferType
    {
        btAUTO,
        btNONE,
        btVA,
        btVBO
    }


    /// <summary>
    /// Implicit values are 0 through 2, so member order is significant.
    /// </summary>
    public enum AALevel
    {
        aaNONE,
        aaX2,
        aaX4
    }
}
