/*
 * Declares delegate signatures for focus, command panel button, extern list, forward/back and
 * selection-changing events, plus the DefaultButton enum.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using cyrivo.helper;
using DevExpress.XtraEditors;
using DevExpress.Data;
using DevExpress.Utils.Menu;
using System.Drawing.Drawing2D;

namespace devx.ctrl {
	public delegate void FocusChangedEventHandler(object sender, FocusChangedEventArgs e);

	public delegate void CmdPanelBtnClicked(string key);

	/// <summary>
	/// Internal, so only code in this assembly can declare or expose handlers of this type.
	/// </summary>
	internal delegate void DefaultCmdClicked(string key);

	public delegate void ExternListCreatedEventHandler(ExternListCreatedEventArgs e);

	public delegate void ExternListSearchColumnValuesEventHandler(ExternListSearchColumnValuesEventArgs e);

	/// <summary>
	/// Values are explicit and skip 2 to 5, so an int in that range cast to DefaultButton gives an
	/// unnamed value.
	/// </summary>
	public enum DefaultButton {
		Ok = 0,
		Cancel = 1,
		Yes = 6,
		No = 7
	}

	public delegate void ForwardBackButtonHandler();

	public delegate void SelectedIndexChanging(object sender, CYRIVOListBoxSelectionChangingEventArgs e);
}
