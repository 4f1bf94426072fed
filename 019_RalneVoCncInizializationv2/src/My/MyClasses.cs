namespace RalneVo.CncInizialization.v2.My
{
}
