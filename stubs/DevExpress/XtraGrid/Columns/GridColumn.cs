// Stand-in for DevExpress (not served by any registry): a grid column bound to a field; the grid's columns. A new
// column is hidden until Visible or a VisibleIndex of 0 or more is set (AddField makes it visible).
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int MinWidth { get; set; } = 20;

        /// <summary> Set: 0 or more shows the column, -1 hides it. </summary>
        public int VisibleIndex
        {
            get { return Visible ? _VisibleIndex : -1; }
            set { _VisibleIndex = value; Visible = value >= 0; }
        }

        int _VisibleIndex;

        /// <summary> The editor settings the column's cells use: ColumnEdit, else plain text. </summary>
        public RepositoryItem RealColumnEdit { get { return ColumnEdit ?? _DefaultEdit; } }

        readonly RepositoryItem _DefaultEdit = new RepositoryItemTextEdit();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public int Width { get; set; } = 75;
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        /// <summary> How the cells show their values. </summary>
        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();

        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        /// <summary> Kept; the rows are not sorted here. </summary>
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }

        /// <summary> The column's auto-filter value and criteria (set through the view). </summary>
        public ColumnFilterInfo FilterInfo { get; internal set; } = ColumnFilterInfo.Empty;

        /// <summary> The editor settings of the column's auto-filter cell. </summary>
        internal RepositoryItem pFilterEdit { get; } = new RepositoryItemTextEdit();
    }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; }
        public DefaultBoolean AllowSort { get; set; }
        public bool AllowShowHide { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        /// <summary> True: the cells can't be changed (a check box cell is not toggled). </summary>
        public bool ReadOnly { get; set; }
        public bool TabStop { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowCaption { get; set; } = true;
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        /// <summary> The column by name, else by field name. </summary>
        public GridColumn ColumnByFieldName(string fieldName)
        {
            return this.FirstOrDefault(c => c.FieldName == fieldName);
        }

        public GridColumn AddField(string fieldName)
        {
            var column = new GridColumn { FieldName = fieldName, Caption = fieldName, Visible = true };
            Add(column);
            return column;
        }

        public GridColumn this[string name] { get { return this.FirstOrDefault(c => c.Name == name) ?? ColumnByFieldName(name); } }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns) Add(column);
        }
    }
}
