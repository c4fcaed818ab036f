/*
 * Customizes the scheduler control's right-click menus. On every PopupMenuShowing it first hides a
 * fixed set of built-in entries and then fills the menu according to its id. The empty-slot menu
 * in Day and Timeline views gets a paste entry and entries for choosing a new appointment type.
 * The appointment menu gets copy, status, delete and patient extras. Copying writes to the shared
 * static AppointmentCopy.Copy, which the paste path reads. Paste eligibility is computed when the
 * menu opens and carried to the click handler in the item's Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using DevExpress.XtraScheduler;

namespace drametro.scheduler.desktop {
  using Appointment = DevExpress.XtraScheduler.Appointment;
  /// <summary>
  /// Must be disposed to detach from the scheduler; until then the scheduler's event keeps this
  /// helper reachable.
  /// </summary>
  internal class SchedulerContextMenuHelper:IDisposable {
    private SchedulerControl _Scheduler;
    /// <summary>
    /// Starts as Work and is changed only by the three new-appointment menu handlers, each of which
    /// then raises NewAppointmentType.
    /// </summary>
    public AppointmentType AppointmentType { get; private set; } = AppointmentType.Work;
    internal delegate void NewAppointmentTypeChanged();
    /// <summary>
    /// Carries no arguments; subscribers read AppointmentType after it fires.
    /// </summary>
    internal event NewAppointmentTypeChanged NewAppointmentType;

    public SchedulerContextMenuHelper(SchedulerControl scheduler) {
      _Scheduler=scheduler;
      // This subscription is removed only in Dispose.
      _Scheduler.PopupMenuShowing+=pPopupMenuShowing;
    }
    public void Dispose() {
      // Dispose nulls the field, so a second call returns here and does not unsubscribe twice.
      if (_Scheduler==null) return;
      _Scheduler.PopupMenuShowing-=pPopupMenuShowing;
      _Scheduler=null;
    }
    /// <summary>
    /// Any exception during the lookup yields null, including no selected resource or an Id that is
    /// not a boxed int, so callers must handle null.
    /// </summary>
    internal LCResource Resource { get {
        try {
          return LCDBMinister.LCResources.GetLCResource((int)_Scheduler.ActiveView.SelectedResource.Id);
        } catch (Exception) { return null; }
      } }
    /// <summary>
    /// Reads a static, so every helper instance shares one copied appointment; CopyAppointment
    /// replaces it.
    /// </summary>
    public AppointmentCopy AppointmentCopy { get { return drametro.scheduler.desktop.AppointmentCopy.Copy; } }

    public void CopyAppointment(Appointment appmtToCopy) {
      drametro.scheduler.desktop.AppointmentCopy.Copy=new AppointmentCopy(appmtToCopy);
    }

    private void pCopyAppointment(object sender,EventArgs e) {
      // The Tag is the selected appointment, set only when its source object was an LCAppointment;
      // otherwise nothing is copied.
      SchedulerMenuItem mi=(SchedulerMenuItem)sender;
      Appointment appmt=mi.Tag as Appointment;
      if (appmt!=null) CopyAppointment(appmt);
    }

    /// <summary>
    /// Holds the paste target found when the menu opened: the selection start and the resource ids
    /// the new appointment will get.
    /// </summary>
    class AppointmentPasteInfo {
      public DateTime Start;
      public List<int> ResourceIds;
    }
    /// <summary>
    /// Returns null when nothing is copied, no resource is selected, the target is not writable, a
    /// block targets another resource, a permission is missing, or the check result is InValid.
    /// </summary>
    private AppointmentPasteInfo pGetCanPaste() {
      if (AppointmentCopy.IsEmpty==true) return null;
      IntervalSelection orgSelInfo=new IntervalSelection(_Scheduler,new Point(),null);
      // The using block disposes the selection info on every return path below.
      using (orgSelInfo) {
        if (orgSelInfo.Resource==null) return null;
        LCResource lcRes=LCDBMinister.LCResources.GetLCResource((int)orgSelInfo.Resource.Id);
        // A missing LC entry makes this null rather than false, so it does not block the paste.
        if (lcRes?.IsWritableByCurrentUser==false) return null;
        AppointmentCheckResults checkRes=AppointmentCheckResults.OK;
        bool checkedAtTarget=false;
        // The interval is the selection start plus the copied duration in minutes, e.g. start
        // 10:00 and Duration 45 give 10:00–10:45.
        AppointmentCheckInterval timeInfo=new AppointmentCheckInterval(_Scheduler.Storage,orgSelInfo.Selection.Start,orgSelInfo.Selection.Start.AddMinutes(AppointmentCopy.Duration),false);
        List<int> rIds=new List<int>();
        if (AppointmentCopy.AppointmentType==AppointmentType.Block) {
          // A block can only be pasted onto the resource it was copied from; otherwise there is
          // nothing to paste.
          if (drametro.helper.String.IfNull(AppointmentCopy.ResourceId,false)!=drametro.helper.String.IfNull(orgSelInfo.Resource.Id,false)) return null;
          rIds.Add(int.Parse(AppointmentCopy.ResourceId));
        }
        else if (AppointmentCopy.AppointmentType==AppointmentType.Work) {
          // A work appointment moves when the target is a therapist other than the copied one, or
          // a room other than the copied room; otherwise it keeps its original resources.
          if ((orgSelInfo.LCResource.IsTherapist==true&&!orgSelInfo.LCResource.LCTherapistOid.Equals(AppointmentCopy.TherapistOid)||
               (orgSelInfo.LCResource.IsRoom==true&&!orgSelInfo.LCResource.LCRoomOid.Equals(AppointmentCopy.RoomOid)))) {
            int therapistOid;int roomOid;
            // When the target is a therapist, the copied room is kept and its resource is added.
            // The copied therapist must grant EditPractise to the target therapist's user, or the
            // paste is refused.
            if (orgSelInfo.LCResource.IsTherapist) {
              therapistOid=orgSelInfo.LCResource.LCTherapistOid;
              roomOid=AppointmentCopy.RoomOid;
              LCResource resourceRoom=LCDBMinister.LCResources.GetLCRoomResource(AppointmentCopy.RoomOid);
              rIds.Add(resourceRoom.Oid);

              if (LCDBMinister.LCResources.GetLCTherapist(AppointmentCopy.TherapistOid).IsPermissionTypeGranted(orgSelInfo.LCResource.LCTherapist.UserGuid,PermissionType.EditPractise)==false) {
                return null;
              }
            } else {
              // When the target is a room, the copied therapist is kept and that therapist's
              // resource is added.
              roomOid=orgSelInfo.LCResource.LCRoomOid;
              therapistOid=AppointmentCopy.TherapistOid;
              LCResource resourceTherapist=LCDBMinister.LCResources.GetLCTherapistResource(AppointmentCopy.TherapistOid);
              rIds.Add(resourceTherapist.Oid);
            }
            // The target resource comes after the kept partner, so rIds holds exactly these two
            // ids.
            rIds.Add(orgSelInfo.LCResource.Oid);
            // The check uses the new therapist/room pair, and checkedAtTarget stops the later
            // check from overwriting its result with the copied pair.
            checkRes=AppointmentCheckPoint.TK.CheckThis(timeInfo,AppointmentType.Work,AppointmentCheckType.Copy,therapistOid,roomOid,
                                                                 AppointmentCopy.NaturalPersonGuid,-1,AppointmentStatus.Scheduled);
            checkedAtTarget=true;
          }
          else {
            // The same therapist and room are kept, so the original resource set is reused
            // unchanged.
            rIds.AddRange(AppointmentCopy.ResourceOids);
          }
        }
        else {
          // Notes and other types go onto the selected resource only.
          rIds.Add((int)orgSelInfo.Resource.Id);
        }
        // This check runs with the copied therapist and room, unless a moved work appointment was
        // already checked at its target above.
        if (!checkedAtTarget) checkRes=AppointmentCheckPoint.TK.CheckThis(timeInfo,AppointmentCopy.AppointmentType,AppointmentCheckType.Copy,AppointmentCopy.TherapistOid,AppointmentCopy.RoomOid,
                                                             AppointmentCopy.NaturalPersonGuid,-1,AppointmentStatus.Scheduled);
        // Only the InValid severity blocks the paste; weaker results still allow it.
        if (AppointmentCheckInfo.GetSeverity(checkRes)==ValidationSeverity.InValid) return null;
        return new AppointmentPasteInfo() { Start=orgSelInfo.Selection.Start,ResourceIds=rIds,};
      }
    }
    /// <summary>
    /// Runs only from the enabled paste item, whose Tag holds pGetCanPaste's result; the disabled
    /// item carries null.
    /// </summary>
    private void pPasteTermin(object sender,EventArgs e) {
      SchedulerMenuItem mi=(SchedulerMenuItem)sender;
      AppointmentPasteInfo pci=mi.Tag as AppointmentPasteInfo;
      if (pci==null) return;
      Appointment myAppmt=_Scheduler.Storage.CreateAppointment(DevExpress.XtraScheduler.AppointmentType.Normal);
      // LabelKey stores the app's appointment type as an int. Status and PersonenIds are set only
      // for work appointments.
      myAppmt.LabelKey=(int)AppointmentCopy.AppointmentType;
      if (AppointmentCopy.AppointmentType==AppointmentType.Work) {
        myAppmt.StatusKey=(int)AppointmentStatus.Scheduled;
        myAppmt.CustomFields["PersonenIds"]=AppointmentCopy.PersonenIds;
      }
      myAppmt.Subject=AppointmentCopy.Description;
      myAppmt.Start=pci.Start;
      myAppmt.Duration=TimeSpan.FromMinutes(AppointmentCopy.Duration);
      // Subject, duration and person ids come from the copy as it is at click time, not as it was
      // when the menu opened.
      if (pci.ResourceIds!=null) myAppmt.ResourceIds.AddRange(pci.ResourceIds);
      _Scheduler.Storage.Appointments.Add(myAppmt);
      // Selecting the new appointment runs later through OneTickTimer rather than inside this
      // handler.
      new drametro.ctrl.OneTickTimer(15,() => drametro.helper.MsgDirector.Msg.Distribute(new MsgAppointmentSelected(_Scheduler) { AppointmentToSelect=myAppmt }));
    }

    private void pPopupMenuShowing(object sender,PopupMenuShowingEventArgs e) {
      // Hiding runs for every menu kind before the id-specific preparation.
      pHideUnUsedMenuItems(e);
      if (e.Menu.Id==SchedulerMenuItemId.DefaultMenu) pPrepareDefaultMenuItems(e);
      else if (e.Menu.Id==SchedulerMenuItemId.AppointmentMenu) pPrepareAppointmentMenuItems(e);
      else if (e.Menu.Id==SchedulerMenuItemId.EditSeriesSubMenu) { // Das Loeschen von einzelnen Wiederholungen ist einfach uebel!!
        foreach (var item in ((SchedulerPopupMenu)e.Menu).Items) {
          SchedulerMenuItem mi=item as SchedulerMenuItem;
          // Stops at the first DeleteOccurence item.
          if (mi!=null&&mi.Id==SchedulerMenuItemId.DeleteOccurence) { mi.Visible=false; break; }
        }
      }
    }
    /// <summary>
    /// Each lookup can return null when this menu lacks that entry, hence the checks.
    /// </summary>
    private void pHideUnUsedMenuItems(PopupMenuShowingEventArgs e) {
      SchedulerMenuItem mi;
      mi=e.Menu.GetMenuItemById(SchedulerMenuItemId.NewAppointment);
      if (mi!=null) mi.Visible=false;
      mi=e.Menu.GetMenuItemById(SchedulerMenuItemId.NewAllDayEvent);
      if (mi!=null) mi.Visible=false;
      mi=e.Menu.GetMenuItemById(SchedulerMenuItemId.NewRecurringAppointment);
      if (mi!=null) mi.Visible=false;
      mi=e.Menu.GetMenuItemById(SchedulerMenuItemId.NewRecurringEvent);
      if (mi!=null) mi.Visible=false;
      mi=e.Menu.GetMenuItemById(SchedulerMenuItemId.OpenAppointment);
      if (mi!=null) mi.Visible=false;
      mi=e.Menu.GetMenuItemById(SchedulerMenuItemId.EditSeries);
      if (mi!=null) mi.Visible=false;
      SchedulerPopupMenu smi=e.Menu.GetPopupMenuById(SchedulerMenuItemId.RulerMenu);
      if (smi!=null) smi.Visible=false;
      smi=e.Menu.GetPopupMenuById(SchedulerMenuItemId.OpenInNewTab);
      if (smi!=null) smi.Visible=false;
      smi=e.Menu.GetPopupMenuById(SchedulerMenuItemId.EditStatuses);
      if (smi!=null) smi.Visible=false;
    }
    /// <summary>
    /// Paste and new-type entries appear only in Day and Timeline views; the GotoToday/GotoDate
    /// tweaks apply in every view.
    /// </summary>
    private void pPrepareDefaultMenuItems(PopupMenuShowingEventArgs e) {
      if (_Scheduler.ActiveViewType==SchedulerViewType.Day||_Scheduler.ActiveViewType==SchedulerViewType.Timeline) {
        if (AppointmentCopy.IsEmpty==false) {
          AppointmentPasteInfo pci=pGetCanPaste();
          if (pci==null) {
            // Each insert at index 0 pushes earlier items down. The final top order is: new work,
            // new note, new block, then paste.
            e.Menu.Items.Insert(0,new SchedulerMenuItem("Nicht möglich: Kopierten Termin einfügen") { SvgImage=drametro.repository.Repository.Shared.Svg["action_paste"], });
            ((SchedulerMenuItem)e.Menu.Items[0]).Enabled=false;
          } else {
            e.Menu.Items.Insert(0,new SchedulerMenuItem("Kopierten Termin einfügen",pPasteTermin) { SvgImage=drametro.repository.Repository.Shared.Svg["action_paste"], });
            ((SchedulerMenuItem)e.Menu.Items[0]).Enabled=true;
          }
          ((SchedulerMenuItem)e.Menu.Items[0]).Tag=pci;
        }
        // New-type entries appear only for a writable resource. The checked icon marks the
        // resource's DefaultAppointmentType.
        LCResource lcRes=Resource;if (lcRes!=null&&lcRes.IsWritableByCurrentUser==true) {
          bool isEnabled=true;
          // A therapist gets the leave/training caption; any other resource gets the room-lock
          // caption.
          string headLineBlock=Resource.IsTherapist ? "Neuer Urlaub, Fortbildung" : "Neue Raum-Sperre";
          e.Menu.Items.Insert(0,new SchedulerMenuItem(headLineBlock,new EventHandler(pNewBlockAppointment)) { SvgImage=lcRes.DefaultAppointmentType==AppointmentType.Block ? drametro.repository.Repository.Shared.Svg["coll_checked"] : drametro.repository.Repository.Shared.Svg["coll_unchecked"], });
          ((SchedulerMenuItem)e.Menu.Items[0]).Enabled=isEnabled;
          e.Menu.Items.Insert(0,new SchedulerMenuItem("Neue Notiz",new EventHandler(pNewNoteAppointment)) { SvgImage=lcRes.DefaultAppointmentType==AppointmentType.Note ? drametro.repository.Repository.Shared.Svg["coll_checked"] : drametro.repository.Repository.Shared.Svg["coll_unchecked"] });
          e.Menu.Items.Insert(0,new SchedulerMenuItem("Neuer Patienten-Termin",new EventHandler(pNewWorkAppointment)) { SvgImage=lcRes.DefaultAppointmentType==AppointmentType.Work ? drametro.repository.Repository.Shared.Svg["coll_checked"] : drametro.repository.Repository.Shared.Svg["coll_unchecked"] });
          ((SchedulerMenuItem)e.Menu.Items[0]).Enabled=isEnabled;
        } }
      // GotoToday starts a group and gets an icon, while GotoDate loses its separator and icon.
      SchedulerMenuItem mi=e.Menu.GetMenuItemById(SchedulerMenuItemId.GotoToday);
      if (mi!=null) {
        mi.BeginGroup=true; // die ReminderMenu's sind zwar mit DropDownItems Count 0, aber es kommt nicht ein zweites Trenn-Zeichen!
        mi.ImageOptions.SvgImage=drametro.repository.Repository.Shared.Svg["scheduler_today"];
      }
      mi=e.Menu.GetMenuItemById(SchedulerMenuItemId.GotoDate);
      if (mi!=null) { mi.BeginGroup=false; mi.ImageOptions.SvgImage=null; }
    }

    /// <summary>
    /// Status and delete entries are adjusted only in Day and Timeline views. All added items
    /// depend on write access.
    /// </summary>
    private void pPrepareAppointmentMenuItems(PopupMenuShowingEventArgs e) {
      if (_Scheduler.ActiveViewType==SchedulerViewType.Day||_Scheduler.ActiveViewType==SchedulerViewType.Timeline) {
        LCAppointment lcAppmt=null;
        if (_Scheduler.SelectedAppointments.Count>0) {
          lcAppmt=_Scheduler.SelectedAppointments[0].GetSourceObject(_Scheduler.Storage) as LCAppointment;
        }
        // This is false when nothing is selected or the source object is not an LCAppointment.
        bool writeable=lcAppmt?.IsWritableByCurrentUser??false;
        SchedulerPopupMenu apptStatusVisibleMI=e.Menu.GetPopupMenuById(SchedulerMenuItemId.StatusSubMenu);
        if (apptStatusVisibleMI!=null) {
          // The status submenu stays only for writable work appointments.
          if (writeable==false||lcAppmt==null||lcAppmt.AppointmentType!=AppointmentType.Work) apptStatusVisibleMI.Visible=false;
          else {
            if (lcAppmt.AppointmentStatus!=AppointmentStatus.Scheduled) {
              // The selected appointment is not Scheduled here, so it cannot match itself. Finding
              // any non-note Scheduled appointment in its interval hides the submenu.
              AppointmentCheckInterval rSpan=new AppointmentCheckInterval(SchedulerMinister.TK.Storage,_Scheduler.SelectedAppointments[0]);
              if (rSpan.Find(L => L.AppointmentType!=AppointmentType.Note&&L.AppointmentStatus==AppointmentStatus.Scheduled)!=null) apptStatusVisibleMI.Visible=false;
              else { apptStatusVisibleMI.BeginGroup=false;apptStatusVisibleMI.Caption="Status ändern"; }
            }
            else { apptStatusVisibleMI.BeginGroup=false;apptStatusVisibleMI.Caption="Status ändern"; }
          }
        }
        SchedulerMenuItem deleteAppointmentMI=e.Menu.GetMenuItemById(SchedulerMenuItemId.DeleteAppointment);
        if (deleteAppointmentMI!=null) {
          if (writeable==false) deleteAppointmentMI.Visible=false;
          else { deleteAppointmentMI.BeginGroup=false;deleteAppointmentMI.ImageOptions.SvgImage=drametro.repository.Repository.Shared.Svg["action_trash"]; } // Bei AppointmentStatus.Arrived duerfte der Termin nicht mehr geloescht werden koennen...
        }
        if (writeable==true) {
          // Index 4 is used when no delete entry is found. Otherwise Copy is inserted at the
          // delete entry's position, which pushes delete below it.
          int index=4; // ueberall Notiz ist 3...
          for (int i=0;i<e.Menu.Items.Count;i++) if (e.Menu.Items[i].Equals(deleteAppointmentMI)) { index=i; break; }
          e.Menu.Items.Insert(index,new SchedulerMenuItem("Kopieren",pCopyAppointment) { SvgImage=drametro.repository.Repository.Shared.Svg["action_copy"], });
          // Without an LCAppointment the Tag stays null and pCopyAppointment does nothing.
          if (lcAppmt!=null) ((SchedulerMenuItem)e.Menu.Items[index]).Tag=_Scheduler.SelectedAppointments[0];
          ((SchedulerMenuItem)e.Menu.Items[index]).BeginGroup=true;

          // ein paar Extras
          if (lcAppmt!=null&&lcAppmt.AppointmentType==AppointmentType.Work) { // Patienten-Termin
            if (lcAppmt.IsStart) {
              // The caption reflects the current IsStart, and clicking toggles it. The later
              // inserts at index 0 leave this entry below the patient entries.
              e.Menu.Items.Insert(0,new SchedulerMenuItem("Nicht der Beginn einer Serie",pCheckIsStart)
                  { SvgImage=drametro.repository.Repository.Shared.Svg["coll_nr1_trash"],Tag=_Scheduler.SelectedAppointments[0],BeginGroup=true });
            } else {
              e.Menu.Items.Insert(0,new SchedulerMenuItem("Als Beginn einer Serie festlegen",pCheckIsStart)
                  { SvgImage=drametro.repository.Repository.Shared.Svg["coll_nr1"],Tag=_Scheduler.SelectedAppointments[0],BeginGroup=true });
            }
            // With the inserts at index 0, the top order is: show patient, new series, all
            // appointments, then the start toggle.
            e.Menu.Items.Insert(0,new SchedulerMenuItem("Alle Termine dieses Patienten",pFindAllAppointments)
                { SvgImage=drametro.repository.Repository.Shared.Svg["action_find"],Tag=_Scheduler.SelectedAppointments[0] });
            e.Menu.Items.Insert(0,new SchedulerMenuItem("Patientenbuch: Neue Serie",pNewTreatmentSerie) { SvgImage=drametro.repository.Repository.Shared.Svg["Behandlung"], });
            e.Menu.Items.Insert(0,new SchedulerMenuItem("Patienten aufrufen",pShowPatient) { SvgImage=drametro.repository.Repository.Shared.Svg["symbol_human_walk"] });
          }
          SchedulerMenuItem bcat=new SchedulerMenuItem("Mit einer Aufgabe verbinden",pShowNewTask)
              { SvgImage=drametro.repository.Repository.Shared.Svg["scheduler_reminder"], Tag=_Scheduler.SelectedAppointments[0], BeginGroup=true, };
          // The task entry is appended at the end of the menu.
          e.Menu.Items.Add(bcat);
        }
      }
    }
    private void pShowNewTask(object sender,EventArgs e) {
      SchedulerMenuItem mi=(SchedulerMenuItem)sender;
    }
    private void pCheckIsStart(object sender,EventArgs e) {
      SchedulerMenuItem mi=(SchedulerMenuItem)sender;
      Appointment appointment=mi.Tag as Appointment;
      // Convert.ToBoolean(null) is false, so a missing IsStart value becomes true.
      if (appointment!=null) appointment.CustomFields["IsStart"]=!Convert.ToBoolean(appointment.CustomFields["IsStart"]);
    }
    private void pFindAllAppointments(object sender,EventArgs e) {
      SchedulerMenuItem mi=(SchedulerMenuItem)sender;
      // The Tag is the selected appointment, passed through unchanged.
      AppointmentSearchHelper.SearchPatient(mi.Tag);
    }
    private void pNewTreatmentSerie(object sender,EventArgs e) {
    }
    private void pShowPatient(object sender,EventArgs e) {
    }

    /// <summary>
    /// These three handlers create no appointment; they only record the chosen type and notify
    /// subscribers.
    /// </summary>
    private void pNewWorkAppointment(object sender,EventArgs e) {
      AppointmentType=AppointmentType.Work;
      pRaiseNewAppointmentTypeEvent();
    }
    private void pNewNoteAppointment(object sender,EventArgs e) {
      AppointmentType=AppointmentType.Note;
      pRaiseNewAppointmentTypeEvent();
    }
    private void pNewBlockAppointment(object sender,EventArgs e) {
      AppointmentType=AppointmentType.Block;
      pRaiseNewAppointmentTypeEvent();
    }
    private void pRaiseNewAppointmentTypeEvent() {
      NewAppointmentType?.Invoke();
    }
  }
}
