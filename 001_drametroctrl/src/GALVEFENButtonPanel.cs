/*
 * Builds a vertical command bar whose buttons are stacked upward from the bottom edge in creation
 * order, so the OK and Cancel buttons made in the constructor always sit lowest. Each button's
 * settings live in a private CmdButton record. The Change methods update that record, and pApply
 * copies text and image onto the SimpleButton according to the collapsed state. pCmdTakeYourPlaces
 * redoes the layout on every resize, height change, visibility change and new button. A click is
 * traced back to its record through the button's Name, which equals its key.
 */
namespace drametro.ctrl
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Befehlsleiste (rechts im GALVEFENButtonPanelContainer): Buttons von unten nach oben in der Reihenfolge des
    /// Anlegens, OK und Cancel sind immer da. Minimize klappt die Leiste schmal (Kurztext bzw. nur Bild), Maximize
    /// wieder breit. Ein Klick auf einen sichtbaren Button meldet seinen Schlüssel an CmdPanelBtnClicked.
    /// </summary>
    public class GALVEFENButtonPanel : PanelControl
    {
        /// <summary> Schlüssel der Standard-Buttons; AddButton weist sie zurück </summary>
        public static string CmdButtonKeyOK = "OK";
        public static string CmdButtonKeyCancel = "Cancel";

        /// <summary>
        /// Gap in pixels between the panel edges and the buttons; the layout subtracts it twice
        /// from the width, once for each side.
        /// </summary>
        private const int _DistanceFromBorder = 8;
        private const int _DistanceBetweenCmdButton = 8;
        /// <summary>
        /// Panel width set by Minimize; after the two 8 px margins, each button is 32 px wide while
        /// collapsed.
        /// </summary>
        private const int _CollapsedWidth = 48;

        /// <summary>
        /// A single delegate field that receives the clicked button's key; while it is null, clicks
        /// are not reported.
        /// </summary>
        public CmdPanelBtnClicked CmdPanelBtnClicked;

        private readonly List<CmdButton> _CmdButtons = new List<CmdButton>();
        private ToolTipController _ToolTipController;
        private int _CmdButtonHeight = 32;
        private bool _Collapsed = false;
        /// <summary>
        /// Width and minimum size saved by Minimize and restored by Maximize; they only hold
        /// meaningful values after a Minimize.
        /// </summary>
        private int _ExpandedWidth;
        private Size _ExpandedMinimumSize;

        public GALVEFENButtonPanel()
        {
            // OK is created first, so it gets TabIndex 0 and the lowest slot; Cancel gets TabIndex
            // 1 and sits directly above it.
            pCreateCmdButton(CmdButtonKeyOK, "&Schließen");
            pCreateCmdButton(CmdButtonKeyCancel, "&Abbrechen (Esc)");
            // Redoes the layout on every size change, including the width changes made by Minimize
            // and Maximize.
            Resize += (s, e) => pCmdTakeYourPlaces();
        }

        #region Eigenschaften

        public int CmdButtonHeight
        {
            get { return _CmdButtonHeight; }
            set
            {
                _CmdButtonHeight = value;
                // Redoes the layout at once so existing buttons take the new height.
                pCmdTakeYourPlaces();
            }
        }

        public ToolTipController ToolTipController
        {
            get { return _ToolTipController; }
            set
            {
                _ToolTipController = value;
                // Existing buttons get the new controller here, and buttons created later pick it
                // up in pCreateCmdButton; each tooltip text is then assigned again under the new
                // controller.
                foreach (CmdButton cmd in _CmdButtons)
                {
                    cmd.Button.ToolTipController = value;
                    cmd.Button.ToolTip = cmd.Button.ToolTip;
                }
            }
        }

        public bool Collapsed { get { return _Collapsed; } }

        #endregion

        #region Buttons

        public void AddButton(string key, string caption)
        {
            // The two standard keys exist from construction on, so they are rejected here; any
            // other duplicate key is caught by the lookup below.
            if (key == CmdButtonKeyOK || key == CmdButtonKeyCancel) throw new ArgumentException("Unerlaubter Key!");
            if (pGet(key) != null) throw new ArgumentException("Existiert bereits: " + key);
            pCreateCmdButton(key, caption);
        }

        public void ChangeButtonVisible(string key, bool visible)
        {
            // pFind throws ArgumentException for an unknown key, as do all the Change methods.
            CmdButton cmd = pFind(key);
            if (cmd.Visible == visible) return;
            // Both flags are set: layout and click reporting read the record's flag, while the
            // control's flag hides or shows the button.
            cmd.Visible = cmd.Button.Visible = visible;
            pCmdTakeYourPlaces();
        }

        public void ChangeButtonEnabled(string key, bool enabled)
        {
            // Enabled, tooltip, image location and text alignment go straight to the SimpleButton
            // and are not part of what pApply re-applies.
            pFind(key).Button.Enabled = enabled;
        }

        public void ChangeButtonCaption(string key, string caption)
        {
            // The caption is stored in the record, and pApply decides what shows: while collapsed,
            // it appears only if no collapsed caption is set and collapsed text is allowed.
            pFind(key).Caption = caption;
            pApply(pFind(key));
        }

        public void ChangeButtonCollapsedCaption(string key, string caption)
        {
            pFind(key).CollapsedCaption = caption;
            pApply(pFind(key));
        }

        public void ChangeButtonTextCollapsedVisible(string key, bool visible)
        {
            pFind(key).TextCollapsedVisible = visible;
            pApply(pFind(key));
        }

        public void ChangeButtonImageCollapsedVisible(string key, bool visible)
        {
            pFind(key).ImageCollapsedVisible = visible;
            pApply(pFind(key));
        }

        public void ChangeButtonToolTip(string key, string tooltiptext)
        {
            pFind(key).Button.ToolTip = tooltiptext;
        }

        public void ChangeButtonImage(string key, Image image)
        {
            pFind(key).Image = image;
            pApply(pFind(key));
        }

        public void ChangeButtonImageAlignment(string key, ImageLocation location)
        {
            pFind(key).Button.ImageOptions.Location = location;
        }

        public void ChangeButtonTextHAlignment(string key, HorzAlignment hAlignment)
        {
            pFind(key).Button.Appearance.TextOptions.HAlignment = hAlignment;
            pFind(key).Button.Invalidate();
        }

        /// <summary> Schmaler Zustand: Kurztext (falls erlaubt) bzw. nur das Bild </summary>
        public void Minimize()
        {
            // Returning early keeps a second call from overwriting the saved width with 48.
            if (_Collapsed) return;
            _ExpandedWidth = Width;
            _ExpandedMinimumSize = MinimumSize;
            _Collapsed = true;
            // MinimumSize is lowered before Width is set; otherwise a larger minimum would keep
            // the panel from narrowing to 48 px.
            MinimumSize = new Size(_CollapsedWidth, MinimumSize.Height);
            Width = _CollapsedWidth;
            foreach (CmdButton cmd in _CmdButtons) pApply(cmd);
        }

        /// <summary> Breiter Zustand: voller Text </summary>
        public void Maximize()
        {
            if (!_Collapsed) return;
            _Collapsed = false;
            // The saved minimum is restored before the width; setting Width raises Resize, which
            // redoes the layout.
            MinimumSize = _ExpandedMinimumSize;
            Width = _ExpandedWidth;
            foreach (CmdButton cmd in _CmdButtons) pApply(cmd);
        }

        #endregion

        #region private

        private CmdButton pGet(string key)
        {
            // Returns null for an unknown key; AddButton uses this to detect duplicates, and pFind
            // turns the null into an exception.
            return _CmdButtons.Find(c => c.Key == key);
        }

        private CmdButton pFind(string key)
        {
            CmdButton cmd = pGet(key);
            if (cmd == null) throw new ArgumentException("Unbekannter Key: " + key);
            return cmd;
        }

        private void pCreateCmdButton(string key, string caption)
        {
            CmdButton cmd = new CmdButton(key, caption);
            // TabIndex equals the button's position in the list, so tab order follows creation
            // order.
            cmd.Button.TabIndex = _CmdButtons.Count;
            cmd.Button.ToolTipController = _ToolTipController;
            // Anchored to the bottom and both sides, so buttons follow the panel until the next
            // layout pass places them exactly.
            cmd.Button.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            cmd.Button.Click += pCmdClick;
            _CmdButtons.Add(cmd);
            Controls.Add(cmd.Button);
            // pApply runs first, so a button added while collapsed already shows its collapsed
            // form; the layout pass then gives it a slot above the existing buttons.
            pApply(cmd);
            pCmdTakeYourPlaces();
        }

        private void pCmdClick(object sender, EventArgs e)
        {
            // nur sichtbare Buttons melden ihren Schlüssel
            CmdButton cmd = pGet(((SimpleButton)sender).Name);
            // The constructor of CmdButton sets Name to the key, which is what makes this lookup
            // work.
            if (cmd.Visible && CmdPanelBtnClicked != null) CmdPanelBtnClicked(cmd.Key);
        }

        private void pApply(CmdButton cmd)
        {
            if (!_Collapsed)
            {
                cmd.Button.Text = cmd.Caption;
                cmd.Button.ImageOptions.Image = cmd.Image;
                return;
            }
            // Example while collapsed: with Caption "&Schließen", CollapsedCaption null and
            // TextCollapsedVisible true, the text is "&Schließen"; with TextCollapsedVisible
            // false, the text is empty.
            cmd.Button.Text = cmd.TextCollapsedVisible ? (cmd.CollapsedCaption ?? cmd.Caption) : "";
            cmd.Button.ImageOptions.Image = cmd.ImageCollapsedVisible ? cmd.Image : null;
        }

        /// <summary> Sichtbare Buttons von unten nach oben stapeln, unsichtbare lassen keine Lücke </summary>
        private void pCmdTakeYourPlaces()
        {
            // Example: with Height 200 and button height 32, the first visible button gets top
            // 160, the next 120, then 80; invisible buttons take no space. With Width 200, buttons
            // are 184 px wide; widths below 16 clamp to 0.
            int top = Height - _DistanceFromBorder;
            foreach (CmdButton cmd in _CmdButtons)
            {
                if (!cmd.Visible) continue;
                top -= _CmdButtonHeight;
                cmd.Button.Bounds = new Rectangle(_DistanceFromBorder, top, Math.Max(0, Width - 2 * _DistanceFromBorder), _CmdButtonHeight);
                top -= _DistanceBetweenCmdButton;
            }
        }

        /// <summary>
        /// Holds one button's settings; the Change methods edit it, and pApply derives the
        /// displayed text and image from it.
        /// </summary>
        private class CmdButton
        {
            public readonly string Key;
            public readonly SimpleButton Button;
            public string Caption;
            /// <summary>
            /// Null means the normal caption is shown while collapsed.
            /// </summary>
            public string CollapsedCaption;
            public bool TextCollapsedVisible = true;
            public bool ImageCollapsedVisible = true;
            // eigener Merker: Control.Visible ist false, solange die Leiste nicht angezeigt wird
            public bool Visible = true;
            public Image Image;

            public CmdButton(string key, string caption)
            {
                Key = key;
                Caption = caption;
                Button = new SimpleButton() { Name = key, Text = caption };
            }
        }

        #endregion
    }
}
