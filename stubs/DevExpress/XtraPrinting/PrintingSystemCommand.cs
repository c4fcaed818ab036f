// Stand-in for DevExpress (not served by any registry): the commands of a print preview.
namespace DevExpress.XtraPrinting
{
    public enum PrintingSystemCommand
    {
        None, DocumentMap, NewDoc, Open, OpenFile, PageSetup, Watermark, File, Edit, Zoom, Parameters, Find, FillForms,
        SignDocument, SignatureSign, SignatureVerify, Print, PrintDirect, Save, SaveDirect, ShowMarginsWindow, ExecSendEMail,
        ExecChangeScaleFactor
    }
}
