/*
 * Builds the scheduler module's ribbon page and connects its items to the scheduler control held
 * by a bar controller. The constructor makes the ribbon the scheduler's menu manager and then
 * fills one ribbon page with groups for view switching, therapist and room galleries, grouping,
 * options, and print and PDF export. Each scheduler command item is placed in a ribbon group and
 * also registered in the controller's BarItems. A handler on the scheduler hides the grouping
 * group while the timeline view is active. ShowRibbonPages and HideRibbonPages hand this instance
 * to the ribbon, which knows the page by that owner; after Dispose both references are null, so
 * these calls need a live instance.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Printing;
using DevExpress.XtraScheduler.UI;
using drametro.repository;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using drametro.ctrl;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Schlüsselt das Horizontal Ribbon MenuManager auf und ermöglicht dadurch weiterhin ein Modulares arbeiten.
    /// </summary>
    internal sealed class SchedulerMenuMinister : IDisposable
    {
        /// <summary>
        /// Source of the scheduler control; command items added to its BarItems are bound by the
        /// controller to that scheduler.
        /// </summary>
        private SchedulerBarController _SchedulerBarController;
        /// <summary>
        /// Ribbon that holds the module page; Dispose also uses a null value here to tell that it
        /// has already run.
        /// </summary>
        private MainRibbon _Ribbon;
        /// <summary>
        /// Kept as a field because the view-change handler set up in the constructor toggles its
        /// visibility long after the page was built.
        /// </summary>
        private readonly GroupByRibbonPageGroup _GroupByRibbonPageGroup = new GroupByRibbonPageGroup();

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="schedulerBarController"></param>
        /// <param name="ribbon"></param>
        public SchedulerMenuMinister(SchedulerBarController schedulerBarController, MainRibbon ribbon)
        {
            this._SchedulerBarController = schedulerBarController;

            // _Ribbon must be set before pCreateRibbonPageGroups runs, since that method adds
            // everything through it.
            this._SchedulerBarController.Control.MenuManager = this._Ribbon = ribbon;
            pCreateRibbonPageGroups();
            
            // ActiveViewChanging fires before the switch, so the test uses e.NewView; for example,
            // Day to Timeline hides the group and Timeline to Month shows it again.
            _SchedulerBarController.Control.ActiveViewChanging += (s, e) =>
            {
                _GroupByRibbonPageGroup.Visible = e.NewView.Type != SchedulerViewType.Timeline;
            };
        }

        private SchedulerControl Scheduler
        {
            get { return this._SchedulerBarController.Control; }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // A second call returns here; only the references are dropped, and the ribbon page and
            // its items are not removed.
            if (this._Ribbon == null)
                return;

            this._SchedulerBarController = null;
            this._Ribbon = null;
        }

        internal void ShowRibbonPages()
        {
            // Passing this matches the owner given to AddRibbonPage, which is how the ribbon finds
            // this module's pages.
            this._Ribbon.ShowMyRibbonPages(this);
        }

        internal void HideRibbonPages()
        {
            this._Ribbon.HideMyRibbonPages(this);
        }

        #region Ribbon Gallery

        private void pCreateRibbonPageGroups()
        {
            // Both are put into init state while many items are added; the finally block ends it
            // even if an image lookup or item creation throws.
            this._Ribbon.BeginInit();
            this._SchedulerBarController.BeginInit();
            try
            {
                // The page is registered with this instance as owner, the key later used by
                // ShowRibbonPages and HideRibbonPages.
                RibbonPage ribbonPage = this._Ribbon.AddRibbonPage(drametro.scheduler.desktop.Properties.Resources.SchedulerModule, this); ;

                ArrangeRibbonPageGroup groupViews = new ArrangeRibbonPageGroup() { Name = "KalenderViews", Text = "Sichtbare Zeit", Visible = true };

                ribbonPage.Groups.Add(groupViews);
                // Each view item goes into the group for display and into BarItems so the
                // controller links it to the scheduler.
                SwitchToDayViewItem switchToDayViewItem = new SwitchToDayViewItem();
                switchToDayViewItem.Caption = pGetActiveViewCaption(SchedulerViewType.Day);
                switchToDayViewItem.ImageOptions.SvgImage = Repository.Shared.Svg["scheduler_dayview"];
                _Ribbon.AddBarItemToRibbonPageGroup(groupViews, switchToDayViewItem);
                _SchedulerBarController.BarItems.Add(switchToDayViewItem);

                SwitchToWorkWeekViewItem switchToWorkWeekViewItem = new SwitchToWorkWeekViewItem();
                switchToWorkWeekViewItem.Caption = pGetActiveViewCaption(SchedulerViewType.WorkWeek);
                switchToWorkWeekViewItem.ImageOptions.SvgImage = Repository.Shared.Svg["scheduler_workweekview"];
                _Ribbon.AddBarItemToRibbonPageGroup(groupViews, switchToWorkWeekViewItem);
                _SchedulerBarController.BarItems.Add(switchToWorkWeekViewItem);

                SwitchToWeekViewItem switchToWeekViewItem = new SwitchToWeekViewItem();
                switchToWeekViewItem.Caption = pGetActiveViewCaption(SchedulerViewType.Week);
                switchToWeekViewItem.ImageOptions.SvgImage = Repository.Shared.Svg["scheduler_weekview"];
                _Ribbon.AddBarItemToRibbonPageGroup(groupViews, switchToWeekViewItem);
                _SchedulerBarController.BarItems.Add(switchToWeekViewItem);

                SwitchToMonthViewItem switchToMonthViewItem = new SwitchToMonthViewItem();
                switchToMonthViewItem.Caption = pGetActiveViewCaption(SchedulerViewType.Month);
                switchToMonthViewItem.ImageOptions.SvgImage = Repository.Shared.Svg["scheduler_monthview"];
                _Ribbon.AddBarItemToRibbonPageGroup(groupViews, switchToMonthViewItem);
                _SchedulerBarController.BarItems.Add(switchToMonthViewItem);

                // Unlike the other view items, the timeline item gets no SVG image.
                SwitchToTimelineViewItem switchToTimelineViewItem = new SwitchToTimelineViewItem();
                switchToTimelineViewItem.Caption = pGetActiveViewCaption(SchedulerViewType.Timeline);
                _Ribbon.AddBarItemToRibbonPageGroup(groupViews, switchToTimelineViewItem);
                _SchedulerBarController.BarItems.Add(switchToTimelineViewItem);

                var _CheckedImage = Repository.Shared.Svg.GetImage("coll_checked", new Size(16, 16));
                var _UncheckedImage = Repository.Shared.Svg.GetImage("coll_unchecked", new Size(16, 16));

                // The helper receives the ribbon and the 16 by 16 check images and supplies the
                // therapist and room groups added next.
                RibbonResourceGalleryHelper helper = new RibbonResourceGalleryHelper(this._Ribbon, _CheckedImage, _UncheckedImage);
                ribbonPage.Groups.Add(helper.TherapistRibbonPageGroup);
                ribbonPage.Groups.Add(helper.RoomRibbonPageGroup);

                // Added before its items are placed, and kept in the field so its visibility can
                // follow the active view.
                ribbonPage.Groups.Add(_GroupByRibbonPageGroup);

                GroupByDateItem groupbyDateItem = new GroupByDateItem();
                groupbyDateItem.ImageOptions.SvgImage = Repository.Shared.Svg["scheduler_group_by_date"];
                GroupByResourceItem groupByResourceItem = new GroupByResourceItem();
                groupByResourceItem.ImageOptions.SvgImage = Repository.Shared.Svg["scheduler_group_by_resource"];

                _Ribbon.AddBarItemToRibbonPageGroup(_GroupByRibbonPageGroup, groupbyDateItem);
                _SchedulerBarController.BarItems.Add(groupbyDateItem);
                _Ribbon.AddBarItemToRibbonPageGroup(_GroupByRibbonPageGroup, groupByResourceItem);
                _SchedulerBarController.BarItems.Add(groupByResourceItem);

                RibbonPageGroup groupOptionen= new RibbonPageGroup() { Text = "Optionen" };
                ribbonPage.Groups.Add(groupOptionen);

                var _SwitchTimeScales = new SwitchTimeScalesItem();
                _SwitchTimeScales.ImageOptions.SvgImage = Repository.Shared.Svg["scheduler_switch_timescale"];
                var _SwitchShowWorkTimeOnly = new SwitchShowWorkTimeOnlyItem();
                _SwitchShowWorkTimeOnly.ImageOptions.SvgImage = Repository.Shared.Svg["scheduler_working_hours"];

                _Ribbon.AddBarItemToRibbonPageGroup(groupOptionen, _SwitchTimeScales);
                _SchedulerBarController.BarItems.Add(_SwitchTimeScales);
                _Ribbon.AddBarItemToRibbonPageGroup(groupOptionen, _SwitchShowWorkTimeOnly);
                _SchedulerBarController.BarItems.Add(_SwitchShowWorkTimeOnly);

                // A plain drop-down button showing the options popup; it is not a scheduler
                // command, so it is not added to the controller's BarItems.
                BarButtonItem _BarButton = new BarButtonItem() { ActAsDropDown = true };
                _BarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
                _BarButton.AllowDrawArrowInMenu = false;
                _BarButton.Caption = "Optionen";
                _BarButton.DropDownControl = pCreatePopupControlContainerOptionen();

                _BarButton.ImageOptions.SvgImage = Repository.Shared.Svg["app_settings"];
                _Ribbon.AddBarItemToRibbonPageGroup(groupOptionen, _BarButton);


                RibbonPageGroup groupPrint = new RibbonPageGroup() { Text = "Druck und Export" };
                ribbonPage.Groups.Add(groupPrint);

                // Print and export buttons are handled by this class's own click handlers, not by
                // the bar controller.
                BarButtonItem _PrintButton = new BarButtonItem();
                _PrintButton.Caption = "Drucken mit Setup";
                _PrintButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
                _PrintButton.Hint = "Druckt den Kalender mit der Möglichkeit das Aussehen der Seite vorher anzupassen";
                _PrintButton.ImageOptions.SvgImage = Repository.Shared.Svg["device_printer"];
                _PrintButton.ItemClick += pPageSetupClick;
                _Ribbon.AddBarItemToRibbonPageGroup(groupPrint, _PrintButton);

                BarButtonItem _PrintPdfButton = new BarButtonItem();
                _PrintPdfButton.Caption = "Pdf-Export";
                _PrintPdfButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
                _PrintPdfButton.Hint = "Exportiert die aktuelle Kalenderansicht in eine Pdf-Datei";
                _PrintPdfButton.ImageOptions.SvgImage = Repository.Shared.Svg["fso_pdf"];
                _PrintPdfButton.ItemClick += pPdfExportClick;
                _Ribbon.AddBarItemToRibbonPageGroup(groupPrint, _PrintPdfButton);
            }
            finally
            {
                this._Ribbon.EndInit();
                this._SchedulerBarController.EndInit();
            }
        }

        /// <summary>
        /// Returns the German caption for a view type; the work week caption contains a line break
        /// so it shows on two lines, and any other view type yields an empty string.
        /// </summary>
        private string pGetActiveViewCaption(SchedulerViewType viewtype)
        {
            switch (viewtype)
            {
                case DevExpress.XtraScheduler.SchedulerViewType.Day:
                    return "Tag";
                case DevExpress.XtraScheduler.SchedulerViewType.Week:
                    return "Woche";
                case DevExpress.XtraScheduler.SchedulerViewType.Month:
                    return "Monat";
                case DevExpress.XtraScheduler.SchedulerViewType.WorkWeek:
                    return "Arbeits\nwoche";
                case DevExpress.XtraScheduler.SchedulerViewType.Timeline:
                    return "Zeitachse";
                default:
                    return "";
            }
        }

        private PopupControl pCreatePopupControlContainerOptionen()
        {
            // The options control is bound to the same scheduler; the container takes its size
            // from the control so the popup opens at that size, and stays hidden until dropped
            // down.
            var ctrl = new UCSchedulerOptions() { Dock = DockStyle.Fill, Scheduler = this.Scheduler };
            PopupControlContainer container = new PopupControlContainer() { BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder, Size = ctrl.Size, Visible = false };
            container.Controls.Add(ctrl);
            return container;
        }

        private void pPageSetupClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Any exception from the print options form is shown in a message box instead of
                // leaving the click handler.
                Scheduler.ShowPrintOptionsForm();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, "Terminkalender Druckvorschau");
            }
        }

        private void pPdfExportClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog()
            {
                Title = "Kalender als Pdf speichern",
                Filter = "Pdf Datei (*.pdf)|*.pdf",
                ValidateNames = true,
                RestoreDirectory = true,
                FileName = "Kalender-Export.pdf"
            };

            // When the dialog is cancelled nothing is exported and no message appears.
            var _Dlg = sfd.ShowDialog();
            if (_Dlg == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // Only a daily print style gets these fonts; any other active style is
                    // exported as it is set.
                    var _DailyPrintStyle = Scheduler.ActivePrintStyle as DailyPrintStyle;
                    if (_DailyPrintStyle != null)
                    {
                        // These assignments change the scheduler's active print style object
                        // itself, so they also hold for later prints using that style.
                        _DailyPrintStyle.AppointmentFont = new System.Drawing.Font("Arial", 8, FontStyle.Regular);
                        _DailyPrintStyle.HeadingsFont = new System.Drawing.Font("Arial", 10, FontStyle.Regular);
                        _DailyPrintStyle.CalendarHeaderVisible = false;
                        _DailyPrintStyle.PrintAllAppointments = false;
                    }

                    // A new printing system is created per export; the link renders the scheduler
                    // into a document and then writes it as PDF to the chosen path.
                    PrintableComponentLink printableComponentLink = new PrintableComponentLink(new PrintingSystem());
                    printableComponentLink.Component = this.Scheduler;
                    printableComponentLink.CreateDocument();
                    printableComponentLink.ExportToPdf(sfd.FileName);
                    // The outcome message is chosen by whether a file exists at the chosen path
                    // after the export call.
                    if (File.Exists(sfd.FileName))
                        XtraMessageBox.Show("Die Datei wurde erfolgreich gespeichert:" + Environment.NewLine + sfd.FileName);
                    else
                        XtraMessageBox.Show("Die Datei konnte nicht gespeichert werden:" + Environment.NewLine + sfd.FileName);
                }
                catch (Exception ex)
                {
                    // Exceptions from applying the style, building the document or writing the
                    // file are reported here with their message.
                    XtraMessageBox.Show("Es ist ein Problem aufgetreten. Original Error: " + ex.Message);
                }
            }
        }
 

        #endregion
    }


    
}
