// Stand-in for DevExpress (not served by any registry): the record navigator a grid control can show at its bottom (not shown here; its settings kept).
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
    public class GridControlNavigator
    {
        public Padding Margin { get; set; }
    }
}
