/*
 * Shows and edits per-user scheduler preferences: the visible week days, five colours and whether
 * changes to appointments must be confirmed. The constructor builds the layout, loads each value
 * from LCSession.CurrentSession.UserSetting, and only then subscribes the change handlers. Each
 * handler writes the new value back into that same settings object, calls
 * LCDBMinister.CommitChanges, and pushes the change into the SchedulerControl held in Scheduler.
 * The shared _Initializing flag makes every handler ignore events raised while values are being
 * loaded.
 */
using drametro.ctrl;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraScheduler;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace drametro.scheduler.desktop
{
    public class UCSchedulerOptionCommon : XtraUserControl
    {
        GroupControl GroupWochentage;
        DevExpress.XtraScheduler.UI.WeekDaysCheckEdit _WeekDaysEdit;
        WarningPanel _WarningPanel;
        CaptionLabel _CaptionWeekDays;
        CheckEdit _CheckConfirmChanges;
        CaptionLabel _CaptionColors;
        bool _Initializing = false;
        PanelControl _PanelTerminOptionen;
        /// <summary>
        /// Must be assigned before the user edits anything, because the week-day and colour
        /// handlers dereference it with no null check.
        /// </summary>
        public SchedulerControl Scheduler { get; set; }

        InfoPanel _NotePanelWeekDays;
        CaptionLabel _CaptionConfirm;
        PanelControl panelControl2;
        ColorEdit _ColorWorkTime;
        DevExpress.XtraEditors.LabelControl labelControl5;
        ColorEdit _ColorFreeTime;
        DevExpress.XtraEditors.LabelControl labelControl1;
        ColorEdit _ColorBlocker;
        ColorEdit _ColorNote;
        ColorEdit _ColorTreatment;
        DevExpress.XtraEditors.LabelControl labelControl3;
        DevExpress.XtraEditors.LabelControl labelControl4;
        DevExpress.XtraEditors.LabelControl labelControl2;
        private System.ComponentModel.IContainer components = null;


        public UCSchedulerOptionCommon()
        {
            InitializeComponent();
            // Stops here in the designer, so the session settings are never read there.
            if (DesignTimeTools.IsDesignMode)
                return;

            _NotePanelWeekDays.Text = " ● Sichtbare Wochentage anzeigen oder ausblenden: " + "\n" +
                                      "    Diese Einstellung wirkt sich nur auf die Anzeige der 'Arbeitswoche' aus. Sie ändert nichts an bestehenden Terminen." + "\n" +
                                      " ● Änderungen an Termin bestätigen:" + "\n" +
                                      "    Versehentliches Verschieben oder Löschen von Terminen kann damit verhindert werden.";

            // Values are loaded before any handler is attached, so filling the editors here never
            // triggers a write-back or a commit.
            pInitializeValues();
            pDelegateWeekDaysEdit();

            pDelegateSchedulerColors();

            pDelegateConfirmCheck();

        }

        /// <summary>
        /// Copies the stored settings into the editors while _Initializing is true, so any
        /// subscribed handler returns at once.
        /// </summary>
        void pInitializeValues()
        {
            this._Initializing = true;
            try
            {
                _WeekDaysEdit.WeekDays = LCSession.CurrentSession.UserSetting.WeekDays;

                // The chained assignment sets the editor's colour and also puts that colour into
                // custom-colour slot 0. Later picks therefore start filling the palette from slot
                // 1.
                _ColorWorkTime.Properties.CustomColors[0] = _ColorWorkTime.Color = System.Drawing.Color.FromArgb(LCSession.CurrentSession.UserSetting.ColorWorkTime);
                _ColorFreeTime.Properties.CustomColors[0] = _ColorFreeTime.Color = System.Drawing.Color.FromArgb(LCSession.CurrentSession.UserSetting.ColorFreeTime);
                _ColorTreatment.Properties.CustomColors[0] = _ColorTreatment.Color = System.Drawing.Color.FromArgb(LCSession.CurrentSession.UserSetting.ColorTreatment);
                _ColorBlocker.Properties.CustomColors[0] = _ColorBlocker.Color = System.Drawing.Color.FromArgb(LCSession.CurrentSession.UserSetting.ColorBlocker);
                _ColorNote.Properties.CustomColors[0] = _ColorNote.Color = System.Drawing.Color.FromArgb(LCSession.CurrentSession.UserSetting.ColorNote);

                _CheckConfirmChanges.Checked = LCSession.CurrentSession.UserSetting.ConfirmChanges;

            }
            finally
            {
                // The finally block clears the flag even if reading a setting throws, so the
                // handlers are not left silenced.
                this._Initializing = false;
            }
        }

        /// <summary>
        /// Rebuilds the scheduler's work days from the checked days and then saves the mask to the
        /// user setting.
        /// </summary>
        void pDelegateWeekDaysEdit()
        {
            this._WeekDaysEdit.WeekDaysChanged += (s, e) =>
            {
                if (this._Initializing == true)
                    return;

                WorkDaysCollection workDays = this.Scheduler.WorkDays;
                // BeginUpdate and EndUpdate wrap Clear and Add, so the collection reports its
                // change once rather than in two steps.
                workDays.BeginUpdate();
                workDays.Clear();

                // With no day checked the mask is 0, and the collection is left empty instead of
                // getting a work day that covers no days.
                if (_WeekDaysEdit.WeekDays != 0)
                    workDays.Add(new WeekDaysWorkDay(_WeekDaysEdit.WeekDays));

                workDays.EndUpdate();

                LCSession.CurrentSession.UserSetting.WeekDays = _WeekDaysEdit.WeekDays;
                LCDBMinister.CommitChanges();
            };
        }

        /// <summary>
        /// Five handlers follow the same steps: skip while loading, skip if the stored ARGB already
        /// matches, record the colour in the palette, save and commit, then refresh the display.
        /// Work-time and free-time colours reload ResourceRepository.Repository. Treatment, blocker
        /// and note colours go to UpdateAppointmentLabelColor with their AppointmentType.
        /// </summary>
        void pDelegateSchedulerColors()
        {
            this._ColorWorkTime.ColorChanged += (s, e) =>
            {
                if (this._Initializing == true)
                    return;

                // The comparison uses ToArgb, so a named colour and an unnamed one with the same
                // ARGB count as no change, and nothing is committed.
                if (LCSession.CurrentSession.UserSetting.ColorWorkTime == this._ColorWorkTime.Color.ToArgb())
                    return;

                // Scans the custom-colour slots in order and stops at the first slot that already
                // holds this colour, or else stores the colour in the first slot equal to
                // Color.Empty. Example: the slots are [stored, Empty, Empty] and the user picks
                // red, so red goes into slot 1. Picking red again stops at slot 1. If every slot
                // is filled and none matches, the palette stays as it is.
                for (int i = 0; i < this._ColorWorkTime.Properties.CustomColors.Length; i++)
                {
                    if (this._ColorWorkTime.Properties.CustomColors[i].Equals(this._ColorWorkTime.Color) == true)
                        break;
                    if (this._ColorWorkTime.Properties.CustomColors[i].Equals(System.Drawing.Color.Empty) == true)
                    {
                        this._ColorWorkTime.Properties.CustomColors[i] = this._ColorWorkTime.Color;
                        break;
                    }
                }

                LCSession.CurrentSession.UserSetting.ColorWorkTime = _ColorWorkTime.Color.ToArgb();

                LCDBMinister.CommitChanges();
                ResourceRepository.Repository.ReLoad();
                // Asks the active view to lay itself out again, so the new colour appears without
                // reloading appointments.
                this.Scheduler.ActiveView.LayoutChanged();
            };

            this._ColorFreeTime.ColorChanged += (s, e) =>
            {
                if (this._Initializing == true)
                    return;

                if (LCSession.CurrentSession.UserSetting.ColorFreeTime == this._ColorFreeTime.Color.ToArgb())
                    return;

                for (int i = 0; i < this._ColorFreeTime.Properties.CustomColors.Length; i++)
                {
                    if (this._ColorFreeTime.Properties.CustomColors[i].Equals(this._ColorFreeTime.Color) == true)
                        break;
                    if (this._ColorFreeTime.Properties.CustomColors[i].Equals(System.Drawing.Color.Empty) == true)
                    {
                        this._ColorFreeTime.Properties.CustomColors[i] = this._ColorFreeTime.Color;
                        break;
                    }
                }

                LCSession.CurrentSession.UserSetting.ColorFreeTime = _ColorFreeTime.Color.ToArgb();

                LCDBMinister.CommitChanges();
                ResourceRepository.Repository.ReLoad();
                this.Scheduler.ActiveView.LayoutChanged();
            };

            this._ColorTreatment.ColorChanged += (s, e) =>
            {
                if (this._Initializing == true)
                    return;

                if (LCSession.CurrentSession.UserSetting.ColorTreatment == this._ColorTreatment.Color.ToArgb())
                    return;

                for (int i = 0; i < this._ColorTreatment.Properties.CustomColors.Length; i++)
                {
                    if (this._ColorTreatment.Properties.CustomColors[i].Equals(this._ColorTreatment.Color) == true)
                        break;
                    if (this._ColorTreatment.Properties.CustomColors[i].Equals(System.Drawing.Color.Empty) == true)
                    {
                        this._ColorTreatment.Properties.CustomColors[i] = this._ColorTreatment.Color;
                        break;
                    }
                }

                LCSession.CurrentSession.UserSetting.ColorTreatment = _ColorTreatment.Color.ToArgb();

                LCDBMinister.CommitChanges();
                // Here, unlike the two handlers above, the colour is passed on with
                // AppointmentType.Patient and ResourceRepository is not reloaded.
                SchedulerMinister.TK.UpdateAppointmentLabelColor(AppointmentType.Patient, _ColorTreatment.Color);
                this.Scheduler.ActiveView.LayoutChanged();
            };

            this._ColorBlocker.ColorChanged += (s, e) =>
            {
                if (this._Initializing == true)
                    return;

                if (LCSession.CurrentSession.UserSetting.ColorBlocker == this._ColorBlocker.Color.ToArgb())
                    return;

                for (int i = 0; i < this._ColorBlocker.Properties.CustomColors.Length; i++)
                {
                    if (this._ColorBlocker.Properties.CustomColors[i].Equals(this._ColorBlocker.Color) == true)
                        break;
                    if (this._ColorBlocker.Properties.CustomColors[i].Equals(System.Drawing.Color.Empty) == true)
                    {
                        this._ColorBlocker.Properties.CustomColors[i] = this._ColorBlocker.Color;
                        break;
                    }
                }

                LCSession.CurrentSession.UserSetting.ColorBlocker = _ColorBlocker.Color.ToArgb();

                LCDBMinister.CommitChanges();
                // Same steps as the treatment handler, but for AppointmentType.Blocker.
                SchedulerMinister.TK.UpdateAppointmentLabelColor(AppointmentType.Blocker, _ColorBlocker.Color);
                this.Scheduler.ActiveView.LayoutChanged();
            };

            this._ColorNote.ColorChanged += (s, e) =>
            {
                if (this._Initializing == true)
                    return;

                if (LCSession.CurrentSession.UserSetting.ColorNote == this._ColorNote.Color.ToArgb())
                    return;

                for (int i = 0; i < this._ColorNote.Properties.CustomColors.Length; i++)
                {
                    if (this._ColorNote.Properties.CustomColors[i].Equals(this._ColorNote.Color) == true)
                        break;
                    if (this._ColorNote.Properties.CustomColors[i].Equals(System.Drawing.Color.Empty) == true)
                    {
                        this._ColorNote.Properties.CustomColors[i] = this._ColorNote.Color;
                        break;
                    }
                }

                LCSession.CurrentSession.UserSetting.ColorNote = _ColorNote.Color.ToArgb();

                LCDBMinister.CommitChanges();
                // Same steps as the treatment handler, but for AppointmentType.Note.
                SchedulerMinister.TK.UpdateAppointmentLabelColor(AppointmentType.Note, _ColorNote.Color);
                this.Scheduler.ActiveView.LayoutChanged();
            };
        }

        /// <summary>
        /// Stores the confirmation checkbox state and commits it. Nothing on the scheduler is
        /// refreshed here.
        /// </summary>
        void pDelegateConfirmCheck()
        {
            this._CheckConfirmChanges.CheckedChanged += (s, e) =>
                {
                    if (this._Initializing == true)
                        return;

                    LCSession.CurrentSession.UserSetting.ConfirmChanges = _CheckConfirmChanges.Checked;

                    LCDBMinister.CommitChanges();
                };
        }




        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created and when called from Dispose(); on
            // the finalizer path only the base cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.GroupWochentage = new DevExpress.XtraEditors.GroupControl();
            this._WeekDaysEdit = new DevExpress.XtraScheduler.UI.WeekDaysCheckEdit();
            this._WarningPanel = new drametro.ctrl.WarningPanel();
            this._CaptionWeekDays = new drametro.ctrl.CaptionLabel();
            this._CheckConfirmChanges = new DevExpress.XtraEditors.CheckEdit();
            this._CaptionColors = new drametro.ctrl.CaptionLabel();
            this._PanelTerminOptionen = new DevExpress.XtraEditors.PanelControl();
            this._NotePanelWeekDays = new drametro.ctrl.InfoPanel();
            this._CaptionConfirm = new drametro.ctrl.CaptionLabel();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this._ColorBlocker = new DevExpress.XtraEditors.ColorEdit();
            this._ColorFreeTime = new DevExpress.XtraEditors.ColorEdit();
            this._ColorNote = new DevExpress.XtraEditors.ColorEdit();
            this._ColorTreatment = new DevExpress.XtraEditors.ColorEdit();
            this._ColorWorkTime = new DevExpress.XtraEditors.ColorEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.GroupWochentage)).BeginInit();
            this.GroupWochentage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._WeekDaysEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._WarningPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._CheckConfirmChanges.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PanelTerminOptionen)).BeginInit();
            this._PanelTerminOptionen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NotePanelWeekDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ColorBlocker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ColorFreeTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ColorNote.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ColorTreatment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ColorWorkTime.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupWochentage
            // 
            this.GroupWochentage.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.GroupWochentage.Controls.Add(this._WeekDaysEdit);
            this.GroupWochentage.Dock = System.Windows.Forms.DockStyle.Top;
            this.GroupWochentage.Location = new System.Drawing.Point(0, 90);
            this.GroupWochentage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.GroupWochentage.Name = "GroupWochentage";
            this.GroupWochentage.Size = new System.Drawing.Size(658, 66);
            this.GroupWochentage.TabIndex = 0;
            this.GroupWochentage.Text = "Sichtbare Wochentage";
            // 
            // _WeekDaysEdit
            // 
            this._WeekDaysEdit.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._WeekDaysEdit.Appearance.Options.UseBackColor = true;
            this._WeekDaysEdit.FirstDayOfWeek = DevExpress.XtraScheduler.FirstDayOfWeek.Monday;
            this._WeekDaysEdit.Location = new System.Drawing.Point(16, 4);
            this._WeekDaysEdit.Margin = new System.Windows.Forms.Padding(0);
            this._WeekDaysEdit.Name = "_WeekDaysEdit";
            this._WeekDaysEdit.Size = new System.Drawing.Size(463, 55);
            this._WeekDaysEdit.TabIndex = 1;
            // 
            // _WarningPanel
            // 
            this._WarningPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._WarningPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._WarningPanel.Location = new System.Drawing.Point(0, 156);
            this._WarningPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._WarningPanel.Name = "_WarningPanel";
            this._WarningPanel.Size = new System.Drawing.Size(658, 34);
            this._WarningPanel.TabIndex = 33;
            this._WarningPanel.Visible = false;
            // 
            // _CaptionWeekDays
            // 
            this._CaptionWeekDays.AllowHtmlString = true;
            this._CaptionWeekDays.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._CaptionWeekDays.Appearance.Options.UseFont = true;
            this._CaptionWeekDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._CaptionWeekDays.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._CaptionWeekDays.Dock = System.Windows.Forms.DockStyle.Top;
            this._CaptionWeekDays.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this._CaptionWeekDays.LineVisible = true;
            this._CaptionWeekDays.Location = new System.Drawing.Point(0, 54);
            this._CaptionWeekDays.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._CaptionWeekDays.Name = "_CaptionWeekDays";
            this._CaptionWeekDays.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this._CaptionWeekDays.Size = new System.Drawing.Size(658, 36);
            this._CaptionWeekDays.TabIndex = 62;
            this._CaptionWeekDays.Text = "Sichtbare Wochentage  ";
            // 
            // _CheckConfirmChanges
            // 
            this._CheckConfirmChanges.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._CheckConfirmChanges.Location = new System.Drawing.Point(16, 6);
            this._CheckConfirmChanges.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._CheckConfirmChanges.Name = "_CheckConfirmChanges";
            this._CheckConfirmChanges.Properties.Caption = "Bei Termin-Änderungen eine Bestätigung anfordern";
            this._CheckConfirmChanges.Size = new System.Drawing.Size(623, 24);
            this._CheckConfirmChanges.TabIndex = 30;
            // 
            // _CaptionColors
            // 
            this._CaptionColors.AllowHtmlString = true;
            this._CaptionColors.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._CaptionColors.Appearance.Options.UseFont = true;
            this._CaptionColors.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._CaptionColors.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._CaptionColors.Dock = System.Windows.Forms.DockStyle.Top;
            this._CaptionColors.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this._CaptionColors.LineVisible = true;
            this._CaptionColors.Location = new System.Drawing.Point(0, 190);
            this._CaptionColors.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._CaptionColors.Name = "_CaptionColors";
            this._CaptionColors.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this._CaptionColors.Size = new System.Drawing.Size(658, 36);
            this._CaptionColors.TabIndex = 65;
            this._CaptionColors.Text = "Farbgebung  ";
            // 
            // _PanelTerminOptionen
            // 
            this._PanelTerminOptionen.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._PanelTerminOptionen.Controls.Add(this._CheckConfirmChanges);
            this._PanelTerminOptionen.Dock = System.Windows.Forms.DockStyle.Top;
            this._PanelTerminOptionen.Location = new System.Drawing.Point(0, 336);
            this._PanelTerminOptionen.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._PanelTerminOptionen.Name = "_PanelTerminOptionen";
            this._PanelTerminOptionen.Size = new System.Drawing.Size(658, 68);
            this._PanelTerminOptionen.TabIndex = 66;
            // 
            // _NotePanelWeekDays
            // 
            this._NotePanelWeekDays.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._NotePanelWeekDays.Appearance.Options.UseBackColor = true;
            this._NotePanelWeekDays.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._NotePanelWeekDays.Dock = System.Windows.Forms.DockStyle.Top;
            this._NotePanelWeekDays.Location = new System.Drawing.Point(0, 0);
            this._NotePanelWeekDays.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._NotePanelWeekDays.Name = "_NotePanelWeekDays";
            this._NotePanelWeekDays.Padding = new System.Windows.Forms.Padding(10);
            this._NotePanelWeekDays.Size = new System.Drawing.Size(658, 54);
            this._NotePanelWeekDays.TabIndex = 68;
            // 
            // _CaptionConfirm
            // 
            this._CaptionConfirm.AllowHtmlString = true;
            this._CaptionConfirm.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._CaptionConfirm.Appearance.Options.UseFont = true;
            this._CaptionConfirm.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._CaptionConfirm.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._CaptionConfirm.Dock = System.Windows.Forms.DockStyle.Top;
            this._CaptionConfirm.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this._CaptionConfirm.LineVisible = true;
            this._CaptionConfirm.Location = new System.Drawing.Point(0, 300);
            this._CaptionConfirm.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._CaptionConfirm.Name = "_CaptionConfirm";
            this._CaptionConfirm.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this._CaptionConfirm.Size = new System.Drawing.Size(658, 36);
            this._CaptionConfirm.TabIndex = 69;
            this._CaptionConfirm.Text = "Termine bearbeiten  ";
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this._ColorBlocker);
            this.panelControl2.Controls.Add(this._ColorFreeTime);
            this.panelControl2.Controls.Add(this._ColorNote);
            this.panelControl2.Controls.Add(this._ColorTreatment);
            this.panelControl2.Controls.Add(this._ColorWorkTime);
            this.panelControl2.Controls.Add(this.labelControl3);
            this.panelControl2.Controls.Add(this.labelControl1);
            this.panelControl2.Controls.Add(this.labelControl4);
            this.panelControl2.Controls.Add(this.labelControl2);
            this.panelControl2.Controls.Add(this.labelControl5);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl2.Location = new System.Drawing.Point(0, 226);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(658, 74);
            this.panelControl2.TabIndex = 70;
            // 
            // _ColorBlocker
            // 
            this._ColorBlocker.EditValue = System.Drawing.Color.Empty;
            this._ColorBlocker.Location = new System.Drawing.Point(311, 31);
            this._ColorBlocker.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ColorBlocker.Name = "_ColorBlocker";
            this._ColorBlocker.Properties.AllowFocused = false;
            this._ColorBlocker.Properties.AllowMouseWheel = false;
            this._ColorBlocker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._ColorBlocker.Properties.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._ColorBlocker.Properties.ShowSystemColors = false;
            this._ColorBlocker.Properties.ShowWebColors = false;
            this._ColorBlocker.Size = new System.Drawing.Size(59, 22);
            this._ColorBlocker.TabIndex = 23;
            // 
            // _ColorFreeTime
            // 
            this._ColorFreeTime.EditValue = System.Drawing.Color.Empty;
            this._ColorFreeTime.Location = new System.Drawing.Point(86, 31);
            this._ColorFreeTime.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ColorFreeTime.Name = "_ColorFreeTime";
            this._ColorFreeTime.Properties.AllowFocused = false;
            this._ColorFreeTime.Properties.AllowMouseWheel = false;
            this._ColorFreeTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._ColorFreeTime.Properties.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._ColorFreeTime.Properties.ShowSystemColors = false;
            this._ColorFreeTime.Properties.ShowWebColors = false;
            this._ColorFreeTime.Size = new System.Drawing.Size(59, 22);
            this._ColorFreeTime.TabIndex = 21;
            // 
            // _ColorNote
            // 
            this._ColorNote.EditValue = System.Drawing.Color.Empty;
            this._ColorNote.Location = new System.Drawing.Point(440, 0);
            this._ColorNote.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ColorNote.Name = "_ColorNote";
            this._ColorNote.Properties.AllowFocused = false;
            this._ColorNote.Properties.AllowMouseWheel = false;
            this._ColorNote.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._ColorNote.Properties.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._ColorNote.Properties.ShowSystemColors = false;
            this._ColorNote.Properties.ShowWebColors = false;
            this._ColorNote.Size = new System.Drawing.Size(59, 22);
            this._ColorNote.TabIndex = 24;
            // 
            // _ColorTreatment
            // 
            this._ColorTreatment.EditValue = System.Drawing.Color.Empty;
            this._ColorTreatment.Location = new System.Drawing.Point(311, 0);
            this._ColorTreatment.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ColorTreatment.Name = "_ColorTreatment";
            this._ColorTreatment.Properties.AllowFocused = false;
            this._ColorTreatment.Properties.AllowMouseWheel = false;
            this._ColorTreatment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._ColorTreatment.Properties.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._ColorTreatment.Properties.ShowSystemColors = false;
            this._ColorTreatment.Properties.ShowWebColors = false;
            this._ColorTreatment.Size = new System.Drawing.Size(59, 22);
            this._ColorTreatment.TabIndex = 22;
            // 
            // _ColorWorkTime
            // 
            this._ColorWorkTime.EditValue = System.Drawing.Color.Empty;
            this._ColorWorkTime.Location = new System.Drawing.Point(86, 0);
            this._ColorWorkTime.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ColorWorkTime.Name = "_ColorWorkTime";
            this._ColorWorkTime.Properties.AllowFocused = false;
            this._ColorWorkTime.Properties.AllowMouseWheel = false;
            this._ColorWorkTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._ColorWorkTime.Properties.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._ColorWorkTime.Properties.ShowSystemColors = false;
            this._ColorWorkTime.Properties.ShowWebColors = false;
            this._ColorWorkTime.Size = new System.Drawing.Size(59, 22);
            this._ColorWorkTime.TabIndex = 20;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl3.Location = new System.Drawing.Point(185, 34);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(120, 18);
            this.labelControl3.TabIndex = 75;
            this.labelControl3.Text = "Urlaub und Sperre:";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new System.Drawing.Point(3, 34);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(77, 18);
            this.labelControl1.TabIndex = 75;
            this.labelControl1.Text = "Freizeit:";
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl4.Location = new System.Drawing.Point(378, 2);
            this.labelControl4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(55, 18);
            this.labelControl4.TabIndex = 75;
            this.labelControl4.Text = "Notiz:";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new System.Drawing.Point(185, 2);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(120, 18);
            this.labelControl2.TabIndex = 75;
            this.labelControl2.Text = "Patienten Termin:";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl5.Location = new System.Drawing.Point(3, 2);
            this.labelControl5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(77, 18);
            this.labelControl5.TabIndex = 75;
            this.labelControl5.Text = "Arbeitszeit:";
            // 
            // UCSchedulerOptionCommon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._PanelTerminOptionen);
            this.Controls.Add(this._CaptionConfirm);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this._CaptionColors);
            this.Controls.Add(this._WarningPanel);
            this.Controls.Add(this.GroupWochentage);
            this.Controls.Add(this._CaptionWeekDays);
            this.Controls.Add(this._NotePanelWeekDays);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "UCSchedulerOptionCommon";
            this.Size = new System.Drawing.Size(658, 452);
            ((System.ComponentModel.ISupportInitialize)(this.GroupWochentage)).EndInit();
            this.GroupWochentage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._WeekDaysEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._WarningPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._CheckConfirmChanges.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PanelTerminOptionen)).EndInit();
            this._PanelTerminOptionen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._NotePanelWeekDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ColorBlocker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ColorFreeTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ColorNote.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ColorTreatment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ColorWorkTime.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }


}
