// Stand-in for DevAge.Drawing.VisualElements (drawing helpers of the SourceGrid library, not served
// by any registry): a background that is one plain colour.
using System.Drawing;

namespace DevAge.Drawing.VisualElements
{
    public interface IVisualElement
    {
        Color BackColor { get; }
    }

    public class RowHeader : IVisualElement
    {
        public Color BackColor { get; set; }
    }
}
