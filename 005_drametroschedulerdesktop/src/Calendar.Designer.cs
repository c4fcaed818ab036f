namespace drametro.scheduler.desktop
{
    partial class Calendar
    {
        #region Von der Komponentendesigner generierter Code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
                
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
            this._DateNavigator = new DevExpress.XtraScheduler.DateNavigator();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this._DateNavigator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._DateNavigator.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // _DateNavigator
            // 
            this._DateNavigator.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._DateNavigator.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._DateNavigator.DateTime = new System.DateTime(2021, 12, 29, 0, 0, 0, 0);
            this._DateNavigator.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DateNavigator.EditValue = new System.DateTime(2021, 12, 29, 0, 0, 0, 0);
            this._DateNavigator.FirstDayOfWeek = System.DayOfWeek.Monday;
            this._DateNavigator.Location = new System.Drawing.Point(0, 2);
            this._DateNavigator.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DateNavigator.Name = "_DateNavigator";
            this._DateNavigator.ShowTodayButton = false;
            this._DateNavigator.Size = new System.Drawing.Size(279, 558);
            this._DateNavigator.TabIndex = 1;
            this._DateNavigator.WeekNumberRule = DevExpress.XtraEditors.Controls.WeekNumberRule.FirstFullWeek;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 1);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(279, 1);
            this.panelControl1.TabIndex = 9;
            // 
            // Calendar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DateNavigator);
            this.Controls.Add(this.panelControl1);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "Calendar";
            this.Padding = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.Size = new System.Drawing.Size(280, 561);
            ((System.ComponentModel.ISupportInitialize)(this._DateNavigator.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._DateNavigator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraScheduler.DateNavigator _DateNavigator;
        private DevExpress.XtraEditors.PanelControl panelControl1;

        #endregion
    }
}
