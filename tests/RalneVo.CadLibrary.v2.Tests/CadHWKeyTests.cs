/*
 * Checks that the hardware key class refuses when there is neither key nor licence: a negative
 * read, a key type of zero, a nonzero status and an untouched value.
 */
using RalneVo.CadLibrary.v2;
using Xunit;

namespace RalneVo.CadLibrary.v2.Tests
{
    public class CadHWKeyTests
    {
        [Fact]
        public void WithoutAKeyOrALicenceTheCheckRefuses()
        {
            var key = new CadHWKey();
            Assert.True(key.ReadKeyHW() < 0);
            Assert.Equal(0, key.ReadTypeKey("BeamBoard"));
            int value = 0;
            Assert.NotEqual(0, key.ReadKeyHW(false, 39, ref value));
            Assert.Equal(0, value);
        }
    }
}
