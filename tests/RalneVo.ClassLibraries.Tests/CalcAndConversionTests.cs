/*
 * Covers the expression evaluator and the number conversions used for files. The conversion test
 * switches the thread to it-IT, where the comma is the decimal mark, so any reliance on the
 * current culture would show.
 */
using System;
using System.Globalization;
using System.Threading;
using RalneVo.ClassLibraries;
using Xunit;

namespace RalneVo.ClassLibraries.Tests
{
    public class CalcAndConversionTests
    {
        [Fact]
        public void AnExpressionIsEvaluatedWithPrecedenceAndABadOneThrows()
        {
            // Worked: 3*4 = 12 and (1+1)/2 = 1, so 2+12-1 = 13; below, 8/4/2 must group from the
            // left, (8/4)/2 = 1, not 8/(4/2) = 4.
            Assert.Equal(13.0, RegularExpressionCalc.EvaluateWithPrec("2+3*4-(1+1)/2"));
            Assert.Equal(-7.5, RegularExpressionCalc.EvaluateWithPrec("-(10-2.5)"));
            Assert.Equal(1.0, RegularExpressionCalc.EvaluateWithPrec("8/4/2"));
            Assert.Throws<FormatException>(() => RegularExpressionCalc.EvaluateWithPrec("2+"));
            Assert.Throws<FormatException>(() => RegularExpressionCalc.EvaluateWithPrec("(2+3"));
        }

        [Fact]
        public void NumbersInFilesUseThePointWhateverTheCulture()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            try
            {
                Assert.Equal(1.5, Conversion.StringToDouble("1.5"));
                // StringToFloat also accepts the comma under this culture.
                Assert.Equal(1.5f, Conversion.StringToFloat("1,5"));
                Assert.Equal("1234.5", Conversion.DoubleToString(1234.5));
                Assert.Equal("2.50", Conversion.DoubleToString(2.5, 2));
                Assert.True(Conversion.IsValidNumericValue("-3.25"));
                Assert.False(Conversion.IsValidNumericValue("abc"));
                Assert.False(Conversion.IsValidNumericValue(""));
            }
            finally
            {
                // Restored in finally so the other tests on this thread keep their culture.
                Thread.CurrentThread.CurrentCulture = before;
            }
        }
    }
}
