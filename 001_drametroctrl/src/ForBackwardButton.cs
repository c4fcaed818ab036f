using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace drametro.ctrl
{
    public partial class ForBackwardButton : XtraUserControl
    {
        private AppearanceObject _AppearanceCaption; // Parameter Caption Darstellung
        private float _FontSizeArrows; // Parameter FontSize Pfeilzeichen  
        private bool _VisibleArrowLeft = true; // Parameter Pfeilzeichen links sichtbar?  
        private bool _VisibleArrowRight = true; // Parameter Pfeilzeichen rechts sichtbar? 
        private string _TextLeft; // Parameter Text links 
        private string _TextRight; // Parameter Text rechts 
        private string _Caption; // Parameter Text in der Mitte = Caption 
        private Timer _EventTimer; // beim Halten von links oder rechts soll dieser Timer laufen und diese Position in diesen Intervallen  
        MouseEventArgs _MouseEventArgs = null; // so haben der Timer und die Mause Funktionen Zugriff auf die Maus-Parameter 


        #region Designer

        /// <summary>
        /// Pressing the left half raises Backward and the right half raises Forward; holding the
        /// button repeats the event on each timer interval.
        /// </summary>
        public ForBackwardButton()
        {
            InitializeComponent();

            _AppearanceCaption = new AppearanceObject();
            // Any change to the caption font or colour repaints at once.
            _AppearanceCaption.Changed += (s, e) =>
            {
                this.Refresh();
            };

            // wird zur verbesserung des Flackerns empfohlen

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // ResizeRedraw is needed because the drawing depends on Width, through the half split
            // and the arrow fallback offset.
            SetStyle(ControlStyles.ResizeRedraw, true);

            // Event Timer einrichten
            _EventTimer = new Timer();
            // 400 ms between repeats while held. Holding for 2 seconds gives one event at mouse
            // down plus about five timer events.
            _EventTimer.Interval = 400;
            // Methode, die immer dann ausgeführt wird, wenn im Timer Intervalle abgearbeitet werden 
            pDelegateTimer();
        }

        #endregion

        #region Eigenschaften



        /// <summary>
        /// Textvorgabe Caption
        /// </summary>
        [Category("Appearance")]
        [Description("Aussehen der Caption in der Mitte")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject AppearanceCaption
        {
            get { return _AppearanceCaption; }
        }

        /// <summary>
        /// FontSize der Pfeilzeichen
        /// </summary>
        [Category("ForBackwardButton")]
        [Description("Größe der Pfeilsymbole links und rechts")]
        [DefaultValue(18f)]
        public float FontSizeArrows
        {
            // Zero or negative falls back to 18 points on both read and write, so the Font built
            // in OnPaint never gets a non-positive size.
            get { return _FontSizeArrows <= 0 ? 18 : _FontSizeArrows; }
            set { _FontSizeArrows = value <= 0 ? 18 : value; Refresh(); }
        }
        /// <summary>
        /// Pfeilzeichen links sichtbar ? 
        /// </summary>
        [Category("ForBackwardButton")]
        [Description("Sichtbarkeit des Pfeilymbols links")]
        [DefaultValue(true)]
        public bool VisibleArrowLeft
        {
            get { return _VisibleArrowLeft; }
            set { _VisibleArrowLeft = value; Refresh(); }
        }

        /// <summary>
        /// Pfeilzeichen rechts sichtbar ? 
        /// </summary>
        [Category("ForBackwardButton")]
        [Description("Sichtbarkeit des Pfeilymbols rechts")]
        [DefaultValue(true)]
        public bool VisibleArrowRight
        {
            get { return _VisibleArrowRight; }
            set { _VisibleArrowRight = value; Refresh(); }
        }

        /// <summary>
        /// Text links
        /// </summary>
        [Category("ForBackwardButton")]
        [Description("Text am linken Rand")]
        public string TextLeft
        {
            get { return _TextLeft; }
            set { _TextLeft = value; Refresh(); }
        }

        /// <summary>
        /// Text rechts
        /// </summary>
        [Category("ForBackwardButton")]
        [Description("Text am rechten Rand")]
        public string TextRight
        {
            get { return _TextRight; }
            set { _TextRight = value; Refresh(); }
        }

        /// <summary>
        /// Text Mitte
        /// </summary>
        [Category("ForBackwardButton")]
        [Description("Text in der Mitte")]
        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; Refresh(); }
        }





        #endregion

        #region Eigenschaften Paint

        /// <summary>
        /// Caption, TextLeft und TextRight zeichnen inclusive Pfeilzeichen
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Hintergrundfarble in mittlerw versteckt ... wird jetzt zweistufig dargestellt 
            using (LinearGradientBrush brush =
                        new LinearGradientBrush(ClientRectangle,
                                                Appearance.BackColor, Appearance.BackColor2,
                                                LinearGradientMode.Horizontal))
            {
                // Three stops: BackColor at both edges and BackColor2 at the midpoint, so the
                // background fades toward the centre and back.
                ColorBlend cb = new ColorBlend(3);
                cb.Colors = new Color[] { Appearance.BackColor, Appearance.BackColor2, Appearance.BackColor };
                cb.Positions = new float[] { 0.0f, 0.5f, 1.0f };
                brush.InterpolationColors = cb;

                e.Graphics.FillRectangle(brush, e.ClipRectangle);
            }

            // Layout für TextLeft / Caption / TextRight festlegen 
            StringFormat drawFormat = new StringFormat(StringFormat.GenericTypographic);
            drawFormat.Alignment = StringAlignment.Near;
            drawFormat.LineAlignment = StringAlignment.Center;

            Rectangle normalRect;

            // Zeichnen des Textes im Bereich der TextLeft/Caption/TextRight 
            using (SolidBrush brush = new SolidBrush(Appearance.ForeColor))
            {
                // The left text starts 5 px in from the left edge, and the right text rectangle
                // below ends 5 px short of the right edge.
                normalRect = new Rectangle(ClientRectangle.Left + 5, ClientRectangle.Top,
                                                     ClientRectangle.Width, ClientRectangle.Height);
                e.Graphics.DrawString(_TextLeft, Appearance.Font, brush, normalRect, drawFormat);

                // drawFormat is shared by all strings; Alignment is reset before each draw, and
                // LineAlignment stays Center throughout.
                drawFormat.Alignment = StringAlignment.Far;
                normalRect = new Rectangle(ClientRectangle.Left, ClientRectangle.Top,
                                                     ClientRectangle.Width - 5, ClientRectangle.Height);

                e.Graphics.DrawString(_TextRight, Appearance.Font, brush, normalRect, drawFormat);
            }

            // Caption neu ausrichten damit es zentriert ist 
            drawFormat.Alignment = StringAlignment.Center;
            using (SolidBrush brush = new SolidBrush(AppearanceCaption.ForeColor))
            {
                e.Graphics.DrawString(_Caption, AppearanceCaption.Font, brush, ClientRectangle, drawFormat);
            }

            // Symbol font for the arrow glyphs, sized by FontSizeArrows.
            Font font = new Font(new FontFamily("Symbol"), FontSizeArrows);
            int pos = 0;

            // Pfeilzeichen links zeichnen 
            if (VisibleArrowLeft)
            {
                if (!String.IsNullOrEmpty(_TextLeft))
                {
                    // The left arrow sits 10 px past the measured width of the left text. Without
                    // text, Width/7 is used: at 607 px that gives 86, so the arrow starts at x 96.
                    pos = (int)e.Graphics.MeasureString(_TextLeft, Appearance.Font).Width;
                }
                if (pos == 0)
                    pos = Width / 7;

                drawFormat.Alignment = StringAlignment.Near;
                // Because the line alignment is centred, a height of Height-8 lifts the glyph 4 px
                // above the vertical middle. The 100 px width is the space given to the glyph.
                normalRect = new Rectangle(pos + 10, 0, 100, this.Height - 8);
                using (SolidBrush brush = new SolidBrush(Color.Black))
                {
                    e.Graphics.DrawString("¬", font, brush, normalRect, drawFormat);
                }
            }
            // Pfeilzeichen rechts zeichnen 
            if (VisibleArrowRight)
            {
                // Reset so the left text width is not carried into the right arrow position.
                pos = 0;
                if (!String.IsNullOrEmpty(_TextRight))
                {
                    pos = (int)e.Graphics.MeasureString(_TextRight, Appearance.Font).Width;
                }
                if (pos == 0)
                    pos = Width / 7;
                drawFormat.Alignment = StringAlignment.Far;
                // Far-aligned in a rectangle that ends pos+10 px before the right edge, mirroring
                // the left arrow.
                normalRect = new Rectangle(0, 0, ClientRectangle.Width - pos - 10, this.Height - 8);
                using (SolidBrush brush = new SolidBrush(Color.Black))
                {
                    e.Graphics.DrawString("®", font, brush, normalRect, drawFormat);
                }
            }
        }


        #endregion

        #region Maustracking 

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Position im linken Halb der Control oder rechten Hälfte
            if (e.X < this.Width / 2)
                Cursor = System.Windows.Forms.Cursors.PanWest;
            else
                Cursor = System.Windows.Forms.Cursors.PanEast;

            // da MouseMvoe auch bei mouse_CursorUp durchlaufen wird, den Tiemr in der vorhandenen Mausposition abschalten 
            if (e.Button == System.Windows.Forms.MouseButtons.None)
            {
                // A move with no button down means the release never reached OnMouseUp here, so
                // capture, stored args and timer are all cleared. While a button is held, each
                // move replaces the stored position for the next tick.
                Capture = false;
                _MouseEventArgs = null;
                _EventTimer.Enabled = false;
            }
            else
                // ist der Maustimer eingeschaltet, dann Mausposition (wird im Event des Timers bearbeitet)
                if (_EventTimer.Enabled)
                _MouseEventArgs = e;
        }

        /// <summary>
        /// ist der Timer eingeschaltet, dann muss je Intervall diese Methode aufgerufen werden,
        /// die den Event auslöst
        /// </summary>
        private void pDelegateTimer()
        {
            // Each tick repeats the event for the last known mouse position, so dragging across
            // the middle while the button is held switches between Backward and Forward. A null
            // position stops the timer instead.
            _EventTimer.Tick += (s, e) =>
            {
                // es kann auch mal sein, dass die linke bzw. rechte Maustaste zwischendurch losgelasen wird
                // dann zurücksetzen
                if (_MouseEventArgs == null)
                {
                    _EventTimer.Enabled = false;
                }
                else
                    pRaiseEvent(_MouseEventArgs);
            };
        }


        public event ForwardBackButtonHandler Forward;

        public event ForwardBackButtonHandler Backward;

        /// <summary>
        /// Capture keeps mouse events coming here when the pointer leaves the control, so a release
        /// outside still stops the repeat. The first event fires immediately; the timer only adds
        /// the repeats.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Capture = true;
            pRaiseEvent(e);
            _MouseEventArgs = e;
            _EventTimer.Enabled = true;
        }

        /// <summary>
        /// Raises exactly one event per call, using the same split as the cursor. For a 607 px
        /// width, x below 303 is Backward and x of 303 or more is Forward. With no subscriber,
        /// nothing happens.
        /// </summary>
        private void pRaiseEvent(MouseEventArgs e)
        {
            // Position im Halb der linken Control oder rechten Hälfte
            if (e.X < this.Width / 2)
            {
                if (Backward != null)
                    Backward();
            }
            else
            if (Forward != null)
                Forward();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _MouseEventArgs = null;
            _EventTimer.Enabled = false;
            Capture = false;
            base.OnMouseUp(e);
        }

        #endregion
    }
}
