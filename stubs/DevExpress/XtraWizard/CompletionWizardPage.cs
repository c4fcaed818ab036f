// Stand-in for DevExpress (not served by any registry): the wizard's last page; it shows Finish instead of Next.
namespace DevExpress.XtraWizard
{
    public class CompletionWizardPage : BaseWizardPage
    {
        public string ProceedText { get; set; }
        public string FinishText { get; set; }
    }
}
