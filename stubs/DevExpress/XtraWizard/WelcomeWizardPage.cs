// Stand-in for DevExpress (not served by any registry): the wizard's first page.
namespace DevExpress.XtraWizard
{
    public class WelcomeWizardPage : BaseWizardPage
    {
        public string ProceedText { get; set; }
    }
}
