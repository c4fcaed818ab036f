using cyrivo.winform.help;
using DevExpress.Utils;

namespace cyrivo.winform
{
    partial class CYRIVORibbonForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem15 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CYRIVORibbonForm));
            this.RibbonControl = new cyrivo.winform.CYRIVORibbon();
            this.BackStage = new DevExpress.XtraBars.Ribbon.BackstageViewControl();
            this.backstageViewClientControl2 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
            this.HelpControl = new cyrivo.winform.help.HelpControl();
            this.backstageViewClientControl3 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
            this.backstageViewClientControl4 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
            this.backstageViewClientControl1 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
            this.ucSkins1 = new cyrivo.winform.UCSkins();
            this.BackstageTabItemSupport = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
            this.BackstageTabItemKonfiguration = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
            this.BackstageTabItemRegister = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
            this.BackstageTabItemSkins = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
            this.BackstageViewButtonBeenden = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            this.ToolTipController = new DevExpress.Utils.ToolTipController();
            this.RibbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.ImageCollection16x16 = new DevExpress.Utils.ImageCollection();
            this.BookController = new cyrivo.winform.BookController();
            this.BookContainer = new System.Windows.Forms.UserControl();
            this.DockManager = new DevExpress.XtraBars.Docking.DockManager();
            this.ContainerTop = new ContainerTop();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BackStage)).BeginInit();
            this.BackStage.SuspendLayout();
            this.backstageViewClientControl2.SuspendLayout();
            this.backstageViewClientControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageCollection16x16)).BeginInit();
            this.BookContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DockManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContainerTop)).BeginInit();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.ApplicationButtonDropDownControl = this.BackStage;
            this.RibbonControl.DrawGroupCaptions = DevExpress.Utils.DefaultBoolean.False;
            // 
            // 
            // 
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                this.RibbonControl.ExpandCollapseItem});
            this.RibbonControl.Location = new System.Drawing.Point(0, 0);
            this.RibbonControl.MaxItemId = 1;
            this.RibbonControl.Name = "RibbonControl";
            this.RibbonControl.OptionsTouch.ShowTouchUISelectorInQAT = true;
            this.RibbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2007;
            this.RibbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.True;
            this.RibbonControl.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.RibbonControl.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.RibbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.RibbonControl.ShowToolbarCustomizeItem = false;
            this.RibbonControl.Size = new System.Drawing.Size(1224, 157);
            this.RibbonControl.StatusBar = this.RibbonStatusBar;
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            this.RibbonControl.ToolTipController = this.ToolTipController;
            this.RibbonControl.TransparentEditors = true;
            // 
            // BackStage
            // 
            this.BackStage.ColorScheme = DevExpress.XtraBars.Ribbon.RibbonControlColorScheme.Default;
            this.BackStage.Controls.Add(this.backstageViewClientControl2);
            this.BackStage.Controls.Add(this.backstageViewClientControl3);
            this.BackStage.Controls.Add(this.backstageViewClientControl4);
            this.BackStage.Controls.Add(this.backstageViewClientControl1);
            this.BackStage.Items.Add(this.BackstageTabItemSupport);
            this.BackStage.Items.Add(this.BackstageTabItemKonfiguration);
            this.BackStage.Items.Add(this.BackstageTabItemRegister);
            this.BackStage.Items.Add(this.BackstageTabItemSkins);
            this.BackStage.Items.Add(this.BackstageViewButtonBeenden);
            this.BackStage.Location = new System.Drawing.Point(235, 56);
            this.BackStage.Name = "BackStage";
            this.BackStage.OwnerControl = this.RibbonControl;
            this.BackStage.SelectedTab = this.BackstageTabItemSupport;
            this.BackStage.SelectedTabIndex = 0;
            this.BackStage.Size = new System.Drawing.Size(793, 498);
            this.BackStage.TabIndex = 0;
            this.BackStage.Text = "backstageViewControl1";
            this.BackStage.ToolTipController = this.ToolTipController;
            // 
            // backstageViewClientControl2
            // 
            this.backstageViewClientControl2.Controls.Add(this.HelpControl);
            this.backstageViewClientControl2.Location = new System.Drawing.Point(150, 0);
            this.backstageViewClientControl2.Name = "backstageViewClientControl2";
            this.backstageViewClientControl2.Size = new System.Drawing.Size(643, 498);
            this.backstageViewClientControl2.TabIndex = 2;
            // 
            // HelpControl
            // 
            this.HelpControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HelpControl.Location = new System.Drawing.Point(0, 0);
            this.HelpControl.Name = "HelpControl";
            this.HelpControl.Size = new System.Drawing.Size(643, 498);
            this.HelpControl.TabIndex = 0;
            // 
            // backstageViewClientControl3
            // 
            this.backstageViewClientControl3.Location = new System.Drawing.Point(150, 0);
            this.backstageViewClientControl3.Name = "backstageViewClientControl3";
            this.backstageViewClientControl3.Size = new System.Drawing.Size(643, 498);
            this.backstageViewClientControl3.TabIndex = 5;
            // 
            // backstageViewClientControl4
            // 
            this.backstageViewClientControl4.Location = new System.Drawing.Point(150, 0);
            this.backstageViewClientControl4.Name = "backstageViewClientControl4";
            this.backstageViewClientControl4.Size = new System.Drawing.Size(643, 498);
            this.backstageViewClientControl4.TabIndex = 4;
            // 
            // backstageViewClientControl1
            // 
            this.backstageViewClientControl1.Controls.Add(this.ucSkins1);
            this.backstageViewClientControl1.Location = new System.Drawing.Point(150, 0);
            this.backstageViewClientControl1.Name = "backstageViewClientControl1";
            this.backstageViewClientControl1.Size = new System.Drawing.Size(643, 498);
            this.backstageViewClientControl1.TabIndex = 1;
            // 
            // ucSkins1
            // 
            this.ucSkins1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSkins1.Location = new System.Drawing.Point(0, 0);
            this.ucSkins1.Name = "ucSkins1";
            this.ucSkins1.Size = new System.Drawing.Size(643, 498);
            this.ucSkins1.TabIndex = 0;
            // 
            // BackstageTabItemSupport
            // 
            this.BackstageTabItemSupport.Caption = "Support";
            this.BackstageTabItemSupport.ContentControl = this.backstageViewClientControl2;
            this.BackstageTabItemSupport.Glyph = global::cyrivo.winform.Properties.Resources.Support_32x32;
            this.BackstageTabItemSupport.GlyphHorizontalAlignment = DevExpress.Utils.Drawing.ItemHorizontalAlignment.Center;
            this.BackstageTabItemSupport.GlyphLocation = DevExpress.Utils.Drawing.ItemLocation.Top;
            this.BackstageTabItemSupport.GlyphVerticalAlignment = DevExpress.Utils.Drawing.ItemVerticalAlignment.Center;
            this.BackstageTabItemSupport.Name = "BackstageTabItemSupport";
            this.BackstageTabItemSupport.Selected = true;
            toolTipItem4.Text = "Support ist unsere Stärke!";
            superToolTip1.Items.Add(toolTipItem4);
            this.BackstageTabItemSupport.SuperTip = superToolTip1;
            // 
            // BackstageTabItemKonfiguration
            // 
            this.BackstageTabItemKonfiguration.Caption = "Konfiguration";
            this.BackstageTabItemKonfiguration.ContentControl = this.backstageViewClientControl3;
            this.BackstageTabItemKonfiguration.Name = "BackstageTabItemKonfiguration";
            this.BackstageTabItemKonfiguration.Selected = false;
            toolTipItem6.Text = "Verbindet oder trennt das Programm mit dem Datenordner und der Datenbank";
            superToolTip2.Items.Add(toolTipItem6);
            this.BackstageTabItemKonfiguration.SuperTip = superToolTip2;
            // 
            // BackstageTabItemRegister
            // 
            this.BackstageTabItemRegister.Caption = "Registrierung";
            this.BackstageTabItemRegister.ContentControl = this.backstageViewClientControl4;
            this.BackstageTabItemRegister.Name = "BackstageTabItemRegister";
            this.BackstageTabItemRegister.Selected = false;
            // 
            // BackstageTabItemSkins
            // 
            this.BackstageTabItemSkins.Caption = "Aussehen";
            this.BackstageTabItemSkins.ContentControl = this.backstageViewClientControl1;
            this.BackstageTabItemSkins.Name = "BackstageTabItemSkins";
            this.BackstageTabItemSkins.Selected = false;
            toolTipTitleItem1.Text = "Aussehen";
            toolTipItem12.LeftIndent = 6;
            toolTipItem12.Text = "Stellt das Programm in verschiedenen Stilen (sog. Skins) dar";
            superToolTip3.Items.Add(toolTipTitleItem1);
            superToolTip3.Items.Add(toolTipItem12);
            this.BackstageTabItemSkins.SuperTip = superToolTip3;
            // 
            // BackstageViewButtonBeenden
            // 
            this.BackstageViewButtonBeenden.Caption = "Beenden";
            this.BackstageViewButtonBeenden.Glyph = global::cyrivo.winform.Properties.Resources.PowerOff_32x32;
            this.BackstageViewButtonBeenden.GlyphHorizontalAlignment = DevExpress.Utils.Drawing.ItemHorizontalAlignment.Center;
            this.BackstageViewButtonBeenden.GlyphLocation = DevExpress.Utils.Drawing.ItemLocation.Top;
            this.BackstageViewButtonBeenden.GlyphVerticalAlignment = DevExpress.Utils.Drawing.ItemVerticalAlignment.Center;
            this.BackstageViewButtonBeenden.Name = "BackstageViewButtonBeenden";
            toolTipTitleItem2.Text = "Programm beenden";
            toolTipItem15.LeftIndent = 6;
            toolTipItem15.Text = "Speichert alle Änderungen und schließt das Programm";
            superToolTip4.Items.Add(toolTipTitleItem2);
            superToolTip4.Items.Add(toolTipItem15);
            this.BackstageViewButtonBeenden.SuperTip = superToolTip4;
            this.BackstageViewButtonBeenden.ItemClick += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(this.pBackstageViewButtonBeenden_ItemClick);
            // 
            // RibbonStatusBar
            // 
            this.RibbonStatusBar.Location = new System.Drawing.Point(0, 690);
            this.RibbonStatusBar.Name = "RibbonStatusBar";
            this.RibbonStatusBar.Ribbon = this.RibbonControl;
            this.RibbonStatusBar.Size = new System.Drawing.Size(1224, 40);
            // 
            // ImageCollection16x16
            // 
            this.ImageCollection16x16.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ImageCollection16x16.ImageStream")));
            // 
            // BookController
            // 
            this.BookController.BookContainer = this.BookContainer;
            this.BookController.Librarian = null;
            // 
            // BookContainer
            // 
            this.BookContainer.Controls.Add(this.BackStage);
            this.BookContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BookContainer.Location = new System.Drawing.Point(0, 191);
            this.BookContainer.Margin = new System.Windows.Forms.Padding(4);
            this.BookContainer.Name = "BookContainer";
            this.BookContainer.Size = new System.Drawing.Size(1224, 499);
            this.BookContainer.TabIndex = 0;
            // 
            // DockManager
            // 
            this.DockManager.Form = this.BookContainer;
            this.DockManager.ToolTipController = this.ToolTipController;
            this.DockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "cyrivo.winform.ContainerTop"});
            // 
            // ContainerTop
            // 
            this.ContainerTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.ContainerTop.Location = new System.Drawing.Point(0, 157);
            this.ContainerTop.Name = "ContainerTop";
            this.ContainerTop.Size = new System.Drawing.Size(1224, 34);
            this.ContainerTop.TabIndex = 15;
            this.ContainerTop.Visible = false;
            // 
            // CYRIVORibbonForm
            // 
            this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1224, 730);
            this.Controls.Add(this.BookContainer);
            this.Controls.Add(this.ContainerTop);
            this.Controls.Add(this.RibbonStatusBar);
            this.Controls.Add(this.RibbonControl);
            this.Name = "CYRIVORibbonForm";
            this.Ribbon = this.RibbonControl;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StatusBar = this.RibbonStatusBar;
            this.Text = "CYRIVORibbonForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CYRIVORibbonForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CYRIVORibbonForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BackStage)).EndInit();
            this.BackStage.ResumeLayout(false);
            this.backstageViewClientControl2.ResumeLayout(false);
            this.backstageViewClientControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ImageCollection16x16)).EndInit();
            this.BookContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DockManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContainerTop)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected CYRIVORibbon RibbonControl;
        protected DevExpress.XtraBars.Ribbon.RibbonStatusBar RibbonStatusBar;
        BookController BookController;
        DevExpress.XtraBars.Docking.DockManager DockManager;
        System.Windows.Forms.UserControl BookContainer;
        protected ContainerTop ContainerTop;

        protected DevExpress.Utils.ToolTipController ToolTipController;

        protected DevExpress.XtraBars.Ribbon.BackstageViewControl BackStage;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl1;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem BackstageTabItemSkins;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem BackstageViewButtonBeenden;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl2;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem BackstageTabItemSupport;
        private UCSkins ucSkins1;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl4;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem BackstageTabItemRegister;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl3;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem BackstageTabItemKonfiguration;
        protected DevExpress.Utils.ImageCollection ImageCollection16x16;
        protected HelpControl HelpControl;
    }
}
