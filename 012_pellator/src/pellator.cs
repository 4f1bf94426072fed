/*
 * Declares the COM contract through which .NET code drives a native simulation engine: three
 * imported dual interfaces and three creatable coclasses whose methods have no managed bodies.
 * Every call goes through the runtime's COM interop layer. That layer passes strings as BSTRs,
 * object parameters as VARIANTs and interface results as runtime-callable wrappers. The top-level
 * interface hands out handles, matrices, bodies, appearances and workspaces, and workspaces turn
 * bodies into piece and tool objects. The Guid values, member order and dispatch IDs must match
 * the native type library for calls to reach the right code.
 */
namespace pellator
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Dual, non-extensible interface. Early-bound calls use vtable slots in declaration order, and
    /// late-bound calls use the DispId values. Inserting, removing or reordering members therefore
    /// changes which native method a call lands on.
    /// </summary>
    [Guid("B2BF620D-97E2-4731-AE23-05CF594409CD")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface ISimulation
    {
        
        /// <summary>
        /// A failed HRESULT from any member here is raised in managed code as an exception rather
        /// than returned.
        /// </summary>
        [DispId(1)]
        void Initialize();
        
        /// <summary>
        /// [In] marks the BSTR as copied to the callee only; nothing is written back to the
        /// caller's string.
        /// </summary>
        [DispId(3)]
        void Load([In(), MarshalAs(UnmanagedType.BStr)] string filename);
        
        [DispId(4)]
        void Unload();
        
        [DispId(5)]
        void Tick();
        
        /// <summary>
        /// Returns an int, and the getters, setters and axis moves below take an int handle of the
        /// same kind.
        /// </summary>
        [DispId(6)]
        int CreateHandle([In(), MarshalAs(UnmanagedType.BStr)] string name);
        
        /// <summary>
        /// The Get* members read one double for a handle; the matching Set* members further down
        /// write the same quantities for that handle.
        /// </summary>
        [DispId(7)]
        double GetHome([In()] int handle);
        
        [DispId(8)]
        double GetMin([In()] int handle);
        
        [DispId(9)]
        double GetMax([In()] int handle);
        
        [DispId(10)]
        double GetPos([In()] int handle);
        
        [DispId(11)]
        double GetVel([In()] int handle);
        
        [DispId(12)]
        double GetAcc([In()] int handle);
        
        [DispId(13)]
        double GetDec([In()] int handle);
        
        [DispId(14)]
        void SetPos([In()] int handle, [In()] double value);
        
        [DispId(15)]
        void SetVel([In()] int handle, [In()] double value);
        
        [DispId(16)]
        void SetAcc([In()] int handle, [In()] double value);
        
        [DispId(17)]
        void SetDec([In()] int handle, [In()] double value);
        
        [DispId(18)]
        void Attach([In(), MarshalAs(UnmanagedType.BStr)] string parent, [In(), MarshalAs(UnmanagedType.BStr)] string child);
        
        [DispId(19)]
        void Detach([In(), MarshalAs(UnmanagedType.BStr)] string parent, [In(), MarshalAs(UnmanagedType.BStr)] string child);
        
        [DispId(20)]
        void MoveAxis([In()] int handle, [In()] double value);
        
        [DispId(21)]
        void StopAxis([In()] int handle);
        
        /// <summary>
        /// The four object parameters are each marshalled as a VARIANT, so a managed array passed
        /// here is converted to a SAFEARRAY inside the VARIANT before the call.
        /// </summary>
        [DispId(22)]
        void MoveAxisLinked([In()] int handle, [In(), MarshalAs(UnmanagedType.Struct)] object pos, [In(), MarshalAs(UnmanagedType.Struct)] object vel, [In(), MarshalAs(UnmanagedType.Struct)] object acc, [In(), MarshalAs(UnmanagedType.Struct)] object dec);
        
        [DispId(29)]
        int LoadCollision([In(), MarshalAs(UnmanagedType.BStr)] string filename);
        
        [DispId(31)]
        int LoadStructures([In(), MarshalAs(UnmanagedType.BStr)] string filename);
        
        [DispId(32)]
        double GetMaxVel([In()] int handle);
        
        [DispId(33)]
        double GetMaxAcc([In()] int handle);
        
        [DispId(34)]
        void UnloadCollision();
        
        /// <summary>
        /// Takes an int handle, so this is an overload separate from the parameterless
        /// object.GetType() and is reached only through an ISimulation reference.
        /// </summary>
        [DispId(35)]
        int GetType([In()] int handle);
        
        [DispId(36)]
        double GetCurVel([In()] int handle);
        
        /// <summary>
        /// The returned interface pointer is wrapped in a runtime-callable wrapper, which keeps the
        /// native matrix alive while the wrapper is reachable or until Marshal.ReleaseComObject
        /// releases it.
        /// </summary>
        [DispId(37)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SimMatrix GetMatrix([In(), MarshalAs(UnmanagedType.BStr)] string frame_id);
        
        [DispId(38)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SimMatrix CreateMatrix();
        
        [DispId(39)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SimObject GetBody([In(), MarshalAs(UnmanagedType.BStr)] string id);
        
        [DispId(40)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SimAppearance CreateAppearance();
        
        [DispId(41)]
        void SetRefreshRate([In()] int rate);
        
        [DispId(42)]
        bool LoadData([In(), MarshalAs(UnmanagedType.BStr)] string filename, [In(), MarshalAs(UnmanagedType.BStr)] string prefix);
        
        /// <summary>
        /// The matrix is passed as a COM interface pointer, so one from CreateMatrix, GetMatrix or
        /// a new SimMatrixClass can be handed over directly.
        /// </summary>
        [DispId(44)]
        bool MoveObject([In(), MarshalAs(UnmanagedType.BStr)] string id, [In(), MarshalAs(UnmanagedType.Interface)] SimMatrix mtx);
        
        [DispId(45)]
        bool RemoveObject([In(), MarshalAs(UnmanagedType.BStr)] string id, [In()] bool removeChildren);
        
        /// <summary>
        /// RemoveWorkspace takes the same Workspace type that this returns, so a workspace is
        /// released by passing back the object obtained here.
        /// </summary>
        [DispId(48)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Workspace CreateWorkspace([In()] double precision);
        
        [DispId(49)]
        void RemoveWorkspace([In(), MarshalAs(UnmanagedType.Interface)] Workspace ws);
        
        /// <summary>
        /// Returns a body as SimObject, like GetBody and CreateBox, so the result can be given to
        /// IWorkspace.CreatePiece or CreateTool.
        /// </summary>
        [DispId(50)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SimObject CreateParametric([MarshalAs(UnmanagedType.BStr)] string name, [In(), MarshalAs(UnmanagedType.BStr)] string file);
        
        [DispId(52)]
        void Fit();
        
        [DispId(53)]
        void SetPickingEnabled([In()] bool en);
        
        /// <summary>
        /// Size comes as three doubles, and the appearance is an interface such as one returned by
        /// CreateAppearance or built from SimAppearanceClass.
        /// </summary>
        [DispId(55)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SimObject CreateBox([In(), MarshalAs(UnmanagedType.BStr)] string name, [In()] double x, [In()] double y, [In()] double z, [MarshalAs(UnmanagedType.Interface)] SimAppearance app);
    }
    
    /// <summary>
    /// Follows the same dual-layout rules as ISimulation; it builds piece and tool objects from
    /// SimObject bodies and accepts those objects back for removal.
    /// </summary>
    [Guid("31AFE809-184D-4E1D-9A9D-533A87E66AC2")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface IWorkspace
    {
        
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        piece CreatePiece([In(), MarshalAs(UnmanagedType.Interface)] SimObject body);
        
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        tool CreateTool([In(), MarshalAs(UnmanagedType.Interface)] SimObject body);
        
        [DispId(4)]
        void RemovePiece([In(), MarshalAs(UnmanagedType.Interface)] piece piece);
        
        [DispId(5)]
        void RemoveTool([In(), MarshalAs(UnmanagedType.Interface)] tool tool);
    }
    
    [Guid("79773E55-235E-417A-B63E-2003230D273B")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface ITool
    {
        
        /// <summary>
        /// Declared as a plain COM member, so ITool does not implement IDisposable and a using
        /// statement cannot call this.
        /// </summary>
        [DispId(2)]
        void Dispose();
    }
    
    /// <summary>
    /// ComImport coclass: new SimAppearanceClass() asks COM to create the object registered under
    /// this Guid as its CLSID. ClassInterface None means callers reach it through its implemented
    /// interfaces.
    /// </summary>
    [Guid("5E562E76-5CD2-444A-BFCF-6DEE77E3C589")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class SimAppearanceClass : ISimAppearance, SimAppearance
    {
        
        /// <summary>
        /// Each InternalCall extern has no body; the runtime forwards the call to the matching
        /// method on the wrapped COM object, with the color passed as a plain int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void SetDiffuse([In()] int color);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void SetAmbient([In()] int color);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void SetEmissive([In()] int color);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void SetTransparency([In()] double value);
        
        /// <summary>
        /// The overlay setters take a double each and are separate calls from the base color
        /// setters above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void SetDiffuseOverlay([In()] double overlay);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void SetAmbientOverlay([In()] double overlay);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void SetEmissiveOverlay([In()] double overlay);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern void SetTransparencyOverlay([In()] double overlay);
    }
    
    /// <summary>
    /// Follows the same creation and forwarding rules as SimAppearanceClass; because it implements
    /// SimMatrix, an instance can be passed wherever a SimMatrix is expected.
    /// </summary>
    [Guid("B25A45B4-C91B-4F22-B160-E800C0189247")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class SimMatrixClass : ISimMatrix, SimMatrix
    {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void SetTranslation([In()] double x, [In()] double y, [In()] double z);
        
        /// <summary>
        /// Takes an axis as x, y, z and an angle a as four separate doubles.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void SetAxisAngle([In()] double x, [In()] double y, [In()] double z, [In()] double a);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void Multiply([In(), MarshalAs(UnmanagedType.Interface)] SimMatrix m);
        
        /// <summary>
        /// The argument is marshalled as a VARIANT, unlike Multiply, which takes another matrix
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void MultiplyArrays([In(), MarshalAs(UnmanagedType.Struct)] object m);
        
        /// <summary>
        /// Writes one element, chosen by an int index, with the given double.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void SetValue([In()] int index, [In()] double value);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern void SetRotationX([In()] double degree);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern void SetRotationY([In()] double degree);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void SetRotationZ([In()] double degree);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void SetToIdentity();
        
        /// <summary>
        /// Declared void like SetToIdentity, so both act on this matrix in place rather than
        /// returning a new one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern void Invert();
    }
    
    /// <summary>
    /// Creatable directly, and instances of the SimObject type also come back from GetBody,
    /// CreateParametric and CreateBox.
    /// </summary>
    [Guid("ADFF2234-186F-4F30-B9E7-E146DD13421F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class SimObjectClass : ISimObject, SimObject
    {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void SetOverlayAppearance([MarshalAs(UnmanagedType.Interface)] SimAppearance app);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void RemoveOverlayAppearance();
        
        /// <summary>
        /// Returns the transform as a SimMatrix, the same type Move takes. A transform read here
        /// can be changed with the matrix methods and passed back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern SimMatrix GetAbsoluteTransform();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void Move([In(), MarshalAs(UnmanagedType.Interface)] SimMatrix mtx);
    }
}
