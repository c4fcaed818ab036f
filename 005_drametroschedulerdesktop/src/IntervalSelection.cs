/*
 * Works out which scheduler time cell lies under a screen point and turns it into a selected time
 * interval and resource. The point is fixed in the constructor; if none is given, the current
 * mouse position is used. The hit test runs lazily, once, on the first read of StartSelection,
 * Selection, Resource or LCResource. With no starting interval, the hit cell becomes both the
 * start and the selection. Otherwise, the cell's time of day is moved onto the start interval's
 * date and the two are joined.
 */
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace drametro.scheduler.desktop {

    internal class IntervalSelection : IDisposable {

        /// <summary>
        /// The hit test needs this on the first property read, so the properties must be read
        /// before Dispose is called.
        /// </summary>
        private SchedulerControl _Scheduler;
        /// <summary>
        /// Client coordinates of the point to hit-test. A passed Point(0,0) counts as empty and is
        /// replaced by the mouse position.
        /// </summary>
        private Point _Position;
        private TimeInterval _StartSelection;

        // ************************************************************************

        private TimeInterval _Selection = TimeInterval.Empty;
        private Resource _Resource;
        /// <summary>
        /// Set after the first lookup even when no cell was hit, so later reads return the cached
        /// empty interval and null resource without hit-testing again.
        /// </summary>
        private bool _Done;

        // ************************************************************************

        public IntervalSelection(SchedulerControl scheduler, Point position = default(Point), TimeInterval startSelection = null) {
            _Scheduler = scheduler;
            if(startSelection == null) _StartSelection = TimeInterval.Empty;
            else _StartSelection = startSelection;
            if(position.IsEmpty) _Position = _Scheduler.PointToClient(Control.MousePosition);
            else _Position = position;
        }

        public void Dispose() {
            _Scheduler = null;
        }

        // ************************************************************************

        public TimeInterval StartSelection {
            get {
                pRetrieveSelection();
                return _StartSelection;
            }
        }

        public TimeInterval Selection {
            get {
                pRetrieveSelection();
                return _Selection;
            }
        }
        public Resource Resource {
            get {
                pRetrieveSelection();
                return _Resource;
            }
        }
        /// <summary>
        /// Looks up the resource by its Id cast to int. This works only for integer ids, and it
        /// returns null when no cell was hit.
        /// </summary>
        public LCResource LCResource {
            get {
                if(Resource == null) return null;
                return LCDBMinister.LCResources.GetLCResource((int)Resource.Id);
            }
        }

        // ************************************************************************

        private void pRetrieveSelection() {
            if(!_Done) {
                var cellInfo = pGetCellInfo();
                if(!cellInfo.Equals(SelectableIntervalViewInfo.Empty)) pGetSelection(cellInfo);
                _Done = true;
            }
        }

        /// <summary>
        /// Tries the top hit first. If that is not a cell, it tries the next hit one level down,
        /// such as a cell lying under an appointment.
        /// </summary>
        private SelectableIntervalViewInfo pGetCellInfo() {
            var hitInfo = _Scheduler.ActiveView.ViewInfo.CalcHitInfo(_Position, false);
            var cellInfo = pGetCellInfo(hitInfo);
            if(!cellInfo.Equals(SelectableIntervalViewInfo.Empty)) return cellInfo;
            return pGetCellInfo(hitInfo.NextHitInfo);
        }
        private SelectableIntervalViewInfo pGetCellInfo(SchedulerHitInfo hi) {
            // Both a null hit and the None hit give the Empty sentinel, which callers compare with
            // Equals.
            if(hi == null || hi.Equals(SchedulerHitInfo.None)) return SelectableIntervalViewInfo.Empty;
            if(hi.HitTest == SchedulerHitTest.Cell) {
                var vi = hi.ViewInfo;
                if(vi != null) return vi;
            }
            return SelectableIntervalViewInfo.Empty;
        }

        private void pGetSelection(SelectableIntervalViewInfo cellInfo) {
            _Resource = cellInfo.Resource;
            // With no start interval, the hit cell itself is cloned into both fields, so later
            // changes to the cell's interval do not leak in.
            if(_StartSelection.Equals(TimeInterval.Empty)) {
                _StartSelection = cellInfo.Interval.Clone();
                _Selection = _StartSelection.Clone();
            } else {
                // Only the cell's time of day is used, placed on the start's date. Example: start
                // is 10:00–10:30 on Monday and the cell is Thursday 14:00–14:30, so the result is
                // Monday 10:00–14:30. A cell ending at midnight has an end TimeOfDay of zero,
                // which maps to the start of the start date.
                _Selection = TimeInterval.Union(_StartSelection, new TimeInterval(_StartSelection.Start.Date.AddTicks(cellInfo.Interval.Start.TimeOfDay.Ticks),
                                                                                  _StartSelection.Start.Date.AddTicks(cellInfo.Interval.End.TimeOfDay.Ticks)));
            }
        }
    }
}
