namespace RalneVo.Ini.v2
{
    /// <summary>
    /// How the offset of the execution field is taken: from the machine origin, or relative to the field
    /// </summary>
    public enum OffsetMode
    {
        OFFSET_ABSOLUTE = 0,
        OFFSET_RELATIVE = 1
    }
}
