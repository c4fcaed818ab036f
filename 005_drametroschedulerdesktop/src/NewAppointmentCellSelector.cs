/*
 * Lets the user drag with the left mouse button across time cells in Day or Timeline view to mark
 * the interval of a new appointment. The constructor hooks MouseDown, MouseMove, MouseUp, KeyDown
 * and PaintEx, and all of them share the fields below. MouseDown arms a drag only when the press
 * hits a cell. MouseMove grows Selection through IntervalSelection, lazily builds a draft
 * Appointment and checks it. PaintEx outlines the covered cells and draws a check flag. MouseUp
 * raises NewTermin if the draft passed, then resets. A per-resource dictionary overrides the
 * appointment type used for the draft and its check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
namespace drametro.scheduler.desktop
{
    using Appointment = DevExpress.XtraScheduler.Appointment;
    internal class NewAppointmentCellSelector
    {
        private SchedulerControl _Scheduler = null;
        private Appointment _NewAppointment = null;
        /// <summary>
        /// Assigned only in the MouseDown handler, after the button and view checks pass;
        /// pResetSelecting leaves it unchanged.
        /// </summary>
        private bool _MouseDown = false;
        /// <summary>
        /// Dead zone around the press point. MouseMove ignores the pointer while this box is Empty
        /// or contains it.
        /// </summary>
        private Rectangle _MouseMoveBox = Rectangle.Empty;
        /// <summary>
        /// Anchor returned by IntervalSelection and passed back on the next move, so the selection
        /// keeps extending from where the drag began.
        /// </summary>
        private TimeInterval _StartSelection = TimeInterval.Empty;

        /// <summary>
        /// Per-resource override of the appointment type; a resource without an entry falls back to
        /// its DefaultAppointmentType.
        /// </summary>
        private readonly Dictionary<LCResource, AppointmentType> _ResourceTTypState = new Dictionary<LCResource, AppointmentType>();

        /// <summary>
        /// Auswahl
        /// </summary>
        public TimeInterval Selection { get; private set; } = TimeInterval.Empty;

        /// <summary>
        /// Result of the last check of the draft. It is mapped to ValidationSeverity for the
        /// cursor, the painted flag and the NewTermin gate.
        /// </summary>
        private AppointmentCheckResults _CheckResult = AppointmentCheckResults.OK;

        // ------------------------------------------------------------------------

        /// <summary>
        /// Konstruktor
        /// </summary>
        public NewAppointmentCellSelector(SchedulerControl scheduler)
        {
            _Scheduler = scheduler;

            pDelegateMouseDown();
            pDelegateMouseMove();
            pDelegateMouseUp();
            pDelegateKeyDown();
            pDelegatePaint();
        }

        /// <summary>
        /// Setzt einen Termintyp für den Ressourcenkalender. Dadurch wird für
        /// diesen der Default-Termintyp überschrieben
        /// </summary>
        public void SetTerminTyp(LCResource resource, AppointmentType ttype)
        {
            // Drops the current draft so the next NewAppointment access rebuilds it with the new
            // type as its label.
            pReleaseNewAppointment();
            // Removing before Add replaces an existing override instead of letting Add throw on a
            // duplicate key.
            if (_ResourceTTypState.ContainsKey(resource))
                _ResourceTTypState.Remove(resource);
            _ResourceTTypState.Add(resource, ttype);
        }

        /// <summary>
        /// Entfernt den abweichenden Termintyp für den Ressourcenkalender.
        /// </summary>
        public void SetTerminTyp(LCResource resource)
        {
            // The draft is dropped here too, so it falls back to the resource's default type.
            pReleaseNewAppointment();
            if (_ResourceTTypState.ContainsKey(resource))
                _ResourceTTypState.Remove(resource);
        }

        /// <summary>
        /// Liefert den Termintyp für den Kalender der angegebenen Ressource. Ist für
        /// diesen Ressourcenkalender keine (abweichenden) Termintype festgelegt, dann
        /// den Default-Termintype
        /// </summary>
        public AppointmentType GetTerminTyp(LCResource resource)
        {
            // An override stored by SetTerminTyp wins; otherwise the resource's own
            // DefaultAppointmentType is returned.
            if (_ResourceTTypState.ContainsKey(resource))
                return _ResourceTTypState[resource];
            else
                return resource.DefaultAppointmentType;
        }

        /// <summary>
        /// Liefert den Termintyp für den Kalender der zuletzt ausgewählten Ressource.
        /// Ist für diesen Ressourcenkalender keine (abweichenden) Termintype festgelegt,
        /// dann den Default-Termintype
        /// </summary>
        public AppointmentType GetTerminTyp()
        {
            // Uses the resource under the current drag, so it relies on Resource having been set
            // by MouseMove.
            return GetTerminTyp(this.LCResource);
        }

        /// <summary>
        /// Der gewählte/eingestellte Termintyp ist im internen Support ebenso an den
        /// appointment, hier ist die 'Umrechnung' für die API, falls der Termintyp des
        /// appointment genutzt wird
        /// </summary>
        public AppointmentType AppointmentType
        {
            get { return GetTerminTyp(this.LCResource); }
        }

        /// <summary>
        /// letzte ausgewählte Ressource oder null
        /// </summary>
        public Resource Resource { get; private set; }

        /// <summary>
        /// LCResource of Resource
        /// </summary>
        public LCResource LCResource
        {
            get
            {
                // Null before a drag selects cells and again after pResetSelecting.
                if (Resource == null)
                    return null;
                // The scheduler resource Id is cast to int and looked up in the LCResources
                // registry.
                return LCDBMinister.LCResources.GetLCResource((int)Resource.Id);
            }
        }

        /// <summary>
        /// das neue Terminobjekt oder null
        /// </summary>
        public Appointment NewAppointment
        {
            get
            {
                // Built lazily and cached until pReleaseNewAppointment. Without a selection it
                // stays null.
                if (_NewAppointment == null)
                {
                    if (!Selection.Equals(TimeInterval.Empty))
                    {
                        // Created from the storage but not added to it here. The label holds the
                        // appointment type and the status starts as Geplant. ResourceId comes from
                        // Resource, so Resource must already be set.
                        _NewAppointment = _Scheduler.Storage.CreateAppointment(DevExpress.XtraScheduler.AppointmentType.Normal);
                        _NewAppointment.LabelKey = (int)GetTerminTyp(this.LCResource);
                        _NewAppointment.Start = Selection.Start;
                        _NewAppointment.End = Selection.End;
                        _NewAppointment.StatusKey = (int)AppointmentStatus.Geplant;
                        _NewAppointment.ResourceId = Resource.Id;
                    }
                }
                return _NewAppointment;
            }
        }

        private void pDelegateMouseDown()
        {
            _Scheduler.MouseDown += (s, e) =>
            {
                // Each press discards the previous draft and selection before deciding whether a
                // new drag begins.
                pReleaseNewAppointment();

                Selection = _StartSelection = TimeInterval.Empty;

                // Only left presses in Day or Timeline view can arm a drag. Other presses return
                // before _MouseDown is assigned, so it keeps its previous value.
                if (e.Button != MouseButtons.Left)
                    return;

                if (_Scheduler.ActiveViewType != SchedulerViewType.Day && _Scheduler.ActiveViewType != SchedulerViewType.Timeline)
                    return;


                // Hit-tests the press point; the drag is armed only when the point lands on a time
                // cell.
                SchedulerHitInfo hitInfo = _Scheduler.ActiveView.ViewInfo.CalcHitInfo(new Point(e.X, e.Y), false);
                _MouseDown = hitInfo != null && !hitInfo.Equals(SchedulerHitInfo.None)
                                       && hitInfo.HitTest == SchedulerHitTest.Cell;
                if (_MouseDown)
                {
                    // ein wenig das MouseDown berücksichtigen
                    Size dragSize = new Size(SystemInformation.DragSize.Width * 2,
                                             SystemInformation.DragSize.Height * 2);
                    // The box is twice the system drag size, centered on the press. With a 4x4
                    // drag size and a press at (100,50), it spans (96,46) to (104,54), so small
                    // jitter does not start a selection.
                    _MouseMoveBox = new Rectangle(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2, dragSize.Width, dragSize.Height);
                }
            };
        }

        private void pDelegateMouseMove()
        {
            _Scheduler.MouseMove += (s, e) =>
            {
                // A move without an armed press clears any leftover capture, cursor and selection
                // state.
                if (!_MouseDown)
                {
                    pResetSelecting();
                    return;
                }

                Point currentPoint = new Point(e.X, e.Y);
                // Moves inside the dead zone do nothing, and so do moves after pResetSelecting
                // emptied the box, until the next cell press.
                if (_MouseMoveBox == Rectangle.Empty || _MouseMoveBox.Contains(currentPoint))
                    return;

                // IntervalSelection turns the pointer position and the anchor into the covered
                // interval, the new anchor and the resource column. It is disposed right after
                // these are read.
                using (IntervalSelection selectedCells = new IntervalSelection(_Scheduler, currentPoint, _StartSelection))
                {
                    Selection = selectedCells.Selection;
                    _StartSelection = selectedCells.StartSelection;
                    Resource = selectedCells.Resource;
                }
                // Validation and feedback need a resource, because both the draft's ResourceId and
                // the check come from it.
                if (Resource != null)
                {
                    pValidateNewAppointment();
                    pSchedulerSetVisualFeedBack();
                }
            };
        }

        private void pSchedulerSetVisualFeedBack()
        {
            // Mouse capture keeps MouseMove and MouseUp arriving at the scheduler even when the
            // pointer leaves it during the drag.
            if (!_Scheduler.Capture)
                _Scheduler.Capture = true;
            // Shows a No cursor for an InValid check and a cross otherwise. Refresh then repaints,
            // so PaintEx redraws the outline and the flag.
            if (ValidationSeverity == ValidationSeverity.InValid)
                _Scheduler.Cursor = Cursors.No;
            else
                _Scheduler.Cursor = Cursors.Cross;

            _Scheduler.Refresh();
        }

        private void pReleaseNewAppointment()
        {
            _NewAppointment = null;
        }

        private void pResetSelecting()
        {
            _Scheduler.Capture = false;
            // Only the two cursors this class sets are reverted, so a cursor set elsewhere is left
            // alone.
            if (_Scheduler.Cursor == Cursors.Cross ||
                    _Scheduler.Cursor == Cursors.No)
                _Scheduler.Cursor = Cursors.Default;

            // Emptying the dead-zone box turns later moves into no-ops until the next cell press.
            _MouseMoveBox = Rectangle.Empty;
            _StartSelection = TimeInterval.Empty;
            Selection = TimeInterval.Empty;
            _CheckResult = AppointmentCheckResults.OK;
            Resource = null;
        }

        private void pDelegateMouseUp()
        {
            _Scheduler.MouseUp += (s, e) =>
            {
                // The event is raised before the reset because it depends on Selection and
                // _CheckResult, which the reset clears. Exceptions from the check or from
                // NewTermin handlers are swallowed.
                try
                {
                    pRaiseNewTerminEvent();
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Runs whether the event fired, was skipped or threw, ending the drag and
                    // repainting without the outline.
                    pResetSelecting();
                    _Scheduler.Refresh();
                }
            };
        }

        private void pDelegateKeyDown()
        {
            _Scheduler.KeyDown += (s, e) =>
            {
                // Escape cancels only while a press is armed. Marking it handled keeps the
                // scheduler from also processing the key.
                if (!_MouseDown)
                    return;

                if (e.KeyCode == Keys.Escape)
                {
                    pResetSelecting();
                    _Scheduler.Refresh();

                    e.Handled = true;
                }
            };
        }

        // ------------------------------------------------------------------------
        /// <summary>
        /// Signatur
        /// </summary>
        internal delegate void NewTerminSelection();

        internal event NewTerminSelection NewTermin;

        private void pRaiseNewTerminEvent()
        {
            // Four conditions must hold: an armed press, a draft built during the drag, a positive
            // duration and a check that is not InValid. The event has no arguments, so handlers
            // read the selector's own state, which is still intact here.
            if (_MouseDown && _NewAppointment != null && Selection.Duration.Ticks > 0 && ValidationSeverity != ValidationSeverity.InValid)
                NewTermin?.Invoke();
        }

        // ------------------------------------------------------------------------

        /// <summary>
        /// ValidationSeverity
        /// </summary>
        public ValidationSeverity ValidationSeverity
        {
            // Recomputed on each read from the stored check result.
            get { return AppointmentCheckInfo.GetSeverity(_CheckResult); }
        }

        private void pValidateNewAppointment()
        {
            // Reading the property first creates the draft if needed. The following lines use the
            // field, which that read filled whenever Selection is not empty.
            NewAppointment.Start = Selection.Start;
            _NewAppointment.End = Selection.End;
            _NewAppointment.ResourceId = Resource.Id;

            // The stored result drives ValidationSeverity and the painted flag. Debug.Print writes
            // only in debug builds.
            _CheckResult = pCheckNewTerminResult();
            System.Diagnostics.Debug.Print(_CheckResult.ToString());
        }
        AppointmentCheckResults pCheckNewTerminResult()
        {
            AppointmentType type = GetTerminTyp();
            // Normal skips checking, and Default delegates to DefaultOrAvailableResource. Any
            // other type is checked as a new, planned appointment for the resource's therapist or
            // room.
            if (type == AppointmentType.Normal) // kein Termincheck
                return AppointmentCheckResults.OK;
            if (type == AppointmentType.Default) // bei Default wird der verfügbarer Termin vormerkt!
            {
                DefaultOrAvailableResource dovar = new DefaultOrAvailableResource(this.LCResource, _NewAppointment, _Scheduler.Storage);
                return dovar.TerminCheckResults;
            }



            // ansonsten 'normaler' Termintypcheck
            LCResource res = this.LCResource;
            // -1 marks the side that does not apply: a therapist resource supplies tOid, a room
            // resource supplies rOid.
            int tOid = -1, rOid = -1;
            if (res.IsTherapist == true) tOid = res.LCTherapistOid;
            if (res.IsRoom == true) rOid = res.LCRoomOid;

            return AppointmentCheckPoint.TK.CheckThis(pGetTerminListToProofAgainst()
                              , this.AppointmentType
                              , AppointmentCheckType.New
                              , tOid, rOid, null, -1, AppointmentStatus.Geplant);
        }
        AppointmentCheckInterval pGetTerminListToProofAgainst()
        {
            // The comparison set is built from the scheduler storage and the draft.
            return new AppointmentCheckInterval(_Scheduler.Storage, NewAppointment);
        }

        // ------------------------------------------------------------------------

        private void pDelegatePaint()
        {
            _Scheduler.PaintEx += (s, e) =>
            {
                // Nothing is painted without a selection. The flag is drawn only when at least one
                // cell of the selected resource lies inside the selection.
                if (Selection.Equals(TimeInterval.Empty))
                    return;

                Rectangle selArea = pPaintSelection(e);
                if (!selArea.Equals(Rectangle.Empty))
                    pPaintInfoFlag(e, selArea);
            };
        }

        Rectangle pPaintSelection(SchedulerControlPaintEventArgs e)
        {
            Rectangle selArea = Rectangle.Empty;
            // Unions the bounds of each cell in the selected resource's containers whose interval
            // lies fully within Selection; a cell covered only in part is not included.
            foreach (SchedulerViewCellContainer cellContainer in _Scheduler.ActiveView.ViewInfo.CellContainers)
            {
                if (cellContainer.Resource.Equals(this.Resource))
                {
                    foreach (ITimeCell item in cellContainer.Cells)
                    {
                        TimeCell tcell = (TimeCell)item;
                        if (this.Selection.Contains(tcell.Interval))
                            selArea = DevExpress.XtraScheduler.Native.RectUtils.UnionNonEmpty(selArea, tcell.Bounds);
                    }

                }
            }

            // A 2-pixel black pen outlines the union, and the returned rectangle places the info
            // flag.
            using (Pen pen = new Pen(Color.Black, 2))
            {
                e.Cache.DrawRectangle(pen, selArea);
            }
            return selArea;
        }

        void pPaintInfoFlag(SchedulerControlPaintEventArgs e, Rectangle sel)
        {
            // Passes the stored check result and the draft, so the flag shows the last validation.
            AppointmentInfoFlag.PaintAppointmentCheckInfo(e, _Scheduler, new AppointmentCheckInfo(_CheckResult, _NewAppointment), sel);
        }

        /// <summary>
        /// String Representation
        /// </summary>
        public override string ToString()
        {
            // The text form is just the selected interval.
            return Selection.ToString();
        }
    }
}
