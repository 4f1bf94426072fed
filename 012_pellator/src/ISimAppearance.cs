/*
 * Declares the setter-only COM appearance interface, with dispatch IDs 1 to 8 and no getters, so
 * set values cannot be read back through it. Colors are passed as int and the other values as
 * double.
 */
#pragma warning disable 1591

namespace pellator
{
    using System;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [TypeLibType(((short)(4288)))]
    [Guid("02275738-ABB6-4C1D-8278-C4F74E850D83")]
    public interface ISimAppearance
    {
        
        [DispId(1)]
        void SetDiffuse([In()] int color);
        
        [DispId(2)]
        void SetAmbient([In()] int color);
        
        [DispId(3)]
        void SetEmissive([In()] int color);
        
        [DispId(4)]
        void SetTransparency([In()] double value);
        
        /// <summary>
        /// The four overlay setters mirror the four base setters above, each taking a double in
        /// place of a color or value.
        /// </summary>
        [DispId(5)]
        void SetDiffuseOverlay([In()] double overlay);
        
        [DispId(6)]
        void SetAmbientOverlay([In()] double overlay);
        
        [DispId(7)]
        void SetEmissiveOverlay([In()] double overlay);
        
        [DispId(8)]
        void SetTransparencyOverlay([In()] double overlay);
    }
}
#pragma warning restore 1591
