using System.Windows.Forms;

namespace RalneVo.PreviewInterface.v2
{
    /// <summary>
    /// An open-file dialog with a preview of the selected program, handed in by the program that
    /// hosts the list (ProgList.OpenDialogPreview); without one the list uses a plain
    /// OpenFileDialog.
    /// </summary>
    public interface IOpenFileDialogPreview
    {
        string Filter { get; set; }
        string InitialDirectory { get; set; }
        string FileName { get; }
        string[] FileNames { get; }

        DialogResult ShowDialog();
    }
}
