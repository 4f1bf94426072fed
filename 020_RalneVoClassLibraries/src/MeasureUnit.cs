namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Unit of measure of a program (0 millimetres). The callers write each unit in two ways: both have the same value.
    /// </summary>
    public enum measureUnit
    {
        Millimeter = 0,
        Inch = 1,
        millimeter = Millimeter,
        inchs = Inch
    }
}
