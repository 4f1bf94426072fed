/*
 * Checks that a RecMxPezzoIn built with a path in field 31 still reads fields 32 to 34 as Tool4 to
 * Tool6.
 */
using System.Linq;
using RalneVo.Elaborator.v2;
using Xunit;

namespace RalneVo.Elaborator.v2.Tests
{
    [Collection("Example data")]
    public class RecMxPezzoInTests
    {
        [Fact]
        public void RowWithAPathInTool3KeepsTool4To6()
        {
            // Every field starts as "0", so only the fields set below matter.
            string[] fields = Enumerable.Repeat("0", RecMxPezzoIn.NUMFIELDS_MXPEZZOIN).ToArray();
            fields[0] = "81";
            fields[1] = "1";
            fields[31] = @"C:\Prog\sub.iso";
            fields[32] = "4";
            fields[33] = "5";
            fields[34] = "6";

            RecMxPezzoIn row = new RecMxPezzoIn(fields);

            Assert.Equal(new[] { 4, 5, 6 }, new[] { row.Tool4, row.Tool5, row.Tool6 });
        }
    }
}
