/*
 * Declares .NET views of COM types so managed code can drive a simulation component. ISimulation,
 * ITool and IWorkspace are imported interfaces. PieceClass, SimAppearanceClass, SimMatrixClass and
 * SimObjectClass are imported coclasses whose methods have no managed bodies. Every call is
 * forwarded by the runtime to the COM object, with strings marshaled as BSTR, ints as 32-bit I4,
 * doubles as R8, bools as VARIANT_BOOL and object parameters as VARIANT. References pass between
 * the types by interface: ISimulation hands out SimMatrix, SimObject, SimAppearance and Workspace
 * references, and IWorkspace turns SimObject bodies into Piece and Tool references.
 */
namespace pellator
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// The Guid is the interface ID the runtime requests from the COM object. With no InterfaceType
    /// attribute the interface is treated as dual, so early-bound calls go through the vtable in
    /// declaration order. Reordering, inserting or removing members here shifts every later slot
    /// and misroutes calls, even though the DispIds stay the same.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("B2BF620D-97E2-4731-AE23-05CF594409CD")]
    public interface ISimulation
    {
        /// <summary>
        /// DispIds number the members for the IDispatch path. The file mixes decimal and hex: 15 is
        /// followed by 0x10 (16), 0x11 (17), 0x12 (18), 0x13 (19), 20 and 0x15 (21). A new member
        /// needs a number not already taken in this interface.
        /// </summary>
        [DispId(1)]
        void Initialize();
        [DispId(3)]
        void Load([In, MarshalAs(UnmanagedType.BStr)] string filename);
        [DispId(4)]
        void Unload();
        [DispId(5)]
        void Tick();
        /// <summary>
        /// CreateHandle returns a 32-bit I4 int, the same type that the getters, the setters,
        /// MoveAxis, StopAxis and MoveAxisLinked take as their first argument.
        /// </summary>
        [DispId(6)][return: MarshalAs(UnmanagedType.I4)]
        int CreateHandle([In, MarshalAs(UnmanagedType.BStr)] string name);
        [DispId(7)][return: MarshalAs(UnmanagedType.R8)]
        double GetHome([In, MarshalAs(UnmanagedType.I4)] int handle);
        [DispId(8)][return: MarshalAs(UnmanagedType.R8)]
        double GetMin([MarshalAs(UnmanagedType.I4), In] int handle);
        [DispId(9)][return: MarshalAs(UnmanagedType.R8)]
        double GetMax([In, MarshalAs(UnmanagedType.I4)] int handle);
        [DispId(10)][return: MarshalAs(UnmanagedType.R8)]
        double GetPos([MarshalAs(UnmanagedType.I4), In] int handle);
        [DispId(11)][return: MarshalAs(UnmanagedType.R8)]
        double GetVel([MarshalAs(UnmanagedType.I4), In] int handle);
        [DispId(12)][return: MarshalAs(UnmanagedType.R8)]
        double GetAcc([MarshalAs(UnmanagedType.I4), In] int handle);
        [DispId(13)][return: MarshalAs(UnmanagedType.R8)]
        double GetDec([In, MarshalAs(UnmanagedType.I4)] int handle);
        [DispId(14)]
        void SetPos([In, MarshalAs(UnmanagedType.I4)] int handle, [In, MarshalAs(UnmanagedType.R8)] double value);
        [DispId(15)]
        void SetVel([MarshalAs(UnmanagedType.I4), In] int handle, [MarshalAs(UnmanagedType.R8), In] double value);
        [DispId(0x10)]
        void SetAcc([In, MarshalAs(UnmanagedType.I4)] int handle, [In, MarshalAs(UnmanagedType.R8)] double value);
        [DispId(0x11)]
        void SetDec([MarshalAs(UnmanagedType.I4), In] int handle, [MarshalAs(UnmanagedType.R8), In] double value);
        [DispId(0x12)]
        void Attach([MarshalAs(UnmanagedType.BStr), In] string parent, [In, MarshalAs(UnmanagedType.BStr)] string child);
        [DispId(0x13)]
        void Detach([MarshalAs(UnmanagedType.BStr), In] string parent, [MarshalAs(UnmanagedType.BStr), In] string child);
        [DispId(20)]
        void MoveAxis([In, MarshalAs(UnmanagedType.I4)] int handle, [In, MarshalAs(UnmanagedType.R8)] double value);
        [DispId(0x15)]
        void StopAxis([In, MarshalAs(UnmanagedType.I4)] int handle);
        /// <summary>
        /// The four object parameters are marshaled as VARIANT (UnmanagedType.Struct). A caller may
        /// pass a boxed double, an array (sent as a SAFEARRAY) or another VARIANT-convertible
        /// value, and this declaration does not restrict which.
        /// </summary>
        [DispId(0x16)]
        void MoveAxisLinked([MarshalAs(UnmanagedType.I4), In] int handle, [MarshalAs(UnmanagedType.Struct), In] object pos, [MarshalAs(UnmanagedType.Struct), In] object vel, [In, MarshalAs(UnmanagedType.Struct)] object acc, [In, MarshalAs(UnmanagedType.Struct)] object dec);
        [DispId(0x1d)][return: MarshalAs(UnmanagedType.I4)]
        int LoadCollision([In, MarshalAs(UnmanagedType.BStr)] string filename);
        [DispId(0x1f)][return: MarshalAs(UnmanagedType.I4)]
        int LoadStructures([MarshalAs(UnmanagedType.BStr), In] string filename);
        [DispId(0x20)][return: MarshalAs(UnmanagedType.R8)]
        double GetMaxVel([MarshalAs(UnmanagedType.I4), In] int handle);
        [DispId(0x21)][return: MarshalAs(UnmanagedType.R8)]
        double GetMaxAcc([MarshalAs(UnmanagedType.I4), In] int handle);
        [DispId(0x22)]
        void UnloadCollision();
        /// <summary>
        /// This GetType takes an int, so it does not hide object.GetType(). Calling GetType() with
        /// no argument on an ISimulation reference still returns the .NET Type, and only
        /// GetType(handle) reaches the COM member.
        /// </summary>
        [DispId(0x23)][return: MarshalAs(UnmanagedType.I4)]
        int GetType([In, MarshalAs(UnmanagedType.I4)] int handle);
        [DispId(0x24)][return: MarshalAs(UnmanagedType.R8)]
        double GetCurVel([In, MarshalAs(UnmanagedType.I4)] int handle);
        /// <summary>
        /// The result is typed as SimMatrix, the same type that MoveObject and SimObjectClass.Move
        /// accept, so a matrix obtained here can be handed to them without conversion.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x25)]
        SimMatrix GetMatrix([In, MarshalAs(UnmanagedType.BStr)] string frame_id);
        [DispId(0x26)][return: MarshalAs(UnmanagedType.Interface)]
        SimMatrix CreateMatrix();
        [DispId(0x27)][return: MarshalAs(UnmanagedType.Interface)]
        SimObject GetBody([MarshalAs(UnmanagedType.BStr), In] string id);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(40)]
        SimAppearance CreateAppearance();
        [DispId(0x29)]
        void SetRefreshRate([In, MarshalAs(UnmanagedType.I4)] int rate);
        /// <summary>
        /// The return comes back as a 16-bit VARIANT_BOOL in which COM true is -1 and false is 0.
        /// The runtime converts it, so callers see an ordinary bool.
        /// </summary>
        [DispId(0x2a)][return: MarshalAs(UnmanagedType.VariantBool)]
        bool LoadData([MarshalAs(UnmanagedType.BStr), In] string filename, [In, MarshalAs(UnmanagedType.BStr)] string prefix);
        [DispId(0x2c)][return: MarshalAs(UnmanagedType.VariantBool)]
        bool MoveObject([MarshalAs(UnmanagedType.BStr), In] string id, [In, MarshalAs(UnmanagedType.Interface)] SimMatrix mtx);
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [DispId(0x2d)]
        bool RemoveObject([In, MarshalAs(UnmanagedType.BStr)] string id, [In, MarshalAs(UnmanagedType.VariantBool)] bool removeChildren);
        [DispId(0x30)][return: MarshalAs(UnmanagedType.Interface)]
        Workspace CreateWorkspace([In, MarshalAs(UnmanagedType.R8)] double precision);
        [DispId(0x31)]
        void RemoveWorkspace([In, MarshalAs(UnmanagedType.Interface)] Workspace ws);
        /// <summary>
        /// The name parameter has no [In], but a by-value parameter is in-only by default, so it
        /// marshals the same way as file.
        /// </summary>
        [DispId(50)][return: MarshalAs(UnmanagedType.Interface)]
        SimObject CreateParametric([MarshalAs(UnmanagedType.BStr)] string name, [MarshalAs(UnmanagedType.BStr), In] string file);
        [DispId(0x34)]
        void Fit();
        [DispId(0x35)]
        void SetPickingEnabled([In, MarshalAs(UnmanagedType.VariantBool)] bool en);
        /// <summary>
        /// CreateBox's app parameter likewise relies on the default in direction. Its x, y and z
        /// doubles go out as R8 in declaration order, so swapping two of them at a call site still
        /// compiles.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x37)]
        SimObject CreateBox([In, MarshalAs(UnmanagedType.BStr)] string name, [In, MarshalAs(UnmanagedType.R8)] double x, [MarshalAs(UnmanagedType.R8), In] double y, [MarshalAs(UnmanagedType.R8), In] double z, [MarshalAs(UnmanagedType.Interface)] SimAppearance app);
    }
    /// <summary>
    /// ITool declares its own Dispose with DispId 2 and does not inherit IDisposable here. A using
    /// statement therefore cannot take an ITool reference, and Dispose must be called explicitly.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("79773E55-235E-417A-B63E-2003230D273B")]
    public interface ITool
    {
        [DispId(2)]
        void Dispose();
    }
    /// <summary>
    /// IWorkspace pairs creation with removal: CreatePiece and CreateTool each take a SimObject
    /// body, and RemovePiece and RemoveTool take back the Piece or Tool type those return.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("31AFE809-184D-4E1D-9A9D-533A87E66AC2")]
    public interface IWorkspace
    {
        [DispId(2)][return: MarshalAs(UnmanagedType.Interface)]
        Piece CreatePiece([MarshalAs(UnmanagedType.Interface), In] SimObject body);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(3)]
        Tool CreateTool([MarshalAs(UnmanagedType.Interface), In] SimObject body);
        [DispId(4)]
        void RemovePiece([MarshalAs(UnmanagedType.Interface), In] Piece pPiece);
        [DispId(5)]
        void RemoveTool([MarshalAs(UnmanagedType.Interface), In] Tool pTool);
    }
    /// <summary>
    /// ComImport with a Guid makes this a coclass, so new PieceClass() asks COM to create an
    /// instance from that class ID. ClassInterfaceType.None means no extra class interface is
    /// generated, so members are reached through IPiece and Piece.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("BDE89372-728D-4914-B3FD-39B9744C3973"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class PieceClass : IPiece, Piece
    {
        /// <summary>
        /// These extern virtual methods have no managed body, and the runtime forwards each call to
        /// the matching member of the implemented COM interface.
        /// </summary>
        [DispId(3)]
        public virtual extern void Dispose();
        /// <summary>
        /// SplitPlane takes eight arguments in order: a BSTR name, three R8 values nx, ny and nz,
        /// three R8 values px, py and pz, and a VARIANT_BOOL cut. Its result is typed Piece, so it
        /// can be fed back into IWorkspace.RemovePiece.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(4)]
        public virtual extern Piece SplitPlane([MarshalAs(UnmanagedType.BStr), In] string newPieceName, [In, MarshalAs(UnmanagedType.R8)] double nx, [MarshalAs(UnmanagedType.R8), In] double ny, [MarshalAs(UnmanagedType.R8), In] double nz, [In, MarshalAs(UnmanagedType.R8)] double px, [In, MarshalAs(UnmanagedType.R8)] double py, [In, MarshalAs(UnmanagedType.R8)] double pz, [In, MarshalAs(UnmanagedType.VariantBool)] bool cut);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(6)]
        public virtual extern Piece SplitPoint([MarshalAs(UnmanagedType.BStr), In] string newPieceName, [In, MarshalAs(UnmanagedType.R8)] double px, [MarshalAs(UnmanagedType.R8), In] double py, [MarshalAs(UnmanagedType.R8), In] double pz);
        /// <summary>
        /// Create and Update both take a single R8 delta and return nothing. A failed HRESULT from
        /// the COM side therefore surfaces only as an exception thrown by the runtime.
        /// </summary>
        [DispId(7)]
        public virtual extern void CreateCollisionStructure([MarshalAs(UnmanagedType.R8), In] double delta);
        [DispId(8)]
        public virtual extern void PrintCollisionStructure();
        [DispId(9)]
        public virtual extern void UpdateCollisionStructure([MarshalAs(UnmanagedType.R8), In] double delta);
        [DispId(10)]
        public virtual extern void RemoveCollisionStructure();
        /// <summary>
        /// This LoadCollision takes a filename and a piece ID and returns an I4. It lives on a
        /// different type from ISimulation.LoadCollision, which takes only a filename, so the two
        /// do not clash.
        /// </summary>
        [DispId(11)][return: MarshalAs(UnmanagedType.I4)]
        public virtual extern int LoadCollision([MarshalAs(UnmanagedType.BStr), In] string filename, [In, MarshalAs(UnmanagedType.BStr)] string pieceId);
    }
    /// <summary>
    /// Each colour setter takes a single 32-bit int. The transparency and overlay setters take R8
    /// doubles, so colours and overlay amounts cannot be passed through the same call.
    /// </summary>
    [ComImport, Guid("5E562E76-5CD2-444A-BFCF-6DEE77E3C589"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class SimAppearanceClass : ISimAppearance, SimAppearance
    {
        [DispId(1)]
        public virtual extern void SetDiffuse([In, MarshalAs(UnmanagedType.I4)] int color);
        [DispId(2)]
        public virtual extern void SetAmbient([MarshalAs(UnmanagedType.I4), In] int color);
        [DispId(3)]
        public virtual extern void SetEmissive([MarshalAs(UnmanagedType.I4), In] int color);
        [DispId(4)]
        public virtual extern void SetTransparency([In, MarshalAs(UnmanagedType.R8)] double value);
        [DispId(5)]
        public virtual extern void SetDiffuseOverlay([MarshalAs(UnmanagedType.R8), In] double overlay);
        [DispId(6)]
        public virtual extern void SetAmbientOverlay([MarshalAs(UnmanagedType.R8), In] double overlay);
        [DispId(7)]
        public virtual extern void SetEmissiveOverlay([MarshalAs(UnmanagedType.R8), In] double overlay);
        [DispId(8)]
        public virtual extern void SetTransparencyOverlay([In, MarshalAs(UnmanagedType.R8)] double overlay);
    }
    /// <summary>
    /// Instances can be made directly with new, through the FCanCreate class ID, or obtained from
    /// ISimulation.CreateMatrix and GetMatrix, which are typed as SimMatrix.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("B25A45B4-C91B-4F22-B160-E800C0189247")]
    public class SimMatrixClass : ISimMatrix, SimMatrix
    {
        [DispId(1)]
        public virtual extern void SetTranslation([In, MarshalAs(UnmanagedType.R8)] double x, [MarshalAs(UnmanagedType.R8), In] double y, [MarshalAs(UnmanagedType.R8), In] double z);
        [DispId(2)]
        public virtual extern void SetAxisAngle([MarshalAs(UnmanagedType.R8), In] double x, [In, MarshalAs(UnmanagedType.R8)] double y, [In, MarshalAs(UnmanagedType.R8)] double z, [MarshalAs(UnmanagedType.R8), In] double a);
        [DispId(4)]
        public virtual extern void Multiply([MarshalAs(UnmanagedType.Interface), In] SimMatrix m);
        /// <summary>
        /// MultiplyArrays takes its argument as a VARIANT, so unlike Multiply, which needs a
        /// SimMatrix, it accepts a managed array or another VARIANT-convertible value.
        /// </summary>
        [DispId(6)]
        public virtual extern void MultiplyArrays([MarshalAs(UnmanagedType.Struct), In] object m);
        [DispId(7)]
        public virtual extern void SetValue([In, MarshalAs(UnmanagedType.I4)] int index, [In, MarshalAs(UnmanagedType.R8)] double value);
        [DispId(8)]
        public virtual extern void SetRotationX([MarshalAs(UnmanagedType.R8), In] double degree);
        [DispId(9)]
        public virtual extern void SetRotationY([In, MarshalAs(UnmanagedType.R8)] double degree);
        [DispId(10)]
        public virtual extern void SetRotationZ([In, MarshalAs(UnmanagedType.R8)] double degree);
        [DispId(11)]
        public virtual extern void SetToIdentity();
        [DispId(12)]
        public virtual extern void Invert();
    }
    /// <summary>
    /// SimObjectClass is the coclass behind the SimObject references that ISimulation.GetBody,
    /// CreateParametric and CreateBox return, and that IWorkspace.CreatePiece and CreateTool take.
    /// </summary>
    [ComImport, Guid("ADFF2234-186F-4F30-B9E7-E146DD13421F"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class SimObjectClass : ISimObject, SimObject
    {
        /// <summary>
        /// The appearance parameter has no [In] but is passed by value and so is in-only by
        /// default. RemoveOverlayAppearance takes no arguments and is the counterpart of this call.
        /// </summary>
        [DispId(1)]
        public virtual extern void SetOverlayAppearance([MarshalAs(UnmanagedType.Interface)] SimAppearance app);
        [DispId(2)]
        public virtual extern void RemoveOverlayAppearance();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(4)]
        public virtual extern SimMatrix GetAbsoluteTransform();
        [DispId(5)]
        public virtual extern void Move([MarshalAs(UnmanagedType.Interface), In] SimMatrix mtx);
    }
}
