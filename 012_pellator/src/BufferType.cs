/*
 * Buffer choices; btAUTO is 0, so a default BufferType value means btAUTO.
 */
#pragma warning disable 1591

namespace pellator
{
    
    
    public enum BufferType
    {
        
        btAUTO,
        
        btNONE,
        
        btVA,
        
        btVBO,
    }
}
#pragma warning restore 1591
