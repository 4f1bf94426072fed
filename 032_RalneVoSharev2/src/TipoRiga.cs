namespace RalneVo.Share.v2
{
    /// <summary>
    /// Kinds of delay row of the output matrix: a plain delay, a delay with a message
    /// </summary>
    public enum TIPO_RIGA
    {
        RI = 4,
        RD = 100
    }
}
