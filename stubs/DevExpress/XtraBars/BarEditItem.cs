// Stand-in for DevExpress (not served by any registry): a bar item that hosts an editor, given by its settings.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarEditItem : BarItem
    {
        public RepositoryItem Edit { get; set; }
    }
}
