/*
 * Tests for the work bench: BenchData loading the bench file, and BenchPosition reading and
 * writing Bench positioning elements. The second BenchData test points the configuration folder at
 * a temporary folder and resets it to the assembly's folder in finally, so other tests load the
 * shipped file again. The BenchPosition tests feed XML strings through a reused loader. They check
 * that rows are read back and positions are renumbered on save. They also check that a misplaced
 * pod or a non-numeric value fails.
 */
using System.IO;
using System.Text;
using System.Xml;
using RalneVo.ClassLibraries;
using RalneVo.WorkBed.v2;
using Xunit;

namespace RalneVo.WorkBed.v2.Tests
{
    public class BenchDataTests
    {
        [Fact]
        public void TheShippedBenchLoadsItsSizesRailsAndPods()
        {
            BenchData bench = new BenchData();
            Assert.True(bench.Load());

            // The shipped file holds one rail, counted in either the SA or the TR total, and one
            // pod entry offering four pods.
            Assert.Equal(1500, bench.GlobalBenchParameters.yBenchSize);
            Assert.Equal(1, bench.GlobalBenchParameters.RailsNumber_SA + bench.GlobalBenchParameters.RailsNumber_TR);
            RailParameters rail = Assert.Single(bench.RailsParameters);
            // GetRailParameters hands back the stored instance itself, not an equal copy.
            Assert.Same(rail, bench.GetRailParameters(0));
            Assert.Equal(new[] { 160.0, 1500, 3000, 1500 }, new[] { rail.Length, rail.Height, rail.RailLimitXPos, rail.PodLimitYPos });
            PodParameters pod = Assert.Single(bench.PodsParameters);
            Assert.Equal(4, pod.AvailablePods);
            Assert.Equal(new[] { 140.0, 120 }, new[] { pod.Length, pod.Height });
        }

        [Fact]
        public void ARailTheBenchHasNotHasNoSizesAndAMissingOrBrokenFileDoesNotLoad()
        {
            BenchData bench = new BenchData();
            // Before Load, and for index 1 past the single loaded rail, GetRailParameters still
            // returns an object whose Height is 0 rather than failing.
            Assert.Equal(0, bench.GetRailParameters(0).Height);
            Assert.True(bench.Load());
            Assert.Equal(0, bench.GetRailParameters(1).Height);

            string shipped = Path.GetDirectoryName(typeof(BenchData).Assembly.Location);
            string folder = Path.Combine(Path.GetTempPath(), "workbedtest" + System.Guid.NewGuid().ToString("N"));
            string wsc = Path.Combine(folder, "System", "Wsc");
            Directory.CreateDirectory(wsc);
            // The test writes the bench file into System\Wsc under the folder named by
            // pathconfigfiles.
            File.WriteAllText(Path.Combine(folder, "tpaIni.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><tpaIni><TecnoPassAPerTe><pathconfigfiles>" + folder + "</pathconfigfiles></TecnoPassAPerTe></tpaIni>");
            string file = Path.Combine(wsc, BenchData.FILE_NAME);
            try
            {
                PrinefenIni.ChangePrinefenIniDirectory(folder);
                // File.Delete does nothing for a file that does not exist, so this only makes sure
                // the file is absent.
                File.Delete(file);
                Assert.False(new BenchData().Load());

                File.WriteAllText(file, "<BenchData><RailsParameters><RailParameters><Height>wide</Height></RailParameters></RailsParameters></BenchData>");
                // The already loaded bench is reused: a Height of "wide" is no number, so Load
                // returns false, and RailsParameters still holds exactly one rail.
                Assert.False(bench.Load());
                Assert.Single(bench.RailsParameters);
            }
            finally
            {
                PrinefenIni.ChangePrinefenIniDirectory(shipped);
            }
        }
    }

    public class BenchPositionTests
    {
        /// <summary>
        /// Two rails, the first carrying two pods of different types and angles. Position 3 lets
        /// the clone test save it back unchanged.
        /// </summary>
        private const string Positioning = "<Bench Row=\"2\" Position=\"3\"><Rail X=\"250.5\"><Pod Type=\"1\" Y=\"100\" Angle=\"90\" /><Pod Type=\"2\" Y=\"700\" Angle=\"0\" /></Rail><Rail X=\"900\" /></Bench>";

        private static XmlReader Reader(string xml)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            return XmlReader.Create(new StringReader(xml), settings);
        }

        /// <summary>
        /// Reads every Bench element the way the list reads its file, and writes them again.
        /// </summary>
        private static string ReadAndWrite(string xml, out int[] rows)
        {
            // One loader serves every element; each Bench is read into a fresh BenchPosition,
            // passed by ref together with its row.
            BenchPosition loader = new BenchPosition();
            var read = new System.Collections.Generic.List<BenchPosition>();
            var rowList = new System.Collections.Generic.List<int>();
            using (XmlReader reader = Reader(xml))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "Bench")
                    {
                        BenchPosition position = new BenchPosition();
                        int row = 0;
                        Assert.True(loader.LoadBench(reader, ref position, ref row));
                        read.Add(position);
                        rowList.Add(row);
                    }
                }
            }
            rows = rowList.ToArray();

            StringBuilder text = new StringBuilder();
            XmlWriterSettings ws = new XmlWriterSettings();
            ws.OmitXmlDeclaration = true;
            using (XmlWriter writer = XmlWriter.Create(text, ws))
            {
                writer.WriteStartElement("List");
                for (int i = 0; i < read.Count; i++)
                    Assert.True(loader.SaveBench(writer, read[i], rows[i], i + 1));
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        [Fact]
        public void PositioningsWrittenToAListAreReadBackOneByOneWithTheirRows()
        {
            int[] rows;
            string written = ReadAndWrite("<List>" + Positioning + "<Bench Row=\"0\" /><Bench Row=\"5\"><Rail X=\"1\" /></Bench></List>", out rows);

            // A Bench with no Position still loads. On save each element gets its list index, so
            // the first, read with Position 3, is written with Position 1.
            Assert.Equal(new[] { 2, 0, 5 }, rows);
            Assert.Equal("<List>" + Positioning.Replace("Position=\"3\"", "Position=\"1\"")
                         + "<Bench Row=\"0\" Position=\"2\" /><Bench Row=\"5\" Position=\"3\"><Rail X=\"1\" /></Bench></List>", written);
        }

        [Fact]
        public void ACloneKeepsThePositioningWhenTheOriginalIsLoadedAgain()
        {
            BenchPosition loader = new BenchPosition();
            BenchPosition original = new BenchPosition();
            int row = 0;
            using (XmlReader reader = Reader(Positioning))
            {
                // A single Read lands on the Bench start element, since these strings have no
                // declaration.
                reader.Read();
                Assert.True(loader.LoadBench(reader, ref original, ref row));
            }
            BenchPosition copy = original.Clone();
            using (XmlReader reader = Reader("<Bench />"))
            {
                reader.Read();
                // Reloading the original from an empty Bench must leave the clone untouched. The
                // row stays 2 because this element has no Row attribute.
                Assert.True(loader.LoadBench(reader, ref original, ref row));
            }
            Assert.Equal(2, row);

            StringBuilder text = new StringBuilder();
            XmlWriterSettings ws = new XmlWriterSettings();
            ws.OmitXmlDeclaration = true;
            using (XmlWriter writer = XmlWriter.Create(text, ws))
            {
                // Saving the clone with row 2 and position 3 must reproduce the input string
                // exactly, rails and pods included.
                Assert.True(loader.SaveBench(writer, copy, 2, 3));
            }
            Assert.Equal(Positioning, text.ToString());
        }

        /// <summary>
        /// Cases in order: a pod directly in Bench, a pod after a rail but outside it, a rail X
        /// that is no number, a pod without Type, and a Row that is no number.
        /// </summary>
        [Theory]
        [InlineData("<Bench><Pod Type=\"1\" Y=\"1\" Angle=\"0\" /></Bench>")]
        [InlineData("<Bench><Rail X=\"1\" /><Pod Type=\"1\" Y=\"1\" Angle=\"0\" /></Bench>")]
        [InlineData("<Bench><Rail X=\"left\" /></Bench>")]
        [InlineData("<Bench><Rail X=\"1\"><Pod Y=\"1\" Angle=\"0\" /></Rail></Bench>")]
        [InlineData("<Bench Row=\"first\" />")]
        public void APodOutsideARailOrAValueThatIsNoNumberDoesNotLoad(string xml)
        {
            BenchPosition position = new BenchPosition();
            int row = 0;
            using (XmlReader reader = Reader(xml))
            {
                reader.Read();
                Assert.False(new BenchPosition().LoadBench(reader, ref position, ref row));
            }
        }

        [Fact]
        public void NoPositioningIsNothingToSave()
        {
            using (XmlWriter writer = XmlWriter.Create(new StringBuilder()))
                Assert.False(new BenchPosition().SaveBench(writer, null, 0, 0));
        }
    }
}
