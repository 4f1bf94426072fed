/*
 * Builds output rows from an input record, copying Side into Faccia and casting M1, M2 and M3 to
 * int. CompileDelay makes an RD row that carries ToolUsura in gDouble1. CompileDelayWithMessage
 * makes an RI row that carries FieldO in gDouble1 and NProg in Gint1.
 */
using System.Windows.Forms;

using RalneVo.Share.v2;

namespace RalneVo.Elaborator.v2
{
    class Delay
    {
        public static RecMxPezzoOut CompileDelay(RecMxPezzoIn rec)
        {
            RecMxPezzoOut item = new RecMxPezzoOut();
            item.CodOp      = (int)TIPO_RIGA.RD;
            item.Faccia     = rec.Side;
            item.gDouble1   = rec.ToolUsura;
            item.M1         = (int)rec.M1;
            item.M2         = (int)rec.M2;
            item.M3         = (int)rec.M3;

            return item;
        }
      
         internal static RecMxPezzoOut CompileDelayWithMessage(RecMxPezzoIn rec)
        {
            RecMxPezzoOut item = new RecMxPezzoOut();
            item.CodOp      = (int)TIPO_RIGA.RI;
            item.Faccia     = rec.Side;
            item.gDouble1   = rec.FieldO;
            item.Gint1      = rec.NProg;
            item.M1         = (int)rec.M1;
            item.M2         = (int)rec.M2;
            item.M3         = (int)rec.M3;
       
            return item;
        }
    }
}
