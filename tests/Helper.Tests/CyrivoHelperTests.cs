/*
 * Tests the list helpers from cyrivo.helper.list: CommandList execution with rollback and progress
 * events, SortedList ordering under a comparer, EventedList notifications, and UnDoStack edit
 * levels. Each test records event arguments into a local list and compares the whole sequence, so
 * both the order in which events are raised and their count are part of what is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cyrivo.helper.list;
using Xunit;

namespace Helper.Tests
{
    public class CyrivoHelperTests
    {
        [Fact]
        public void CommandListStopsAtTheFailedCommandAndRollsBack()
        {
            List<string> done = new List<string>();
            CommandList list = new CommandList();
            // A Commander takes an execute function, a rollback function and a name; an execute
            // that returns false counts as a failure.
            list.Add(new Commander(() => { done.Add("x1"); return true; }, () => { done.Add("r1"); return true; }, "eins"));
            list.Add(new Commander(() => { done.Add("x2"); return false; }, () => { done.Add("r2"); return true; }, "zwei"));
            list.Add(new Commander(() => { done.Add("x3"); return true; }, () => { done.Add("r3"); return true; }, "drei"));
            List<(int, CommanderState)> events = new List<(int, CommanderState)>();
            list.CommandListExecuting += e => events.Add((e.Index, e.State));

            // Execution stops at the failing second command, so "x3" never runs; Execute returns
            // false and the list stays Blocked until RollBack.
            Assert.False(list.Execute());
            Assert.Equal(CommanderState.Blocked, list.State);
            list.RollBack();

            // Rollback starts with the failed command itself and runs backwards (r2, then r1);
            // event indexes are 1-based, and the failed command reports Aborted before its
            // RollBack, leaving the list Aborted.
            Assert.Equal(new[] { "x1", "x2", "r2", "r1" }, done);
            Assert.Equal(new[] { (1, CommanderState.Executing), (1, CommanderState.Finished), (2, CommanderState.Executing), (2, CommanderState.Aborted),
                (2, CommanderState.RollBack), (1, CommanderState.RollBack) }, events);
            Assert.Equal(CommanderState.Aborted, list.State);
        }

        [Fact]
        public void SortedListKeepsOrderAndFindsTheItemItself()
        {
            // Under OrdinalIgnoreCase, "a" and "A" compare equal; adding b, A, c, a yields a, A,
            // b, c, so the later equal "a" is placed before "A".
            SortedList<string> sorted = new SortedList<string>(StringComparer.OrdinalIgnoreCase);
            List<(SortedListChangedType, string)> changes = new List<(SortedListChangedType, string)>();
            sorted.SortedListChanged += e => { var a = (SortedListChangedEventArgs<string>)e; changes.Add((a.ChangedType, a.Item)); };
            foreach (string s in new[] { "b", "A", "c", "a" }) sorted.Add(s);

            Assert.Equal(new[] { "a", "A", "b", "c" }, sorted);
            // IndexOf finds the exact item, not just a comparer-equal one: "A" is at 1, and "B"
            // gives -1 even though it equals "b" under the comparer.
            Assert.Equal(1, sorted.IndexOf("A"));
            Assert.Equal(-1, sorted.IndexOf("B"));
            Assert.True(sorted.Remove("A"));
            Assert.Equal(new[] { "a", "b", "c" }, sorted);
            Assert.Equal((SortedListChangedType.ItemDeleted, "A"), changes.Last());
            // Inserting at a chosen position could break the sort order, so Insert throws.
            Assert.Throws<NotSupportedException>(() => sorted.Insert(0, "z"));
        }

        [Fact]
        public void EventedListReportsAddedAndRemoved()
        {
            EventedList<int> evented = new EventedList<int>();
            List<int> added = new List<int>(), removed = new List<int>();
            int changed = 0;
            evented.Added += (s, e) => added.AddRange(e.Data);
            evented.Removed += (s, e) => removed.AddRange(e.Data);
            evented.Changed += (s, e) => changed++;
            // AddRange raises Added once with all three items and one Changed; Remove(2) raises
            // Removed and Changed; Remove(9) finds nothing and raises neither, so changed ends at
            // 2.
            evented.AddRange(new[] { 1, 2, 3 });
            evented.Remove(2);
            evented.Remove(9);

            Assert.Equal(new[] { 1, 2, 3 }, added);
            Assert.Equal(new[] { 2 }, removed);
            Assert.Equal(new[] { 1, 3 }, evented);
            Assert.Equal(2, changed);
        }

        [Fact]
        public void UnDoAndReDoAcrossALevelWhereAValueWasAdded()
        {
            List<(string, object, object)> events = new List<(string, object, object)>();
            UnDoStack stack = new UnDoStack(50);
            stack.UnDoEvent += e => events.Add((e.PropertyName, e.NewValue, e.OldValue));
            // The original value 1 is the baseline and opens no edit level; pushing 2 opens level
            // 1, and pushing the same 2 again returns false and adds nothing.
            stack.PushOriginalNumeric("Anzahl", 1);
            Assert.True(stack.PushNumericValue("Anzahl", 2));
            Assert.False(stack.PushNumericValue("Anzahl", 2));
            // "Name" has no original, so its original reads null; this push opens level 2.
            Assert.True(stack.PushStringValue("Name", "neu"));           // first seen after an edit
            Assert.Equal((2, true), (stack.EditLevel, stack.IsDirty));
            Assert.Equal((null, (object)1), (stack.PeekOriginalString("Name"), stack.PeekOriginalNumeric("Anzahl")));

            // Undoing two levels goes newest first; each event carries the restored value as
            // NewValue and the undone value as OldValue, and once "Anzahl" is back at 1, IsDirty
            // is false.
            Assert.True(stack.UnDo(2));
            Assert.Equal(new[] { ("Name", (object)null, (object)"neu"), ("Anzahl", 1, 2) }, events);
            Assert.Equal((1, false), (stack.PeekNumericValue("Anzahl"), stack.IsDirty));

            events.Clear();
            // Redo replays the levels in their original order, with new and old values swapped
            // relative to the undo events.
            Assert.True(stack.ReDo(2));
            Assert.Equal(new[] { ("Anzahl", (object)2, (object)1), ("Name", "neu", null) }, events);
            Assert.Equal(("neu", 2), (stack.PeekStringValue("Name"), stack.EditLevel));
        }
    }
}
