using System.Drawing;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Zeigt in der leeren Filterzeile eines Grids einen Hinweis (grau, in der ersten sichtbaren Spalte), solange in
    /// keiner Spalte gefiltert wird und kein Editor in der Filterzeile offen ist.
    /// </summary>
    internal sealed class AutoFilterRowInputPromptHelper
    {
        private readonly GridView _View;
        private readonly string _Prompt;

        public AutoFilterRowInputPromptHelper(GridView view, string prompt)
        {
            _View = view;
            _Prompt = prompt;
            _View.CustomDrawCell += (s, e) =>
            {
                if (e.RowHandle != GridControl.AutoFilterRowHandle || _View.ActiveEditor != null) return;
                if (e.Column != _View.VisibleColumns.FirstOrDefault()) return;
                if (_View.Columns.Any(c => !string.IsNullOrEmpty(c.FilterInfo.Value as string))) return;
                e.DisplayText = _Prompt;
                e.Appearance.ForeColor = Color.Gray;
            };
        }
    }
}
