// Stand-in for DevExpress (not served by any registry): settings of a track bar (value range).
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTrackBar : RepositoryItem
    {
        int _Minimum, _Maximum = 10;

        public override string EditorTypeName { get { return "TrackBarControl"; } }

        public int Minimum
        {
            get { return _Minimum; }
            set { _Minimum = value; OnPropertiesChanged(); }
        }

        public int Maximum
        {
            get { return _Maximum; }
            set { _Maximum = value; OnPropertiesChanged(); }
        }
    }
}
