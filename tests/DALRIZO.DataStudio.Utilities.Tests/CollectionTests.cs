/*
 * Checks the collection helpers: run detection, a projected view and a two-way syncer that follow
 * ObservableCollection changes, an event stream, comparer-based list edits, sequence splitting,
 * extremum queries, a merging tag cache and a selection list. Show turns any sequence into
 * comma-joined ToString output, so a whole collection can be checked in one assertion.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive;
using DALRIZO.DataStudio.Utilities.Classes;
using DALRIZO.DataStudio.Utilities.Extensions;
using Xunit;

namespace DALRIZO.DataStudio.Utilities.Tests
{
    public class CollectionTests
    {
        /// <summary>
        /// Joins with a bare comma, so an empty input gives the empty string.
        /// </summary>
        private static string Show<T>(IEnumerable<T> items)
        {
            return string.Join(",", items);
        }

        [Theory]
        [InlineData(new long[] { 1, 2, 3, 7, 8 }, "(1, 3),(7, 8)")]
        [InlineData(new long[0], "")]
        public void GetContinuousSegmentsGivesTheRunsOfConsecutiveRecordNumbers(long[] numbers, string expected)
        {
            // For 1,2,3,7,8 the first run ends at 7 because 7 is not 3 plus 1, giving (1, 3) and
            // (7, 8). The input is sorted before the call.
            Assert.Equal(expected, Show(numbers.OrderBy(n => n).GetContinuousSegments(n => n)));
        }

        [Fact]
        public void ObservableViewModelCollectionMirrorsEveryChangeOfTheModelCollection()
        {
            var models = new ObservableCollection<int> { 1, 2 };
            var vms = new ObservableViewModelCollection<string, int>(models, m => "vm" + m);
            Assert.Equal("vm1,vm2", Show(vms));

            models.Add(3);
            models.Insert(0, 0);
            Assert.Equal("vm0,vm1,vm2,vm3", Show(vms));
            models.Remove(1);
            models[0] = 9;
            models.Move(0, 2);
            // Trace: removing 1 leaves 0,2,3, replacing index 0 gives 9,2,3, and moving index 0 to
            // 2 gives 2,3,9.
            Assert.Equal("vm2,vm3,vm9", Show(vms));
            models.Clear();
            Assert.Empty(vms);
        }

        private class Item
        {
            public int Value;
            public override string ToString() { return Value.ToString(); }
        }

        [Fact]
        public void ObservableCollectionSyncerKeepsBothCollectionsInStep()
        {
            var source = new ObservableCollection<Item> { new Item { Value = 1 } };
            var target = new ObservableCollection<string> { "stale" };
            // Construction replaces the stale target content with the mapped source. The reverse
            // mapping parses the text after the first character, so t3 becomes an Item with Value
            // 3.
            new ObservableCollectionSyncer<string, Item>(source, target, m => "t" + m.Value, t => new Item { Value = int.Parse(t.Substring(1)) });
            Assert.Equal("t1", Show(target));

            source.Add(new Item { Value = 2 });
            target.Add("t3");
            Assert.Equal("1,2,3", Show(source));
            Assert.Equal("t1,t2,t3", Show(target));

            // Removing t1 from the target removes Item 1 from the source, leaving 2,3. The source
            // removal that follows leaves 3 and t3.
            target.RemoveAt(0);
            source.RemoveAt(0);
            Assert.Equal("3", Show(source));
            Assert.Equal("t3", Show(target));

            // A move and a clear are mirrored once; an item added again after the clear is mirrored
            // again.
            var four = new Item { Value = 4 };
            source.Add(four);
            // The target t3,t4 becomes t4,t3, and the source follows to 4,3.
            target.Move(0, 1);
            Assert.Equal("4,3", Show(source));
            source.Clear();
            Assert.Empty(target);
            source.Add(four);
            Assert.Equal("t4", Show(target));
        }

        [Fact]
        public void FromCollectionChangedEventStreamsChangesUntilDisposed()
        {
            var collection = new ObservableCollection<int>();
            var seen = new List<NotifyCollectionChangedAction>();
            var subscription = collection.FromCollectionChangedEvent().Subscribe(e => seen.Add(e.EventArgs.Action));
            collection.Add(1);
            collection.Remove(1);
            // After disposal the Add of 2 is not recorded.
            subscription.Dispose();
            collection.Add(2);
            Assert.Equal("Add,Remove", Show(seen));
        }

        [Fact]
        public void ComparerBasedAddDistinctRemoveAndIndexOf()
        {
            var byValue = new DelegateEqualityComparer<Item>((a, b) => a.Value == b.Value, i => i.Value);
            var list = new List<Item> { new Item { Value = 1 } };
            Assert.False(list.AddDistinct(new Item { Value = 1 }, byValue));
            Assert.True(list.AddDistinct(new Item { Value = 2 }, byValue));
            // The list is now 1,2, so a fresh Item with Value 2 is found at index 1 by value.
            Assert.Equal(1, list.IndexOf(new Item { Value = 2 }, byValue));
            Assert.True(list.Remove(new Item { Value = 1 }, byValue));
            Assert.False(list.Remove(new Item { Value = 5 }, byValue));
            Assert.Equal("2", Show(list));
        }

        [Fact]
        public void SequenceExtensions()
        {
            // Seven items in lists of three give counts 3, 3 and 1.
            Assert.Equal("3,3,1", Show(Enumerable.Range(1, 7).SplitToLists(3).Select(l => l.Count)));
            // The zeros separate the chunks, and the adjacent pair of zeros yields no empty chunk,
            // leaving [1,2] and [3].
            Assert.Equal("2,1", Show(new[] { 1, 2, 0, 0, 3 }.Split(i => i != 0).Select(c => c.Count())));
            // ToList forces enumeration, so the size of 0 is checked.
            Assert.Throws<ArgumentOutOfRangeException>(() => new[] { 1 }.Split(0).ToList());

            var segments = new[] { "a1", "a2", "b1" }.SplitIntoKeyedSegments(s => s.Substring(0, 1)).ToList();
            // Between the a and b runs, a segment keyed "a,b" holds the last a item and the first
            // b item.
            Assert.Equal("a|a,b|b", string.Join("|", segments.Select(s => s.Key)));
            Assert.Equal("a1 a2|a2 b1|b1", string.Join("|", segments.Select(s => string.Join(" ", s.Value))));
            // Passing false leaves only the two keyed segments, with no joined segment between
            // them.
            Assert.Equal(2, new[] { "a1", "b1" }.SplitIntoKeyedSegments(s => s.Substring(0, 1), ",", false).Count());

            var items = new[] { new Item { Value = 3 }, new Item { Value = 1 }, new Item { Value = 3 } };
            Assert.Same(items[1], items.MinItem(i => i.Value));
            // Both 3s tie, and the first of them, items[0], is returned.
            Assert.Same(items[0], items.MaxItem(i => i.Value));
            Assert.Null(new Item[0].MinItem(i => i.Value));
            Assert.True(new int[0].IsEmpty());
            Assert.True(new[] { 1, 2 }.ContainsAny(new[] { 5, 2 }));
            Assert.False(new[] { 1, 2 }.ContainsAny(new[] { 5 }));

            var cache = new ConcurrentDictionary<long, IList<long>>();
            cache.AddOrUpdateTagCache(1, "1,2");
            cache.AddOrUpdateTagCache(1, "2,3");
            // The update merges into the stored list and keeps 2 only once.
            Assert.Equal("1,2,3", Show(cache[1]));
            Assert.Throws<FormatException>(() => cache.AddOrUpdateTagCache(2, "1,x"));
        }

        [Fact]
        public void SelectionListReportsTheSelectedItems()
        {
            var list = new SelectionList<string>(new[] { "a", "b", "c" });
            var raised = new List<string>();
            list.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            list[1].IsSelected = true;
            Assert.Equal("b", Show(list.SelectedItems));
            // Selecting one element raises PropertyChanged once, naming SelectedItems.
            Assert.Equal(new[] { "SelectedItems" }, raised);
            Assert.Equal("a,b,c", Show(list.AllItems));
        }
    }
}
