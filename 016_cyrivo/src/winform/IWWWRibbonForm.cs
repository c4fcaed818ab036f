/*
 * Exposes a form's DevExpress ribbon plus its current rich edit, printable and export components.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;

namespace cyrivo.winform
{
 public interface IWWWRibbonForm
 {
  RibbonControl Ribbon{get;set;}
  RichEditControl CurrentRichEdit{get;}
  IPrintable CurrentPrintableComponent{get;}
  IPrintable CurrentExportComponent{get;}
 }
}
