/*
 * The coclass interfaces: each one is the default interface of its coclass, under the same Guid,
 * so that `new X()` on the interface creates the coclass named in its CoClass attribute.
 */
#pragma warning disable 1591

namespace pellator
{
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("B2BF620D-97E2-4731-AE23-05CF594409CD")]
    [CoClass(typeof(SimulationClass))]
    public interface Simulation : ISimulation, _ISimulationEvents_Event
    {
    }
    
    [ComImport()]
    [Guid("F177D138-E7F8-43CC-B9D8-3F187AF21A35")]
    [CoClass(typeof(SimMatrixClass))]
    public interface SimMatrix : ISimMatrix
    {
    }
    
    [ComImport()]
    [Guid("73B593E4-E776-45ED-A483-18A6E49471AD")]
    [CoClass(typeof(SimObjectClass))]
    public interface SimObject : ISimObject
    {
    }
    
    [ComImport()]
    [Guid("02275738-ABB6-4C1D-8278-C4F74E850D83")]
    [CoClass(typeof(SimAppearanceClass))]
    public interface SimAppearance : ISimAppearance
    {
    }
    
    [ComImport()]
    [Guid("31AFE809-184D-4E1D-9A9D-533A87E66AC2")]
    [CoClass(typeof(WorkspaceClass))]
    public interface Workspace : IWorkspace
    {
    }
    
    [ComImport()]
    [Guid("75BB758F-D203-4E0F-943B-864440EC39A7")]
    [CoClass(typeof(pieceClass))]
    public interface piece : IPiece
    {
    }
    
    [ComImport()]
    [Guid("79773E55-235E-417A-B63E-2003230D273B")]
    [CoClass(typeof(toolClass))]
    public interface tool : ITool
    {
    }
}
#pragma warning restore 1591
