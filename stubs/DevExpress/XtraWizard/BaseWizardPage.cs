// Stand-in for DevExpress (not served by any registry): a page of the wizard; its Allow* settings enable the buttons,
// its text is the title.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    public abstract class BaseWizardPage : Panel
    {
        bool _AllowBack = true, _AllowNext = true, _AllowFinish = true, _AllowCancel = true;

        public bool AllowBack { get { return _AllowBack; } set { _AllowBack = value; pUpdateButtons(); } }
        public bool AllowNext { get { return _AllowNext; } set { _AllowNext = value; pUpdateButtons(); } }
        public bool AllowFinish { get { return _AllowFinish; } set { _AllowFinish = value; pUpdateButtons(); } }
        public bool AllowCancel { get { return _AllowCancel; } set { _AllowCancel = value; pUpdateButtons(); } }

        /// <summary> The selected page's text is the wizard's title. </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            pUpdateButtons();
        }

        void pUpdateButtons()
        {
            var wizard = Parent as WizardControl;
            if (wizard != null && wizard.SelectedPage == this) wizard.UpdateButtons();
        }
    }
}
