// Stand-in for DevExpress (not served by any registry): a wizard: one page at a time (the selected page) with its title
// above and Back / Next / Finish / Cancel below; every page change goes through SelectedPageChanging.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraWizard
{
    public class WizardControl : Control, ISupportInitialize
    {
        readonly Label _Title = new Label { Dock = DockStyle.Top, Height = 48, Padding = new Padding(12, 12, 0, 0), Font = new Font(SystemFonts.DefaultFont.FontFamily, 14f) };
        readonly FlowLayoutPanel _ButtonBar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 44, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
        readonly WizardButton _PrevButton = new WizardButton { Text = "< Back" };
        readonly WizardButton _NextButton = new WizardButton { Text = "Next >" };
        readonly WizardButton _FinishButton = new WizardButton { Text = "Finish" };
        readonly WizardButton _CancelButton = new WizardButton { Text = "Cancel" };
        BaseWizardPage _SelectedPage;

        public WizardControl()
        {
            _ButtonBar.Controls.AddRange(new Control[] { _CancelButton, _FinishButton, _NextButton, _PrevButton });
            Controls.Add(_ButtonBar);
            Controls.Add(_Title);
            _PrevButton.Click += (s, e) => pStep(-1, Direction.Backward);
            _NextButton.Click += (s, e) => pStep(1, Direction.Forward);
            // Finish closes the form with OK at once here. DevExpress first raises FinishClick,
            // which may cancel.
            _FinishButton.Click += (s, e) => pCloseForm(DialogResult.OK);
            _CancelButton.Click += (s, e) =>
            {
                var args = new CancelEventArgs();
                CancelClick?.Invoke(this, args);
                if (!args.Cancel) pCloseForm(DialogResult.Cancel);
            };
        }

        /// <summary> The pages in the order Next and Back walk through. </summary>
        public List<BaseWizardPage> Pages { get; } = new List<BaseWizardPage>();

        /// <summary>
        /// Appearance and WizardStyle are only stored in this stub. DevExpress draws the wizard
        /// after them, for example as Wizard97 or Aero.
        /// </summary>
        public WizardAppearanceCollection Appearance { get; } = new WizardAppearanceCollection();

        public string PreviousText { get { return _PrevButton.Text; } set { _PrevButton.Text = value; } }
        public string NextText { get { return _NextButton.Text; } set { _NextButton.Text = value; } }
        public string FinishText { get { return _FinishButton.Text; } set { _FinishButton.Text = value; } }
        public string CancelText { get { return _CancelButton.Text; } set { _CancelButton.Text = value; } }
        /// <summary>
        /// Both flags are ignored here. DevExpress uses them to make the wizard's buttons answer
        /// Enter and Esc as the form's accept and cancel buttons.
        /// </summary>
        public bool UseAcceptButton { get; set; } = true;
        public bool UseCancelButton { get; set; } = true;
        public WizardStyle WizardStyle { get; set; }

        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event WizardCustomizeCommandButtonsEventHandler CustomizeCommandButtons;
        /// <summary> Cancel pressed; unless cancelled the form closes. </summary>
        public event CancelEventHandler CancelClick;

        /// <summary> The first page until another is selected. Setting it raises SelectedPageChanging (which may cancel
        /// or redirect) and SelectedPageChanged. </summary>
        public BaseWizardPage SelectedPage
        {
            get { return _SelectedPage ?? (Pages.Count > 0 ? Pages[0] : null); }
            set
            {
                if (value == SelectedPage) return;
                pChangePage(value, Pages.IndexOf(value) < Pages.IndexOf(SelectedPage) ? Direction.Backward : Direction.Forward);
            }
        }

        void pStep(int step, Direction direction)
        {
            int index = Pages.IndexOf(SelectedPage) + step;
            if (index >= 0 && index < Pages.Count) pChangePage(Pages[index], direction);
        }

        void pChangePage(BaseWizardPage page, Direction direction)
        {
            BaseWizardPage prev = SelectedPage;
            var changing = new WizardPageChangingEventArgs(prev, page, direction);
            SelectedPageChanging?.Invoke(this, changing);
            if (changing.Cancel || changing.Page == null) return;
            _SelectedPage = changing.Page;
            pShowSelectedPage();
            SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(prev, _SelectedPage, direction));
        }

        void pShowSelectedPage()
        {
            foreach (BaseWizardPage page in Pages) page.Visible = page == SelectedPage;
            UpdateButtons();
        }

        /// <summary> Buttons after the selected page's Allow* settings, then as CustomizeCommandButtons wants them. </summary>
        internal void UpdateButtons()
        {
            BaseWizardPage page = SelectedPage;
            if (page == null) return;
            // Only the page's Text is shown here. A WizardPage's DescriptionText, which DevExpress
            // shows under the title, is never displayed.
            _Title.Text = page.Text?.Trim();
            bool completion = page is CompletionWizardPage;
            _PrevButton.Visible = true;
            _PrevButton.Enabled = page.AllowBack && Pages.IndexOf(page) > 0;
            _NextButton.Visible = !completion;
            _NextButton.Enabled = page.AllowNext && Pages.IndexOf(page) < Pages.Count - 1;
            _FinishButton.Visible = completion;
            _FinishButton.Enabled = page.AllowFinish;
            _CancelButton.Visible = true;
            _CancelButton.Enabled = page.AllowCancel;
            CustomizeCommandButtons?.Invoke(this, new CustomizeCommandButtonsEventArgs(page, _PrevButton, _NextButton, _FinishButton, _CancelButton));
        }

        void pCloseForm(DialogResult result)
        {
            Form form = FindForm();
            if (form == null) return;
            form.DialogResult = result;
            form.Close();
        }

        /// <summary> A page fills the space between title and buttons; only the selected one is visible. </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            var page = e.Control as BaseWizardPage;
            if (page == null) return;
            page.Dock = DockStyle.Fill;
            page.BringToFront();
            page.Visible = page == SelectedPage;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            pShowSelectedPage();
        }
    }

    public enum WizardStyle
    {
        Wizard97,
        WizardAero
    }

    public class WizardAppearanceCollection
    {
        public AppearanceObject AeroWizardTitle { get; } = new AppearanceObject();
        public AppearanceObject ExteriorPage { get; } = new AppearanceObject();
        public AppearanceObject Page { get; } = new AppearanceObject();
        public AppearanceObject PageTitle { get; } = new AppearanceObject();
    }
}
