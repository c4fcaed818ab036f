// Stand-in for DevExpress (not served by any registry): the wizard's buttons for the selected page, to be changed.
using System;

namespace DevExpress.XtraWizard
{
    public delegate void WizardCustomizeCommandButtonsEventHandler(object sender, CustomizeCommandButtonsEventArgs e);

    public class CustomizeCommandButtonsEventArgs : EventArgs
    {
        public CustomizeCommandButtonsEventArgs(BaseWizardPage page, WizardButton prevButton, WizardButton nextButton, WizardButton finishButton, WizardButton cancelButton)
        {
            Page = page;
            PrevButton = prevButton;
            NextButton = nextButton;
            FinishButton = finishButton;
            CancelButton = cancelButton;
        }

        public BaseWizardPage Page { get; }
        public WizardButton PrevButton { get; }
        public WizardButton NextButton { get; }
        public WizardButton FinishButton { get; }
        public WizardButton CancelButton { get; }
    }
}
