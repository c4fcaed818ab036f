/*
 * Opens the main ribbon window and checks its backstage pages, how it closes under application
 * messages, and how its dock layout is stored and restored. Each test shows a new form through
 * pShow, which pumps messages so the form is laid out before the checks. Closing sends
 * AppMsgMainFormCancelClosing to the subscribers on the app message bus, and any of them can keep
 * the window open; only a close that goes through is followed by AppMsgMainFormClosed. The layout
 * test turns the dock tree into one string with pLayout. It stores the tree to a temporary XML
 * file, changes it, restores it and compares the strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using cyrivo.app.core;
using cyrivo.winform;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using Xunit;
using static WinFormsTests.Ui;

namespace Cyrivo.Tests
{
    /// <summary> The main window: its backstage pages, closing, the dock layout file. </summary>
    public class MainFormTests : Store
    {
        /// <summary>
        /// Pumps messages after Show so the form finishes loading before the caller inspects it.
        /// </summary>
        static CYRIVORibbonForm pShow()
        {
            var form = new CYRIVORibbonForm();
            form.Show();
            Pump(100);
            return form;
        }

        /// <summary>
        /// Subscribes to both closing messages. Seen records the order in which they arrive, and
        /// Veto is copied into the Cancel flag of each closing request.
        /// </summary>
        class Listener : IAppMsgListener
        {
            public bool Veto;
            public readonly List<string> Seen = new List<string>();

            /// <summary>
            /// Builds a new subscription list on each read; each entry pairs a message type with
            /// the handler the bus calls for it.
            /// </summary>
            public Abonnements MsgSubscription
            {
                get
                {
                    var abos = new Abonnements();
                    abos.AddAbonnement(new Abonnement(typeof(AppMsgMainFormCancelClosing), new AppMsgForYou<AppMsgMainFormCancelClosing>(m => { Seen.Add("closing"); m.Cancel = Veto; })));
                    abos.AddAbonnement(new Abonnement(typeof(AppMsgMainFormClosed), new AppMsgForYou<AppMsgMainFormClosed>(m => Seen.Add("closed"))));
                    return abos;
                }
            }
        }

        [Fact]
        public void Backstage_ShowsSupportAndSkinPages_AndBeendenClosesTheWindow()
        {
            // The localizer is installed before pShow, so the ribbon is built with it.
            BarLocalizer.Active = new cyrivo.app.local.CYRIVOBarLocalizer();
            CYRIVORibbonForm form = pShow();
            var ribbon = (RibbonControl)form.Ribbon;
            // The backstage view is the ribbon's application-button drop-down and stays hidden
            // until the button content is shown.
            var backstage = (BackstageViewControl)ribbon.ApplicationButtonDropDownControl;
            Assert.False(backstage.Visible);

            ribbon.ShowApplicationButtonContentControl();
            // The support page is the one shown when the backstage opens.
            LabelControl support = Find<LabelControl>(form, "_InfoLabel");
            Assert.True(backstage.Visible && support.Visible);
            Assert.Contains("<href=https://muster-verein.example/index.php/menu-verein/menu-info>Verein Muster-Team</href>", support.Text);
            // a click on the link hands it to the shell; with no browser here the program says so
            string failed = null;
            // Registers a callback for a form with the failure caption: it notes the caption and
            // closes the box, so the click below doesn't block on it.
            When<Form>(box => { failed = box.Text; box.Close(); }, box => box.Text == "Aufruf gescheitert");
            // Calls the label's OnClick with empty arguments, which is the code path a click on
            // the link takes.
            Raise(support, "OnClick", EventArgs.Empty);
            Assert.Equal("Aufruf gescheitert", failed);

            // The skins tab hides the support label and shows the skin list under its own caption.
            Find<Button>(form, "BackstageTabItemSkins").PerformClick();
            ListBox skins = Find<ListBox>(form, "_Skins");
            Assert.True(skins.Visible && !support.Visible);
            Assert.Equal("NORDWIND PRAXIS Skins", Find<LabelControl>(form, "_Caption").Text);
            Assert.Equal(new[] { "Standard Style", "Dark Style", "Technic", "Winter", "Frühling", "Sommer", "Halloween", "Valentinstag" }, skins.Items.Cast<string>());
            // A skin entry's display name maps to a skin name, here "Winter" to "Xmas (Blue)", and
            // choosing it switches the default look and feel to skin style.
            skins.SelectedItem = "Winter";
            Assert.Equal("Xmas (Blue)", CYRIVOLookAndFeel.SkinName);
            Assert.Equal(LookAndFeelStyle.Skin, UserLookAndFeel.Default.Style);

            // Beenden both closes and disposes the window.
            Find<Button>(form, "BackstageViewButtonBeenden").PerformClick();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void Closing_AsksTheListeners_OneCanKeepTheWindowOpen()
        {
            CYRIVORibbonForm form = pShow();
            var listener = new Listener { Veto = true };
            // The listener joins the app-wide bus, so the finally block must unsubscribe it;
            // otherwise it would keep vetoing and recording in later tests.
            AppMsgDirektor.App.SubscribeThis(listener);
            try
            {
                // The veto cancels this Close, so the form stays visible and undisposed.
                form.Close();
                Assert.False(form.IsDisposed);
                Assert.True(form.Visible);

                listener.Veto = false;
                // Without the veto the form closes. Seen holds two closing requests but only one
                // closed message, because the cancelled close sent none.
                form.Close();
                Assert.True(form.IsDisposed);
                Assert.Equal(new[] { "closing", "closing", "closed" }, listener.Seen);
            }
            finally
            {
                AppMsgDirektor.App.UnSubscribeThis(listener);
            }
        }

        /// <summary>
        /// Flattens the dock tree into one string. A panel is written as Name:Dock/Visibility,
        /// followed by its child panels in brackets and "&gt;" plus the active child's name, or by
        /// its float size when it has no children. The auto-hide containers follow after " | ",
        /// each prefixed with its side, so the expected string below reads as left panel, right tab
        /// group, then bottom auto-hide.
        /// </summary>
        static string pLayout(DockManager manager)
        {
            // Declared as null first so the lambda can call itself for child panels.
            Func<DockPanel, string> describe = null;
            describe = p => $"{p.Name}:{p.Dock}/{p.Visibility}" + (p.Count > 0 ? $"[{string.Join(",", p.Controls.OfType<DockPanel>().Select(describe))}]>{p.ActiveChild?.Name}" : $" {p.FloatSize.Width}x{p.FloatSize.Height}");
            return string.Join(" ", manager.RootPanels.Select(describe))
                + " | " + string.Join(" ", manager.AutoHideContainers.Select(c => c.Dock + ":" + string.Join(",", c.Controls.OfType<DockPanel>().Select(describe))));
        }

        [Fact]
        public void DockLayout_IsStoredToAnXmlFile_AndRestoredFromIt()
        {
            CYRIVORibbonForm form = pShow();
            // The form's DockManager is read from its field named "DockManager".
            DockManager manager = Field<DockManager>(form, "DockManager");
            DockPanel termine = manager.AddPanel(DockingStyle.Left);
            termine.Name = "Termine";
            termine.FloatSize = new Size(300, 200);
            // a branch on the right: two panels, one of them active
            var rechts = new DockPanel { Name = "Rechts", Tabbed = true };
            manager.RootPanels.Add(rechts);
            rechts.Dock = DockingStyle.Right;
            manager.Form.Controls.Add(rechts);
            foreach (string name in new[] { "Notizen", "Befunde" })
            {
                // Each leaf gets a ControlContainer and fills the tab container. ActiveChild is
                // set on each pass, so the last leaf, "Befunde", ends up active.
                var leaf = new DockPanel { Name = name };
                leaf.Controls.Add(new ControlContainer());
                rechts.Controls.Add(leaf);
                leaf.Dock = DockingStyle.Fill;
                rechts.ActiveChild = leaf;
            }
            DockPanel verlauf = manager.AddPanel(DockingStyle.Bottom);
            verlauf.Name = "Verlauf";
            // AutoHide moves the bottom panel into the bottom auto-hide container, which is why it
            // appears after " | " in the expected string.
            verlauf.Visibility = DockVisibility.AutoHide;
            string before = pLayout(manager);
            Assert.Equal("Termine:Left/Visible 300x200 Rechts:Right/Visible[Notizen:Fill/Visible 0x0,Befunde:Fill/Visible 0x0]>Befunde | Bottom:Verlauf:Bottom/AutoHide 0x0", before);

            // A GUID in the temp file name gives each run its own layout file.
            var file = new cyrivo.fso.File(Path.Combine(Path.GetTempPath(), "cyrivo-layout-" + Guid.NewGuid().ToString("N") + ".xml"));
            try
            {
                form.StoreLayoutToXml(file);
                // Removing a panel before the restore shows that the restore rebuilds the tree
                // from the file and doesn't just keep the current tree.
                manager.RemovePanel(termine);
                form.RestoreLayoutFromXml(file);
                Assert.Equal(before, pLayout(manager));
                // Every restored panel without child panels has its ControlContainer back.
                Assert.All(manager.Panels.Where(p => p.Count == 0), p => Assert.NotNull(p.ControlContainer));
            }
            finally
            {
                // The file is deleted even when an assertion fails; afterwards the same path
                // stands for a missing layout.
                System.IO.File.Delete(file.FullPath);
            }
            // without a layout file no panel is left
            form.RestoreLayoutFromXml(file);
            Assert.Equal(0, manager.Panels.Count);
            // a layout file that is no XML counts as none
            System.IO.File.WriteAllText(file.FullPath, "kein XML");
            // This call must return without an exception for the test to pass; the file is then
            // removed again.
            form.RestoreLayoutFromXml(file);
            System.IO.File.Delete(file.FullPath);
        }
    }
}
