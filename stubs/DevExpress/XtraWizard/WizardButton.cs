// Stand-in for DevExpress (not served by any registry): a command button of the wizard.
using DevExpress.XtraEditors;

namespace DevExpress.XtraWizard
{
    public class WizardButton : SimpleButton
    {
        public WizardButton()
        {
            AutoSize = true;
        }
    }
}
