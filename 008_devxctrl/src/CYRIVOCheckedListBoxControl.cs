/*
 * Wraps the DevExpress checked list box so that a check toggle only reaches OnChangeCheck while
 * allowChangeCheck is true. It also plugs in a handler whose CreateState returns a
 * CYRIVOCheckedSingleSelectState for every handler state except MultiSimpleSelect.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Handler;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraLayout.ViewInfo;
using DevExpress.XtraLayout.Painting;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Menu;
using cyrivo.helper;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.Data;
using DevExpress.XtraNavBar;
using DevExpress.Data.Extensions;

namespace devx.ctrl {
	public class CYRIVOCheckedListBoxControl : CheckedListBoxControl {
		/// <summary>
		/// Defaults to false, so toggles are dropped until code in this assembly sets it to true;
		/// it has no public setter.
		/// </summary>
		internal bool allowChangeCheck;
		public CYRIVOCheckedListBoxControl() : base() { }
		protected override ListBoxControlHandler CreateHandler() {
			return new CYRIVOCheckedListBoxControlHandler(this);
		}
		protected override void OnChangeCheck(int index) {
			if( ! allowChangeCheck ) return;
			base.OnChangeCheck(index);
		}
	}
	public class CYRIVOCheckedSingleSelectState : CheckedListBoxControlHandler.CheckedSingleSelectState {
		public CYRIVOCheckedSingleSelectState(CYRIVOCheckedListBoxControlHandler handler) : base(handler) { }
	}
	public class CYRIVOCheckedListBoxControlHandler : CheckedListBoxControlHandler {
		public CYRIVOCheckedListBoxControlHandler(CYRIVOCheckedListBoxControl control) : base(control) { }
		/// <summary>
		/// MultiSimpleSelect keeps the base state; any other state gets the derived single-select
		/// state, which adds no members of its own.
		/// </summary>
		protected override ListBoxControlState CreateState(HandlerState state) {
			if(state == HandlerState.MultiSimpleSelect)
				return base.CreateState(state);
			return new CYRIVOCheckedSingleSelectState(this);
		}
	}

}
