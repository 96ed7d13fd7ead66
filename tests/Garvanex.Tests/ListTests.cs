/*
 * Exercises the binding list helpers: UiBindingList batch changes, an aggregated list that
 * flattens child lists and follows their changes, and a one-way synchronization manager that
 * projects one BindingList into another. It also covers a two-way synchronizer between an
 * ObservableCollection and a BindingList, and the SuspendListChangedEvents scope. Each test
 * changes the source lists directly and checks the other side's contents and raised events.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using Xunit;

namespace Garvanex.Tests
{
    public class ListTests
    {
        public class Group
        {
            /// <summary>
            /// Each group owns its child list, which the aggregated list reads through the selector
            /// g =&gt; g.Items.
            /// </summary>
            public readonly UiBindingList<string> Items = new UiBindingList<string>();
        }

        [Fact]
        public void J24_AddRangeRaisesOneResetButEveryInternalChange()
        {
            var list = new UiBindingList<int>();
            var changes = new List<ListChangedType>();
            var internalChanges = 0;
            list.ListChanged += (s, e) => changes.Add(e.ListChangedType);
            list.InternalListChanged += (s, e) => internalChanges++;

            // Three items give a single public Reset but four InternalListChanged calls, and
            // RaiseListChangedEvents is back on afterwards.
            list.AddRange(new[] { 1, 2, 3 });
            Assert.Equal("Reset", string.Join(",", changes));
            Assert.Equal(4, internalChanges);
            Assert.True(list.RaiseListChangedEvents);

            changes.Clear();
            // Reset replaces the contents and, like AddRange, raises one Reset.
            list.Reset(new[] { 7 });
            Assert.Equal(new[] { 7 }, list);
            Assert.Equal("Reset", string.Join(",", changes));
        }

        [Fact]
        public void J24_AggregatedListFlattensLiveChildLists()
        {
            var groups = new UiBindingList<Group>();
            var first = new Group();
            first.Items.AddRange(new[] { "a", "b" });
            groups.Add(first);
            // Items follow group order, then item order within each group, and stay live: later
            // changes to the groups or to their Items show up without rebuilding.
            var all = new AggregatedUiBindingList<Group, string>(groups, g => g.Items);
            Assert.Equal(new[] { "a", "b" }, all);

            var second = new Group();
            second.Items.Add("x");
            groups.Add(second);
            first.Items.Add("c");
            Assert.Equal(new[] { "a", "b", "c", "x" }, all);

            first.Items.Remove("a");
            // Removing the second group drops its x as well as the a already removed from the
            // first group.
            groups.RemoveAt(1);
            Assert.Equal(new[] { "b", "c" }, all);

            // An item replaced in a child is replaced here too.
            first.Items[1] = "d";
            Assert.Equal(new[] { "b", "d" }, all);
        }

        [Fact]
        public void J24_SynchronizationManagerProjectsSourceIntoTarget()
        {
            var source = new BindingList<int> { 1, 2 };
            var target = new BindingList<string>();
            var manager = new BindingListSynchronizationManager<int, string>(source, target, x => "#" + x);
            var events = new List<ListChangedType>();
            manager.TargetListChanged += (s, e) => events.Add(e.ListChangedType);

            // Start copies the existing source items through the projection, and each later source
            // change is mirrored: inserting 0 at the front gives #0, #1, #2, and removing index 2
            // leaves #0, #1.
            manager.Start();
            Assert.Equal(new[] { "#1", "#2" }, target);
            source.Insert(0, 0);
            source.RemoveAt(2);
            Assert.Equal(new[] { "#0", "#1" }, target);
            Assert.Equal("ItemAdded,ItemDeleted", string.Join(",", events));

            // After Stop, source changes no longer reach the target.
            manager.Stop();
            source.Add(5);
            Assert.Equal(2, target.Count);
        }

        [Fact]
        public void J24_ObservableCollectionAndBindingListStayInStep()
        {
            var collection = new ObservableCollection<string> { "a", "b" };
            var list = new BindingList<string> { "b", "z" };
            using (var synchronizer = new ObservableCollectionBindingListSynchronizer<string, string>(collection, list))
            {
                // Start makes the list match the collection, so b, z becomes a, b.
                synchronizer.Start();
                Assert.Equal(new[] { "a", "b" }, list);

                // Changes flow both ways: c added to the collection reaches the list, and removing
                // a and adding d in the list reach the collection.
                collection.Add("c");
                list.RemoveAt(0);
                list.Add("d");
                Assert.Equal(new[] { "b", "c", "d" }, collection);
                Assert.Equal(collection, list);
            }

            // Disposing the synchronizer stops it, so e stays out of the list.
            collection.Add("e");
            Assert.Equal(3, list.Count);
        }

        [Fact]
        public void SuspendListChangedEvents_NestedScopesShareOneMonitorAndResetOnce()
        {
            var list = new BindingList<int>();
            var resets = 0;
            // A Reset adds 1 and any other event adds 100, so a total of 1 shows that the nested
            // scopes raised exactly one Reset and no per-item events.
            list.ListChanged += (s, e) => resets += e.ListChangedType == ListChangedType.Reset ? 1 : 100;
            using (list.SuspendListChangedEvents())
            {
                list.Add(1);
                using (list.SuspendListChangedEvents())
                    list.Add(2);
                // Leaving the inner scope keeps events off; only leaving the outer one turns them
                // back on.
                Assert.False(list.RaiseListChangedEvents);
            }
            Assert.Equal(1, resets);
            Assert.True(list.RaiseListChangedEvents);

            // A list whose events were already off stays silent.
            list.RaiseListChangedEvents = false;
            using (list.SuspendListChangedEvents())
                list.Add(3);
            Assert.False(list.RaiseListChangedEvents);
            Assert.Equal(1, resets);
        }
    }
}
