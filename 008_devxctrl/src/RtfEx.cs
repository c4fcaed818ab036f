/*
 * Declares UIStateExecute and ICmdRTFGridUIState, which extends the DevExpress ICommandUIState
 * with a RichEditCommandId and an Execute event typed with UIStateExecuteEventArgs.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.Utils.Commands;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraRichEdit.Boxes;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Export.Rtf;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using System.Reflection.Emit;
using DevExpress.XtraEditors.ViewInfo;
using Validator;
using DevExpress.XtraRichEdit.Layout.Engine;
using DevExpress.XtraRichEdit.Model;

namespace devx.ctrl {
	public delegate void UIStateExecute(object sender, UIStateExecuteEventArgs e);

	/// <summary>
	/// Implementers must also provide the ICommandUIState members Enabled, Checked, Visible and
	/// EditValue.
	/// </summary>
	public interface ICmdRTFGridUIState : DevExpress.Utils.Commands.ICommandUIState { 
		RichEditCommandId RichEditCommandId { get; }
		event UIStateExecute Execute;
	}
}
