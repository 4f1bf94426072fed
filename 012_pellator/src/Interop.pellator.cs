/*
 * Declares managed bindings for the COM classes of a native simulation component. Each extern
 * method marked InternalCall has no managed body, so the runtime forwards the call to the COM
 * object, converting strings to BSTRs and returning COM interface pointers as managed interfaces.
 * SimulationClass is the entry point: it hands out int handles, matrices, bodies, appearances and
 * Workspace objects. WorkspaceClass turns SimObject bodies into piece and tool objects, and
 * pieceClass splits pieces and manages their collision structures. Events raised by the COM object
 * reach managed subscribers through the source interface named on SimulationClass.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace pellator
{
    /// <summary>
    /// ComImport with ClassInterfaceType.None means that constructing SimulationClass creates the
    /// COM object identified by the Guid, and only the listed interfaces are exposed. The
    /// ComSourceInterfaces string is a list of event interface names that ends with a double null.
    /// FLicensed marks the class as licensed, so creating it can depend on a license being
    /// available.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FControl | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FCanCreate), Guid("69907119-8498-49BB-B478-1560B6CE3457"), ComSourceInterfaces("pellator._ISimulationEvents\0\0"), ClassInterface(ClassInterfaceType.None)]
    public class SimulationClass : ISimulation, Simulation, _ISimulationEvents_Event
    {
        /// <summary>
        /// No managed body exists. The DispId is the dispatch number this member is known by, so
        /// changing it changes which native member late-bound callers reach.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public extern virtual void Initialize();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public extern virtual void Load([MarshalAs(UnmanagedType.BStr), In] string filename);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public extern virtual void Unload();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public extern virtual void Tick();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public extern virtual int CreateHandle([MarshalAs(UnmanagedType.BStr), In] string name);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public extern virtual double GetHome([In] int handle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public extern virtual double GetMin([In] int handle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public extern virtual double GetMax([In] int handle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public extern virtual double GetPos([In] int handle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public extern virtual double GetVel([In] int handle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public extern virtual double GetAcc([In] int handle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        public extern virtual double GetDec([In] int handle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        public extern virtual void SetPos([In] int handle, [In] double value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        public extern virtual void SetVel([In] int handle, [In] double value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        public extern virtual void SetAcc([In] int handle, [In] double value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        public extern virtual void SetDec([In] int handle, [In] double value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        public extern virtual void Attach([MarshalAs(UnmanagedType.BStr), In] string parent, [MarshalAs(UnmanagedType.BStr), In] string child);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        public extern virtual void Detach([MarshalAs(UnmanagedType.BStr), In] string parent, [MarshalAs(UnmanagedType.BStr), In] string child);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        public extern virtual void MoveAxis([In] int handle, [In] double value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        public extern virtual void StopAxis([In] int handle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        public extern virtual void MoveAxisLinked([In] int handle, [In, MarshalAs(UnmanagedType.Struct)] object pos, [In, MarshalAs(UnmanagedType.Struct)] object vel, [In, MarshalAs(UnmanagedType.Struct)] object acc, [In, MarshalAs(UnmanagedType.Struct)] object dec);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        public extern virtual int LoadCollision([MarshalAs(UnmanagedType.BStr), In] string filename);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(31)]
        public extern virtual int LoadStructures([MarshalAs(UnmanagedType.BStr), In] string filename);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(32)]
        public extern virtual double GetMaxVel([In] int handle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(33)]
        public extern virtual double GetMaxAcc([In] int handle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        public extern virtual void UnloadCollision();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(35)]
        public extern virtual int GetType([In] int handle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36)]
        public extern virtual double GetCurVel([In] int handle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(37)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual SimMatrix GetMatrix([MarshalAs(UnmanagedType.BStr), In] string frame_id);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(38)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual SimMatrix CreateMatrix();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(39)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual SimObject GetBody([MarshalAs(UnmanagedType.BStr), In] string id);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual SimAppearance CreateAppearance();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        public extern virtual void SetRefreshRate([In] int rate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(42)]
        public extern virtual bool LoadData([MarshalAs(UnmanagedType.BStr), In] string filename, [MarshalAs(UnmanagedType.BStr), In] string prefix);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        public extern virtual bool MoveObject([MarshalAs(UnmanagedType.BStr), In] string id, [MarshalAs(UnmanagedType.Interface), In] SimMatrix mtx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(45)]
        public extern virtual bool RemoveObject([MarshalAs(UnmanagedType.BStr), In] string id, [In] bool removeChildren);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(48)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual Workspace CreateWorkspace([In] double precision);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(49)]
        public extern virtual void RemoveWorkspace([MarshalAs(UnmanagedType.Interface), In] Workspace ws);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual SimObject CreateParametric([MarshalAs(UnmanagedType.BStr)] string name, [MarshalAs(UnmanagedType.BStr), In] string file);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        public extern virtual void Fit();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        public extern virtual void SetPickingEnabled([In] bool en);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual SimObject CreateBox([MarshalAs(UnmanagedType.BStr), In] string name, [In] double x, [In] double y, [In] double z, [MarshalAs(UnmanagedType.Interface)] SimAppearance app);
        /// <summary>
        /// Extern events have no managed add or remove body. Subscribing connects the handler to
        /// the COM object's outgoing calls on the source interface named in ComSourceInterfaces,
        /// and unsubscribing disconnects it.
        /// </summary>
        public extern virtual event _ISimulationEvents_SimulationLoadedEventHandler SimulationLoaded;
        public extern virtual event _ISimulationEvents_AxisMotionEndedEventHandler AxisMotionEnded;
        public extern virtual event _ISimulationEvents_CollisionEnterEventHandler CollisionEnter;
        public extern virtual event _ISimulationEvents_CollisionExitEventHandler CollisionExit;
        public extern virtual event _ISimulationEvents_PickedEventHandler Picked;
    }

    /// <summary>
    /// Members have the implicit values 0, 1 and 2, so reordering them changes the numbers sent
    /// across the interface.
    /// </summary>
    public enum TransparencyType
    {
        ttDEFAULT,
        ttFAST,
        ttSCREENDOOR
    }
    /// <summary>
    /// The explicit values are not consecutive. Casting an int such as 2 to VisualDetails gives a
    /// value that matches no named member.
    /// </summary>
    public enum VisualDetails
    {
        vdBEST = 1,
        vdMEDIUM = 4,
        vdLOW = 8
    }

    /// <summary>
    /// Like SimulationClass, this is a COM-created class with no class interface. Its instances are
    /// obtained from CreateWorkspace, and they are disposed of through RemoveWorkspace.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("E8450DCE-C490-4104-9C31-6D5799A5C84B"), ClassInterface(ClassInterfaceType.None)]
    public class WorkspaceClass : IWorkspace, Workspace
    {
        /// <summary>
        /// The SimObject body can come from GetBody, CreateBox or CreateParametric. The returned
        /// piece is the object RemovePiece takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual piece CreatePiece([MarshalAs(UnmanagedType.Interface), In] SimObject body);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual tool CreateTool([MarshalAs(UnmanagedType.Interface), In] SimObject body);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public extern virtual void RemovePiece([MarshalAs(UnmanagedType.Interface), In] piece piece);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public extern virtual void RemoveTool([MarshalAs(UnmanagedType.Interface), In] tool tool);
    }

    /// <summary>
    /// ComVisible(false) keeps this delegate out of what is exported to COM. Its int argument has
    /// the same type as the handles CreateHandle returns.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISimulationEvents_AxisMotionEndedEventHandler([In] int handle);

    /// <summary>
    /// Instances are returned by WorkspaceClass.CreatePiece and by the two Split methods, so one
    /// piece can produce further pieces.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("BDE89372-728D-4914-B3FD-39B9744C3973"), ClassInterface(ClassInterfaceType.None)]
    public class pieceClass : IPiece, piece
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public extern virtual void Dispose();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual piece SplitPlane([MarshalAs(UnmanagedType.BStr), In] string newPieceName, [In] double nx, [In] double ny, [In] double nz, [In] double px, [In] double py, [In] double pz, [In] bool cut);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual piece SplitPoint([MarshalAs(UnmanagedType.BStr), In] string newPieceName, [In] double px, [In] double py, [In] double pz);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public extern virtual void CreateCollisionStructure([In] double delta);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public extern virtual void PrintCollisionStructure();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public extern virtual void UpdateCollisionStructure([In] double delta);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public extern virtual void RemoveCollisionStructure();
        /// <summary>
        /// Unlike Simulation.LoadCollision, this overload also takes the pieceId string. It returns
        /// an int result from the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public extern virtual int LoadCollision([MarshalAs(UnmanagedType.BStr), In] string filename, [MarshalAs(UnmanagedType.BStr), In] string pieceId);
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("1A6A39C8-A99B-4D2A-A85C-E96D188223D8"), ClassInterface(ClassInterfaceType.None)]
    public class toolClass : ITool, tool
    {
        /// <summary>
        /// Dispose is an ordinary dispatch member here, with DispId 2, invoked like the other
        /// extern methods. WorkspaceClass.RemoveTool is a separate call on the same tool object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public extern virtual void Dispose();
    }
}
