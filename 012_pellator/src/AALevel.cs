/*
 * Anti-aliasing choices aaNONE, aaX2 and aaX4, with the values 0, 1 and 2.
 */
#pragma warning disable 1591

namespace pellator
{
    
    
    public enum AALevel
    {
        
        aaNONE,
        
        aaX2,
        
        aaX4,
    }
}
#pragma warning restore 1591
