/*
 * Tests three derived controls. UCRTFGrid edits the focused row's text through a rich editor and
 * stores RTF in the bound item. CmdButtonXtraForm has a CmdButtonMinister that adds, hides and
 * stacks command buttons. ctrlCommandList shows the state of each Commander while a CommandList
 * runs and rolls back. Private fields are read by reflection through the Ui helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using cyrivo.helper.list;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using devx.ctrl;
using WinFormsTests;
using Xunit;

namespace DevxCtrl.Tests
{
    public class FormTests
    {
        public class Note
        {
            public int Order { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// The grid gets a single "Text" column, the one whose cells the rich editor edits.
        /// </summary>
        class NoteGrid : UCRTFGrid
        {
            public NoteGrid() { AddColumn("Text"); }
        }

        [Fact]
        public void RtfGridEditsTheFocusedCellThroughItsRichEditorAndStoresRtf()
        {
            var notes = new BindingList<Note>
            {
                new Note { Order = 1, Text = "Erste" },
                new Note { Order = 2, Text = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Zweite \b fett\b0\par}" }
            };
            var grid = new NoteGrid();
            using (Ui.Show(grid, 700, 500))
            {
                grid.DataSource = notes;
                // The rich editor is a private field, reached by name. It is visible as soon as a
                // data source is bound and shows the focused row, which is the first row.
                var editor = Ui.Field<RichEditControl>(grid, "_RichEditControl");
                Assert.True(editor.Visible);
                Assert.Equal("Erste", editor.Text.Trim());

                editor.Text = "Neu";
                // Text typed into the editor is written back to the bound item as RTF, not as
                // plain text.
                Assert.StartsWith(@"{\rtf1", notes[0].Text);
                Assert.Contains("Neu", notes[0].Text);

                // Moving the focus to row 1 loads that row's RTF into the editor. Its plain text
                // is "Zweite fett", without the formatting codes.
                grid.FocusedRowHandle = 1;
                Assert.Equal("Zweite fett", editor.Text.Trim());
                // An entry of only spaces is stored as an empty string, not as RTF.
                editor.Text = "  ";
                Assert.Equal("", notes[1].Text);
            }
        }

        class Dialog : CmdButtonXtraForm
        {
            public readonly List<string> Keys = new List<string>();
            /// <summary>
            /// Only keys that reach OnDefaultCmdClicked are recorded. A button added with its own
            /// handler does not reach it, as the expected list without "Print" shows.
            /// </summary>
            protected override void OnDefaultCmdClicked(string key) { Keys.Add(key); }
            /// <summary>
            /// The buttons are looked up by their key in the command panel's Controls collection.
            /// </summary>
            public SimpleButton Button(string key) { return (SimpleButton)panelCmdContainer.Controls[key]; }
        }

        [Fact]
        public void DialogReportsOkAndCancelWithEscAndRunsAddedButtons()
        {
            using (var form = new Dialog())
            {
                int printed = 0;
                CmdButtonMinister minister = form.CmdButtonMinister;
                minister.AddButton("Print", "&Drucken", (s, e) => printed++);
                // AddButton rejects a key that already exists, whether it is a built-in one such
                // as "OK" or one added earlier such as "Print".
                Assert.Throws<ArgumentException>(() => minister.AddButton("OK", "Ok", null));
                Assert.Throws<ArgumentException>(() => minister.AddButton("Print", "Nochmal", null));
                form.Show();
                Ui.Pump(50);
                // A button added through the minister starts hidden until ChangeButtonVisible
                // shows it.
                Assert.False(form.Button("Print").Visible);
                minister.ChangeButtonVisible("Print", true);
                form.Button("Print").PerformClick();
                // Escape sent through ProcessDialogKey is reported as the "Cancel" key, like a
                // click on Cancel.
                Ui.Call(form, typeof(Form), "ProcessDialogKey", Keys.Escape);
                form.Button("OK").PerformClick();
                Assert.Equal(1, printed);
                Assert.Equal(new[] { "Cancel", "OK" }, form.Keys);
                // stacked from the bottom in the order added, hidden ones leave no gap
                Assert.True(form.Button("OK").Top > form.Button("Cancel").Top && form.Button("Cancel").Top > form.Button("Print").Top);
                // Hiding Cancel lets Print move down into Cancel's former place.
                int cancelTop = form.Button("Cancel").Top;
                minister.ChangeButtonVisible("Cancel", false);
                Assert.Equal(cancelTop, form.Button("Print").Top);
            }
        }

        [Fact]
        public void CommandListDisplayFollowsARunAndItsRollback()
        {
            int undone = 0;
            var list = new CommandList();
            // Each Commander takes an execute function, a rollback function and a label text. The
            // second one fails, so Execute returns false and the third one never runs.
            list.Add(new Commander(() => true, () => { undone++; return true; }, "Erstes") { SuccedText = "Erstes erledigt" });
            list.Add(new Commander(() => false, () => { undone++; return true; }, "Zweites") { ErrorText = "Zweites gescheitert" });
            list.Add(new Commander(() => true, () => true, "Drittes"));
            var display = new ctrlCommandList { CommandList = list };
            using (Ui.Show(display))
            {
                LabelControl[] labels = Ui.Field<LabelControl[]>(display, "_LabelArray");
                Images images = Ui.Field<ImageCollection>(display, "ImageCollection32x32").Images;
                // The image collection holds five images. Labels pick one by name: "OK" for
                // success, "Delete" for failure, "3Points" for not run, and "Undo" for rolled
                // back.
                Assert.Equal(5, images.Count);

                Assert.False(list.Execute());
                Assert.Equal("Erstes erledigt", labels[0].Text);
                Assert.Equal(Color.Green, labels[0].Appearance.ForeColor);
                Assert.Equal(images.IndexOf("OK"), labels[0].Appearance.ImageIndex);
                Assert.Equal("Zweites gescheitert", labels[1].Text);
                Assert.Equal(images.IndexOf("Delete"), labels[1].Appearance.ImageIndex);
                Assert.Equal(images.IndexOf("3Points"), labels[2].Appearance.ImageIndex);

                // RollBack undoes both commands that ran, including the one that failed, which is
                // why undone is 2.
                list.RollBack();
                Assert.Equal(2, undone);
                Assert.Equal(images.IndexOf("Undo"), labels[0].Appearance.ImageIndex);
                Assert.Equal(images.IndexOf("Undo"), labels[1].Appearance.ImageIndex);

                // a second run starts at the first label again
                Assert.False(list.Execute());
                Assert.Equal(images.IndexOf("OK"), labels[0].Appearance.ImageIndex);
            }
        }
    }
}
