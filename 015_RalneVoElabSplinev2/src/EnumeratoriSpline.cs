/*
 * Declares four enums, of which only EnumTecnoTesta is public. EnumPianoPerApprossimazione fixes
 * explicit values 0 to 3, with Nessuno as 0.
 */
namespace RalneVo.ElabSpline.v2
{
  internal enum EnumPianoPerApprossimazione
  {
    Nessuno = 0,
    XY = 1,
    YZ = 2,
    ZX = 3
  }

  internal enum EnumPosPointRespectSegment
  {
    Internal,
    Before,
    After
  }

  public enum EnumTecnoTesta
  {
    Nothing,
    NormaleCB,
    NormaleAB,
    TavolaRotante,
    TornioInterpolato,
    Prismatica
  }

  internal enum EnumTipiPuntiCoincidenti
  {
    UgualiDaEliminare,
    UgualiAngolosi,
    Differenti,
    NonConsiderarli
  }
}
