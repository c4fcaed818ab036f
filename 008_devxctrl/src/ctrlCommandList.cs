/*
 * Shows each command of a CommandList as a wrapped label with a 32x32 state icon, stacked from the
 * top. Assigning a list unhooks the previous one and disposes its labels. It then builds new
 * labels and subscribes to CommandListExecuting, whose state changes swap the icon, the color and
 * sometimes the text of the matching label.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using cyrivo.helper.list;
using System.Drawing;

namespace devx.ctrl {
	public class ctrlCommandList : XtraUserControl {
		private CommandList _CommandList;
		private LabelControl[] _LabelArray;
		public ctrlCommandList() {
			InitializeComponent();
			pInitializeImageList();
		}
		#region Bildchen Stuff
		private void pInitializeImageList() {
			// The five names are the keys that pSetImageIndex later looks up in the collection.
			new cyrivo.app.local.ImageListLoader32x32(new List<string>() { "Delete", "This", "OK", "Undo", "3Points" }, this.ImageCollection32x32);
		}
		#endregion Bildchen Stuff
		public CommandList CommandList {
			get { return this._CommandList; }
			set {
				// Reassigning the same list is a no-op, so the labels are not rebuilt.
				if (this._CommandList == value) { return; }
				if (this._CommandList != null) {
					this._CommandList.CommandListExecuting -= CommandList_CommandListExecuting;
					if (this._LabelArray != null) {
						foreach (LabelControl label in this._LabelArray) { label.Dispose(); }
					}
					this._LabelArray = null;
				}
				this._CommandList = value;
				if (this._CommandList == null) { return; }
				this._CommandList.CommandListExecuting += CommandList_CommandListExecuting;
				this.pCreateEditors();
			}
		}
		private void pCreateEditors() {
			// One label per command, the first 5 pixels from the top and each next one its height
			// plus 15 below. Labels sit 10 pixels from the left and are 20 pixels narrower than
			// the control, so 274 wide on a 294-wide control. All of them start in the Idle state.
			this._LabelArray = new LabelControl[this._CommandList.Count];
			int top = 5;
			for (int i = 0; i < this._CommandList.Count; i++) {
				this._LabelArray[i] = new LabelControl();
				this._LabelArray[i].Font = this.Font;
				this._LabelArray[i].Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
				this._LabelArray[i].Text = this._CommandList[i].Description;
				this._LabelArray[i].Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this._LabelArray[i].ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
				this._LabelArray[i].Appearance.ImageList = this.ImageCollection32x32;
				this.pSetImageIndex(this._LabelArray[i], i, CommanderState.Idle);
				this._LabelArray[i].Parent = this;
				this._LabelArray[i].Top = top;
				this._LabelArray[i].Left = 10;
				top += this._LabelArray[i].Height + 15;
				this._LabelArray[i].Width = this.Width - 20;
			}
		}
		/// <summary>
		/// Index is 1-based here, so Index 1 updates the first label.
		/// </summary>
		private void CommandList_CommandListExecuting(CommandListEventArgs e) { pSetImageIndex(this._LabelArray[e.Index - 1], e.Index - 1, e.State); }
		private void pSetImageIndex(LabelControl label, int index, CommanderState state) {
			// Blocked and Succeeded replace the text with the command's error or success text.
			// Working, Undone and Idle keep the text, so a label shows the last text that was set.
			// Idle and unknown states leave the color unchanged.
			switch (state) {
				case CommanderState.Blocked:
					label.Text = this._CommandList[index].ErrorText;
					label.Appearance.ImageIndex = ImageCollection32x32.Images.IndexOf("Delete");
					label.Appearance.ForeColor = Color.Gray;
					break;
				case CommanderState.Working:
					label.Appearance.ImageIndex = ImageCollection32x32.Images.IndexOf("This");
					label.Appearance.ForeColor = Color.Red;
					break;
				case CommanderState.Succeeded:
					label.Text = this._CommandList[index].SuccedText;
					label.Appearance.ImageIndex = ImageCollection32x32.Images.IndexOf("OK");
					label.Appearance.ForeColor = Color.Green;
					break;
				case CommanderState.Undone:
					label.Appearance.ImageIndex = ImageCollection32x32.Images.IndexOf("Undo");
					label.Appearance.ForeColor = Color.Gray;
					break;
				case CommanderState.Idle:
				default:
					label.Appearance.ImageIndex = ImageCollection32x32.Images.IndexOf("3Points");
					break;
			}
			// Repaints right away instead of waiting for the next paint cycle.
			label.Refresh();
		}
		#region Vom Designer generiert
		private System.ComponentModel.IContainer components;
		private DevExpress.Utils.ImageCollection ImageCollection32x32;
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlCommandList));
			this.ImageCollection32x32 = new DevExpress.Utils.ImageCollection(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ImageCollection32x32)).BeginInit();
			this.SuspendLayout();
			// 
			// ImageCollection32x32
			// 
			this.ImageCollection32x32.ImageSize = new System.Drawing.Size(32, 32);
			this.ImageCollection32x32.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ImageCollection32x32.ImageStream")));
			// 
			// ctrlCommandList
			// 
			this.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ctrlCommandList";
			this.Size = new System.Drawing.Size(294, 274);
			((System.ComponentModel.ISupportInitialize)(this.ImageCollection32x32)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion Vom Designer generiert
	}
}
