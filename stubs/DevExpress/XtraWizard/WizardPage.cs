// Stand-in for DevExpress (not served by any registry): an interior page of the wizard.
namespace DevExpress.XtraWizard
{
    public class WizardPage : BaseWizardPage
    {
        public string DescriptionText { get; set; }
    }
}
