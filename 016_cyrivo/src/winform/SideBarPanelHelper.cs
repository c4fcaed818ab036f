using DevExpress.XtraBars.Docking;
using System;
using System.Windows.Forms;
using cyrivo.app.core;
using cyrivo.xo;
using cyrivo.xpo;


namespace cyrivo.winform
{
	internal class SideBarPanelHelper : IDisposable
	{
		#region Fields

		CtorBook _CtorBook;
		DockManager _DockManager;
		DockPanel _Panel;
		bool _IsPanelWithoutLayout;
		bool _Disposed;
		string _XOTypeName;

		#endregion

		#region Constructor

		/// <summary>
		/// Locate the panel from the dockmanager.
		/// </summary>
		/// <param name="dockManager">The DockManager</param>
		/// <param name="xoTypeName">The name of the panel.</param>
		/// <param name="owner">The owning book.</param>
		internal SideBarPanelHelper(DockManager dockManager, string xoTypeName, CtorBook owner)
		{
			_CtorBook = owner;
			_DockManager = dockManager;
			_XOTypeName = xoTypeName;
			pFindOrCreatePanel();
			pSetPanelDefaultProperties();
		}

		#endregion

		#region Panel initialization

		void pFindOrCreatePanel()
		{
			_Panel = _DockManager.Panels[_XOTypeName];
			if (_Panel == null)
			{
				_Panel = _DockManager.AddPanel(DockingStyle.Left);
				// A panel not found by name is new, so the first extension loaded decides its
				// docking and visibility.
				_IsPanelWithoutLayout = true;
			}
		}

		void pPerformPanelWithoutLayout(IExtension myXO)
		{
			//some panels are present w/o layout (as they are not in the last layout file)
			//therefore we must get it dockt or set the visibility
			if (_IsPanelWithoutLayout)
			{
				//right now no invidual panels supported.
				//dock is followed by a setting back of the visibility
				_Panel.Dock = myXO.PreferredStyle.DockingStyle;
				_Panel.Visibility = myXO.PreferredStyle.DockVisibility;
				// Cleared so only the first extension loaded applies its preferred style.
				_IsPanelWithoutLayout = false;
			}
		}

		void pSetPanelDefaultProperties()
		{
			// The lookup in pFindOrCreatePanel matches on this name.
			_Panel.Name = _XOTypeName;

			_Panel.Options.AllowDockFill = true;
			_Panel.Options.FloatOnDblClick = true;
			_Panel.Options.ShowCloseButton = false;
			// A panel switched to auto-hide is collapsed at once instead of being left slid out.
			_Panel.VisibilityChanged += (s, e) => { if (e.Visibility == DockVisibility.AutoHide) e.Panel.HideImmediately(); };

			_Panel.TabsScroll = true;
		}



		#endregion

		#region IDisposable implementation

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!_Disposed)
			{
				try
				{
					if (_Panel.ControlContainer != null)
					{
						// Walks backwards because pDisposeAndRemoveXO removes extensions from this
						// collection, so a forward walk would skip the control after each removed
						// one.
						for (int i = _Panel.ControlContainer.Controls.Count - 1; i >= 0; i--)
						{
							pDisposeAndRemoveXO(_Panel.ControlContainer.Controls[i]);
						}
					}
					_Panel = null;
					_DockManager = null;
				}
				finally
				{
					_Disposed = true;
				}
			}
		}

		void pDisposeAndRemoveXO(Control ctrl)
		{
			ctrl.Visible = false;
			IExtension xo;
			// A control that is not an IExtension is only hidden and stays in the container.
			if ((xo = ctrl as IExtension) == null)
				return;
			xo.ExtensionChanged -= pXO_ExtensionChanged;
			xo.Dispose();
			_Panel.ControlContainer.Controls.Remove(ctrl);
		}

		#endregion

		#region Properties

		public string XOTypeName
		{
			get { return _XOTypeName; }
		}

		public DockPanel DockPanel
		{
			get { return _Panel; }

		}

		#endregion

		#region Public clients

		/// <summary>
		/// Loads the extension
		/// </summary>
		/// <param name="oid"></param>
		/// <returns></returns>
		internal IExtension CreateExtension(int oid)
		{
			AppMsgGetBookSession msg = new AppMsgGetBookSession(_CtorBook.BookName, oid);
			AppMsgDirektor.App.DistributeThisMsg(msg);

			var itemXO = app.Factory.App.NewXO(_XOTypeName, new CtorXPO(oid, msg.Session), _CtorBook);
			itemXO.ExtensionChanged += pXO_ExtensionChanged;

			//next is totally winform logic, but we don't want to do this befor the Xo was created: due to the static XtraUserControlFty.

			Control itemControl = (Control)itemXO.Control;
			// Every control in the container needs an int Tag holding its oid, because all lookups
			// below cast Tag to int.
			itemControl.Tag = oid;
			itemControl.Visible = false;
			// Added hidden; it shows only after MakeExtensionVisible is called with its oid.
			_Panel.ControlContainer.Controls.Add(itemControl);
			itemControl.Dock = DockStyle.Fill;

			pPerformPanelWithoutLayout(itemXO);
			return itemXO;
		}

		/// <summary>
		/// Makes the control with the given oid visible and hides the others
		/// </summary>
		/// <param name="oid">The control with the according oid is made visible.</param>
		internal void MakeExtensionVisible(int oid)
		{
			foreach (Control ctrl in _Panel.ControlContainer.Controls)
			{
				if ((int)ctrl.Tag == oid)
				{
					ctrl.Visible = true;
					_Panel.Text = (ctrl as IExtension).Caption;
					break;
				}
			}
			// If no control has this oid, all are hidden and the caption is left unchanged.
			foreach (Control ctrl in _Panel.ControlContainer.Controls)
			{
				if ((int)ctrl.Tag != oid)
				{
					ctrl.Visible = false;
				}
			}
		}

		public void UnLoadExtensionByOid(int oid)
		{
			for (int i = 0; i < _Panel.ControlContainer.Controls.Count; i++)
			{
				Control ctrl = _Panel.ControlContainer.Controls[i];
				if ((int)ctrl.Tag == oid)
				{
					pDisposeAndRemoveXO(ctrl);
					return;
				}
			}
		}


		void pXO_ExtensionChanged(object sender, ExtensionChangedEventArgs e)
		{
			// Every loaded extension is wired here, so a hidden one can change the caption too.
			_Panel.Text = e.Caption;
			_Panel.Hint = e.Hint;
			_Panel.ImageIndex = e.ImageIndex;
		}
		internal bool CancelDeActivateExtension(int oid)
		{
			foreach (Control ctrl in _Panel.ControlContainer.Controls)
			{
				if ((int)ctrl.Tag == oid)
				{

					// True only when the extension vetoes; an unknown oid counts as not cancelled.
					if (!(ctrl as IExtension).CancelDeActivate()) break;
					return true;
				}
			}
			return false;
		}

		internal bool CancelCloseExtension(int oid)
		{
			foreach (Control ctrl in _Panel.ControlContainer.Controls)
			{
				if ((int)ctrl.Tag == oid)
				{

					if (!(ctrl as IExtension).CancelClose()) break;
					return true;
				}
			}
			return false;
		}

		internal bool Save(int oid)
		{
			bool errorOccured = false;
			foreach (Control ctrl in _Panel.ControlContainer.Controls)
			{
				if ((int)ctrl.Tag == oid)
				{
					// An unknown oid also counts as a successful save.
					if ((ctrl as IExtension).Save()) break;
					errorOccured = true;
					break;
				}
			}
			//if allowed from the xo to the save (e.g return of form.DialogResult of batch dialog is not cancel)
			if (errorOccured) return false;

			return true;
		}

		#endregion

		#region Object Comparer

		public override bool Equals(object obj)
		{
			return Equals(obj as SideBarPanelHelper);
		}

		public bool Equals(SideBarPanelHelper obj)
		{
			if (obj == null) return false;

			// Two helpers are equal whenever their type names match, whatever panel they hold.
			return _XOTypeName.Equals(obj.XOTypeName);
		}

		public override int GetHashCode()
		{
			return _XOTypeName.GetHashCode();
		}

		public override string ToString()
		{
			return _XOTypeName;
		}

		#endregion

	}


}
