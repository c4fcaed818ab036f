using DevExpress.Utils;
using DevExpress.XtraEditors;
namespace drametro.repository
{
    internal class SvgCollectionContainer : XtraUserControl
    {

        [System.ThreadStatic]
        internal SvgImageCollection SvgImageCollection;

        private System.ComponentModel.IContainer components = null;

        public  SvgCollectionContainer()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SvgCollectionContainer));
            this.SvgImageCollection = new DevExpress.Utils.SvgImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SvgImageCollection)).BeginInit();
            this.SuspendLayout();
            this.SvgImageCollection.ImageSize = new System.Drawing.Size(32, 32);
            this.SvgImageCollection.Add("placeholder", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.placeholder"));
            this.SvgImageCollection.Add("action_clear", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_clear"));
            this.SvgImageCollection.Add("action_copy", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_copy"));
            this.SvgImageCollection.Add("action_cut", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_cut"));
            this.SvgImageCollection.Add("action_edit", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_edit"));
            this.SvgImageCollection.Add("action_find", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_find"));
            this.SvgImageCollection.Add("action_forbidden", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_forbidden"));
            this.SvgImageCollection.Add("action_ok", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_ok"));
            this.SvgImageCollection.Add("action_paste", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_paste"));
            this.SvgImageCollection.Add("action_redo", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_redo"));
            this.SvgImageCollection.Add("action_refresh", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_refresh"));
            this.SvgImageCollection.Add("action_reset", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_reset"));
            this.SvgImageCollection.Add("action_trash", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_trash"));
            this.SvgImageCollection.Add("action_undo", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_undo"));
            this.SvgImageCollection.Add("action_warning", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.action_warning"));
            this.SvgImageCollection.Add("app_addressbook", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.app_addressbook"));
            this.SvgImageCollection.Add("app_extensions", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.app_extensions"));
            this.SvgImageCollection.Add("app_scheduler", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.app_scheduler"));
            this.SvgImageCollection.Add("app_settings", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.app_settings"));
            this.SvgImageCollection.Add("coll_add", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.coll_add"));
            this.SvgImageCollection.Add("coll_bookmark", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.coll_bookmark"));
            this.SvgImageCollection.Add("coll_checked", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.coll_checked"));
            this.SvgImageCollection.Add("coll_down", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.coll_down"));
            this.SvgImageCollection.Add("coll_favorit", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.coll_favorit"));
            this.SvgImageCollection.Add("coll_next", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.coll_next"));
            this.SvgImageCollection.Add("coll_nr1", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.coll_nr1"));
            this.SvgImageCollection.Add("coll_nr1_trash", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.coll_nr1_trash"));
            this.SvgImageCollection.Add("coll_previous", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.coll_previous"));
            this.SvgImageCollection.Add("coll_unchecked", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.coll_unchecked"));
            this.SvgImageCollection.Add("coll_up", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.coll_up"));
            this.SvgImageCollection.Add("device_printer", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.device_printer"));
            this.SvgImageCollection.Add("fso_folder_import", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.fso_folder_import"));
            this.SvgImageCollection.Add("fso_folder_open", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.fso_folder_open"));
            this.SvgImageCollection.Add("fso_csv", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.fso_csv"));
            this.SvgImageCollection.Add("fso_docx", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.fso_docx"));
            this.SvgImageCollection.Add("fso_img", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.fso_img"));
            this.SvgImageCollection.Add("fso_odt", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.fso_odt"));
            this.SvgImageCollection.Add("fso_pdf", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.fso_pdf"));
            this.SvgImageCollection.Add("fso_rtf", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.fso_rtf"));
            this.SvgImageCollection.Add("fso_txt", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.fso_txt"));
            this.SvgImageCollection.Add("fso_xlsx", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.fso_xlsx"));
            this.SvgImageCollection.Add("help_faq", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.help_faq"));
            this.SvgImageCollection.Add("help_guide", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.help_guide"));
            this.SvgImageCollection.Add("help_information", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.help_information"));
            this.SvgImageCollection.Add("help_support", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.help_support"));
            this.SvgImageCollection.Add("menu_hamburger", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.menu_hamburger"));
            this.SvgImageCollection.Add("menu_hamburger_left", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.menu_hamburger_left"));
            this.SvgImageCollection.Add("menu_hamburger_right", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.menu_hamburger_right"));
            this.SvgImageCollection.Add("scheduler_add", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_add"));
            this.SvgImageCollection.Add("scheduler_agendaview", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_agendaview"));
            this.SvgImageCollection.Add("scheduler_dayview", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_dayview"));
            this.SvgImageCollection.Add("scheduler_group_by_date", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_group_by_date"));
            this.SvgImageCollection.Add("scheduler_group_by_resource", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_group_by_resource"));
            this.SvgImageCollection.Add("scheduler_ical_export", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_ical_export"));
            this.SvgImageCollection.Add("scheduler_ical_import", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_ical_import"));
            this.SvgImageCollection.Add("scheduler_listview", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_listview"));
            this.SvgImageCollection.Add("scheduler_monthview", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_monthview"));
            this.SvgImageCollection.Add("scheduler_new_appointment", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_new_appointment"));
            this.SvgImageCollection.Add("scheduler_outlook_export", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_outlook_export"));
            this.SvgImageCollection.Add("scheduler_reminder", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_reminder"));
            this.SvgImageCollection.Add("scheduler_switch_timescale", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_switch_timescale"));
            this.SvgImageCollection.Add("scheduler_tags", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_tags"));
            this.SvgImageCollection.Add("scheduler_today", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_today"));
            this.SvgImageCollection.Add("scheduler_weekview", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_weekview"));
            this.SvgImageCollection.Add("scheduler_working_hours", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_working_hours"));
            this.SvgImageCollection.Add("scheduler_workweekview", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.scheduler_workweekview"));
            this.SvgImageCollection.Add("symbol_clock", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.symbol_clock"));
            this.SvgImageCollection.Add("symbol_human", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.symbol_human"));
            this.SvgImageCollection.Add("symbol_human_walk", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.symbol_human_walk"));
            this.SvgImageCollection.Add("symbol_padlock", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.symbol_padlock"));
            this.SvgImageCollection.Add("symbol_user", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.symbol_user"));
            this.SvgImageCollection.Add("symbol_users", (DevExpress.Utils.Svg.SvgImage)resources.GetObject("SvgImageCollection.symbol_users"));
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SvgCollectionContainer";
            ((System.ComponentModel.ISupportInitialize)(this.SvgImageCollection)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
