/*
 * Each test either binds a PropertiesView to a PropertiesViewModel or uses property models with no
 * UI. The view builds one row per property and names its controls from the property name, such as
 * "_ColorEdit", "_ColorCaption" and "_SizeText"; the tests find them by those names. Value changes
 * flow between property and editor in both directions until the view gets another model. Commands
 * become buttons that follow CanExecute and Text. The remaining tests cover option loading in
 * PropertyListViewModel, and type conversion, change tracking and date/time and password behaviour
 * on single properties.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Tools.Formatters;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Views.PropertiesView;
using Xunit;

namespace Garvanex.Tests
{
    public class ViewJobsPropertiesTests
    {
        /// <summary>
        /// Returns the first descendant of type T with that exact Name; First throws
        /// InvalidOperationException when none exists.
        /// </summary>
        internal static T Find<T>(Control root, string name) where T : Control
        {
            return DialogDriver.All(root).OfType<T>().First(x => x.Name == name);
        }

        [Fact]
        public void J11_PropertiesViewGivesEachPropertyItsEditor()
        {
            // The formatter prefixes "c", so lookup entries 1 and 2 are shown as c1 and c2.
            var color = new LookupProperty<int>(0) { Name = "Color", Caption = "Colour" };
            color.Formatter = new DelegateFormatter((f, x) => "c" + x);
            color.LookupSource.Add(1);
            color.LookupSource.Add(2);
            color.Value = 1;
            // A range of 0..10 holding 5 is the starting point for the track bar mapping checked
            // below.
            var size = new RangeProperty<float>(0f) { Name = "Size", Caption = "Size", Min = 0f, Max = 10f };
            size.Value = 5f;
            var plain = new Property("x") { Name = "Plain", Caption = "Plain" };
            var clicks = 0;
            var vm = new PropertiesViewModel();
            vm.Properties.Add(color);
            vm.Properties.Add(size);
            vm.Properties.Add(plain);
            // The command only counts executions, so clicks shows how many times the generated
            // button ran it.
            vm.Commands.Add(new UiCommand(new HardCommand(() => clicks++)) { Text = "Apply" });
            using (var form = new Form())
            {
                var view = new PropertiesView { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                view.ViewModel = vm;

                // The lookup lists its entries through the formatter; edits go both ways.
                var lookup = Find<GarvanexLookupEdit>(view, "_ColorEdit");
                Assert.Equal(new[] { "c1", "c2" }, ((IEnumerable)lookup.Properties.DataSource).Cast<ILookupEntry>().Select(x => x.Text));
                Assert.Equal("Colour", Find<GarvanexLabel>(view, "_ColorCaption").Text);
                Assert.Equal("c1", lookup.Text);
                lookup.EditValue = 2;
                Assert.Equal(2, color.Value);
                color.Value = 1;
                Assert.Equal(1, lookup.EditValue);
                // Adding 3 after binding and then selecting it shows c3, so the editor's list
                // follows later LookupSource additions.
                color.LookupSource.Add(3);
                color.Value = 3;
                Assert.Equal("c3", lookup.Text);

                // The track bar maps Min..Max on 0..10000 and the text shows the value with 2 digits.
                var track = Find<GarvanexTrackBarControl>(view, "_SizeEdit");
                var text = Find<GarvanexTextEdit>(view, "_SizeText");
                Assert.Equal(5000, track.EditValue);
                // Formatting through ToString keeps the expected text in the current culture's
                // decimal separator.
                Assert.Equal(5.ToString("0.00"), text.Text);
                track.EditValue = 2500;
                Assert.Equal(2.5f, size.Value);
                size.Value = 10f;
                Assert.Equal(10000, track.EditValue);
                Assert.Equal(10.ToString("0.00"), text.Text);

                // A value outside the range is refused and the editor keeps the last one.
                Assert.Throws<ArgumentOutOfRangeException>(() => size.Value = 10.5f);
                Assert.Equal(10f, size.Value);
                Assert.Equal(10000, track.EditValue);

                // Read-only stays read-only.
                color.SetReadOnly(true);
                size.SetReadOnly(true);
                color.Update();
                size.Update();
                Assert.True(lookup.ReadOnly);
                Assert.False(lookup.Enabled);
                Assert.False(track.Enabled);
                Assert.False(text.Enabled);

                // A plain property gets only caption and text; a command becomes a button.
                Assert.DoesNotContain(DialogDriver.All(view), x => x.Name == "_PlainEdit");
                // Only one visible button is expected, so any hidden buttons in the command panel
                // are ignored.
                var button = DialogDriver.All(view).OfType<GarvanexSimpleButton>().Single(x => x.Visible);
                Assert.Equal("Apply", button.Text);
                button.PerformClick();
                Assert.Equal(1, clicks);

                // Another model unbinds the rows: the old editor no longer follows its property.
                view.ViewModel = new PropertiesViewModel();
                color.Value = 2;
                Assert.Equal(3, lookup.EditValue);
            }
        }

        [Fact]
        public void J11_RowsAndButtonsFollowVisibilityAndCommands()
        {
            var level = new RangeProperty<float>(0f) { Name = "Level", Caption = "Level", Min = 0f, Max = 1f };
            var canSave = false;
            // CanExecute reads canSave, so the button starts disabled.
            var save = new UiCommand(new HardCommand(() => { }, () => canSave)) { Text = "Save" };
            var vm = new PropertiesViewModel();
            vm.Properties.Add(level);
            vm.Commands.Add(save);
            using (var form = new Form())
            {
                var view = new PropertiesView { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                view.ViewModel = vm;
                var border = DialogDriver.All(view).OfType<Garvanex.Controls.UserControls.GarvanexBorder>().Single();

                // The command's button follows CanExecute and Text; a new command adds a button.
                var button = DialogDriver.All(view).OfType<GarvanexSimpleButton>().Single(x => x.Visible);
                Assert.True(border.Visible);
                Assert.False(button.Enabled);
                canSave = true;
                // Changing canSave does nothing by itself; the button is only re-enabled after
                // this notification.
                save.RaiseCanExecuteChanged();
                Assert.True(button.Enabled);
                vm.Commands.Add(new UiCommand(new HardCommand(() => { })) { Text = "Close" });
                Assert.Equal(2, DialogDriver.All(view).OfType<GarvanexSimpleButton>().Count(x => x.Visible));
                save.Text = "Store";
                // The button found before "Close" was added is still the one bound to save, and
                // its text follows the command's Text.
                Assert.Equal("Store", button.Text);
                view.IsCommandPanelVisible = false;
                Assert.False(border.Visible);
                view.IsCommandPanelVisible = true;
                Assert.True(border.Visible);

                // A property that is not visible hides its whole row.
                level.IsVisible = false;
                level.Update();
                Assert.False(Find<GarvanexLabel>(view, "_LevelCaption").Visible);
                Assert.False(Find<GarvanexTextEdit>(view, "_LevelText").Visible);
            }
        }

        /// <summary>
        /// AddProperty registers each field so that it appears in PropertyMap under its Name; Load
        /// passes mode values and a range through LoadPropertyOptions.
        /// </summary>
        private class Options : PropertyListViewModel
        {
            public readonly LookupProperty<int> Mode = new LookupProperty<int>(0) { Name = "Mode" };
            public readonly RangeProperty<float> Level = new RangeProperty<float>(0f) { Name = "Level" };

            public Options()
            {
                AddProperty(Mode);
                AddProperty(Level);
            }

            public void Load(int[] modes, Range<float> range)
            {
                LoadPropertyOptions(Mode, modes);
                LoadPropertyOptions(Level, range);
            }
        }

        [Fact]
        public void J11_PropertyListLoadsOptionsAndTracksChanges()
        {
            var vm = new Options();
            Assert.Same(vm.Mode, vm.PropertyMap["Mode"]);

            // Options make a property editable only where there is a real choice.
            vm.Load(new[] { 1, 2 }, Range<float>.FromValues(5f, 1f));
            Assert.True(vm.Mode.IsEditable);
            Assert.Equal(2, vm.Mode.Lookup.Count);
            Assert.Equal(1f, vm.Level.Min);
            Assert.True(vm.Level.IsEditable);
            // A single mode leaves nothing to choose, so Mode becomes non-editable, and a null
            // range hides Level.
            vm.Load(new[] { 1 }, null);
            Assert.False(vm.Mode.IsEditable);
            Assert.False(vm.Level.IsVisible);

            // A change of a property is a change of the model; ResetValues takes it back.
            vm.Mode.Value = 1;
            Assert.True(vm.IsChanged);
            vm.ResetValues();
            vm.Update();
            Assert.False(vm.IsChanged);
            // ResetOptions empties the lookup list that Load filled.
            vm.ResetOptions();
            Assert.Empty(vm.Mode.Lookup);
        }

        [Fact]
        public void J12_PropertiesConvertTrackChangesAndKeepDateOrTime()
        {
            // A property built with only a default reports no value yet; Value takes an object and
            // converts it, so "12" stores 12.
            var count = new BaseProperty<int>(0) { Caption = "Count" };
            Assert.False(count.HasValue);
            count.Value = "12";
            Assert.Equal(12, count.ValueT);
            count.Value = "twelve"; // not convertible: refused
            Assert.Equal(12, count.ValueT);
            Assert.True(count.IsChanged);
            // ResetChanges makes 12 the baseline, so after ValueT = 3, RevertChanges returns to
            // 12.
            count.ResetChanges();
            Assert.False(count.IsChanged);
            count.ValueT = 3;
            count.RevertChanges();
            Assert.Equal(12, count.GetValue());
            // ForceChanged marks the property changed without any change in value.
            count.ForceChanged(true);
            Assert.True(count.IsChanged);

            // Date replaces only the date part, so 10:30 stays and 23:59:59 is dropped; Time
            // replaces only the time part, so 2021-05-06 stays and 08:15:05 is taken.
            var when = new DateTimeProperty { Value = new DateTime(2020, 1, 2, 10, 30, 0) };
            when.Date = new DateTime(2021, 5, 6, 23, 59, 59);
            Assert.Equal(new DateTime(2021, 5, 6, 10, 30, 0), when.Value);
            when.Time = new DateTime(1, 1, 1, 8, 15, 5);
            Assert.Equal(new DateTime(2021, 5, 6, 8, 15, 5), when.Value);

            // Switching the password off clears both fields; on makes them empty strings.
            var password = new PasswordBlockProperty();
            password.IsPasswordSet.Value = true;
            Assert.Equal(string.Empty, password.Password1.Value);
            password.Password1.Value = "secret";
            password.IsPasswordSet.Value = false;
            Assert.Null(password.Password1.Value);
            Assert.False(password.Password1.IsChanged);
        }
    }
}
