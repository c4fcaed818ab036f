/*
 * Shows a step-by-step tutorial inside the flyout of an adorner guide, with Back, Next and Skip
 * buttons and one navigator check button per step. The constructor builds one navigator button per
 * tutorial step. Start then hooks the panel into the adorner manager and turns the guides on. Next
 * and Previous only move the checked navigator button. Applying the step happens through
 * pOnNavigatorButtonChecked and pSetLesson, which retarget the first adorner element and update
 * the text.
 */
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using drametro.repository;
using drametro.helper;
using DevExpress.Utils.VisualEffects;
using System.ComponentModel;
using System.Linq;

namespace drametro.ctrl
{
    [Description("Provides an adorner layer that draws custom help items above UI elements.")]
    public class GuideFlyoutPanel : UserControl
    {

        #region Declarations


        private int _CurrentLessonIndex = 0;
        private IAdornerUIManagerProvider _AdornerUIManagerProvider;
        /// <summary>
        /// Each step holds the target element, the help text and the flyout position, in that
        /// order; indices match the navigator buttons one to one.
        /// </summary>
        private List<Tuple<object, string, GuideFlyoutLocation>> _Tutorial;
        /// <summary>
        /// Guards the QueryGuideFlyoutControl subscription so that repeated Start calls add only
        /// one handler.
        /// </summary>
        private bool _FirstStartDone = false;

        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel _Navigator;
        private DevExpress.XtraEditors.SimpleButton _BackButton;
        private DevExpress.XtraEditors.SimpleButton _NextButton;
        private DevExpress.XtraEditors.SimpleButton _SkipButton;
        private DevExpress.XtraEditors.LabelControl HelpLabel;
        private DevExpress.XtraEditors.GroupControl _GroupControl;
        private DevExpress.XtraEditors.PanelControl _PanelNavigation;
        private System.ComponentModel.IContainer components = null;


        #endregion Declarations

        public GuideFlyoutPanel(IAdornerUIManagerProvider adornerUIManagerProvider, List<Tuple<object, string, GuideFlyoutLocation>> tutorial)
        {

            InitializeComponent();

            _AdornerUIManagerProvider = adornerUIManagerProvider;
            _Tutorial = tutorial;

            pInitializeNavigator(tutorial.Count);

            // Width is pinned while the label grows vertically. The panel height follows the
            // label, for example a label ending at 40 plus 12 plus an 89-high navigation panel
            // gives 141.
            HelpLabel.Resize += (s, e) =>
            {

                this.Width = 550;
                HelpLabel.Width = 520;
                
                _BackButton.Left = _NextButton.Left - _BackButton.Width;
                this.Height = HelpLabel.Bottom + 12 + _PanelNavigation.Height;
            };
        }

        #region Public parameters

        public string LabelText
        {
            get
            {
                return HelpLabel.Text;
            }

            set
            {
                HelpLabel.Text = value;
            }
        }

        public int CurrentLessonIndex
        {
            get
            {
                return _CurrentLessonIndex;
            }
        }

        #endregion Public parameters

        #region Control

        private void pInitializeNavigator(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Only the button for the current index, 0 at construction, starts checked.
                _Navigator.Buttons.Add(new WindowsUIButton("Button", ButtonImages.NavigationButton_10x10, 0,
     ImageLocation.Default, ButtonStyle.CheckButton, "", false, -1, true, null, true, i == _CurrentLessonIndex, true, null,
     null, 1, false, false));

            }

        }

        public void Start()
        {

            if(!_FirstStartDone)
            {

                // The handler hands this panel to the manager whenever it asks for the guide's
                // flyout control.
                _AdornerUIManagerProvider.AdornerUIManager.QueryGuideFlyoutControl += (s, e) => { e.Control = this; };
                _FirstStartDone = true;

            }

            _AdornerUIManagerProvider.AdornerUIManager.ShowGuides = DefaultBoolean.True;

            // Resumes at the last shown step rather than at the first one.
            pSetLesson(_CurrentLessonIndex);

        }
        
        private void pOnNavigatorButtonChecked(object sender, ButtonEventArgs e)
        {
            pSetLesson(_Navigator.Buttons.IndexOf(e.Button));
        }

        /// <summary>
        /// Assumes the first adorner element is a Guide and that index lies within the tutorial.
        /// The provider is notified after the target changes but before the location and text are
        /// set.
        /// </summary>
        private void pSetLesson(int index)
        {

            _CurrentLessonIndex = index;
            Guide guide = _AdornerUIManagerProvider.AdornerUIManager.Elements[0] as Guide;

            guide.TargetElement = _Tutorial[_CurrentLessonIndex].Item1;

            _AdornerUIManagerProvider.HelpGuideSelectedElementChanging(guide.TargetElement);

            guide.Properties.FlyoutLocation = _Tutorial[_CurrentLessonIndex].Item3;
            LabelText = _Tutorial[_CurrentLessonIndex].Item2;

        }

        private void pOnSkipButtonClick(object sender, System.EventArgs e)
        {
            this.Stop();
        }

        public void Stop()
        {
            _AdornerUIManagerProvider.AdornerUIManager.ShowGuides = DefaultBoolean.Default;

        }
        private void pOnBackButtonClick(object sender, System.EventArgs e)
        {

            Previous();
        }

        public void Previous()
        {
            // Navigation is ignored while the guides are hidden, for example after Stop.
            if (_AdornerUIManagerProvider.AdornerUIManager.ShowGuides != DefaultBoolean.True)
                return;

            _CurrentLessonIndex--;
            // Wraps to the last step, so with 4 steps, going back from index 0 gives 3.
            if (_CurrentLessonIndex < 0)
                _CurrentLessonIndex = _Navigator.Buttons.Count - 1;

            // Checking the button is what raises ButtonChecked, which applies the step through
            // pSetLesson.
            _Navigator.Buttons[_CurrentLessonIndex].Properties.Checked = true;

        }

        private void pOnNextButtonClick(object sender, EventArgs e)
        {

            Next();

        }

        public void Next()
        {
            if (_AdornerUIManagerProvider.AdornerUIManager.ShowGuides != DefaultBoolean.True)
                return;

            _CurrentLessonIndex++;

            // Wraps past the last step back to index 0.
            if (_CurrentLessonIndex > _Navigator.Buttons.Count - 1)
                _CurrentLessonIndex = 0;

            _Navigator.Buttons[_CurrentLessonIndex].Properties.Checked = true;

        }

        #endregion Control

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Clicking the help text is wired to the same handler as the Next button.
        /// </summary>
        private void InitializeComponent()
        {
            this.HelpLabel = new DevExpress.XtraEditors.LabelControl();
            this._SkipButton = new DevExpress.XtraEditors.SimpleButton();
            this._NextButton = new DevExpress.XtraEditors.SimpleButton();
            this._BackButton = new DevExpress.XtraEditors.SimpleButton();
            this._Navigator = new DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel();
            this._GroupControl = new DevExpress.XtraEditors.GroupControl();
            this._PanelNavigation = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this._GroupControl)).BeginInit();
            this._GroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PanelNavigation)).BeginInit();
            this._PanelNavigation.SuspendLayout();
            this.SuspendLayout();
            // 
            // HelpLabel
            // 
            this.HelpLabel.AllowHtmlString = true;
            this.HelpLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HelpLabel.Appearance.Options.UseTextOptions = true;
            this.HelpLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.HelpLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.HelpLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.HelpLabel.Location = new System.Drawing.Point(21, 23);
            this.HelpLabel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.HelpLabel.Name = "HelpLabel";
            this.HelpLabel.Size = new System.Drawing.Size(520, 13);
            this.HelpLabel.TabIndex = 0;
            this.HelpLabel.Text = "Empty";
            this.HelpLabel.Click += new System.EventHandler(this.pOnNextButtonClick);
            // 
            // _SkipButton
            // 
            this._SkipButton.AutoSize = true;
            this._SkipButton.Location = new System.Drawing.Point(29, 47);
            this._SkipButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._SkipButton.Name = "_SkipButton";
            this._SkipButton.Size = new System.Drawing.Size(69, 22);
            this._SkipButton.TabIndex = 7;
            this._SkipButton.Text = "   Beenden   ";
            this._SkipButton.Click += new System.EventHandler(this.pOnSkipButtonClick);
            // 
            // _NextButton
            // 
            this._NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._NextButton.AutoSize = true;
            this._NextButton.Location = new System.Drawing.Point(448, 47);
            this._NextButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._NextButton.Name = "_NextButton";
            this._NextButton.Size = new System.Drawing.Size(67, 22);
            this._NextButton.TabIndex = 6;
            this._NextButton.Text = "   Weiter >  ";
            this._NextButton.Click += new System.EventHandler(this.pOnNextButtonClick);
            // 
            // _BackButton
            // 
            this._BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._BackButton.AutoSize = true;
            this._BackButton.Location = new System.Drawing.Point(347, 47);
            this._BackButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._BackButton.Name = "_BackButton";
            this._BackButton.Size = new System.Drawing.Size(67, 22);
            this._BackButton.TabIndex = 5;
            this._BackButton.Text = "  < Zurück   ";
            this._BackButton.Click += new System.EventHandler(this.pOnBackButtonClick);
            // 
            // _Navigator
            // 
            this._Navigator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._Navigator.AppearanceButton.Hovered.ForeColor = System.Drawing.Color.Gray;
            this._Navigator.AppearanceButton.Hovered.Options.UseForeColor = true;
            this._Navigator.AppearanceButton.Normal.ForeColor = System.Drawing.Color.Silver;
            this._Navigator.AppearanceButton.Normal.Options.UseForeColor = true;
            this._Navigator.AppearanceButton.Pressed.BackColor = System.Drawing.Color.Gray;
            this._Navigator.AppearanceButton.Pressed.Options.UseBackColor = true;
            this._Navigator.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._Navigator.ButtonInterval = 5;
            this._Navigator.Location = new System.Drawing.Point(8, 13);
            this._Navigator.Name = "_Navigator";
            this._Navigator.Size = new System.Drawing.Size(537, 15);
            this._Navigator.TabIndex = 4;
            this._Navigator.Text = "windowsUIButtonPanel1";
            this._Navigator.UseButtonBackgroundImages = false;
            this._Navigator.ButtonChecked += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.pOnNavigatorButtonChecked);
            // 
            // _GroupControl
            // 
            this._GroupControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._GroupControl.CaptionLocation = DevExpress.Utils.Locations.Right;
            this._GroupControl.Controls.Add(this._PanelNavigation);
            this._GroupControl.Controls.Add(this.HelpLabel);
            this._GroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GroupControl.Location = new System.Drawing.Point(0, 0);
            this._GroupControl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this._GroupControl.Name = "_GroupControl";
            this._GroupControl.ShowCaption = false;
            this._GroupControl.Size = new System.Drawing.Size(550, 261);
            this._GroupControl.TabIndex = 1;
            this._GroupControl.Text = "Root";
            // 
            // _PanelNavigation
            // 
            this._PanelNavigation.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._PanelNavigation.Appearance.Options.UseBackColor = true;
            this._PanelNavigation.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._PanelNavigation.Controls.Add(this._Navigator);
            this._PanelNavigation.Controls.Add(this._BackButton);
            this._PanelNavigation.Controls.Add(this._NextButton);
            this._PanelNavigation.Controls.Add(this._SkipButton);
            this._PanelNavigation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._PanelNavigation.Location = new System.Drawing.Point(0, 172);
            this._PanelNavigation.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this._PanelNavigation.Name = "_PanelNavigation";
            this._PanelNavigation.Size = new System.Drawing.Size(550, 89);
            this._PanelNavigation.TabIndex = 8;
            // 
            // GuideFlyoutPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupControl);
            this.Name = "GuideFlyoutPanel";
            this.Size = new System.Drawing.Size(550, 261);
            ((System.ComponentModel.ISupportInitialize)(this._GroupControl)).EndInit();
            this._GroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PanelNavigation)).EndInit();
            this._PanelNavigation.ResumeLayout(false);
            this._PanelNavigation.PerformLayout();
            this.ResumeLayout(false);

        }
    }

  


}
