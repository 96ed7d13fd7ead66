/*
 * The tests cover tree views built from items that carry Id and ParentId. A TreeListView bound to
 * a GridViewModel builds, expands, searches and refocuses its tree from the model, and a
 * TreeListHandler keeps tree focus and the model's Current in step. GarvanexComponentTree applies
 * its own check rules, and a GarvanexTreeList2 raises check events and has a header checkbox. Node
 * ids in the tree are item positions, not item ids. Check drives checking the way a user does, by
 * focusing a node and pressing Space.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomTreeList;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Views.Grids;
using Xunit;

namespace Garvanex.Tests
{
    public class ViewJobsTreeTests
    {
        /// <summary>
        /// The validation members report nothing and Validate returns true, so these nodes never
        /// raise errors.
        /// </summary>
        public class Node : TreeListItem, IValidatableGridItem
        {
            public Node(int id, int parent, string text) : base(id) { ParentId = parent; Text = text; }
            public void GetPropertyError(string propertyName, ErrorInfo info) { }
            public void GetError(ErrorInfo info) { }
            public bool Validate() { return true; }
        }

        private class Nodes : GridViewModel<Node> { }

        /// <summary>
        /// Adds one searchable Text column to the protected _tree and exposes the tree so tests can
        /// inspect its nodes.
        /// </summary>
        private class TextTree : TreeListView
        {
            public TextTree()
            {
                _tree.Columns.AddRange(new[] { new TreeListColumn { FieldName = "Text", Caption = "Text", Visible = true, AllowIncrementalSearch = true } });
            }

            public GarvanexTreeList2 Tree { get { return _tree; } }
        }

        /// <summary>
        /// Fruit and nuts have ParentId 0 and are roots; apple and pear hang under fruit (Id 1). At
        /// positions 0 to 3 they become nodes 0 to 3.
        /// </summary>
        private static Nodes Fruit()
        {
            var vm = new Nodes();
            vm.Items.Add(new Node(1, 0, "fruit"));
            vm.Items.Add(new Node(2, 1, "apple"));
            vm.Items.Add(new Node(3, 1, "pear"));
            vm.Items.Add(new Node(4, 0, "nuts"));
            return vm;
        }

        [Fact]
        public void J15_TreeListViewBuildsTheTreeSearchesAndFocuses()
        {
            var vm = Fruit();
            using (var form = new Form())
            {
                var view = new TextTree { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                view.ViewModel = vm;
                var tree = view.Tree;

                // Id/ParentId make two roots with the first holding two children, expanded; node Id = item index.
                Assert.Equal(2, tree.Nodes.Count);
                Assert.Equal(new[] { "apple", "pear" }, tree.Nodes[0].Nodes.Cast<TreeListNode>().Select(n => ((Node)tree.GetDataRecordByNode(n)).Text));
                Assert.True(tree.Nodes[0].Expanded);
                Assert.Equal(4, tree.RowCount);
                Assert.Equal(2, tree.Nodes[0].Nodes[1].Id);

                // The model's Current moves the focus.
                vm.Current = vm.Items[2];
                Assert.Equal(2, tree.FocusedNode.Id);
                vm.Current = null;
                Assert.Null(tree.FocusedNode);

                // A search hides the nodes the model does not show.
                view.Search("ap");
                Assert.True(tree.FindNodeByID(1).Visible);
                Assert.False(tree.FindNodeByID(2).Visible);
                Assert.False(tree.FindNodeByID(3).Visible);
                // The match's parent stays shown above it.
                Assert.Equal(2, tree.RowCount);
                view.Search(null);
                Assert.True(tree.FindNodeByID(2).Visible);

                // Adds and removals of the model's items rebuild the tree.
                vm.Items.Add(new Node(5, 4, "walnut"));
                Assert.Same(tree.FindNodeByID(3), tree.FindNodeByID(4).ParentNode);
                // After fruit is removed, apple and pear point to a parent id that is no longer
                // there and are listed as roots before nuts.
                vm.Items.RemoveAt(0);
                Assert.Equal(new[] { "apple", "pear", "nuts" }, tree.Nodes.Cast<TreeListNode>().Select(n => ((Node)tree.GetDataRecordByNode(n)).Text));
            }
        }

        [Fact]
        public void J15_TreeListHandlerKeepsFocusAndCurrentTogether()
        {
            var vm = Fruit();
            using (var form = new Form())
            {
                var tree = new GarvanexTreeList2 { Dock = DockStyle.Fill };
                form.Controls.Add(tree);
                form.Show();
                tree.DataSource = vm.ItemsSource;
                // The handler gets the model as its DataSource after the tree is bound to
                // ItemsSource; it is disposed before the form.
                var handler = new TreeListHandler(tree) { DataSource = vm };

                // Node 3 is the item at position 3, nuts.
                tree.FocusedNode = tree.FindNodeByID(3);
                Assert.Same(vm.Items[3], vm.Current);
                vm.Current = vm.Items[0];
                Assert.Equal(0, tree.FocusedNode.Id);
                handler.Dispose();
            }
        }
    
        /// <summary>
        /// Focuses the node and sends Space through the tree's key handling, which toggles that
        /// node's check.
        /// </summary>
        private static void Check(GarvanexTreeList2 tree, int id)
        {
            tree.FocusedNode = tree.FindNodeByID(id);
            tree.PerformKeyDown(new KeyEventArgs(Keys.Space));
        }

        [Fact]
        public void J16_ComponentTreeChecksByTheRulesAndReportsTheItems()
        {
            // App is a root, core sits under app and plugin under core; locked is a disabled root.
            // Their nodes are 0 to 3 by list position.
            var items = new BindingList<ComponentGridItem>
            {
                new ComponentGridItem(1) { ParentId = 0, Text = "app" },
                new ComponentGridItem(2) { ParentId = 1, Text = "core" },
                new ComponentGridItem(3) { ParentId = 2, Text = "plugin" },
                new ComponentGridItem(4) { ParentId = 0, Text = "locked", IsEnabled = false },
            };
            using (var form = new Form())
            {
                var components = new GarvanexComponentTree { Dock = DockStyle.Fill };
                form.Controls.Add(components);
                form.Show();
                components.DataSource = items;
                var tree = components.GarvanexTreeList;
                tree.ExpandAll();
                int started = 0, ended = 0;
                components.UpdateStarted += (s, e) => started++;
                components.UpdateEnded += (s, e) => ended++;

                // A child of an unchecked parent and a disabled item cannot be checked.
                Check(tree, 1);
                Assert.False(items[1].IsSelected);
                Check(tree, 3);
                Assert.False(items[3].IsSelected);

                // Checking goes down the tree one level at a time, and reports each item.
                Check(tree, 0);
                Check(tree, 1);
                Check(tree, 2);
                Assert.True(items.Take(3).All(x => x.IsSelected));
                Assert.True(started > 0 && started == ended);

                // Unchecking a node unchecks everything below it.
                Check(tree, 0);
                Assert.False(items.Take(3).Any(x => x.IsSelected));
            }
        }
    
        [Fact]
        public void J15_TreeListChecksThroughItsEventsAndTheHeaderBox()
        {
            var vm = Fruit();
            using (var form = new Form())
            {
                var tree = new GarvanexTreeList2 { Dock = DockStyle.Fill };
                tree.Columns.AddRange(new[] { new TreeListColumn { FieldName = "Text", Caption = "Text", Visible = true } });
                tree.OptionsView.ShowCheckBoxes = true;
                tree.ShowCheckboxInHeader = true;
                form.Controls.Add(tree);
                form.Show();
                tree.DataSource = vm.ItemsSource;
                tree.ExpandAll();

                // BeforeCheckNode may refuse; AfterCheckNode follows an accepted check.
                var after = 0;
                // The handler lets a node be checked only when its item is enabled; nuts (node 3)
                // is refused and raises no AfterCheckNode, so only apple's check counts.
                tree.BeforeCheckNode += (s, e) => e.CanCheck = ((Node)tree.GetDataRecordByNode(e.Node)).IsEnabled;
                tree.AfterCheckNode += (s, e) => after++;
                vm.Items[3].IsEnabled = false;
                Check(tree, 3);
                Assert.False(tree.FindNodeByID(3).Checked);
                Check(tree, 1);
                Assert.True(tree.FindNodeByID(1).Checked);
                Assert.Equal(1, after);

                // A click on the header box checks every node, a second one clears them.
                var box = ((GarvanexTreeListViewInfo)((TreeList)tree).ViewInfo).CheckRect;
                Assert.False(box.IsEmpty);
                Action click = () => typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Left, 1, box.X + 2, box.Y + 2, 0) });
                click();
                Assert.True(tree.Nodes.Cast<TreeListNode>().All(n => n.Checked && n.Nodes.Cast<TreeListNode>().All(c => c.Checked)));
                // The second click clears all checks again, so pear (node 2) is no longer checked.
                click();
                Assert.False(tree.FindNodeByID(2).Checked);
            }
        }
    }
}
