/*
 * Recolors time cells in Day and Timeline views: work hours use the schema's light cell color and
 * other hours its normal cell color. The selection appearance gets the same color, so selected
 * cells look like unselected ones. Dispose unhooks the handler and clears the reference, so a
 * second call returns at once.
 */
using System;
using System.Drawing;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;

namespace drametro.scheduler.desktop
{
    internal class SchedulerWorkTimePainter : IDisposable
    {
        private DesktopScheduler _Scheduler = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SchedulerWorkTimePainter(DesktopScheduler scheduler)
        {
            _Scheduler = scheduler;

            _Scheduler.CustomDrawTimeCell += pCustomDrawTimeCell;
        }

        public void Dispose()
        {
            if (_Scheduler == null)
                return;
            _Scheduler.CustomDrawTimeCell -= pCustomDrawTimeCell;

            _Scheduler = null;
        }
        
        void pCustomDrawTimeCell(object sender, CustomDrawObjectEventArgs e)
        {
            // Other views keep their default cell colors.
            if (_Scheduler.ActiveViewType != SchedulerViewType.Day && _Scheduler.ActiveViewType != SchedulerViewType.Timeline)
                return;

            TimeCell tcell = e.ObjectInfo as TimeCell;
            if (tcell == null)
                return;

            SchedulerColorSchema schema = ResourceRepository.Repository.ResourceColorSchema();

            // Both gradient colors are set to the same value for a flat fill, and UseBackColor
            // makes the appearance override the default color.
            Color bg = tcell.IsWorkTime ? schema.CellLight : schema.Cell;
            tcell.Appearance.BackColor = bg;
            tcell.Appearance.BackColor2 = bg;
            tcell.Appearance.Options.UseBackColor = true;
            tcell.SelectionAppearance.BackColor = bg;
            tcell.SelectionAppearance.BackColor2 = bg;
            tcell.SelectionAppearance.Options.UseBackColor = true;
        }
    }


}
