/*
 * Hosts an appointment-entry control inside a button panel whose OK button saves the appointment,
 * while both OK and Cancel close the containing form. The constructor builds the child control and
 * sets the button captions and tooltips. It then wires the child's events so that OK is enabled
 * only while the input is valid, and so that the child's own save request runs the same OK path.
 */
using drametro.ctrl;
using System.Windows.Forms;

namespace drametro.scheduler.desktop
{
	public class AddAppmtButtonPanel : GALVEFENButtonPanelContainer
	{
		#region Felder

		private XOAddWorkAppointment _XOAddAppointment;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion Felder

		#region Konstruktion / Destruktion / Dispose

		public AddAppmtButtonPanel()
		{
			InitializeComponent();
			pInitializeButton();
			// This must come after InitializeComponent, because _XOAddAppointment stays null until
			// the designer code creates it.
			pDelegateEvents();
		}

		private void pInitializeButton()
		{
			ChangeButtonCaption(GALVEFENButtonPanel.CmdButtonKeyOK, "Neuer Termin");
			ChangeButtonCollapsedCaption(GALVEFENButtonPanel.CmdButtonKeyOK, "Neu");
			MaximizeButtonPanel();
			ChangeButtonToolTip(GALVEFENButtonPanel.CmdButtonKeyOK, "Für die ausgewählte Person einen neuen Termin erstellen");
			ChangeButtonToolTip(GALVEFENButtonPanel.CmdButtonKeyCancel, "Schließen, ohne einen Termin zu erstellen");
		}

		private void pDelegateEvents()
		{
			// The OK button's enabled state is recomputed from IsValid after every edit.
			_XOAddAppointment.EditValueChanged += (s, e) => { ChangeButtonEnabled(GALVEFENButtonPanel.CmdButtonKeyOK, _XOAddAppointment.IsValid); };
			_XOAddAppointment.SaveAndExit += (s, e) => { OnButtonClicked(GALVEFENButtonPanel.CmdButtonKeyOK); };
		}

		/// <summary>
		/// Bereinigt alle verwendeten Ressourcen.
		/// </summary>
		/// <param name="disposing">
		/// True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion Konstruktion / Destruktion / Dispose

		#region Verhalten

		protected override void OnButtonClicked(string key)
		{
			try
			{
				//KeyCancel intern nicht nötig
				if (key == GALVEFENButtonPanel.CmdButtonKeyOK)
					pSaveChanges();
			}
			finally
			{
				// Runs in finally, so the form closes even if Save throws; that exception still
				// propagates after closing.
				pParentHide();
			}
		}

		private void pParentHide()
		{
			// Any exception thrown while closing is swallowed here.
			try
			{
				// Only the direct parent is checked, so if the panel is nested inside another
				// control, nothing closes.
				var _xForm = Parent as Form;
				_xForm?.Close();
			}
			catch
			{

			}

		}

		private void pSaveChanges()
		{
			_XOAddAppointment.Save();
		}


		#endregion Verhalten

		#region Eigenschaften
		/// <summary>
		/// Reports the child control's pop-up state unchanged.
		/// </summary>
		public bool IsPopUpOpen { get { return _XOAddAppointment.IsPopUpOpen; } }
		#endregion Eigenschaften

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this._XOAddAppointment = new drametro.scheduler.desktop.XOAddWorkAppointment();
			this.SuspendLayout();
			// 
			// _XOAddAppointment
			// 
			this._XOAddAppointment.Dock = System.Windows.Forms.DockStyle.Fill;
			this._XOAddAppointment.Location = new System.Drawing.Point(0, 0);
			this._XOAddAppointment.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._XOAddAppointment.Name = "_XOAddAppointment";
			this._XOAddAppointment.Size = new System.Drawing.Size(769, 602);
			this._XOAddAppointment.TabIndex = 1;
			// 
			// AddAppmtButtonPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._XOAddAppointment);
			this.Name = "AddAppmtButtonPanel";
			this.Size = new System.Drawing.Size(857, 602);
			this.Controls.SetChildIndex(this._XOAddAppointment, 0);
			this.ResumeLayout(false);

		}

		#endregion
	}

}
