// Stand-in for DevComponents DotNetBar's DataGridViewX, which no package registry serves: a plain
// DataGridView with the two members that MyControls sets. It draws the standard grid.
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class DataGridViewX : DataGridView
    {
        // false: the standard selection look, the only one this stand-in draws.
        public bool PaintEnhancedSelection { get; set; }
        // false: column headers are drawn the same whether selected or not.
        public bool HighlightSelectedColumnHeaders { get; set; }
    }
}
