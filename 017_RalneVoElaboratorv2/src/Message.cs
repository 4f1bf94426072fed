/*
 * Copies the side, subgroup and three M values of an input record into a message-line command,
 * with no checks or lookups.
 */
namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// Summary description for Message.
	/// </summary>
	internal class Message
	{
		public static RecMxPezzoOut CompileMessage(RecMxPezzoIn rec)
		{
			RecMxPezzoOut recout = new RecMxPezzoOut();

			recout.CodOp = (int)Command.MessageLine;
			recout.Faccia = rec.Side;
			recout.Gint1 = rec.SubGroup;
			recout.M1 = (int)rec.M1;
			recout.M2 = (int)rec.M2;
			recout.M3 = (int)rec.M3;

			return recout;
		}
	}
}
