/*
 * Tests of CadOptiClass reading and writing piece-program fields. A static constructor points the
 * settings at a temporary tpaIni.xml naming editor 1 only while InitOpt takes the editor, then
 * restores the folder; the tests then expect EditorType.PrinefenCad. ReadDataField fills one ref
 * string per section of a program, and the tests split those strings with GetDims, GetOffset,
 * GetVarsR and GetSpecFields. The Set methods are checked to write the same format back. Writing
 * and optimizing return -2 here and leave the file and their outputs untouched.
 */
using System.Collections.Generic;
using System.IO;
using RalneVo.CadLibrary.v2;
using RalneVo.ClassLibraries;
using RalneVo.StandardOptim.v2;
using Xunit;

namespace RalneVo.StandardOptim.v2.Tests
{
    public class CadOptiClassTests
    {
        /// <summary>
        /// One folder per run, unique by GUID and shared by all tests.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "standardoptimtest" + System.Guid.NewGuid().ToString("N"));

        /// <summary>
        /// A program with every section the first test reads: LOCKED, the four dims, the mode of
        /// execution, offsets, V and R variables with '|' descriptions, one spec attribute and
        /// optimisation codes.
        /// </summary>
        private const string Piece =
            "[PIECE]\nDESCR=Side panel\nLOCKED=dim\n" +
            "[DIMS]\n0=0\n1=800\n2=600.5\n3=19\n" +
            "[EXE]\nnsel_exe=1\nnarea_exe=2\n" +
            "[VARO]\n0=10|Offset X\n1=20\n2=5\n" +
            "[VARV]\n0=300|Width\n2=450\n" +
            "[VARR]\n1=\"oak\"|Wood\n" +
            "[SPEC]\nATTR=3\n" +
            "[OPTI]\nOPTIMIZE=1\nSEQSIDE1=1\nSEQCODE1=0%1%2\n";

        // The CAD editor is the one set up ([Tpa] Editor=1): CadOptiClass reads it once, when first used.
        static CadOptiClassTests()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, "tpaIni.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><tpaIni><Tpa><Editor>1</Editor></Tpa></tpaIni>");
            TpaIni.ChangePrinefenIniDirectory(Folder);
            CadOptiClass.InitOpt();
            TpaIni.ChangePrinefenIniDirectory(Path.GetDirectoryName(typeof(LanguageSettings).Assembly.Location));
        }

        private static string WritePiece(string name, string text)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ReadsTheFieldsOfAPieceProgramThroughTheCadEditor()
        {
            string path = WritePiece("SIDE.TCN", Piece);
            string setting = "", descr = "", modeExe = "", dims = "", varsO = "", varsV = "", varsR = "", link = "", info = "", error = "";
            // spec and opti go in holding the key names to read, separated by spaces, and come
            // back as name=value pairs.
            string spec = "ATTR", opti = "OPTIMIZE SEQSIDE1 SEQCODE1";

            Assert.Equal(0, CadOptiClass.ReadDataField(path, ref setting, ref descr, ref modeExe, ref dims, ref varsO, ref varsV, ref varsR, ref spec, ref opti, ref link, ref info, ref error));

            Assert.Equal(EditorType.PrinefenCad, CadOptiClass.EdiType);
            Assert.Equal("type=0 locked=dim;", setting);
            Assert.Equal("Side panel", descr);
            // The [EXE] values come back as #0 for nsel_exe and #1 for narea_exe.
            Assert.Equal("#0=1 #1=2", modeExe);
            // Dims are written with four decimals.
            Assert.Equal("#0=0 #1=800.0000 #2=600.5000 #3=19.0000", dims);
            // Descriptions go in braces with spaces turned to '~', so Offset X becomes Offset~X,
            // and every variable is followed by a space.
            Assert.Equal("#0=10{Offset~X} #1=20 #2=5 ", varsO);
            Assert.Equal("#0=300{Width} #2=450 ", varsV);
            Assert.Equal("ATTR=3", spec);
            Assert.Equal("OPTIMIZE=1 SEQSIDE1=1 SEQCODE1=0%1%2", opti);

            short unit;
            double length, height, thickness, x, y, z;
            // GetDims returns 0 and splits the string back: #0 is the unit, and #1 to #3 are
            // length, height and thickness.
            Assert.Equal(0, CadOptiClass.GetDims(dims, out unit, out length, out height, out thickness));
            Assert.Equal(new double[] { 0, 800, 600.5, 19 }, new double[] { unit, length, height, thickness });
            Assert.Equal(0, CadOptiClass.GetOffset(varsO, out x, out y, out z));
            Assert.Equal(new double[] { 10, 20, 5 }, new double[] { x, y, z });
            // The quotes round "oak" are removed and the value is typed as a string, numbered by
            // its key in [VARR].
            Variable wood = Assert.Single(CadOptiClass.GetVarsR(varsR));
            Assert.Equal(1, wood.number);
            Assert.Equal(enVarType.VALSTRING, wood.KindOf);
            Assert.Equal("oak", wood.Value);
            Assert.Equal("Wood", wood.Description);
            List<FieldSpec> specs;
            CadOptiClass.GetSpecFields(spec, out specs);
            Assert.Equal("ATTR", Assert.Single(specs).name);
        }

        [Fact]
        public void AFileThatIsNoPieceProgramIsRefusedAsUnknownFormat()
        {
            string setting = "", descr = "", modeExe = "", dims = "", varsO = "", varsV = "", varsR = "", spec = "", opti = "", link = "", info = "", error = "";

            // -3 is returned both for a missing file and for text that isn't a piece program, and
            // dims stays empty.
            Assert.Equal(-3, CadOptiClass.ReadDataField(Path.Combine(Folder, "NONE.TCN"), ref setting, ref descr, ref modeExe, ref dims, ref varsO, ref varsV, ref varsR, ref spec, ref opti, ref link, ref info, ref error));
            Assert.Equal(-3, CadOptiClass.ReadDataField(WritePiece("TEXT.TCN", "some text\n"), ref setting, ref descr, ref modeExe, ref dims, ref varsO, ref varsV, ref varsR, ref spec, ref opti, ref link, ref info, ref error));
            Assert.Equal("", dims);
        }

        [Fact]
        public void WritingTheFieldsIsRefusedWithoutTheKey()
        {
            string path = WritePiece("WRITE.TCN", Piece);
            string error = "";

            // -2 is the refusal; the file compared below shows nothing was written.
            Assert.Equal(-2, CadOptiClass.WriteDataField(path, "", CadOptiClass.SetDims(900, 500, 18), "", "", "", "", "OPTIMIZE=0", "", "", ref error));
            Assert.Equal(Piece, File.ReadAllText(path));
        }

        [Fact]
        public void OptimizingIsRefusedWithoutTheHardwareKey()
        {
            string path = WritePiece("OPTI.TCN", Piece);
            string error = "";
            object matrix = null;
            List<WorkingFace> faces = null;

            // The matrix and the face list stay null after the refusal.
            Assert.Equal(-2, CadOptiClass.Optmize(path, "", "", "", "", "", "", "", "", ref error, ref matrix, ref faces));
            Assert.Null(matrix);
            Assert.Null(faces);
        }

        [Fact]
        public void FieldStringsGiveTheirDimsAndVariables()
        {
            short unit;
            double length, height, thickness;
            // Entries may be separated by spaces or ';', so "#2=7;#3=0.75" still gives height 7
            // and thickness 0.75, and #0=1 sets the unit.
            Assert.Equal(0, CadOptiClass.GetDims("#0=1 #1=12.5 #2=7;#3=0.75", out unit, out length, out height, out thickness));
            Assert.Equal(new double[] { 1, 12.5, 7, 0.75 }, new double[] { unit, length, height, thickness });
            // SetDims writes unit 0, which GetDims reads back along with the three sizes.
            CadOptiClass.GetDims(CadOptiClass.SetDims(800, 600.5, 19), out unit, out length, out height, out thickness);
            Assert.Equal(new double[] { 0, 800, 600.5, 19 }, new double[] { unit, length, height, thickness });

            // Two spaces between entries are accepted. An expression such as L/2 is kept as text,
            // while the type is still VALDOUBLE.
            VariableList vars = CadOptiClass.GetVarsV("#0=10  #3=L/2");
            Assert.Equal(new[] { 0, 3 }, vars.ConvertAll(v => v.number));
            Assert.Equal(new[] { "10", "L/2" }, vars.ConvertAll(v => v.Value));
            Assert.All(vars, v => Assert.Equal(enVarType.VALDOUBLE, v.KindOf));
            // SetVarsV writes single spaces and a trailing one, so the round trip normalises the
            // input.
            Assert.Equal("#0=10 #3=L/2 ", CadOptiClass.SetVarsV(vars));
        }

        // PRINEFEN programs take the non-CAD parser: EditorType.Tpaedi32 (TpaCad, Full, BiesseWin and Opti are the
        // CAD editor, PrinefenCad).
        [Fact]
        public void TheNonCadEditorParsesQuotedStringsAndHasNoModeOfExecution()
        {
            bool mirror;
            short area;
            try
            {
                // EdiType is static, so the finally block restores PrinefenCad for the other
                // tests.
                CadOptiClass.EdiType = EditorType.Tpaedi32;
                Assert.Equal("oak", Assert.Single(CadOptiClass.GetVarsR("#2=\"oak\"{Wood}")).Value);
                // The non-CAD editor gives -1 for the mode of execution. Under PrinefenCad, #0=1
                // sets mirror and #1 gives the area.
                Assert.Equal(-1, CadOptiClass.GetModeExe("#0=1 #1=3", out mirror, out area));

                CadOptiClass.EdiType = EditorType.PrinefenCad;
                Assert.Equal(0, CadOptiClass.GetModeExe("#0=1 #1=3", out mirror, out area));
                Assert.True(mirror);
                Assert.Equal(3, area);
            }
            finally
            {
                CadOptiClass.EdiType = EditorType.PrinefenCad;
            }
        }
    }
}
