/*
 * Tests Garvanex WinForms controls on real, shown forms: each test builds controls, shows the
 * form, pumps messages with Application.DoEvents so layout, binding and painting run, then asserts
 * on properties, display texts, and in places on rendered pixels or the clipboard. Two helpers
 * reach past the public surface: Snapshot renders a control through an export helper found by
 * reflection, and Protected calls a non-public method such as OnClick to stand in for user input.
 * SettingModel, Entry and Row are small sources for bindings, lookups and grid rows. The last test
 * sends real pointer input through DialogDriver.Input, which runs xdotool.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.NavBar;
using Garvanex.Controls.UserControls;
using Garvanex.Controls.Editors.CustomIconTextEdit;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Xunit;

namespace Garvanex.Tests
{
    public class ControlJobsTests
    {
        /// <summary>
        /// Change-tracked model for the binding and validation tests. The setter calls
        /// DetectChanges only when SetProperty reports that the value changed, so assigning the
        /// same text again does no change detection.
        /// </summary>
        public class SettingModel : ChangeableViewModel
        {
            private string _text;

            [TrackChanges]
            public string Text { get { return _text; } set { if (SetProperty(ref _text, value, "Text")) DetectChanges(); } }

            /// <summary>
            /// Called after the initial assignment in J32 so that "old" becomes the unchanged
            /// state. The test then expects IsChanged to be false straight after Reset, which it
            /// sees through the one-way binding to the editor.
            /// </summary>
            public void Reset()
            {
                ResetChanges();
                DetectChanges();
            }
        }

        /// <summary>
        /// Radio list item: Key is the value the list reports as SelectedValue, and Text and
        /// Description are what J34 finds as the check box text and the clickable label under it.
        /// </summary>
        private class Entry : ILookupEntryWithDescription
        {
            public object Key { get; set; }
            public string Text { get; set; }
            public string Description { get; set; }
        }

        /// <summary>
        /// Grid row for J37: Code is shown through the hex formatter, Kind through a lookup holding
        /// only 1, and Locked feeds RowStateHelper's disabled test.
        /// </summary>
        public class Row
        {
            public string Name { get; set; }
            public int Code { get; set; }
            public int Kind { get; set; }
            public bool Locked { get; set; }
        }

        /// <summary>
        /// Finds ControlExportHelper by its full name in the assembly that holds UiGlobals and
        /// calls its static GetControlImage. If the type or method is not found, GetType or
        /// GetMethod returns null and the call throws NullReferenceException. The caller disposes
        /// the bitmap.
        /// </summary>
        private static Bitmap Snapshot(Control control) => (Bitmap)typeof(UiGlobals).Assembly
            .GetType("Garvanex.Infrastructure.Tools.ControlExportHelper").GetMethod("GetControlImage").Invoke(null, new object[] { control });

        /// <summary>
        /// Looks up a non-public instance method by name on the control's runtime type and calls it
        /// with one argument. GetMethod without parameter types throws AmbiguousMatchException if
        /// the name is overloaded.
        /// </summary>
        private static void Protected(Control control, string method, EventArgs args) =>
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });

        [Fact]
        public void J32_EditorsShowTheChangedTintAndClearItOnReset()
        {
            using (var form = new Form { ClientSize = new Size(300, 120) })
            {
                var edit = new GarvanexTextEdit { Bounds = new Rectangle(10, 10, 200, 24) };
                form.Controls.Add(edit);
                form.Show();
                var vm = new SettingModel { Text = "old" };
                // Resetting before any binding exists makes "old" the baseline, so the later edit
                // is the only change.
                vm.Reset();
                var bindings = ControlBindingManager.Default[form];
                // The tint is opt-in, so without this flag the background colour checks below
                // would fail.
                edit.Properties.UseChangedBackColor = true;
                bindings.AddBinding(edit, x => x.Text, vm, x => x.Text);
                // One way, model to editor: the editor's IsChanged only follows the model and does
                // not drive it.
                bindings.AddOneWayNotifyPropertyChangedBinding(edit, x => x.IsChanged, vm, x => x.IsChanged);

                edit.Text = "new";
                // Lets the binding push "new" into the model and the model's change flag back to
                // the editor before the asserts run.
                Application.DoEvents();
                Assert.True(edit.IsChanged);
                Assert.Equal(UiGlobals.UpdatedFieldColor, edit.BackColor);
                // Checks the painted pixel as well as BackColor. (100, 12) is near the middle of
                // the 200 x 24 editor, away from the border.
                using (var image = Snapshot(edit))
                    Assert.Equal(UiGlobals.UpdatedFieldColor.ToArgb(), image.GetPixel(100, 12).ToArgb());

                vm.Reset();
                Assert.False(edit.IsChanged);
                Assert.Equal(UiGlobals.ControlColor, edit.BackColor);

            }
        }

        [Fact]
        public void J33_LookupHelpersHandleEmptyAndNotInList()
        {
            using (var form = new Form())
            {
                var lookup = new GarvanexLookupEdit { Width = 150 };
                form.Controls.Add(lookup);
                form.Show();
                // The calls chain on one manager: value 0 shows "(none)", keys missing from the
                // list go through the formatter, and the drop-down is capped at ten rows.
                var manager = lookup.Properties
                    .BindLookupEditSource(new[] { new LookupEntry<int>(1, "One"), new LookupEntry<int>(2, "Two") })
                    .HandleEmpty(0, "(none)")
                    .HandleNotInList(x => "#" + x)
                    .HandleRowCount(10);

                lookup.EditValue = 1;
                Assert.Equal("One", lookup.Text);
                lookup.EditValue = 0;
                Assert.Equal("(none)", lookup.Text);
                lookup.EditValue = 9;
                Assert.Equal("#9", lookup.Text);
                // The NotInList event overrides the formatter for later values, so 8 shows "gone
                // 8" and not "#8".
                manager.NotInList += (s, e) => e.DisplayText = "gone " + e.Value;
                lookup.EditValue = 8;
                Assert.Equal("gone 8", lookup.Text);

                // The drop-down shrinks to the rows there are.
                lookup.ShowPopup();
                lookup.ClosePopup();
                // Two entries under a cap of ten, so the expected drop-down height is two rows.
                Assert.Equal(2, lookup.Properties.DropDownRows);

                // The grid lookup's manager shows its not-in-list text too.
                var grid = new GarvanexGridLookupEdit { Width = 150 };
                form.Controls.Add(grid);
                ((RepositoryItemGridLookUpEdit)grid.Properties)
                    .BindLookupEditSource(new[] { new LookupEntry<int>(1, "One") })
                    .HandleNotInList("unknown");
                grid.EditValue = 1;
                Assert.Equal("One", grid.Text);
                grid.EditValue = 9;
                Assert.Equal("unknown", grid.Text);

                // A binding list is bound as is, so rows added later show in both editors.
                var entries = new BindingList<LookupEntry<int>>();
                // Rebinding to an empty BindingList. The Five row is added after binding and must
                // still resolve in both editors.
                lookup.Properties.BindLookupEditSource(entries);
                ((RepositoryItemGridLookUpEdit)grid.Properties).BindLookupEditSource(entries);
                entries.Add(new LookupEntry<int>(5, "Five"));
                lookup.EditValue = 5;
                grid.EditValue = 5;
                Assert.Equal("Five", lookup.Text);
                Assert.Equal("Five", grid.Text);

                // With the word-by-word filter, typed words each match anywhere in a row's text.
                var words = new GarvanexLookupEdit { Width = 150 };
                form.Controls.Add(words);
                words.Properties.BindLookupEditSource(new[] { new LookupEntry<int>(1, "Rome Lobby"), new LookupEntry<int>(2, "Rome Gate"), new LookupEntry<int>(3, "Oslo Lobby") });
                words.Properties.UseCustomDataAdapterFilter = true;
                words.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                // In Standard text style the editor is expected to host exactly one ComboBox, and
                // the filtered items are read from it.
                var combo = words.Controls.OfType<ComboBox>().Single();
                // Each word has to occur in a row's text, ignoring case. "Rome Lobby" has both
                // "lo" and "rom"; "Rome Gate" has no "lo"; "Oslo Lobby" has no "rom".
                combo.Text = "lo rom";
                Assert.Equal(new[] { "Rome Lobby" }, combo.Items.Cast<object>().Select(x => x.ToString()));

            }
        }

        [Fact]
        public void J34_ChoiceControlsReportTheChosenValues()
        {
            using (var form = new Form { ClientSize = new Size(400, 400) })
            {
                var radio = new GarvanexRadioList { Bounds = new Rectangle(0, 0, 200, 200) };
                var tokens = new TokenCheckedListEditor { Bounds = new Rectangle(0, 250, 300, 60) };
                var first = new CheckEdit { Text = "a", Bounds = new Rectangle(210, 0, 100, 20) };
                var second = new CheckEdit { Text = "b", Bounds = new Rectangle(210, 30, 100, 20) };
                form.Controls.AddRange(new Control[] { radio, tokens, first, second });
                var changes = new List<object>();
                // Subscribed before SetData, so the selection SetData makes also lands in changes.
                radio.SelectedValueChanged += (s, e) => changes.Add(radio.SelectedValue);
                radio.SetData(new[] { new Entry { Key = 1, Text = "One", Description = "first" }, new Entry { Key = 2, Text = "Two", Description = "second" } });
                form.Show();
                Application.DoEvents();

                // The first item comes first and is chosen; a click on another item or a description chooses that one.
                var checks = radio.Controls.OfType<GarvanexCheckEdit>().OrderBy(x => x.Top).ToList();
                Assert.Equal(new[] { "One", "Two" }, checks.Select(x => x.Text));
                Assert.Equal(1, radio.SelectedValue);
                Protected(checks[1], "OnClick", EventArgs.Empty);
                Assert.False(checks[0].Checked);
                var label = radio.Controls.OfType<GarvanexLabel>().Single(x => x.Text == "first");
                Protected(label, "OnClick", EventArgs.Empty);
                // Three changes: 1 from SetData choosing the first item, 2 from the click on Two,
                // and 1 again from the click on the description label.
                Assert.Equal(new object[] { 1, 2, 1 }, changes);
                // Setting the value in code must check the matching box. The changes list is not
                // checked after this.
                radio.SelectedValue = 2;
                Assert.True(checks[1].Checked);

                // Tokens: the selection follows the checked buttons in list order.
                var red = new TokenItem { Title = "red", Color = Color.Red };
                var blue = new TokenItem { Title = "blue" };
                var tokenChanges = 0;
                tokens.SelectedItemsChanged += (s, e) => tokenChanges++;
                tokens.DataSource = new BindingList<TokenItem> { red, blue };
                // Walks the whole tree, because the token buttons can be nested below the editor's
                // direct children.
                var buttons = DialogDriver.All(tokens).OfType<GarvanexCheckEdit>().ToList();
                Assert.Equal(Color.Red, buttons[0].BackColor);
                // Blue is clicked before red, yet the selection comes out red, blue: list order,
                // not click order.
                Protected(buttons[1], "OnClick", EventArgs.Empty);
                Protected(buttons[0], "OnClick", EventArgs.Empty);
                Assert.Equal(new[] { red, blue }, tokens.SelectedItems);
                tokens.SelectedItems = new[] { blue };
                Assert.False(buttons[0].Checked);
                // Three events: two clicks and one assignment. The counter was attached before
                // DataSource was set, so binding the list must raise none.
                Assert.Equal(3, tokenChanges);

                // A check group holds one exclusive value and keeps one box checked.
                var group = new CheckEditGroup<string>();
                group.Add(first, "A");
                group.Add(second, "B");
                Protected(first, "OnClick", EventArgs.Empty);
                Assert.Equal("A", group.Value);
                Protected(second, "OnClick", EventArgs.Empty);
                Assert.Equal("B", group.Value);
                Assert.False(first.Checked);
                // A second click on the checked box must leave it checked, so the group never ends
                // up with no value.
                Protected(second, "OnClick", EventArgs.Empty);
                Assert.True(second.Checked);
                // Setting Value in code checks the box that matches and clears the other.
                group.Value = "A";
                Assert.True(first.Checked);
                Assert.False(second.Checked);
            }
        }

        [Fact]
        public void J34_AutoSizedLabelledControlsLayOutOnce()
        {
            using (var form = new Form())
            {
                var label = new DetailedLabel { AutoSize = true, Caption = "Name", Description = "Shown to others" };
                var memo = new GarvanexMemoBox { AutoSize = true, Caption = "Notes", Description = "What the notes are for", Top = 150 };
                // A layout that never settles is cut off by turning the labels' auto size off, so it fails here instead of hanging.
                var resizes = 0;
                // Counts resizes of the four inner labels of both auto-sized controls.
                foreach (var child in new[] { label.CaptionLabel, label.DescriptionLabel, memo.CaptionLabel, memo.DescriptionLabel })
                    child.Resize += (s, e) => { if (++resizes > 100) child.AutoSize = false; };
                form.Controls.AddRange(new Control[] { label, memo });
                form.Show();
                Application.DoEvents();
                // At least one resize shows that layout ran; 50 at most shows that it settled well
                // before the cut-off at 100.
                Assert.InRange(resizes, 1, 50);
            }
        }

        [Fact]
        public void J35_SearchRaisesOnceAfterTypingStops()
        {
            using (var form = new Form())
            {
                // A header without a caption has an empty text, so it can be shown (Mono's X11
                // driver hangs on a null window text).
                var header = new GarvanexTableHeaderControl2();
                Assert.Equal("", header.Text);
                form.Controls.Add(header);
                var search = new GarvanexSearchControl { Width = 150 };
                form.Controls.Add(search);
                form.Show();
                var searches = new List<string>();
                search.SearchTextChanged += (s, e) => searches.Add(e.SearchString);
                // Pumps messages until a new search arrives or 800 ms pass, whichever comes first.
                // It returns in either case, and the following assert tells a timeout from a
                // search.
                Action wait = () =>
                {
                    var count = searches.Count;
                    var start = DateTime.Now;
                    while (searches.Count == count && (DateTime.Now - start).TotalMilliseconds < 800)
                        Application.DoEvents();
                };

                search.Text = "ab";
                search.Text = "abc";
                // Two quick edits and nothing yet: the search waits for a pause, then reports only
                // the last text.
                Assert.Empty(searches);
                // While there is text the editor shows the clear image; once it is emptied it
                // shows the search image again.
                Assert.Same(search.ImageClear, search.Properties.Image);
                wait();
                Assert.Equal(new[] { "abc" }, searches);

                // The clear icon empties the box, which is searched after the pause as well.
                var icon = ((CustomIconTextEditViewInfo)search.ViewInfo).IconRect;
                // Clicks the centre of the icon rectangle from the view info, with one click and
                // no wheel delta.
                Protected(search, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, icon.X + icon.Width / 2, icon.Y + icon.Height / 2, 0));
                Assert.Equal("", search.Text);
                Assert.Same(search.ImageSearch, search.Properties.Image);
                wait();
                Assert.Equal(new[] { "abc", "" }, searches);
            }
        }

        [Fact]
        public void J36_LayoutPanelsPlaceTheirChildren()
        {
            using (var form = new Form { ClientSize = new Size(600, 400) })
            {
                var center = new CenterPanel { Bounds = new Rectangle(0, 0, 200, 100) };
                var centered = new Panel { Size = new Size(50, 20) };
                center.Controls.Add(centered);
                var overflow = new OverflowPanel { Bounds = new Rectangle(0, 110, 300, 50), Padding = new Padding(5), Distance = new Point(10, 10), FlowDirection = FlowDirection.LeftToRight };
                var left = new Panel { Size = new Size(40, 20) };
                var right = new Panel { Size = new Size(30, 25) };
                overflow.Controls.AddRange(new Control[] { left, right });
                var single = new SingleControlPanel { Bounds = new Rectangle(300, 0, 200, 100) };
                var pageA = new Panel();
                var pageB = new Panel();
                single.Controls.Add(pageA);
                single.Controls.Add(pageB);
                var scroll = new GarvanexScrollableControl { Bounds = new Rectangle(300, 200, 200, 100) };
                var tall = new Panel { Bounds = new Rectangle(0, 0, 150, 1000) };
                scroll.Panel.Controls.Add(tall);
                var table = new GarvanexTableLayoutPanel { Bounds = new Rectangle(0, 200, 250, 50), ColumnCount = 2 };
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                table.Resize += GarvanexTableLayoutPanel.CreateColumnMinMaxWidthHandler(1, 50, 120);
                form.Controls.AddRange(new Control[] { center, overflow, single, scroll, table });
                form.Show();
                Application.DoEvents();

                // Centred by default: ((200 - 50) / 2, (100 - 20) / 2) = (75, 40).
                Assert.Equal(new Point(75, 40), centered.Location);
                center.ContentAlignment = ContentAlignment.TopLeft;
                Assert.Equal(Point.Empty, centered.Location);
                // With top-left alignment, padding alone sets the position: (10, 10).
                center.Padding = new Padding(10);
                Assert.Equal(new Point(10, 10), centered.Location);

                // Left to right with padding 5 and spacing 10: left sits at (5, 5) and right at 5
                // + 40 + 10 = 55.
                Assert.Equal(new Point(5, 5), left.Location);
                Assert.Equal(new Point(55, 5), right.Location);
                // Width 5 + 40 + 10 + 30 + 5 = 90; height is the taller child plus padding, 5 + 25
                // + 5 = 35.
                Assert.Equal(new Size(90, 35), overflow.GetPreferredSize(Size.Empty));
                overflow.FlowDirection = FlowDirection.TopDown;
                // Top down: right moves under left, to y = 5 + 20 + 10 = 35.
                Assert.Equal(new Point(5, 35), right.Location);

                // One page shows, filling the panel; choosing another hides the first.
                Assert.False(pageA.Visible || pageB.Visible);
                single.SelectedIndex = 1;
                Assert.True(pageB.Visible);
                Assert.Equal(single.DisplayRectangle, pageB.Bounds);
                single.SelectedControl = pageA;
                Assert.True(pageA.Visible);
                Assert.False(pageB.Visible);

                // The wheel offset scrolls the inner panel.
                var top = tall.Top;
                // A negative vertical offset scrolls down, so the tall child moves up.
                scroll.SetOffset(0, -120);
                Application.DoEvents();
                Assert.True(tall.Top < top);

                // Wide enough: the second column is pinned at its maximum; narrow: at its minimum.
                table.Width = 260;
                Assert.Equal(SizeType.Absolute, table.ColumnStyles[1].SizeType);
                Assert.Equal(120, table.ColumnStyles[1].Width);
                table.Width = 130;
                Assert.Equal(50, table.ColumnStyles[1].Width);
                table.Width = 200;
                Assert.Equal(SizeType.Percent, table.ColumnStyles[1].SizeType);
                Assert.Equal(100, table.ColumnStyles[1].Width);
            }
        }

        [Fact]
        public void J37_ColumnBinderAndRowStateConfigureTheGrid()
        {
            using (var form = new Form { ClientSize = new Size(500, 200) })
            {
                var grid = new GarvanexGridControl { Dock = DockStyle.Fill };
                var view = new GarvanexGridView(grid);
                grid.MainView = view;
                form.Controls.Add(grid);
                var rows = new BindingList<Row> { new Row { Name = "a", Code = 255, Kind = 0 }, new Row { Name = "bb", Code = 16, Kind = 9, Locked = true } };
                var binder = new GridViewBinder(view);
                // Six columns: text, read-only hex text, lookup, image, an unbound integer column
                // that opts into search, and a filler of width 20.
                binder.AddColumn(b => b.NewTextColumn("Name", 100, "Name"))
                      .AddColumn(b => new GridColumnBinder(GridColumnType.Text, "Code", 80, "Code", "Code").FormatWith(UiGlobals.FormaterCollection.HexFormatter).Readonly())
                      .AddColumn(b => new GridColumnBinder(GridColumnType.Lookup, "Kind", 80, "Kind", "Kind").UseLookup(new List<ILookupEntry> { new LookupEntry<int>(1, "one") }, 0, "(none)"))
                      .AddColumn(b => new GridColumnBinder(GridColumnType.Image, "", 20, "Name", "Picture"))
                      .AddColumn(b => new GridColumnBinder(GridColumnType.Text, "Len", 60, UnboundColumnType.Integer, "Len", x => ((Row)x).Name.Length).Search())
                      .AddColumn(b => GridColumnBinder.NewFillerColumn(20, "filler"));
                view.OptionsView.ColumnAutoWidth = false;
                grid.DataSource = rows;
                var helper = new RowStateHelper { GridView = view, GetIsDisabledDelegate = x => ((Row)x).Locked };
                helper.AppearanceDisabledRow.BackColor = Color.LightGray;
                form.Show();
                Application.DoEvents();

                // 255 through the hex formatter gives "0xFF".
                Assert.Equal("0xFF", view.GetRowCellDisplayText(0, "Code"));
                // Kind 0 is not in the lookup, and 0 is the empty value given to UseLookup, so it
                // shows "(none)".
                Assert.Equal("(none)", view.GetRowCellDisplayText(0, "Kind"));
                // Unbound getter: "bb".Length is 2.
                Assert.Equal("2", view.GetRowCellDisplayText(1, "Len"));
                Assert.True(view.Columns["Code"].OptionsColumn.ReadOnly);
                var picture = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(x => x.Name == "Picture");
                Assert.IsType<DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit>(picture.ColumnEdit);
                Assert.False(picture.OptionsColumn.ShowCaption);
                // The filler takes the width the 340 px of columns leave (less the grid's border).
                Assert.True(view.Columns["filler"].Visible);
                Assert.InRange(view.Columns["filler"].Width, 150, 160);
                // With no room left the filler hides and stays hidden through the next layout.
                form.ClientSize = new Size(300, 200);
                Application.DoEvents();
                // A second layout pass checks that the filler stays hidden and is not shown again.
                view.LayoutChanged();
                Assert.False(view.Columns["filler"].Visible);
                form.ClientSize = new Size(500, 200);
                Application.DoEvents();
                // Reading a column that only has a setter leaves the row alone.
                binder.AddColumn(b => new GridColumnBinder(GridColumnType.Text, "Note", 20, UnboundColumnType.String, "Note", null, (x, v) => ((Row)x).Name = (string)v));
                view.GetRowCellDisplayText(0, "Note");
                Assert.Equal("a", rows[0].Name);
                // Row iteration from before the first row starts at row 0.
                Assert.Equal(new[] { 0, 1 }, view.IterateRows(-1));
                // Searchable texts: images and fillers are left out; the unbound column opted in.
                Assert.Equal(new[] { "bb", "0x10", "9", "2" }, binder.GetSearchableColumnTextDelegates().Select(f => f(rows[1])));

                // A locked row is greyed and refuses its editor.
                view.FocusedColumn = view.Columns["Name"];
                view.FocusedRowHandle = 1;
                // Row 1 is Locked, so the disabled delegate is expected to stop the editor from
                // opening.
                view.ShowEditor();
                Assert.False(view.IsEditing);
                using (var image = Snapshot(grid))
                {
                    // Counts light grey pixels down x = 50, inside the Name column; one greyed row
                    // of 10 to 40 px is expected.
                    var greys = Enumerable.Range(0, image.Height).Count(y => image.GetPixel(50, y).ToArgb() == Color.LightGray.ToArgb());
                    Assert.InRange(greys, 10, 40);
                }
                view.FocusedRowHandle = 0;
                view.ShowEditor();
                Assert.True(view.IsEditing);
                view.CloseEditor();

                // Grouped by Kind, ExpandNewRows opens only the group of a row added since its last call.
                view.Columns["Kind"].GroupIndex = 0;
                // The first call sets what counts as already seen, and the collapse after it
                // closes every group.
                view.ExpandNewRows();
                view.CollapseAllGroups();
                rows.Add(new Row { Name = "c", Kind = 9 });
                // Only the row added since the last call is new, so only the Kind 9 group opens.
                view.ExpandNewRows();
                // Visible rows: the collapsed Kind 0 group and the open Kind 9 group give null
                // from GetRow, then the two Kind 9 rows.
                Assert.Equal(new object[] { null, null, rows[1], rows[2] }, Enumerable.Range(0, view.RowCount).Select(i => view.GetRow(view.GetVisibleRowHandle(i))));
            }
        }

        [Fact]
        public void J38_NavBarModelsRaiseTheirChanges()
        {
            var group = new NavBarGroupViewModel { Text = "Group" };
            var item = new NavBarItemViewModel { Group = group };
            var names = new List<string>();
            item.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            item.Text = "Item";
            // The same text a second time is expected to raise nothing, so Text appears once in
            // the expected list.
            item.Text = "Item";
            item.IsEnabled = false;
            // IsVisible is absent from the expected names, so setting it to true must raise
            // nothing, while setting IsNotificationVisible to false must raise.
            item.IsVisible = true;
            item.IsChanged = true;
            item.ForeColor = Color.Red;
            item.IsNotificationVisible = false;

            // The badge comes from a validated model: critical count, and warnings with information.
            var source = new SettingModel();
            // All three rules always fail, one for each severity.
            source.AddValidationRule("Text", () => false, () => "bad", ValidationSeverity.Critical);
            source.AddValidationRule("Text", () => false, () => "odd", ValidationSeverity.Warning);
            source.AddValidationRule("Text", () => false, () => "note", ValidationSeverity.Information);
            source.Validate();
            item.Notification = source.ToNavBarItemNotification();
            Assert.Equal(new[] { "Text", "IsEnabled", "IsChanged", "ForeColor", "IsNotificationVisible", "Notification" }, names);
            // One critical message; the warning text counts the warning and the information
            // together, giving 2.
            Assert.Equal("1", item.Notification.CriticalText);
            Assert.Equal("2", item.Notification.WarningText);
            Assert.Same(group, item.Group);
        }

        [Fact]
        public void J38_LabelCopyMenuCopiesTheText()
        {
            // Placing the form at the screen origin keeps the screen coordinates used for real
            // input predictable.
            using (var form = new Form { StartPosition = FormStartPosition.Manual, Location = Point.Empty, ClientSize = new Size(300, 120) })
            {
                var label = new GarvanexLabel { Text = "label text", ShowPopupMenu = true, IsCopyTextAllowed = true, Location = new Point(10, 10) };
                form.Controls.Add(label);
                form.Show();
                // Seeded first, so the assert cannot pass on text left on the clipboard earlier.
                Clipboard.SetText("before");

                // A real right-click opens the menu at the pointer; a real click on its item copies.
                var at = label.PointToScreen(new Point(5, 5));
                // Real right-click (button 3) at (5, 5) inside the label, which is expected to
                // open the menu at the pointer.
                DialogDriver.Input("mousemove {0} {1} click 3", at.X, at.Y);
                // Left click 20 px right and 10 px down from there, where the test expects the
                // copy item to be.
                DialogDriver.Input("mousemove {0} {1} click 1", at.X + 20, at.Y + 10);
                Assert.Equal("label text", Clipboard.GetText());
            }
        }
    }
}
