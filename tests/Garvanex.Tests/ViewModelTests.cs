/*
 * Tests the view-model update cycle of CommandViewModel, the change notifications of
 * ObservableProperty, SelectableOfNotifyPropertyChanged and CommandToPropertyWrapper, and how
 * ChangeDetector compares current values with captured originals. OrderModel holds a command whose
 * CanExecute reads the public Quantity field, a child view model, and a computed Total marked for
 * notification, so one Update call can be checked for each kind of event it raises. The
 * ChangeDetector tests register closures over local variables, then change those locals to act as
 * edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Xunit;

namespace Garvanex.Tests
{
    public class ViewModelTests
    {
        public class ChildModel : CommandViewModel
        {
            public void Touch() { UpdateState(); }
        }

        public class OrderModel : CommandViewModel
        {
            public int Quantity;

            public OrderModel()
            {
                // CanExecute reads the plain Quantity field, and assigning a field raises nothing,
                // so the test calls Update after setting it and before checking CanExecute.
                SetCommand(this, x => x.Submit, new HardCommand(() => { }, () => Quantity > 0));
                AssignSubmodel(this, x => x.Child, new ChildModel());
            }

            public ICommand Submit { get; private set; }

            public ChildModel Child { get; private set; }

            /// <summary>
            /// Total has no setter, so nothing is raised by assignment; after Quantity goes from 0
            /// to 2 and Total from 0 to 20, the test expects Update to report "Total" by name.
            /// </summary>
            [NotifyPropertyChanged]
            public int Total { get { return Quantity * 10; } }
        }

        [Fact]
        public void J21_UpdateCycleNotifiesCommandsPropertiesAndChildren()
        {
            var vm = new OrderModel();
            var names = new List<string>();
            var commandChanges = 0;
            var stateChanges = 0;
            vm.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            vm.Submit.CanExecuteChanged += (s, e) => commandChanges++;
            vm.StateChanged += (s, e) => stateChanges++;

            vm.Quantity = 2;
            vm.Update();
            Assert.True(vm.Submit.CanExecute(null));
            Assert.Equal(1, commandChanges);
            // Update raises the named change first, then one with an empty name, and raises
            // CanExecuteChanged and StateChanged exactly once each.
            Assert.Equal(new[] { "Total", "" }, names);
            Assert.Equal(1, stateChanges);

            // Unchanged values are not reported again; a child's state change updates the parent.
            names.Clear();
            // Total is still 20 here, so the parent raises only the empty-name notification, and
            // StateChanged goes from 1 to 2.
            vm.Child.Touch();
            Assert.Equal(new[] { "" }, names);
            Assert.Equal(2, stateChanges);

            // Suspended updates run once when the (ISupportUpdate) batch ends.
            using (new Updater((ISupportUpdate)vm, true))
            {
                vm.Update();
                vm.Update();
                // Two Update calls inside the batch leave the count at 2; disposing the Updater
                // raises StateChanged once for both, giving 3.
                Assert.Equal(2, stateChanges);
            }
            Assert.Equal(3, stateChanges);
        }

        [Fact]
        public void J21_ObservablePropertyAndSelectableNotifyOnRealChanges()
        {
            var property = new ObservableProperty<int>(1);
            var names = new List<string>();
            property.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            // Assigning the value it already holds raises nothing; only the change from 1 to 2
            // reports "Value".
            property.Value = 1;
            property.Value = 2;
            Assert.Equal(new[] { "Value" }, names);

            var selectable = new SelectableOfNotifyPropertyChanged<ObservableProperty<int>>(property);
            var selectableNames = new List<string>();
            selectable.PropertyChanged += (s, e) => selectableNames.Add(e.PropertyName);
            selectable.IsSelected = true;
            // The repeated true raises nothing, while a change inside the wrapped item shows up on
            // the wrapper as an empty-name notification.
            selectable.IsSelected = true;
            property.Value = 3;
            Assert.Equal(new[] { "IsSelected", "" }, selectableNames);

            var canRun = false;
            var command = new HardCommand(() => { }, () => canRun);
            // Value mirrors the command's CanExecute; the test raises CanExecuteChanged after
            // flipping canRun so that Value picks up the new result.
            using (var wrapper = new CommandToPropertyWrapper(command))
            {
                Assert.False(wrapper.Value);
                canRun = true;
                command.RaiseCanExecuteChanged();
                Assert.True(wrapper.Value);
            }
        }

        [Fact]
        public void J23_ChangeDetectorComparesWithOriginalValues()
        {
            var name = "a";
            var count = 1;
            var detector = new ChangeDetector();
            // Each registration reads its delegate to keep an original value; the null first
            // argument matches the null passed to every later query, "main" and "other" are groups
            // that GetHasChanges can filter by, and the last argument is the name.
            detector.RegisterDelegate(() => name, null, "main", "Name");
            detector.RegisterDelegate(() => count, null, "other", "Count");
            Assert.False(detector.GetHasChanges(null));

            name = "b";
            Assert.True(detector.GetHasChanges(null));
            Assert.True(detector.GetHasChanges(null, "main"));
            Assert.False(detector.GetHasChanges(null, "other"));
            Assert.True(detector.IsChanged(null, "Name"));
            object original;
            Assert.True(detector.TryGetOriginalValue(null, "Name", out original));
            Assert.Equal("a", original);

            // Resetting makes the current "b" the new original, so nothing differs; setting
            // Count's original to 5 marks it changed while count is 1, until count also becomes 5.
            detector.ResetOriginalValue(null, "Name");
            Assert.False(detector.GetHasChanges(null));
            detector.SetOriginalValue(null, "Count", 5);
            Assert.True(detector.IsChanged(null, "Count"));
            count = 5;
            Assert.False(detector.IsChanged(null, "Count"));
        }

        [Fact]
        public void ChangeDetector_AccessorExceptionsCompareEqualToEachOther()
        {
            string text = null;
            var detector = new ChangeDetector();
            // While text is null the accessor throws, and two throwing reads compare equal, so
            // nothing counts as changed; once text is "abc" it returns 3, which differs.
            detector.RegisterDelegate(() => text.Length, null, name: "Length");
            Assert.False(detector.IsChanged(null, "Length"));
            text = "abc";
            Assert.True(detector.IsChanged(null, "Length"));
        }
    }
}
