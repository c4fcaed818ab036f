/*
 * Drives GuideFlyoutPanel over three buttons, using a stub provider that records each target it is
 * told about. The panel moves the manager's Guide to the current lesson's target and places itself
 * below that target. Next and Previous wrap around at the ends, and after Stop a further Next
 * leaves the index unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.VisualEffects;
using DevExpress.XtraBars.Docking2010;
using drametro.ctrl;
using WinFormsTests;
using Xunit;

namespace Controls.Tests
{
    public class GuideFlyoutPanelTests
    {
        /// <summary>
        /// Keeps each target passed to HelpGuideSelectedElementChanging, in call order, so the
        /// lessons visited can be compared as a sequence.
        /// </summary>
        class Provider : IAdornerUIManagerProvider
        {
            public readonly List<object> Targets = new List<object>();
            public AdornerUIManager AdornerUIManager { get; } = new AdornerUIManager();
            public void HelpGuideSelectedElementChanging(object targetElement) { Targets.Add(targetElement); }
        }

        [Fact]
        public void StepsThroughItsLessonsAndWrapsAround()
        {
            var host = new UserControl { Dock = DockStyle.Fill };
            var steps = new[] { new Button(), new Button(), new Button() };
            foreach (Button b in steps) host.Controls.Add(b);
            var provider = new Provider();
            provider.AdornerUIManager.Owner = host;
            // A Guide is placed first in Elements; the test later reads its TargetElement to see
            // where the panel pointed it.
            provider.AdornerUIManager.Elements.Add(new Guide());
            // One lesson per button, with the text "Schritt" plus the button's index, shown below
            // it.
            var tutorial = steps.Select((b, i) => Tuple.Create<object, string, GuideFlyoutLocation>(b, "Schritt " + i, GuideFlyoutLocation.Bottom)).ToList();
            var flyout = new GuideFlyoutPanel(provider, tutorial);
            using (Ui.Show(host, 800, 600))
            {
                flyout.Start();
                Assert.Equal(DefaultBoolean.True, provider.AdornerUIManager.ShowGuides);
                Assert.Equal("Schritt 0", flyout.LabelText);
                // below its target, as the lesson asks
                Assert.Equal(steps[0].Bottom, flyout.Top);

                flyout.Next();
                flyout.Next();
                Assert.Equal("Schritt 2", flyout.LabelText);
                // From the last lesson, Next wraps to index 0, and Previous from 0 wraps back to
                // 2.
                flyout.Next();
                Assert.Equal(0, flyout.CurrentLessonIndex);
                flyout.Previous();
                Assert.Equal(2, flyout.CurrentLessonIndex);
                Assert.Same(steps[2], ((Guide)provider.AdornerUIManager.Elements[0]).TargetElement);
                // Five notifications: Start, the two Next steps, the wrap to 0 and the wrap back
                // to 2.
                Assert.Equal(new object[] { steps[0], steps[1], steps[2], steps[0], steps[2] }, provider.Targets.ToArray());

                // one dot per lesson, only the current one checked
                var navigator = Ui.Field<WindowsUIButtonPanel>(flyout, "_Navigator");
                Assert.Equal(new[] { false, false, true }, navigator.Buttons.Select(b => b.Properties.Checked).ToArray());

                flyout.Stop();
                Assert.False(flyout.Visible);
                // Once stopped, Next no longer moves the index.
                flyout.Next();
                Assert.Equal(2, flyout.CurrentLessonIndex);
            }
        }
    }
}
