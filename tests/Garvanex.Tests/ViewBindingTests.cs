/*
 * Tests views bound to view models. PersonView logs each binding event as a symbol and binds two
 * text boxes to PersonModel. ActionView counts runs of an action binding. PlainView records
 * IsBound as seen inside its bind and unbind hooks. The tests cover when binding runs relative to
 * handle creation and model assignment, how validation errors reach controls, DevExpress editors
 * and the error dialog, and how tracked properties report changes per page. UiGlobals.TextMapping
 * is global, so every block that sets it clears it again in finally.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Validation;
using DevExpress.XtraEditors.DXErrorProvider;
using Xunit;

namespace Garvanex.Tests
{
    public class ViewBindingTests
    {
        /// <summary>
        /// Name has a display name that replaces {FieldName} in its message. Email has a warning
        /// rule and an error rule. Only Name and Email are marked for change tracking, and Email
        /// also belongs to the "contact" page.
        /// </summary>
        public class PersonModel : ChangeableViewModel
        {
            private string _name;
            private string _email;

            public PersonModel()
            {
                FieldNames["Name"] = "Person name";
                AddValidationRule("Name", () => !string.IsNullOrEmpty(Name), () => "{FieldName} is required");
                AddValidationRule("Email", () => Email != "x", () => "Email looks odd", ValidationSeverity.Warning);
                AddValidationRule("Email", () => !string.IsNullOrEmpty(Email), () => "Email is required");
            }

            [TrackChanges]
            public string Name { get { return _name; } set { SetProperty(ref _name, value, "Name"); } }

            [TrackChanges, Page("contact")]
            public string Email { get { return _email; } set { SetProperty(ref _email, value, "Email"); } }

            public string Note { get; set; }
        }

        public class PersonView : GarvanexXtraView
        {
            /// <summary>
            /// NameBox has the lower tab index, so it is the control focused when both fields are
            /// invalid.
            /// </summary>
            public readonly TextBox NameBox = new TextBox { Name = "name", TabIndex = 0, Top = 30 };
            public readonly TextBox EmailBox = new TextBox { Name = "email", TabIndex = 1, Text = "Email" };
            public string Log = "";

            /// <summary>
            /// ViewModelType limits accepted models to PersonModel. Each lifecycle event appends
            /// one symbol: [ and ] around binding, &lt; and &gt; around unbinding, and * on a model
            /// change, so whole sequences can be compared.
            /// </summary>
            public PersonView()
            {
                ViewModelType = typeof(PersonModel);
                Controls.Add(NameBox);
                Controls.Add(EmailBox);
                ViewModelBinding += (s, e) => Log += "[";
                ViewModelBound += (s, e) => Log += "]";
                ViewModelUnbinding += (s, e) => Log += "<";
                ViewModelUnbound += (s, e) => Log += ">";
                ViewModelChanged += (s, e) => Log += "*";
            }

            protected override void BindViewModel()
            {
                Log += "B";
                ControlBindings.AddBinding(NameBox, c => c.Text, (PersonModel)ViewModel, m => m.Name);
                ControlBindings.AddBinding(EmailBox, c => c.Text, (PersonModel)ViewModel, m => m.Email);
            }

            /// <summary>
            /// Clearing all bindings lets the next BindViewModel add fresh ones for the new model
            /// without doubling them.
            /// </summary>
            protected override void UnbindViewModel()
            {
                Log += "U";
                ControlBindings.Clear();
            }
        }

        public class ActionView : GarvanexXtraView
        {
            public int Runs;
            /// <summary>
            /// The action runs each time the binding fires, and Runs counts those runs.
            /// </summary>
            protected override void BindViewModel() { ControlBindings.AddActionBinding(this, (PersonModel)ViewModel, (v, m) => Runs++); }
        }

        public class PlainView : GarvanexView
        {
            public string Log = "";
            /// <summary>
            /// Logs IsBound inside each hook. False during binding and true during unbinding means
            /// the flag is set after binding and cleared after unbinding.
            /// </summary>
            protected override void BindViewModel() { Log += "B" + IsBound; }
            protected override void UnbindViewModel() { Log += "U" + IsBound; }
        }

        [Fact]
        public void J18_ViewBindsOnceHandleAndModelExistAndUnbindsOnHandleDestroy()
        {
            var vm = new PersonModel { Name = "Ann" };
            var view = new PersonView { Dock = DockStyle.Fill };
            UiGlobals.TextMapping = t => t == "Email" ? "E-mail" : t;
            try
            {
                using (var form = new Form())
                {
                    // The view has no handle yet, so assigning a model raises only the change
                    // event and binding waits.
                    view.ViewModel = vm;
                    Assert.Equal("*", view.Log);
                    Assert.False(view.IsBound);

                    // Showing the form creates the handle, binding then runs as [B], and Ann
                    // reaches NameBox.
                    form.Controls.Add(view);
                    form.Show();
                    Application.DoEvents();
                    Assert.Equal("*[B]", view.Log);
                    Assert.True(view.IsBound);
                    Assert.Equal("Ann", view.NameBox.Text);

                    // Same model: nothing happens; a new model unbinds the old one first.
                    view.ViewModel = vm;
                    var other = new PersonModel { Name = "Bob" };
                    view.ViewModel = other;
                    // Assigning the same model adds nothing. The new model logs <U> for unbinding
                    // the old one, * for the change, then [B] for binding the new one.
                    Assert.Equal("*[B]<U>*[B]", view.Log);
                    Assert.Equal("Bob", view.NameBox.Text);
                    // An object that is not a PersonModel is rejected with Exception.
                    Assert.Throws<Exception>(() => view.ViewModel = new object());

                    view.Log = "";
                    // Closing and disposing the form destroys the handle, which unbinds, logging
                    // <U> and setting IsBound to false.
                    form.Close();
                }
                Assert.Equal("<U>", view.Log);
                Assert.False(view.IsBound);
            }
            finally
            {
                UiGlobals.TextMapping = null;
            }

            // On the first load texts passed through the UI text mapping (with no model bound yet).
            Assert.Equal("Bob", view.NameBox.Text);

            // A nested view maps its own texts; its parent skips it, so each is mapped once.
            UiGlobals.TextMapping = t => t + "+";
            try
            {
                using (var form = new Form())
                {
                    // The label sits inside inner, which sits inside outer. "x+" rather than "x++"
                    // shows the mapping ran once.
                    var outer = new GarvanexXtraView();
                    var inner = new GarvanexXtraView();
                    var label = new Label { Text = "x" };
                    inner.Controls.Add(label);
                    outer.Controls.Add(inner);
                    form.Controls.Add(outer);
                    form.Show();
                    Application.DoEvents();
                    Assert.Equal("x+", label.Text);
                }
            }
            finally
            {
                UiGlobals.TextMapping = null;
            }

            // The lighter view tracks IsBound itself: true only after BindViewModel.
            var plain = new PlainView();
            // The model is assigned after the form is shown, so binding runs at once because the
            // handle already exists.
            using (var form = new Form())
            {
                form.Controls.Add(plain);
                form.Show();
                plain.ViewModel = vm;
                Assert.True(plain.IsBound);
            }
            // BindViewModel saw IsBound false and UnbindViewModel saw it true; disposing the form
            // caused the unbind.
            Assert.Equal("BFalseUTrue", plain.Log);
            Assert.False(plain.IsBound);

            // A view kept and shown again binds once per showing, and nothing runs once it closes.
            var kept = new ActionView { ViewModel = vm };
            // Runs is reset inside Shown, so the single counted run comes from the Name change; a
            // binding left from an earlier showing would add a second run.
            for (var i = 0; i < 3; i++)
            {
                using (var form = new Form())
                {
                    form.Controls.Add(kept);
                    form.Shown += (s, e) => { kept.Runs = 0; vm.Name = "shown" + i; form.Close(); };
                    form.ShowDialog();
                    // Removing the view before the form is disposed keeps it from being disposed
                    // with the form, so it can be reused in the next loop.
                    form.Controls.Remove(kept);
                }
                Assert.Equal(1, kept.Runs);
                // After closing, a Name change must not reach the action, so Runs stays at 1.
                vm.Name = "closed" + i;
                Assert.Equal(1, kept.Runs);
            }
        }

        [Fact]
        public void J22_RulesShowOnTheBoundControlAndInTheErrorDialog()
        {
            // Both fields start valid.
            var vm = new PersonModel { Name = "Ann", Email = "a@b" };
            var view = new PersonView { Dock = DockStyle.Fill };
            using (var form = new Form())
            {
                form.Controls.Add(view);
                view.ViewModel = vm;
                form.Show();
                // Both helpers take vm as their DataSource, so they read errors from the model.
                var errors = new DxPropertyErrorManager(form) { DataSource = vm };
                var informer = new ValidationErrorUiInformer(view) { DataSource = vm };
                Application.DoEvents();
                Assert.True(vm.IsValid);
                Assert.DoesNotContain(view.Controls.Cast<Control>(), c => c.GetType().Name == "ErrorWindow" && c.Visible);

                // Clearing the boxes writes empty strings through the bindings, so the Name rule
                // and Email's error rule fail. {FieldName} becomes the name set in FieldNames.
                view.NameBox.Text = "";
                view.EmailBox.Text = "";
                Assert.False(vm.Validate());
                Assert.Equal("Person name is required", vm.LastValidationResult.GetError("Name").Message);

                // DX editors ask the model for the error of their property.
                var info = new ErrorInfo();
                ((IDXDataErrorInfo)vm).GetPropertyError("Name", info);
                Assert.Equal("Person name is required", info.ErrorText);
                // Error severity appears to DevExpress as ErrorType.Default.
                Assert.Equal(ErrorType.Default, info.ErrorType);

                // Raising the error focuses the first invalid control in tab order and the
                // informer lists each field's first error in that order (warnings left out).
                string text = null;
                Control focused = null;
                // Drive runs the raise call and passes the open dialog to the handler. The handler
                // records the focus, collects the texts containing "required", and closes the
                // dialog so the raise call can return.
                DialogDriver.Drive(() => { vm.RaiseValidationError(); return 0; }, f =>
                {
                    focused = view.ActiveControl;
                    text = string.Join("|", DialogDriver.All(f).Select(c => c.Text).Where(t => t.Contains("required")));
                    f.Close();
                });
                // The messages are separated by a blank line, with Name first because NameBox
                // comes first in tab order.
                Assert.Equal("Person name is required" + Environment.NewLine + Environment.NewLine + "Email is required", text);
                Assert.Same(view.NameBox, focused);
                // The error icon sits next to each invalid box (Mono's ErrorProvider draws it as a sibling window).
                Assert.Equal(2, view.Controls.Cast<Control>().Count(c => c.GetType().Name == "ErrorWindow" && c.Visible));

                view.NameBox.Text = "Cid";
                // Email "x" passes the required rule but fails the warning rule. Validate returns
                // true, and the warning maps to ErrorType.Warning.
                view.EmailBox.Text = "x";
                Assert.True(vm.Validate());
                Application.DoEvents();
                Assert.Equal(ErrorType.Warning, vm.LastValidationResult.GetError("Email").Severity.ToErrorType());
                informer.Dispose();
                errors.Dispose();
            }
        }

        [Fact]
        public void J23_TrackedPropertiesReportIsChangedByPage()
        {
            var vm = new PersonModel { Name = "Ann", Email = "a@b" };
            // ResetChanges takes the current Name and Email as the originals, and flips counts
            // every change of IsChanged.
            vm.ResetChanges();
            var flips = 0;
            vm.IsChangedChanged += (s, e) => flips++;

            // Note has no TrackChanges attribute, so changing it leaves IsChanged false.
            vm.Note = "untracked";
            vm.DetectChanges();
            Assert.False(vm.IsChanged);

            // Email is tracked and on the "contact" page, so the change shows for that page and no
            // other, and its original a@b can still be read.
            vm.Email = "c@d";
            vm.DetectChanges();
            Assert.True(vm.IsChanged);
            Assert.True(vm.IsPropertyChanged("Email"));
            Assert.False(vm.IsPropertyChanged("Name"));
            Assert.True(vm.GetHasChanges("contact"));
            Assert.False(vm.GetHasChanges("other"));
            object original;
            Assert.True(vm.TryGetOriginalValue("Email", out original));
            Assert.Equal("a@b", original);

            // Back to the original value: unchanged again; a reset takes the current values.
            vm.Email = "a@b";
            // Email equals its original again, so after Update IsChanged is false.
            vm.Update();
            Assert.False(vm.IsChanged);
            vm.Name = "Bob";
            vm.ResetChanges();
            vm.DetectChanges();
            Assert.False(vm.IsChanged);
            // flips is 2: false to true on the Email change and back on restoring it. The Name
            // change was reset before any detection, so it never set IsChanged.
            Assert.Equal(2, flips);

            // A reset after a detected change clears IsChanged at once.
            vm.Name = "Cid";
            vm.DetectChanges();
            // IsChanged was true here, and ResetChanges clears it without another DetectChanges.
            vm.ResetChanges();
            Assert.False(vm.IsChanged);
        }
    }
}
