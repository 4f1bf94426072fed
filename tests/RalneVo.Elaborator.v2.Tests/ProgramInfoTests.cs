/*
 * Checks that ReadOptSettings splits one string (order mode, then six rows of sides, then six rows
 * of codes) into orderMode, mxSideOrder and mxCodeOrder, looking at the last row of each matrix.
 */
using System.Linq;
using RalneVo.Elaborator.v2;
using Xunit;

namespace RalneVo.Elaborator.v2.Tests
{
    [Collection("Example data")]
    public class ProgramInfoTests
    {
        [Fact]
        public void OptimizeSettingsOfTheProgramFileFillEachRowOfTheSideAndCodeOrder()
        {
            // order mode 3, six rows of six sides, then six rows of five codes, tool change and X order
            string sides = string.Join(";", Enumerable.Repeat("1;2;3;4;5;6", 6));
            // Row r ends with r and r + 10, so the sixth row ends with 6 and 16.
            string codes = string.Join(";", Enumerable.Range(1, 6).Select(r => "95;89;91;81;56;" + r + ";" + (r + 10)));
            ProgramInfo info = new ProgramInfo();

            Assert.True(info.ReadOptSettings("EXAMPLE.CNC", "0", "3;" + sides + ";" + codes));

            Assert.Equal(3, info.orderMode);
            Assert.Equal(new short[] { 1, 2, 3, 4, 5, 6 }, Enumerable.Range(0, 6).Select(j => info.mxSideOrder[5, j]).ToArray());
            // The five codes fill columns 0 to 4 and columns 5 and 6 stay 0. The row's last two
            // values land in columns 7 and 8.
            Assert.Equal(new short[] { 95, 89, 91, 81, 56, 0, 0, 6, 16 }, Enumerable.Range(0, 9).Select(j => info.mxCodeOrder[5, j]).ToArray());
        }
    }
}
