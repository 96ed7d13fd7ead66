/*
 * Drives a three-step account wizard built on WizardViewModelBase through a WizardDialogView,
 * clicking its buttons by text the way a user would. The Page enum maps each step to its view type
 * through View attributes. Each WizardStep supplies delegates that enable the Back, Next and
 * Finish commands, plus an OnForward check that can veto leaving the step. Step views bind those
 * commands to buttons when a view model is attached and remove them when it is detached. The last
 * two tests call the commands directly to check StepError handling and AutoForward.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views.Wizards;
using Xunit;

namespace Garvanex.Tests
{
    public class WizardTests
    {
        public enum Page
        {
            /// <summary>
            /// Only the name view is cached: the test expects the same instance after going back to
            /// it, while the options view is built anew each time it is shown.
            /// </summary>
            [View(typeof(NameStepView), Cache = true)] Name,
            [View(typeof(PlainStepView))] Options,
            [View(typeof(SummaryStepView))] Summary,
        }

        /// <summary>Name, then options (left only once agreed), then a summary that finishes.</summary>
        public class AccountWizard : WizardViewModelBase
        {
            private string _name;

            public AccountWizard()
            {
                // Next is always enabled here, but OnForward returns false while Name is empty,
                // which keeps the wizard on this step; with Exit disabled, the Finish button stays
                // disabled.
                _steps.Add(new WizardStep
                {
                    ViewKind = Page.Name,
                    CanExecuteNextStepDelegate = () => true,
                    CanExecuteExitDelegate = () => false,
                    OnForward = () => !string.IsNullOrEmpty(Name),
                });
                _steps.Add(new WizardStep
                {
                    ViewKind = Page.Options,
                    CanExecuteNextStepDelegate = () => true,
                    CanExecutePreviousStepDelegate = () => true,
                    CanExecuteExitDelegate = () => false,
                    OnForward = () => Agreed,
                });
                // The last step sets no Next delegate; the AutoForward test adds one before
                // starting.
                _steps.Add(new WizardStep { ViewKind = Page.Summary, CanExecutePreviousStepDelegate = () => true });
            }

            public bool Agreed { get; set; }

            public string Name
            {
                get { return _name; }
                set { SetProperty2(ref _name, value, "Name"); }
            }
        }

        /// <summary>A step view with the wizard's buttons, as a caller would write it.</summary>
        public class PlainStepView : GarvanexXtraView
        {
            private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom };

            public PlainStepView()
            {
                Controls.Add(_buttons);
            }

            /// <summary>
            /// Buttons are created on each bind, in the order Back, Next, Finish. Their enabled
            /// state follows the bound command, which Click checks before clicking.
            /// </summary>
            protected override void BindViewModel()
            {
                var vm = (WizardViewModelBase)ViewModel;
                AddButton("Back", vm.PreviousCommand);
                AddButton("Next", vm.NextCommand);
                AddButton("Finish", vm.ExitCommand);
            }

            /// <summary>
            /// Clearing the bindings and buttons keeps a rebound view, such as the cached name
            /// view, from ending up with a second set, which would make the Single lookups in Click
            /// fail.
            /// </summary>
            protected override void UnbindViewModel()
            {
                ControlBindings.Clear();
                _buttons.Controls.Clear();
            }

            private void AddButton(string text, Infrastructure.Bindings.Commands.ICommand command)
            {
                var button = new SimpleButton { Text = text };
                _buttons.Controls.Add(button);
                ControlBindings.AddCommandBinding(button, command);
            }
        }

        public class NameStepView : PlainStepView
        {
            private readonly TextEdit _name = new TextEdit { Dock = DockStyle.Top };

            public NameStepView()
            {
                Controls.Add(_name);
            }

            protected override void BindViewModel()
            {
                // The base call adds the buttons first. The edit is then bound to Name in both
                // directions, so typed text reaches the view model and the cached view still shows
                // it after Back.
                base.BindViewModel();
                ControlBindings.AddBinding(_name, x => x.EditValue, (AccountWizard)ViewModel, x => x.Name);
            }
        }

        public class SummaryStepView : PlainStepView
        {
        }

        /// <summary>
        /// Returns the current step view, the single child of the dialog's wizard view; Single
        /// throws if there is not exactly one.
        /// </summary>
        private static Control Step(Form form)
        {
            return DialogDriver.All(form).OfType<WizardDialogView>().Single().Controls.Cast<Control>().Single();
        }

        private static void Click(Form form, string text)
        {
            var button = DialogDriver.All(form).OfType<SimpleButton>().Single(x => x.Text == text);
            Assert.True(button.Enabled, text + " is disabled");
            // Focusing the button before PerformClick mirrors a user's click, so the text edit
            // loses focus just as it would in use.
            button.Focus();
            button.PerformClick();
        }

        [Fact]
        public void Wizard_GoesForwardAndBack_VetoesWhereAStepSaysSo_AndFinishes()
        {
            var vm = new AccountWizard();
            vm.Start();
            var seen = new List<string>();

            // The visited view is recorded after each move, so each vetoed Next click shows up as
            // the same view twice in a row.
            var result = DialogDriver.Drive(() => DialogUtils.ShowDialogView(new WizardDialogView { ViewModel = vm }), form =>
            {
                var nameStep = Step(form);
                seen.Add(nameStep.GetType().Name);
                Click(form, "Next");                     // vetoed: no name yet
                seen.Add(Step(form).GetType().Name);
                Assert.False(DialogDriver.All(form).OfType<SimpleButton>().Single(x => x.Text == "Finish").Enabled);
                var name = DialogDriver.All(form).OfType<TextEdit>().Single();
                name.Focus();
                name.Text = "Ann";
                Click(form, "Next");
                var optionsStep = Step(form);
                seen.Add(optionsStep.GetType().Name);
                Click(form, "Back");
                seen.Add(Step(form).GetType().Name);
                Assert.Same(nameStep, Step(form));       // cached view comes back
                Assert.Equal("Ann", name.Text);
                Click(form, "Next");
                Assert.NotSame(optionsStep, Step(form)); // uncached view is made anew
                Click(form, "Next");                     // vetoed: not agreed
                seen.Add(Step(form).GetType().Name);
                vm.Agreed = true;
                Click(form, "Next");
                seen.Add(Step(form).GetType().Name);
                Click(form, "Finish");
            });

            Assert.True(result);
            Assert.Equal("Ann", vm.Name);
            Assert.Equal(new[] { "NameStepView", "NameStepView", "PlainStepView", "NameStepView", "PlainStepView", "SummaryStepView" }, seen);
            // Finishing leaves no current step, which the wizard reports as index -1.
            Assert.Equal(-1, vm.CurrentStepIndex);
        }

        [Fact]
        public void Wizard_StepErrors_HandledLetTheMoveHappen_UnhandledAreRethrown()
        {
            var vm = new AccountWizard { Name = "Ann" };
            // Without a StepError handler, the exception from OnForward propagates out of Execute
            // and the step stays at 0. Once a handler marks it handled, the same failure lets the
            // move to 1 go ahead, and the handler sees the OnForward stage exactly once.
            vm.Steps.First().OnForward = () => { throw new System.InvalidOperationException("no network"); };
            vm.Start();
            Assert.Throws<System.InvalidOperationException>(() => vm.NextCommand.Execute(null));
            Assert.Equal(0, vm.CurrentStepIndex);

            var stages = new List<Stage>();
            vm.StepError += (s, e) => { stages.Add(e.Stage); e.Handled = true; };
            vm.NextCommand.Execute(null);
            Assert.Equal(1, vm.CurrentStepIndex);
            Assert.Equal(Stage.OnForward, Assert.Single(stages));
        }

        [Fact]
        public void Wizard_AutoForwardFinishesOnAnOptionalLastStep()
        {
            var vm = new AccountWizard { Name = "Ann", Agreed = true };
            // Name and Agreed are set so neither veto applies. Two Next calls reach the summary at
            // index 2, and the added Next delegate lets AutoForward finish there with a successful
            // result.
            vm.Steps.Last().CanExecuteNextStepDelegate = () => true;
            vm.Start();
            vm.NextCommand.Execute(null);
            vm.NextCommand.Execute(null);
            vm.AutoForward();
            Assert.True(vm.Result.IsSuccess);
        }
    }
}
