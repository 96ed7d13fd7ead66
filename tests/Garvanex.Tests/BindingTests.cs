/*
 * Checks the binding layer against real WinForms controls on a shown form. It covers property
 * bindings between a control and a view model in both directions, action bindings that rerun on a
 * property change, bindings between two notifying objects, a binding along a nested property path,
 * and command bindings that drive Enabled and Visible of buttons and of a non-control target.
 * PersonModel is the observable model, AdminOnly is a restriction whose answer a test flips, and
 * MenuEntry stands for a menu item. Each test shows its form before binding, and the first test
 * ends by disposing the form to check that its bindings go with it.
 */
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities.Controls;
using Xunit;

namespace Garvanex.Tests
{
    public class BindingTests
    {
        /// <summary>
        /// Each setter goes through SetProperty, so every property can be watched; Partner gives a
        /// second level for the nested path test, and Save is a command property that a test can
        /// swap.
        /// </summary>
        public class PersonModel : PropertyChangedNotifier
        {
            private string _name;
            private int _age;
            private ICommand _save;
            private PersonModel _partner;

            public string Name { get { return _name; } set { SetProperty(ref _name, value); } }
            public int Age { get { return _age; } set { SetProperty(ref _age, value); } }
            public ICommand Save { get { return _save; } set { SetProperty(ref _save, value); } }
            public PersonModel Partner { get { return _partner; } set { SetProperty(ref _partner, value); } }
        }

        /// <summary>
        /// CheckAccess just returns the public IsAdmin field, so a test can withdraw access and
        /// then call RaiseCanExecuteChanged to make the bound controls ask again.
        /// </summary>
        private class AdminOnly : IRestriction
        {
            public bool IsAdmin;
            public bool CheckAccess() { return IsAdmin; }
        }

        /// <summary>
        /// PerformClick raises Click directly with no null check, so it is only called after a
        /// command binding has attached its handler.
        /// </summary>
        private class MenuEntry : ICommandBindable
        {
            public bool Visible { get; set; }
            public bool Enabled { get; set; }
            public event System.EventHandler Click;
            public void PerformClick() { Click(this, System.EventArgs.Empty); }
        }

        [Fact]
        public void J19_ControlPropertyFollowsViewModelAndBack()
        {
            using (var form = new Form())
            {
                var box = new TextBox();
                var label = new Label();
                form.Controls.Add(box);
                form.Controls.Add(label);
                form.Show();
                var vm = new PersonModel { Name = "Ann", Age = 3 };
                var bindings = ControlBindingManager.Default[form];

                // A data binding fills the control and writes edits back. (Mono's Binding does
                // not follow PropertyChanged of a plain object; the action bindings below do.)
                bindings.AddBinding(box, x => x.Text, vm, x => x.Name);
                // The binding pushes the model value into the control at once, before any edit.
                Assert.Equal("Ann", box.Text);
                // An edit of the control's Text reaches Name without a separate write, so this
                // binding runs both ways.
                box.Text = "Bob";
                Assert.Equal("Bob", vm.Name);

                // The lambda runs with the current Age right away and again on each Age change: 3
                // gives "age 3", and later 12 gives "age 12".
                bindings.AddActionPropertyBinding(label, vm, x => x.Age, (c, age) => c.Text = "age " + age);
                // This action gets the whole model; with Age 12 the check 12 < 10 is false, so the
                // text box ends up disabled.
                bindings.AddActionBinding(box, vm, x => x.Age, (c, m) => c.Enabled = m.Age < 10);
                Assert.Equal("age 3", label.Text);
                vm.Age = 12;
                Assert.Equal("age 12", label.Text);
                Assert.False(box.Enabled);

                // object <-> object over INotifyPropertyChanged
                var other = new PersonModel();
                // The first pair is the target: other takes vm's current Name "Bob" at once, and
                // later changes flow both ways, "Cid" from other to vm and "Dee" from vm to other.
                bindings.AddNotifyPropertyChangedBinding(other, x => x.Name, vm, x => x.Name);
                Assert.Equal("Bob", other.Name);
                other.Name = "Cid";
                Assert.Equal("Cid", vm.Name);
                vm.Name = "Dee";
                Assert.Equal("Dee", other.Name);

                // Destroying the owner's handle drops every binding.
                form.Dispose();
                // After disposal neither the action binding nor the object binding reacts, so the
                // label keeps "age 12" and other keeps "Dee".
                vm.Age = 4;
                vm.Name = "Eve";
                Assert.Equal("age 12", label.Text);
                Assert.Equal("Dee", other.Name);
            }
        }

        [Fact]
        public void J19_EditorFollowsTheObjectsAlongANestedPath()
        {
            using (var form = new Form())
            {
                var edit = new DevExpress.XtraEditors.TextEdit();
                form.Controls.Add(edit);
                form.Show();
                var first = new PersonModel { Name = "Ann" };
                var vm = new PersonModel { Partner = first };
                // The path x.Partner.Name is watched at each step, so the editor follows both a
                // change of Name on the current partner and a change of Partner itself.
                ControlBindingManager.Default[form].AddBinding(edit, x => x.EditValue, vm, x => x.Partner.Name);

                // A change on an object along the path reaches the editor, also after the path changed.
                first.Name = "Bob";
                Assert.Equal("Bob", edit.EditValue);
                // Replacing Partner makes the path read again from the new object, giving "Cid".
                vm.Partner = new PersonModel { Name = "Cid" };
                Assert.Equal("Cid", edit.EditValue);
                // "Dee" reaches the editor only if the binding now listens to the new partner
                // instead of the first one.
                vm.Partner.Name = "Dee";
                Assert.Equal("Dee", edit.EditValue);
            }
        }

        [Fact]
        public void J20_CommandDrivesButtonAndRestrictionDisablesIt()
        {
            using (var form = new Form())
            {
                var okButton = new Button();
                var hideButton = new Button();
                form.Controls.Add(okButton);
                form.Controls.Add(hideButton);
                form.Show();
                var canExecute = true;
                var runs = 0;
                // The closures read runs and canExecute, so the test changes those locals and then
                // raises CanExecuteChanged to make the bindings ask again.
                var inner = new HardCommand(() => runs++, () => canExecute);
                var admin = new AdminOnly { IsAdmin = true };
                // The restricted command is on only while inner can execute and the admin
                // restriction grants access, as the steps below show.
                var command = new UiRestrictedCommand(inner) { Text = "OK" };
                command.Restrictions.Add(admin);
                var bindings = new ControlBindings(form);

                // OnlyWhenEnabled ties only Enabled to the command, while
                // UpdateVisibilityAndEnability ties both flags, as the asserts after the first
                // change show.
                bindings.AddCommandBinding(okButton, command, BindingOptions.OnlyWhenEnabled);
                bindings.AddCommandBinding(hideButton, command, BindingOptions.UpdateVisibilityAndEnability);
                Assert.True(okButton.Enabled);
                okButton.PerformClick();
                Assert.Equal(1, runs);

                canExecute = false;
                inner.RaiseCanExecuteChanged();
                Assert.False(okButton.Enabled);
                Assert.True(okButton.Visible);
                Assert.False(hideButton.Visible);
                Assert.False(hideButton.Enabled);

                canExecute = true;
                admin.IsAdmin = false;
                // inner can run again but the restriction refuses, so the command stays off and
                // the click below leaves runs at 1.
                command.RaiseCanExecuteChanged();
                Assert.False(okButton.Enabled);
                okButton.PerformClick();
                Assert.Equal(1, runs);

                admin.IsAdmin = true;
                command.RaiseCanExecuteChanged();
                Assert.True(okButton.Enabled);
                Assert.True(hideButton.Visible);

                // A change while the parent is disabled still reaches the button.
                var panel = new Panel();
                var inPanel = new Button();
                panel.Controls.Add(inPanel);
                form.Controls.Add(panel);
                bindings.AddCommandBinding(inPanel, command);
                // The change is raised while Disable holds the panel disabled; after the block
                // ends, inPanel still shows the command's state.
                using (new Disable(panel))
                {
                    admin.IsAdmin = false;
                    command.RaiseCanExecuteChanged();
                }
                Assert.False(inPanel.Enabled);
            }
        }

        [Fact]
        public void J20_CommandPropertyRebindsAndInvokeOnlyLeavesStateAlone()
        {
            using (var form = new Form())
            {
                var button = new Button();
                var plain = new Button();
                form.Controls.Add(button);
                form.Controls.Add(plain);
                form.Show();
                var vm = new PersonModel();
                var bindings = new ControlBindings(form);
                var runs = 0;

                // A missing command hides the button; a present one shows it, and CanExecute
                // drives Enabled.
                bindings.AddCommandBinding(button, vm, x => x.Save);
                // vm.Save is still null here, and the binding hides the button while there is no
                // command.
                Assert.False(button.Visible);
                var save = new HardCommand(() => runs++, () => vm.Name != null);
                vm.Save = save;
                Assert.True(button.Visible);
                // Name is null, so save's CanExecute is false and the button, now visible, stays
                // disabled.
                Assert.False(button.Enabled);
                vm.Name = "x";
                save.RaiseCanExecuteChanged();
                Assert.True(button.Enabled);
                button.PerformClick();
                Assert.Equal(1, runs);

                // The binding to a replaced command is dropped.
                vm.Save = NoCommand.Disabled;
                save.RaiseCanExecuteChanged();
                Assert.False(button.Enabled);
                button.PerformClick();
                Assert.Equal(1, runs);

                // InvokeOnly only forwards clicks, so the button keeps Enabled and Visible true
                // even though the command is disabled.
                bindings.AddCommandBinding(plain, NoCommand.Disabled, BindingOptions.InvokeOnly);
                Assert.True(plain.Enabled);
                Assert.True(plain.Visible);

                // A non-control target (a menu entry) follows the command the same way.
                var entry = new MenuEntry();
                // VisibleEnabled sets both flags on the entry. save can run because Name is "x"; a
                // null Name then turns both flags off and "y" turns them on again, so the click
                // runs save a second time.
                bindings.AddCommandBinding(entry, save, BindingOptions.VisibleEnabled);
                Assert.True(entry.Visible && entry.Enabled);
                vm.Name = null;
                save.RaiseCanExecuteChanged();
                Assert.False(entry.Visible || entry.Enabled);
                vm.Name = "y";
                save.RaiseCanExecuteChanged();
                entry.PerformClick();
                Assert.Equal(2, runs);
            }
        }
    }
}
