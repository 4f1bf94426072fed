/*
 * Tests of the program list. A shared fixture prepares the CAD editor choice, the languages and
 * the column definition once for the three classes of the "list" collection. The tests then write
 * lists of piece programs to XML and read them back, open a nested list from the grid with F2,
 * check how a program's fields land in columns, and store mirror flags. Piece programs go into the
 * product folder and lists into the list folder that TpaIni names, so the fixture must run before
 * any test. The column definition is static state, so a test that loads another definition must
 * reload the shipped deflist.xml before it ends.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RalneVo.ClassLibraries;
using RalneVo.StandardOptim.v2;
using RalneVo.WorkBed.v2;
using Xunit;

namespace RalneVo.ProgList.v2.Tests
{
    /// <summary>
    /// The set-up BeamBoard does before it creates its list: the languages and the shipped column definition; programs
    /// are read by the CAD editor ([Tpa] Editor=1), that CadOptiClass takes once, when first used
    /// </summary>
    public class ListFixture
    {
        public ListFixture()
        {
            // A unique temporary folder holds a tpaIni.xml that names editor 1.
            string cadSettings = Path.Combine(Path.GetTempPath(), "proglistcad" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(cadSettings);
            File.WriteAllText(Path.Combine(cadSettings, "tpaIni.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><tpaIni><Tpa><Editor>1</Editor></Tpa></tpaIni>");
            // InitOpt runs between the two directory changes, so the editor it takes is the one in
            // the temporary file. The directory is then set back to the folder the TpaIni assembly
            // was loaded from, so the lookups below reach the shipped deflist.xml.
            TpaIni.ChangePrinefenIniDirectory(cadSettings);
            CadOptiClass.InitOpt();
            TpaIni.ChangePrinefenIniDirectory(Path.GetDirectoryName(typeof(TpaIni).Assembly.Location));

            // One TpaLanguage object goes into three static properties: the list's, the CNC
            // board's and the column data's.
            TpaLanguage language = new TpaLanguage();
            ProgList.ListLanguage = language;
            ProgList.CncBoardLanguage = language;
            ColumnData.ListLanguage = language;
            // Loading the shipped definition sets the static column keys the tests check, such as
            // file name 0 and mirror 8. If this assert fails, every test of the collection fails.
            Assert.True(ColumnData.LoadXmlConfigurationFile(Path.Combine(TpaIni.GetDirWsc(), "deflist.xml")));
        }

        /// <summary>
        /// A piece program in the program folder, found by its name alone
        /// </summary>
        public static string Program(string name, string piece = "[PIECE]\nDESCR=Panel\n[DIMS]\n0=0\n1=800\n2=600\n3=19\n")
        {
            // An existing file of the same name is overwritten, so tests may reuse names. The
            // default text is a minimal piece described as Panel, with dims 0, 800, 600 and 19.
            string path = Path.Combine(TpaIni.GetDirProduct(), name);
            File.WriteAllText(path, piece);
            return path;
        }

        /// <summary>
        /// A list in the list folder whose one row is a new piece program, with the row's other cells
        /// </summary>
        public static void List(string name, string program, string cells = "")
        {
            // The program must exist before AddRow, which fills the row from the file. The cells
            // text is appended as it is, so it has to start with ';', as in ";#164=5".
            Program(program);
            ProgList list = new ProgList();
            Assert.True(list.AddRow("#161=" + program + cells));
            // The list is written to the list folder, so an outer list can name it by file name
            // alone.
            Assert.True(list.WriteListXml(Path.Combine(TpaIni.GetDirList(), name), new BenchPosition(), false));
        }
    }

    /// <summary>
    /// xUnit builds one ListFixture for all classes marked [Collection("list")] and runs their
    /// tests one after another, which the shared static column and language state needs.
    /// </summary>
    [CollectionDefinition("list")]
    public class ListCollection : ICollectionFixture<ListFixture>
    {
    }

    [Collection("list")]
    public class ListFileTests
    {
        [Fact]
        public void AListOfTwoProgramsIsSavedAndReadBackWithItsRowsAndFields()
        {
            ListFixture.Program("first.tcn");
            ListFixture.Program("second.tcn");
            string listName = Path.Combine(TpaIni.GetDirList(), "two.xmlst");

            ProgList list = new ProgList();
            // Each row is a set of #code=value cells separated by ';'. The read-back shows #164 in
            // the repeater column, #165 in the enable column (1 gives true), #168 in the length
            // column, #171 as the field tag and #284 in the mirror column.
            Assert.True(list.AddRow("#161=first.tcn;#164=3;#165=1;#168=600.5;#171=2;#284=1"));
            Assert.True(list.AddRow("#161=second.tcn;#164=1;#165=0;#168=1200;#171=4;#284=0"));
            Assert.True(list.WriteListXml(listName, new BenchPosition(), false));

            ProgList read = new ProgList();
            Assert.True(read.ReadListXml(listName));
            Assert.Equal(new[] { "first.tcn", "second.tcn" }, Cells(read, ColumnData.FileNameColKey));
            Assert.Equal(new object[] { 3, 1 }, Cells(read, ColumnData.RepeaterColKey));
            Assert.Equal(new object[] { true, false }, Cells(read, ColumnData.EnableColKey));
            Assert.Equal(new object[] { 600.5, 1200.0 }, Cells(read, ColumnData.LengthColKey));
            // The field number is kept in the cell's tag rather than its value, so the tag is
            // compared here.
            Assert.Equal(new object[] { 2, 4 }, read.Rows.Cast<RowData>().Select(row => row.cells[ColumnData.FieldColKey].tag));
            Assert.Equal(new object[] { true, false }, Cells(read, ColumnData.MirrorColKey));
            // Reading back resolves each name against the product folder and stores the full path
            // on the row.
            Assert.Equal(Path.Combine(TpaIni.GetDirProduct(), "second.tcn"), ((RowData)read.Rows[1]).fullFileName);
        }

        [Fact]
        public void AListInAListKeepsItsRepetitionsAndItsPrograms()
        {
            // The inner list's one row repeats 5 times, and the outer row that names the list
            // repeats 2 times.
            ListFixture.List("inner.xmlst", "inner.tcn", ";#164=5");
            ListFixture.Program("outer.tcn");

            ProgList outer = new ProgList();
            Assert.True(outer.AddRow("#161=inner.xmlst;#164=2;#165=1"));
            Assert.True(outer.AddRow("#161=outer.tcn"));
            string listName = Path.Combine(TpaIni.GetDirList(), "outer.xmlst");
            Assert.True(outer.WriteListXml(listName, new BenchPosition(), false));

            ProgList read = new ProgList();
            Assert.True(read.ReadListXml(listName));
            RowData[] rows = read.Rows.Cast<RowData>().ToArray();
            // Reading expands the nested list so that its program's row follows it. Two written
            // rows come back as three.
            Assert.Equal(new[] { "inner.xmlst", "inner.tcn", "outer.tcn" }, Cells(read, ColumnData.FileNameColKey));
            Assert.Equal(new[] { true, false, false }, rows.Select(row => row.islist));
            // The program row points back to its list row through father, and only the list row is
            // flagged islist.
            Assert.Same(rows[0], rows[1].father);
            // Repetitions stay per row and are not multiplied: 2 for the list, 5 for its program,
            // and 1 for the row that has no #164.
            Assert.Equal(new object[] { 2, 5, 1 }, Cells(read, ColumnData.RepeaterColKey));
        }

        [Fact]
        public void F2OnTheNameOfACollapsedListReloadsItAndKeepsTheRowsBelow()
        {
            ListFixture.List("collapsed.xmlst", "collapsed.tcn");
            ListFixture.Program("below.tcn");
            ProgList list = new ProgList();
            Assert.True(list.AddRow("#161=collapsed.xmlst"));
            Assert.True(list.AddRow("#161=below.tcn"));

            ProgListCtrl grid = list.ListControl;
            // Drawing into an off-screen bitmap runs the grid's painting without a shown window,
            // before the row's yPos is read for the click.
            grid.Size = new Size(800, 300);
            grid.DrawToBitmap(new Bitmap(800, 300), new Rectangle(0, 0, 800, 300));
            // A left click 2 pixels inside the first row leaves the rows as they were, so a click
            // alone does not expand the list.
            Raise(grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, ((RowData)grid.Rows[0]).yPos + 2, 0));
            Assert.Equal(new[] { "collapsed.xmlst", "below.tcn" }, Cells(list, ColumnData.FileNameColKey));
            grid.SelectRow(0);
            // F2 on the selected list row reloads it and inserts its program right after it, while
            // below.tcn stays last.
            Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.F2));
            Assert.Equal(new[] { "collapsed.xmlst", "collapsed.tcn", "below.tcn" }, Cells(list, ColumnData.FileNameColKey));
        }

        /// <summary>
        /// The tests cannot raise the grid's input events directly, so this calls a protected
        /// Control handler by reflection. The MethodInfo is taken from Control, but Invoke
        /// dispatches virtually to the grid's override.
        /// </summary>
        private static void Raise(Control control, string handler, EventArgs e)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Collects the value of one column, given by a key such as ColumnData.FileNameColKey, from
        /// every row in order.
        /// </summary>
        private static object[] Cells(ProgList list, int column)
        {
            return list.Rows.Cast<RowData>().Select(row => row.cells[column].value).ToArray();
        }
    
    }

    [Collection("list")]
    public class ColumnDefinitionTests
    {
        [Fact]
        public void AProgramsFieldsGoToTheColumnsOfTheirDataTypeInTheColumnsFormat()
        {
            // These are the keys the shipped deflist.xml gives the fixed columns.
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 7, 8 }, new[] { ColumnData.FileNameColKey, ColumnData.FileDescriptionColKey, ColumnData.RepeaterColKey,
                ColumnData.EnableColKey, ColumnData.LengthColKey, ColumnData.FieldColKey, ColumnData.MirrorColKey });
            // FindVarPosition maps variable index to column: indexes 0 to 3 take columns 9 to 12.
            Assert.Equal(new[] { 9, 10, 11, 12 }, Enumerable.Range(0, 4).Select(ColumnData.FindVarPosition));
            ListFixture.Program("fields.tcn", "[PIECE]\nDESCR=Door\n[DIMS]\n0=0\n1=800\n2=600.5\n3=19\n[EXE]\nnsel_exe=1\nnarea_exe=2\n" +
                "[VARR]\n1=25.5|Depth\n3=\"oak\"|Wood\n");

            ProgList list = new ProgList();
            // #170=18.346 is rounded to 18.35 and #165=0 disables the row. #999 matches no column
            // and is dropped, and @3=ash overrides the program's "oak" for variable 3.
            Assert.True(list.AddRow("#161=fields.tcn;#170=18.346;#165=0;#999=7;@3=ash"));
            RowData row = (RowData)list.Rows[0];
            Assert.Equal(new object[] { "Door", 800.0, 600.5, 18.35, false, 1 }, new[] { ColumnData.FileDescriptionColKey, ColumnData.LengthColKey,
                ColumnData.FindColPosition(169), ColumnData.FindColPosition(170), ColumnData.EnableColKey, ColumnData.RepeaterColKey }.Select(col => row.cells[col].value));
            Assert.Equal(3, row.cells[ColumnData.FieldColKey].tag);
            Assert.Equal(true, row.cells[ColumnData.MirrorColKey].value);
            // Headers come from the text after '|' in [VARR]. Variables 1 and 3 take columns 9 and
            // 10, so columns follow the variables present rather than their numbers.
            Assert.Equal(new[] { "Depth", "Wood" }, new[] { row.cells[9].header, row.cells[10].header });
            Assert.Equal(new object[] { 25.5, "ash", 0.0 }, new[] { 9, 10, 11 }.Select(col => row.cells[col].value));
            // Column 11 has no variable behind it, so it holds 0.0 and is disabled.
            Assert.True(row.cells[11].disabled);
            // GetRowData writes codes in column order, each followed by ';'. The description and
            // dims come from the program, and #999 is gone.
            Assert.Equal("#161=fields.tcn;#162=Door;#164=1;#165=0;#168=800;#169=600.5;#170=18.35;#171=3;#284=1;@1=25.5;@3=ash;", row.GetRowData());
        }

        [Fact]
        public void AColumnDefinitionLoadedAgainReplacesTheOneBefore()
        {
            string other = Path.Combine(Path.GetTempPath(), "otherlist.xml");
            // This definition has no fixed columns. FileName is the second Column, so its key is
            // 1; Mirror is absent, so its key is -1; the one Var column is at 0.
            File.WriteAllText(other, "<List><LstFileSettings><Setting Pos=\"1\" DataType=\"161\"/></LstFileSettings>" +
                "<Column Name=\"Var1\"><DataType>172</DataType></Column><Column Name=\"FileName\"><DataType>161</DataType></Column></List>");
            Assert.True(ColumnData.LoadXmlConfigurationFile(other));
            // A second load of the same file gives the same keys as one load, so keys are
            // replaced, not added to.
            Assert.True(ColumnData.LoadXmlConfigurationFile(other));
            Assert.Equal(new[] { 1, -1, 0, 0 }, new[] { ColumnData.FileNameColKey, ColumnData.MirrorColKey, ColumnData.FindVarPosition(0), ColumnData.FixedColumnsCount });

            // Restores the shipped definition for the other tests of the collection.
            Assert.True(ColumnData.LoadXmlConfigurationFile(Path.Combine(TpaIni.GetDirWsc(), "deflist.xml")));
            Assert.Equal(new[] { 0, 8, 9, 1 }, new[] { ColumnData.FileNameColKey, ColumnData.MirrorColKey, ColumnData.FindVarPosition(0), ColumnData.FixedColumnsCount });
        }
    }

    [Collection("list")]
    public class MirrorTests
    {
        [Fact]
        public void TheMirrorSettingsAreKeptInDefMirror()
        {
            string file = Path.Combine(TpaIni.GetDirSystem(), "DEFMIRROR.TXT");
            // True where the index leaves remainder 1 when divided by 3: indexes 1, 4, 7 and 10.
            bool[] flags = Enumerable.Range(0, 12).Select(i => i % 3 == 1).ToArray();
            try
            {
                // Setting the flags writes DEFMIRROR.TXT in the system folder as 0 and 1 values
                // joined by ';'.
                new MirrorOptions(12).MirrorSettings = flags;
                Assert.Equal("0;1;0;0;1;0;0;1;0;0;1;0", File.ReadAllText(file));
                // A count of 0 reads back all 12 stored flags, while a count of 5 takes the first
                // five.
                Assert.Equal(flags, new MirrorOptions(0).MirrorSettings);
                Assert.Equal(flags.Take(5), new MirrorOptions(5).MirrorSettings);
            }
            finally
            {
                // The file is removed, so the defaults checked below and later runs don't see
                // these flags.
                File.Delete(file);
            }
            // Without the file, a count of 0 gives twenty false flags.
            Assert.Equal(new bool[20], new MirrorOptions(0).MirrorSettings);
        }
    }
}
