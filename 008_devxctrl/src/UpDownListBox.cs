/*
 * Defines the event arguments, delegates, item interface and button enum for an up/down list box,
 * plus an abstract owner-draw base. The base binds once to a ListBoxControl through the internal
 * UpDownListBoxControl setter and subscribes to its DrawItem. On each draw it records the sender
 * as ListBox before calling the overridable OnDrawItem.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace devx.ctrl {
	/// <summary>
	/// Inherits Cancel from CancelEventArgs; Index and Value are fixed at construction, and only
	/// this assembly can construct it.
	/// </summary>
	public sealed class UpDownListBoxItemEventArgs : CancelEventArgs { 
		public readonly int Index;
		public readonly object Value;
		internal UpDownListBoxItemEventArgs(int index, object value) {
			Index = index;
			Value = value;
		}
	}
	public sealed class UpDownListBoxButtonEventArgs : EventArgs {
		public readonly UpDownListBoxButton Button;
		public bool Cancel;
		public IUpDownListBoxItem NewItem;
		internal UpDownListBoxButtonEventArgs(UpDownListBoxButton button) {
			Button = button;
		}
	}
	public interface IUpDownListBoxItem {
		string EditValue { get; set; }
	}
	public delegate void UpDownListBoxItemSelectionChanged(object sender, UpDownListBoxItemEventArgs e);
	public delegate void UpDownListBoxItemChanged(object sender, UpDownListBoxItemEventArgs e);
	public delegate void UpDownListBoxItemCheck(object sender, EventArgs e);
	public delegate void UpDownListBoxButtonAction(object sender, UpDownListBoxButtonEventArgs e);
	public enum UpDownListBoxButton {
		Up,
		Down,
		Add,
		Remove
	}
	public abstract class UpDownListBoxOwnerDrawBase : IDisposable {
		private bool _Disposed;
		public readonly Rectangle ImageRectangle;
		private ListBoxControl _UpDownListBoxControl;
		private BaseListBoxControl _ListBox;
		public UpDownListBoxOwnerDrawBase(Rectangle imageRectangle) {
			ImageRectangle = imageRectangle;
		}
		public void Dispose() {
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing) {
			if(!_Disposed) {
				if(disposing) {
					_UpDownListBoxControl = null;
				}
			}
			// Set even on repeat calls, so a second Dispose skips the clearing and changes
			// nothing.
			_Disposed = true;
		}
		internal ListBoxControl UpDownListBoxControl {
			get { return _UpDownListBoxControl; }
			set {
				// The first assignment wins and later sets are ignored, so DrawItem is hooked at
				// most once. The value must be non-null, because null reaches pDelegateDrawItem
				// and throws NullReferenceException.
				if(_UpDownListBoxControl != null) return;
				_UpDownListBoxControl = value;
				pDelegateDrawItem();
			}
		}
		private void pDelegateDrawItem() {
			_UpDownListBoxControl.DrawItem += delegate(object sender, ListBoxDrawItemEventArgs e) {
				// ListBox stays null until the first DrawItem; after that it holds the latest
				// sender, or null if the sender is not a BaseListBoxControl.
				_ListBox = sender as BaseListBoxControl;
				OnDrawItem(e);
			};
		}
		protected virtual void OnDrawItem(ListBoxDrawItemEventArgs e){}
		protected BaseListBoxControl ListBox {
			get { return _ListBox; }
		}
	}
}
