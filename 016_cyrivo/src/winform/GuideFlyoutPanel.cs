/*
 * Runs a stepped tutorial on a DevExpress AdornerUIManager guide, and supplies itself as the
 * guide's flyout content. Each tutorial entry holds a target element, the text shown in the label
 * and a flyout location. The navigator has one check button per entry. Checking a button raises
 * ButtonChecked, which points the guide at that entry through pSetLesson. Next, Previous and a
 * click on the label move the index with wraparound and check the matching button. Start must run
 * first, because Next and Previous return early unless guides are shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.VisualEffects;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;

using cyrivo.winform;
using cyrivo.xo;
using drametro.repository;

namespace cyrivo.winform
{
    internal class GuideFlyoutPanel : UserControl
    {
        private ExtensionBase _ExtensionBase;
        private List<Tuple<object, string, GuideFlyoutLocation>> _Tutorial;
        private int _CurrentLessonIndex;

        private IContainer components;
        private WindowsUIButtonPanel _Navigator;
        private SimpleButton _BackButton;
        private SimpleButton _NextButton;
        private SimpleButton _SkipButton;
        private LabelControl HelpLabel;
        private GroupControl groupControl1;
        private PanelControl _PanelNavigation;

        public GuideFlyoutPanel(ExtensionBase xo, List<Tuple<object, string, GuideFlyoutLocation>> tutorial)
        {
            this.InitializeComponent();
            this._ExtensionBase = xo;
            _Tutorial = tutorial;
            pInitializeNavigator(tutorial.Count);
            // Keeps the control's height tied to the label, which grows vertically with its text.
            // With the designer layout, the label's bottom of 30 plus 12 plus the 75-pixel
            // navigation panel gives 117.
            this.HelpLabel.Resize += (s, e) =>
            {
                this.Height = HelpLabel.Bottom + 12 + _PanelNavigation.Height;
            };
        }
        public string LabelText
        {
            get { return this.HelpLabel.Text; }
            set { this.HelpLabel.Text = value; }
        }

        public int CurrentLessonIndex
        {
            get { return _CurrentLessonIndex; }
        }

        private void pInitializeNavigator(int count)
        {
            for (int index = 0; index < count; index++)
            {
                // _CurrentLessonIndex is still 0 here, so only the first marker starts checked.
                this._Navigator.Buttons.Add(new WindowsUIButton("Button", ButtonImages.NavigationButton_10x10, 0, ImageLocation.Default, ButtonStyle.CheckButton, "", false, -1, true, null, true, index == _CurrentLessonIndex, true, null, null,1,false,false));
            }
        }
        /// <summary>
        /// Makes sure that Start, called again after Stop, subscribes to QueryGuideFlyoutControl
        /// only once.
        /// </summary>
        private bool __FirstStartDone;
        public void Start()
        {
            if (!__FirstStartDone)
            {
                _ExtensionBase.AdornerUIManager.QueryGuideFlyoutControl += (s, e) => { e.Control = this; };
                __FirstStartDone = true;
            }
            _ExtensionBase.AdornerUIManager.ShowGuides = DevExpress.Utils.DefaultBoolean.True;
            pSetLesson(_CurrentLessonIndex);
        }
        private void pOnNavigatorButtonChecked(object sender, ButtonEventArgs e)
        {
            pSetLesson(_Navigator.Buttons.IndexOf(e.Button));
        }
        /// <summary>
        /// Expects the manager's first element to be a Guide and the index to lie within the
        /// tutorial list. It applies all three tuple items of the entry together.
        /// </summary>
        private void pSetLesson(int index)
        {
            _CurrentLessonIndex = index;
            var g = _ExtensionBase.AdornerUIManager.Elements[0] as Guide;
            g.TargetElement = _Tutorial[_CurrentLessonIndex].Item1;
            g.Properties.FlyoutLocation = _Tutorial[_CurrentLessonIndex].Item3;
            LabelText = _Tutorial[_CurrentLessonIndex].Item2;
        }
        private void pOnSkipButtonClick(object sender, EventArgs e)
        {
            Stop();
        }
        public void Stop()
        {
            // Any value other than True makes Next and Previous ignore input until Start runs
            // again.
            _ExtensionBase.AdornerUIManager.ShowGuides = DevExpress.Utils.DefaultBoolean.Default;
        }
        private void pOnBackButtonClick(object sender, EventArgs e)
        {
            Previous();
        }
        public void Previous()
        {
            if (_ExtensionBase.AdornerUIManager.ShowGuides != DevExpress.Utils.DefaultBoolean.True)
            {
                return;
            }
            // Wraps backward: with three lessons, index 0 becomes -1 and then 2. Checking the
            // button raises ButtonChecked, which applies that lesson through pSetLesson.
            _CurrentLessonIndex--;
            if (_CurrentLessonIndex < 0)
            {
                _CurrentLessonIndex = _Navigator.Buttons.Count - 1;
            }
            _Navigator.Buttons[_CurrentLessonIndex].Properties.Checked = true;
        }
        private void pOnNextButtonClick(object sender, EventArgs e)
        {
            Next();
        }
        public void Next()
        {
            if (_ExtensionBase.AdornerUIManager.ShowGuides != DevExpress.Utils.DefaultBoolean.True)
            {
                return;
            }
            // Wraps forward: with three lessons, index 2 becomes 3, which is past 2, so it resets
            // to 0.
            _CurrentLessonIndex++;
            if (_CurrentLessonIndex > _Navigator.Buttons.Count - 1)
            {
                _CurrentLessonIndex = 0;
            }
            _Navigator.Buttons[_CurrentLessonIndex].Properties.Checked = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The help label's Click is wired to the Next button's handler, so clicking the text also
        /// moves to the next lesson.
        /// </summary>
        private void InitializeComponent()
        {
            this.HelpLabel = new LabelControl();
            this._SkipButton = new SimpleButton();
            this._NextButton = new SimpleButton();
            this._BackButton = new SimpleButton();
            this._Navigator = new WindowsUIButtonPanel();
            this.groupControl1 = new GroupControl();
            this._PanelNavigation = new PanelControl();
            ((ISupportInitialize)this.groupControl1).BeginInit();
            this.groupControl1.SuspendLayout();
            ((ISupportInitialize)this._PanelNavigation).BeginInit();
            this._PanelNavigation.SuspendLayout();
            this.SuspendLayout();
            //
            // HelpLabel
            //
            this.HelpLabel.AllowHtmlString = true;
            this.HelpLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.HelpLabel.Appearance.Options.UseTextOptions = true;
            this.HelpLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.HelpLabel.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.HelpLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.HelpLabel.Location = new Point(12, 14);
            this.HelpLabel.Margin = new Padding(4);
            this.HelpLabel.Name = "HelpLabel";
            this.HelpLabel.Size = new Size(518, 16);
            this.HelpLabel.TabIndex = 0;
            this.HelpLabel.Text = "Empty";
            this.HelpLabel.Click += new EventHandler(this.pOnNextButtonClick);
            //
            // _SkipButton
            //
            this._SkipButton.Location = new Point(10, 38);
            this._SkipButton.Margin = new Padding(4);
            this._SkipButton.Name = "_SkipButton";
            this._SkipButton.Size = new Size(77, 24);
            this._SkipButton.TabIndex = 7;
            this._SkipButton.Text = "Beenden";
            this._SkipButton.Click += new EventHandler(this.pOnSkipButtonClick);
            //
            // _NextButton
            //
            this._NextButton.Location = new Point(384, 38);
            this._NextButton.Margin = new Padding(4);
            this._NextButton.Name = "_NextButton";
            this._NextButton.Size = new Size(77, 24);
            this._NextButton.TabIndex = 6;
            this._NextButton.Text = "Weiter";
            this._NextButton.Click += new EventHandler(this.pOnNextButtonClick);
            //
            // _BackButton
            //
            this._BackButton.Location = new Point(283, 38);
            this._BackButton.Margin = new Padding(4);
            this._BackButton.Name = "_BackButton";
            this._BackButton.Size = new Size(77, 24);
            this._BackButton.TabIndex = 5;
            this._BackButton.Text = "Zurück";
            this._BackButton.Click += new EventHandler(this.pOnBackButtonClick);
            //
            // _Navigator
            //
            this._Navigator.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._Navigator.AppearanceButton.Hovered.ForeColor = Color.Gray;
            this._Navigator.AppearanceButton.Hovered.Options.UseForeColor = true;
            this._Navigator.AppearanceButton.Normal.ForeColor = Color.Silver;
            this._Navigator.AppearanceButton.Normal.Options.UseForeColor = true;
            this._Navigator.AppearanceButton.Pressed.BackColor = Color.Gray;
            this._Navigator.AppearanceButton.Pressed.Options.UseBackColor = true;
            this._Navigator.BackgroundImageLayout = ImageLayout.None;
            this._Navigator.ButtonInterval = 5;
            this._Navigator.Location = new Point(10, 4);
            this._Navigator.Margin = new Padding(4);
            this._Navigator.Name = "_Navigator";
            this._Navigator.Size = new Size(518, 18);
            this._Navigator.TabIndex = 4;
            this._Navigator.Text = "windowsUIButtonPanel1";
            this._Navigator.UseButtonBackgroundImages = false;
            this._Navigator.ButtonChecked += new ButtonEventHandler(this.pOnNavigatorButtonChecked);
            //
            // groupControl1
            //
            this.groupControl1.CaptionLocation = Locations.Right;
            this.groupControl1.Controls.Add(this._PanelNavigation);
            this.groupControl1.Controls.Add(this.HelpLabel);
            this.groupControl1.Dock = DockStyle.Fill;
            this.groupControl1.Location = new Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.ShowCaption = false;
            this.groupControl1.Size = new Size(540, 147);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = "Root";
            //
            // _PanelNavigation
            //
            this._PanelNavigation.Appearance.BackColor = Color.Transparent;
            this._PanelNavigation.Appearance.Options.UseBackColor = true;
            this._PanelNavigation.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._PanelNavigation.Controls.Add(this._Navigator);
            this._PanelNavigation.Controls.Add(this._BackButton);
            this._PanelNavigation.Controls.Add(this._NextButton);
            this._PanelNavigation.Controls.Add(this._SkipButton);
            this._PanelNavigation.Dock = DockStyle.Bottom;
            this._PanelNavigation.Location = new Point(2, 70);
            this._PanelNavigation.Name = "_PanelNavigation";
            this._PanelNavigation.Size = new Size(536, 75);
            this._PanelNavigation.TabIndex = 8;
            //
            // GuideFlyoutPanel
            //
            this.AutoScaleDimensions = new SizeF(8f, 16f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Margin = new Padding(4);
            this.Name = "GuideFlyoutPanel";
            this.Size = new Size(540, 147);
            ((ISupportInitialize)this.groupControl1).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((ISupportInitialize)this._PanelNavigation).EndInit();
            this._PanelNavigation.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
