namespace RalneVo.Execution
{
    /// <summary>
    /// Places in the T[] of a profile row of the output matrix: the row starts from the loaded frame
    /// (no move from the previous row), the row is a cross cut
    /// </summary>
    public enum SawProfilesTools
    {
        CrossCut = 12,
        FrameLoad = 14
    }
}
