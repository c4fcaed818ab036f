/*
 * Paints a strip with a horizontal gradient, left and right texts, a centered caption and two
 * arrow glyphs. A press on the left half raises Backward and a press on the right half raises
 * Forward. Each press raises its event at once and starts a 400 ms timer that keeps raising it
 * while the button is held, and mouse moves update the stored position so the repeats follow the
 * pointer across halves. Releasing the button, or moving with no button pressed, stops the timer
 * and releases capture. Most property setters call Refresh so that changes show at once.
 */
using DevExpress.XtraEditors;
using System.Drawing;
using DevExpress.Utils;


namespace devx.ctrl {
	public class ForBackwardButton : DevExpress.XtraEditors.XtraUserControl {
		private AppearanceObject _AppearanceCaption;
		/// <summary>
		/// 0 means not set, and the getter then reports 18.
		/// </summary>
		private float _FontSizeArrows = 0;
		private string _TextLeft;
		private string _TextRight;
		private string _Caption;
		private bool _VisibleArrowLeft = true;
		private bool _VisibleArrowRight = true;
		/// <summary>
		/// Last press or drag position, read by the repeat timer. Null makes the timer stop.
		/// </summary>
		private System.Windows.Forms.MouseEventArgs _MouseEventArgs;
		private System.Windows.Forms.Timer _EventTimer;
		public ForBackwardButton() {
			InitializeComponent();
			this._AppearanceCaption = new AppearanceObject();
			// Changes to the caption's font or color repaint the control right away.
			this._AppearanceCaption.Changed += delegate { this.Refresh(); };
			this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			// The layout depends on the width, so every resize repaints the whole control.
			this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
			this._EventTimer = new System.Windows.Forms.Timer();
			// Delay between repeated events while the mouse stays down, and also before the first
			// repeat.
			this._EventTimer.Interval = 400;
			this.pDelegateTimer();
		}
		[System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("Aussehen der Caption in der Mitte"), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public AppearanceObject AppearanceCaption { get { return this._AppearanceCaption; } }
		[System.ComponentModel.Category("ForBackwardButton"), System.ComponentModel.Description("Größe der Pfeilsymbole links und rechts"), System.ComponentModel.DefaultValueAttribute(18f)]
		public float FontSizeArrows {
			get { return (this._FontSizeArrows <= 0 ? 18f : this._FontSizeArrows); }
			set {
				// Zero or a negative value falls back to 18, so setting -3 stores 18.
				this._FontSizeArrows = (value <= 0 ? 18 : value);
				this.Refresh();
			}
		}
		[System.ComponentModel.Category("ForBackwardButton"), System.ComponentModel.Description("Sichtbarkeit des Pfeilymbols links"), System.ComponentModel.DefaultValueAttribute(true)]
		public bool VisibleArrowLeft {
			get { return this._VisibleArrowLeft; }
			set {
				this._VisibleArrowLeft = value;
				this.Refresh();
			}
		}
		[System.ComponentModel.Category("ForBackwardButton"), System.ComponentModel.Description("Sichtbarkeit des Pfeilymbols rechts"), System.ComponentModel.DefaultValueAttribute(true)]
		public bool VisibleArrowRight {
			get { return this._VisibleArrowRight; }
			set {
				this._VisibleArrowRight = value;
				this.Refresh();
			}
		}
		[System.ComponentModel.Category("ForBackwardButton"), System.ComponentModel.Description("Text am linken Rand")]
		public string TextLeft {
			get { return this._TextLeft; }
			set {
				this._TextLeft = value;
				this.Refresh();
			}
		}
		[System.ComponentModel.Category("ForBackwardButton"), System.ComponentModel.Description("Text am rechten Rand")]
		public string TextRight {
			get { return this._TextRight; }
			set {
				this._TextRight = value;
				this.Refresh();
			}
		}
		[System.ComponentModel.Category("ForBackwardButton"), System.ComponentModel.Description("Text in der Mitte")]
		public string Caption {
			get { return this._Caption; }
			set {
				this._Caption = value;
				this.Refresh();
			}
		}
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
			Rectangle r;
			System.Drawing.StringFormat sf;
			// The brush spans the full client area while only the clip rectangle is filled, so
			// partial repaints keep one consistent gradient.
			using (System.Drawing.Drawing2D.LinearGradientBrush myBrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, this.Appearance.BackColor, this.Appearance.BackColor2, System.Drawing.Drawing2D.LinearGradientMode.Horizontal)) {
				// Standard Verlauf:
				myBrush.InterpolationColors = new System.Drawing.Drawing2D.ColorBlend(3) { Colors = new Color[] { this.Appearance.BackColor, this.Appearance.BackColor2, this.Appearance.BackColor }, Positions = new float[] { 0, 0.5f, 1 } };
				e.Graphics.FillRectangle(myBrush, e.ClipRectangle);
			}
			// One StringFormat is reused for all texts, with only Alignment changed in between, so
			// every line stays vertically centered.
			sf = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
			sf.Alignment = System.Drawing.StringAlignment.Near;
			sf.LineAlignment = System.Drawing.StringAlignment.Center;
			using (System.Drawing.Brush myBrush = new System.Drawing.SolidBrush(this.Appearance.ForeColor)) {
				// The left text sits 5 pixels in from the left edge, and the right text sits 5
				// pixels in from the right edge.
				r = new Rectangle(ClientRectangle.Left + 5, ClientRectangle.Top, ClientRectangle.Width, ClientRectangle.Height);
				e.Graphics.DrawString(this._TextLeft, this.Appearance.Font, myBrush, r, sf);
				sf.Alignment = System.Drawing.StringAlignment.Far;
				r = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width - 5, ClientRectangle.Height);
				e.Graphics.DrawString(this._TextRight, this.Appearance.Font, myBrush, r, sf);
			}
			sf.Alignment = System.Drawing.StringAlignment.Center;
			using (System.Drawing.Brush myBrush = new System.Drawing.SolidBrush(this.AppearanceCaption.ForeColor)) {
				e.Graphics.DrawString(this._Caption, this.AppearanceCaption.Font, myBrush, ClientRectangle, sf);
			}
			// ◁ Links ▷ Rechts
			System.Drawing.Font font = new Font(new FontFamily("Symbol"), this.FontSizeArrows);
			int w = 0;
			if (this.VisibleArrowLeft) {
				if (!(string.IsNullOrEmpty(this._TextLeft))) {
					// The arrow sits 10 pixels right of the left text. Without text, or when it
					// measures 0, a seventh of the width is used instead, so on a 607-wide control
					// the glyph's box starts at 86 + 10 = 96.
					w = (int)e.Graphics.MeasureString(this._TextLeft, this.Appearance.Font).Width;
				}
				if (w == 0) {
					w = this.Width / 7;
				}
				sf.Alignment = StringAlignment.Near;
				// The box is 8 pixels shorter than the control, so the glyph centers 4 pixels
				// above the middle.
				r = new Rectangle(w + 10, 0, 100, this.Height - 8);
				using (System.Drawing.Brush myBrush = new System.Drawing.SolidBrush(Color.Black)) {
					e.Graphics.DrawString("¬", font, myBrush, r, sf);
				}
			}
			if (this.VisibleArrowRight) {
				// Reset so that the left measurement does not carry over.
				w = 0;
				if (!(string.IsNullOrEmpty(this._TextRight))) {
					w = (int)e.Graphics.MeasureString(this._TextRight, this.Appearance.Font).Width;
				}
				if (w == 0) {
					w = this.Width / 7;
				}
				sf.Alignment = StringAlignment.Far;
				// Far alignment in a box ending w + 10 pixels before the right edge mirrors the
				// left arrow.
				r = new Rectangle(0, 0, ClientRectangle.Width - w - 10, this.Height - 8);
				using (System.Drawing.Brush myBrush = new System.Drawing.SolidBrush(Color.Black)) {
					e.Graphics.DrawString("®", font, myBrush, r, sf);
				}
			}
		}
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
			base.OnMouseMove(e);
			// The cursor points toward the half that would fire: west for backward, east for
			// forward.
			if (e.X < (this.Width / 2)) {
				this.Cursor = System.Windows.Forms.Cursors.PanWest;
			} else {
				this.Cursor = System.Windows.Forms.Cursors.PanEast;
			}
			// With no button down, everything is reset as in OnMouseUp.
			if (e.Button == System.Windows.Forms.MouseButtons.None) {
				this.Capture = false;
				this._MouseEventArgs = null;
				this._EventTimer.Enabled = false;
				return;
			}
			// The position is tracked only while repeating, so a drag carries the repeat over to
			// the other half.
			if (this._EventTimer.Enabled) {
				this._MouseEventArgs = e;
			}
		}
		private void pDelegateTimer() {
			// Each tick fires again with the last stored position, or turns the timer off when
			// none is left.
			this._EventTimer.Tick += delegate { if (this._MouseEventArgs == null) { this._EventTimer.Enabled = false; } else { this.pRaiseEvent(this._MouseEventArgs); } };
		}
		#region EVENTS
		public event ForwardBackButtonHandler Forward;
		public event ForwardBackButtonHandler Backward;
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
			// Capture keeps move and up messages arriving after the pointer leaves the control.
			this.Capture = true;
			this.pRaiseEvent(e);
			this._MouseEventArgs = e;
			// The position is stored and the timer started after the first event, so the first
			// repeat comes 400 ms later.
			this._EventTimer.Enabled = true;
		}
		private void pRaiseEvent(System.Windows.Forms.MouseEventArgs e) {
			// Splits at Width / 2. On a 607-wide control, X from 303 upward goes Forward and 0 to
			// 302 goes Backward.
			if (e.X < (this.Width / 2)) {
				if (this.Backward != null) Backward();
			} else {
				if (this.Forward != null) Forward();
			}
		}
		#endregion EVENTS
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
			// Clearing the position also makes any pending tick turn the timer off.
			this._MouseEventArgs = null;
			this._EventTimer.Enabled = false;
			this.Capture = false;
			base.OnMouseUp(e);
		}
		protected override void Dispose(bool disposing) { if (disposing && (this.components != null)) { this.components.Dispose(); } base.Dispose(disposing); }
		#region Vom Designer generiert
		private System.ComponentModel.IContainer components;
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// ForBackwardButton
			// 
			this.Appearance.BackColor = System.Drawing.Color.White;
			this.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ForBackwardButton";
			this.Size = new System.Drawing.Size(607, 60);
			this.ResumeLayout(false);
		}
		#endregion Vom Designer generiert

	}
}
