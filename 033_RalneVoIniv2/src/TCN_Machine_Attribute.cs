namespace RalneVo.Ini.Conf
{
    /// <summary>
    /// Attributes of the machine configuration: the machine whose axis limits hold for the whole line
    /// </summary>
    public enum TCN_Machine_Attribute
    {
        AxisLimits = 1
    }
}
