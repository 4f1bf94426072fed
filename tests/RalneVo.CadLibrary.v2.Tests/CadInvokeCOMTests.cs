/*
 * Drives the late-bound invoker with a .NET type loaded from its assembly file, then with a name
 * that cannot be created, where each call answers null instead of throwing.
 */
using RalneVo.CadLibrary.v2;
using Xunit;

namespace RalneVo.CadLibrary.v2.Tests
{
    public class CadInvokeCOMTests
    {
        [Fact]
        public void CreatesATypeOfAnAssemblyFileAndCallsItLateBound()
        {
            string path = typeof(System.Xml.XmlDocument).Assembly.Location;
            var com = new CadInvokeCOM(path, "XmlDocument");
            Assert.NotNull(com.Instance);
            com.InvokeCOMMethod("LoadXml", new object[] { "<a b=\"1\"/>" });
            // XmlDocument writes a space before the closing slash, hence the expected text.
            Assert.Equal("<a b=\"1\" />", com.InvokeCOMGetProperty("OuterXml"));
            Assert.Null(com.InvokeCOMMethod("NoSuchMethod", null));
            Assert.False(com.SignedTPA);
        }

        [Fact]
        public void AnObjectThatCannotBeCreatedAnswersNull()
        {
            var com = new CadInvokeCOM("AlbTecnoOp", "CAlbTecno");
            Assert.Null(com.Instance);
            Assert.Null(com.InvokeCOMMethod("UpdatePar", new object[] { "" }));
        }
    }
}
