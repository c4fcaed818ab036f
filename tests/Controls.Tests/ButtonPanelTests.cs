/*
 * These tests put a derived button-panel container into a shown form and check click reporting,
 * button stacking, collapsed captions, panel width, duplicate keys and the F1 help tour. The
 * nested Panel records the keys it is told about and defines a two-step tour: first on a plain
 * button, then on the button panel itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.VisualEffects;
using DevExpress.XtraEditors;
using drametro.ctrl;
using WinFormsTests;
using Xunit;

namespace Controls.Tests
{
    public class ButtonPanelTests
    {
        /// <summary> A container as 005 derives them: reacts to its keys, F1 starts a two-step tour. </summary>
        class Panel : GALVEFENButtonPanelContainer
        {
            /// <summary>
            /// Filled in click order by OnButtonClicked.
            /// </summary>
            public readonly List<string> Clicked = new List<string>();
            public readonly Button Target = new Button { Text = "Ziel", Left = 10, Top = 10 };

            public Panel()
            {
                Controls.Add(Target);
                // Only "Neu" is added here; the OK and Cancel buttons the tests click come from
                // the base container.
                AddButton("Neu", "Neuer Eintrag");
            }

            protected override void OnButtonClicked(string key) { Clicked.Add(key); }

            protected override void StartHelpGuide()
            {
                StartHelpGuide(new List<Tuple<object, string, GuideFlyoutLocation>> {
                    Tuple.Create<object, string, GuideFlyoutLocation>(Target, "Erster Schritt", GuideFlyoutLocation.Right),
                    Tuple.Create<object, string, GuideFlyoutLocation>(_BtnPanel, "Zweiter Schritt", GuideFlyoutLocation.Left) });
            }

            /// <summary>
            /// An empty message is passed, so the result depends only on the key; it is true when
            /// the key was handled.
            /// </summary>
            public bool Key(Keys key) { Message m = new Message(); return ProcessCmdKey(ref m, key); }

            /// <summary>
            /// Single also fails when a key is missing or appears twice.
            /// </summary>
            public SimpleButton Button(string key) { return _BtnPanel.Controls.OfType<SimpleButton>().Single(b => b.Name == key); }
        }

        [Fact]
        public void ButtonsReportTheirKeysAndCollapse()
        {
            var panel = new Panel { Dock = DockStyle.Fill };
            using (Ui.Show(panel, 700, 500))
            {
                panel.Button("Neu").PerformClick();
                panel.Button(GALVEFENButtonPanel.CmdButtonKeyOK).PerformClick();
                panel.ChangeButtonVisible(GALVEFENButtonPanel.CmdButtonKeyCancel, false);
                // A hidden button's PerformClick raises no click, so Cancel is not recorded.
                panel.Button(GALVEFENButtonPanel.CmdButtonKeyCancel).PerformClick();
                Assert.Equal(new[] { "Neu", "OK" }, panel.Clicked.ToArray());

                // stacked from the bottom, the hidden Cancel leaves no gap
                Assert.True(panel.Button("OK").Top > panel.Button("Neu").Top);
                // Buttons are 30 high with an 8 gap, so Neu's top is OK's top minus 38.
                Assert.Equal(panel.Button("OK").Top - 8 - 30, panel.Button("Neu").Top);

                // When collapsed, OK shows "Neu", Neu shows no text, and the panel is narrower
                // than 88.
                panel.ChangeButtonCollapsedCaption("OK", "Neu");
                panel.ChangeButtonTextCollapsedVisible("Neu", false);
                panel.MinimizeButtonPanel();
                Assert.Equal("Neu", panel.Button("OK").Text);
                Assert.Equal("", panel.Button("Neu").Text);
                Assert.True(panel.ButtonPanelWidth < 88);
                panel.MaximizeButtonPanel();
                // Maximizing brings back OK's own caption and the width of 88.
                Assert.Equal("&Schließen", panel.Button("OK").Text);
                Assert.Equal(88, panel.ButtonPanelWidth);

                // Adding a key that already exists throws.
                Assert.Throws<ArgumentException>(() => panel.AddButton("OK", "zweites OK"));
            }
        }

        [Fact]
        public void F1StartsTheHelpTourAndEscapeStopsIt()
        {
            var panel = new Panel { Dock = DockStyle.Fill };
            using (Form form = Ui.Show(panel, 900, 600))
            {
                Assert.True(panel.Key(Keys.F1));
                // Polls for up to 2000 until a visible flyout is among the form's controls.
                Assert.True(Ui.Pump(2000, () => form.Controls.OfType<GuideFlyoutPanel>().Any(f => f.Visible)));
                GuideFlyoutPanel flyout = form.Controls.OfType<GuideFlyoutPanel>().Single();
                Assert.Equal("Erster Schritt", flyout.LabelText);
                // placed right of the target
                Assert.Equal(panel.Target.Right + panel.Target.Parent.Left, flyout.Left);

                // Escape hides the flyout.
                panel.Key(Keys.Escape);
                Assert.False(flyout.Visible);
            }
        }
    }
}
