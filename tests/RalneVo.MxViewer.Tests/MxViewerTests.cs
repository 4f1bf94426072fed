/*
 * Opens frmViewer on a temporary .mx file with a four-column layout and reads back what it shows.
 * LoadMatrixFile fills a SourceGrid.Grid: a header row, one row per file line and a row-number
 * column. A short line leaves cells empty. Row headers are coloured by CodOp, and the bit column
 * lists its set bits as tooltips. Closing the host raises the static formIsClosing event with the
 * file's path.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using RalneVo.MxViewer;
using Xunit;

public class MxViewerTests : IDisposable
{
    /// <summary>
    /// Columns 0 to 3 carry the headers. Only Bit has MaskUt 2, and it is the column whose cells
    /// get bit tooltips below.
    /// </summary>
    const string Layout =
        "<MAIN><SETTINGS UtInMask=\"32\" PrimoForato=\"1\" /><COLHEADER>" +
        "<COLUMN MaskUt=\"0\"><NUM>0</NUM><NAME>Nr</NAME></COLUMN>" +
        "<COLUMN MaskUt=\"0\"><NUM>1</NUM><NAME>CodOp</NAME></COLUMN>" +
        "<COLUMN MaskUt=\"0\"><NUM>2</NUM><NAME>Quota</NAME></COLUMN>" +
        "<COLUMN MaskUt=\"2\"><NUM>3</NUM><NAME>Bit</NAME></COLUMN>" +
        "</COLHEADER></MAIN>";

    /// <summary>
    /// Each test gets its own folder, deleted with its contents in Dispose.
    /// </summary>
    readonly string _dir = Path.Combine(Path.GetTempPath(), "mxviewer-" + Guid.NewGuid().ToString("N"));

    public MxViewerTests()
    {
        Directory.CreateDirectory(_dir);
    }

    public void Dispose()
    {
        Directory.Delete(_dir, true);
    }

    /// <summary>
    /// The file is written first, but its text is only read once LoadMatrixFile is called.
    /// </summary>
    frmViewer OpenViewer(string mxText)
    {
        string mx = Path.Combine(_dir, "prog.mx");
        File.WriteAllText(mx, mxText);
        var cfg = new XmlDocument();
        cfg.LoadXml(Layout);
        return new frmViewer(cfg, mx);
    }

    /// <summary>
    /// Single throws unless the form holds exactly one grid.
    /// </summary>
    static SourceGrid.Grid GridOf(Form f)
    {
        return f.Controls.OfType<SourceGrid.Grid>().Single();
    }

    [Fact]
    public void MxFileIsShownRowByRowUnderTheConfiguredHeaders()
    {
        using (frmViewer viewer = OpenViewer("10;12.5;3;\n30;250;5;\n50;980;0;\n"))
        {
            Assert.True(viewer.LoadMatrixFile());
            DataGridView shown = GridOf(viewer).Controls.OfType<DataGridView>().Single();

            // Three file lines plus the header give 4 rows, and three fields plus the number
            // column give 4 columns.
            Assert.Equal(4, shown.RowCount);
            Assert.Equal(4, shown.ColumnCount);
            Assert.Equal(new object[] { "Nr", "CodOp", "Quota", "Bit" }, Enumerable.Range(0, 4).Select(c => shown[c, 0].Value));
            // Row 2 is the second line. Column 0 holds the row number as an int, and the fields
            // follow as strings shifted one column right.
            Assert.Equal(new object[] { 2, "30", "250", "5" }, Enumerable.Range(0, 4).Select(c => shown[c, 2].Value));
            Assert.Equal("980", shown[2, 3].Value);
        }
    }

    [Fact]
    public void ALineWithFewerFieldsThanColumnsIsShownWithoutItsMissingCells()
    {
        // formIsClosing is static, so the handler is removed in finally to keep it away from other
        // tests.
        frmViewer.CloseFormEventHandler onClose = name => { };
        frmViewer.formIsClosing += onClose;
        try
        {
            using (var host = new Form { IsMdiContainer = true })
            {
                // The second line has only two fields.
                frmViewer viewer = OpenViewer("10;12.5;3;\n30;250;\n");
                viewer.MdiParent = host;
                host.Show();
                Assert.True(viewer.LoadMatrixFile());
                viewer.Show();

                Assert.Equal("250", GridOf(viewer)[2, 2].Value);
                // Row 2 has no cell at all in column 3, rather than an empty one.
                Assert.Null(GridOf(viewer)[2, 3]);
            }
        }
        finally
        {
            frmViewer.formIsClosing -= onClose;
        }
    }

    [Fact]
    public void OpenedInAHostRowHeadersTakeTheCodOpColourAndBitColumnsListTheirBits()
    {
        // closed records the name the viewer passes to formIsClosing.
        string closed = null;
        frmViewer.CloseFormEventHandler onClose = name => closed = name;
        frmViewer.formIsClosing += onClose;
        try
        {
            using (var host = new Form { IsMdiContainer = true, Width = 800, Height = 400 })
            {
                frmViewer viewer = OpenViewer("10;12.5;3;\n20;0;0;\n30;250;5;\n50;980;0;\n");
                viewer.MdiParent = host;
                host.Show();
                Assert.True(viewer.LoadMatrixFile());
                viewer.Show();

                SourceGrid.Grid grid = GridOf(viewer);
                // Row headers follow CodOp: the test expects 10 green, 20 no background, 30 yellow
                // and 50 red.
                Assert.Equal(System.Drawing.Color.Green, grid[1, 0].View.Background.BackColor);
                Assert.Null(grid[2, 0].View.Background);
                Assert.Equal(System.Drawing.Color.Yellow, grid[3, 0].View.Background.BackColor);
                Assert.Equal(System.Drawing.Color.Red, grid[4, 0].View.Background.BackColor);
                // Each set bit is listed from 1: 3 (binary 11) gives bits 1 and 2, 5 (binary 101)
                // gives bits 1 and 3, and 0 gives an empty text.
                Assert.Equal("Bit: 1" + Environment.NewLine + "Bit: 2" + Environment.NewLine, grid[1, 3].ToolTipText);
                Assert.Equal("Bit: 1" + Environment.NewLine + "Bit: 3" + Environment.NewLine, grid[3, 3].ToolTipText);
                Assert.Equal(string.Empty, grid[4, 3].ToolTipText);

                // Closing the host closes its MDI child viewer, which raises formIsClosing with
                // the .mx path.
                host.Close();
                Assert.Equal(Path.Combine(_dir, "prog.mx"), closed);
            }
        }
        finally
        {
            frmViewer.formIsClosing -= onClose;
        }
    }
}
