/*
 * Declares the CellPosition enum with explicit values 0 to 2 and the IRTFToolBarClient contract.
 * Through that contract ICmdRTFGridUIState objects are registered and unregistered, and UpdateUI
 * is a separate refresh call.
 */
using System.Windows.Forms;
using DevExpress;
using DevExpress.Utils;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.Printing.Preview;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.Utils.Commands;
using DevExpress.XtraRichEdit.Export;
using DevExpress.LookAndFeel;
using cyrivo.helper;
using cyrivo.fso;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraBars.Ribbon;
using MessageBox=System.Windows.Forms.MessageBox;

namespace devx.ctrl {
	public enum CellPosition {
		Left = 0,
		Middle = 1,
		Right = 2
	}
	public interface IRTFToolBarClient {
		void RegisterUpdateUICmd(ICmdRTFGridUIState cmdUIState);
		void UpdateUI();
		void UnRegisterUpdateUICmd(ICmdRTFGridUIState cmdUIState);

	}
}
