/*
 * Drives a multi-step wizard dialog over an ordered list of WizardStep objects that derived view
 * models fill, letting each step supply callbacks for entering, leaving, moving forward or back,
 * cancelling and exiting. The Next, Previous, Cancel and Exit commands run through
 * ExecuteNextCommand and its siblings, which call the step's veto callbacks and then change
 * CurrentStepIndex. The CurrentStepIndex setter runs the old step's OnExit, may rebuild the
 * navigation commands from the new step's flags, and then runs the new step's EnterDelegate. The
 * navigation methods run inside _autoForwardMonitor.Use(); its Locked handler suspends updates and
 * raises TransitionStarted, and its Released handler moves the displayed step to the current one
 * and raises TransitionCompleted. Errors thrown by step callbacks go to StepError first and are
 * rethrown unless a handler marks them Handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Views.Wizards
{
    public abstract class WizardViewModelBase : DialogViewModel
    {
        #region Member Data

        /// <summary>
        /// Index of the step the view shows. It trails _currentStepIndex while a transition is open
        /// and catches up only in AutoForwardMonitorReleased.
        /// </summary>
        private int _displayStepIndex;
        /// <summary>
        /// Brackets navigation work; its Locked and Released events start and finish a visual
        /// transition.
        /// </summary>
        private readonly SimpleMonitor _autoForwardMonitor = new SimpleMonitor();
        // ReSharper disable once InconsistentNaming
        //C# Naming restrictions
        protected readonly List<WizardStep> _steps = new List<WizardStep>();

        #endregion //Member Data

        #region Constructors

        /// <summary>
        /// Starts with all four navigation commands available; a step's own Commands flags can
        /// replace them once it becomes current.
        /// </summary>
        protected WizardViewModelBase()
        {
            CreateNavigationCommands(Commands.All);
            _autoForwardMonitor.Released += AutoForwardMonitorReleased;
            this._autoForwardMonitor.Locked += _autoForwardMonitor_Locked;
            this.Closed +=WizardViewModelBase_Closed;
        }
        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Runs the current step's OnExit when Closed is raised, reporting failures with the
        /// combined OnExit | Close stage.
        /// </summary>
        private void WizardViewModelBase_Closed(object sender, ClosedEventArgs e)
        {
            if (CurrentStep != null)
            {
                if (CurrentStep.OnExit != null)
                {
                    try
                    {
                        CurrentStep.OnExit();
                    }
                    catch (Exception ex)
                    {
                        var eArgs = new StepErrorEventArgs(ex, Stage.OnExit | Stage.Close);
                        OnStepError(eArgs);
                        // A bare throw rethrows the original exception with its stack trace
                        // whenever no StepError handler set Handled.
                        if (!eArgs.Handled) throw;
                    }
                }
            }
        }
        /// <summary>
        /// Each flag present builds a HardCommand from the matching Execute/CanExecute pair and
        /// each absent flag sets that command to null. For example, Next | Cancel (0x5) creates
        /// NextCommand and CancelCommand and clears PreviousCommand and ExitCommand.
        /// </summary>
        protected void CreateNavigationCommands(Commands commands)
        {
            this.SetCommand(x => x.NextCommand, commands.HasFlag(Commands.Next)
             ? new HardCommand(ExecuteNextCommand, CanExecuteNextCommand)
             : null);

            this.SetCommand(x => x.PreviousCommand, commands.HasFlag(Commands.Previous)
                ? new HardCommand(ExecutePreviousCommand, CanExecutePreviousCommand)
                : null);

            this.SetCommand(x => x.CancelCommand, commands.HasFlag(Commands.Cancel)
                ? new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand)
                : null);

            this.SetCommand(x => x.ExitCommand, commands.HasFlag(Commands.Exit)
                ? new HardCommand(ExecuteExitCommand, CanExecuteExitCommand)
                : null);
        }
        protected void CreateDefaultHelpCommand()
        {

            this.SetCommand(x => x.HelpCommand, new HardCommand(ExecuteHelpCommand, CanExecuteHelpCommand));
        }
        /// <summary>
        /// Returns false by default, so HelpCommand stays disabled until a derived class overrides
        /// this.
        /// </summary>
        protected virtual bool CanExecuteHelpCommand()
        {
            return false;
        }

        protected virtual void ExecuteHelpCommand()
        {

        }
        #endregion //Methods

        #region Properties


        /// <summary>
        /// A read-only wrapper over _steps, so callers see later additions but cannot change the
        /// list.
        /// </summary>
        public IReadOnlyCollection<WizardStep> Steps
        {
            get
            {
                return _steps.AsReadOnly();
            }
        }
        #region Commands

        [NotifyPropertyChanged(false)]
        public ICommand NextCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public ICommand PreviousCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public ICommand CancelCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public ICommand ExitCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public ICommand HelpCommand { get; private set; }

        #endregion //Commands

        /// <summary>
        /// When true, each successful Next is followed by AutoForward, which may skip further
        /// steps.
        /// </summary>
        public bool IsAutoForward { get; set; }
        
        /// <summary>
        /// With three steps, index 2 gives true. With no steps and index -1, -1 == -1 also gives
        /// true.
        /// </summary>
        public bool IsLastStep
        {
            get { return this._currentStepIndex == this._steps.Count - 1; }
        }

        [NotifyPropertyChanged(false)]
        
        public WizardStep CurrentStep
        {
            get
            {
                // Null before Start, after Stop or close (index -1), and while no steps exist.
                if (_currentStepIndex < 0 || this._steps.Count == 0) return null;
                return this._steps[this._currentStepIndex];
            }
        }
        private int _currentStepIndex = -1;
        public int CurrentStepIndex
        {
            get { return this._currentStepIndex; }
            // Setting the same index does nothing. Otherwise the old step's OnExit runs before the
            // index changes, and the new step's EnterDelegate runs after, receiving the old index.
            private set
            {
                try
                {
                    using (_autoForwardMonitor.Use())
                    {
                        if (this._currentStepIndex == value) return;
                        if (CurrentStep != null)
                        {
                            if (CurrentStep.OnExit != null)
                            {
                                try
                                {
                                    CurrentStep.OnExit();
                                }
                                catch (Exception ex)
                                {
                                    var eArgs = new StepErrorEventArgs(ex, Stage.OnExit);
                                    OnStepError(eArgs);
                                    if (!eArgs.Handled) throw;
                                }
                            }
                        }
                        var oldIndex = this._currentStepIndex;
                        // If SetProperty2 reports no change, the method stops here, so commands
                        // are not rebuilt and EnterDelegate is not called.
                        if (!this.SetProperty2(ref _currentStepIndex, value, "CurrentStepIndex")) return;
                        if (CurrentStep != null)
                        {
                            // Only a step with a Commands value replaces the navigation commands.
                            // A step without one keeps whatever commands the previous step left in
                            // place.
                            if (CurrentStep.Commands != null) CreateNavigationCommands(CurrentStep.Commands.Value);
                        }

                        if (CurrentStep != null)
                        {
                            if (CurrentStep.EnterDelegate != null)
                            {
                                try
                                {
                                    CurrentStep.EnterDelegate(oldIndex);
                                }
                                catch (Exception ex)
                                {
                                    var eArgs = new StepErrorEventArgs(ex, Stage.OnEnter);
                                    OnStepError(eArgs);
                                    if (!eArgs.Handled) throw;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An inner failure that stays unhandled reaches StepError twice: once with its
                    // own stage, then again here with Stage.StepIndex.
                    var eArgs = new StepErrorEventArgs(ex, Stage.StepIndex);
                    OnStepError(eArgs);
                    if (!eArgs.Handled) throw;
                }
            }
        }
        /// <summary>
        /// Ignores the current index and any index outside 0..Count-1. The assignment runs after
        /// the monitor block has been disposed.
        /// </summary>
        protected void GoToStep(int stepIndex)
        {
            
            using (_autoForwardMonitor.Use())
            {
                if (this._currentStepIndex == stepIndex) return;
                if (this._steps.Count - 1 < stepIndex || stepIndex < 0) return;
            }
            
            this.CurrentStepIndex = stepIndex;

        }
        
        [NotifyPropertyChanged(false)]
        public WizardStep DisplayStep
        {
            get
            {
                // Returns null until the first transition completes, because Start sets the
                // display index to -1.
                if (this._steps.Count > 0 && _displayStepIndex >= 0 && _displayStepIndex < _steps.Count)
                    return this._steps[_displayStepIndex];
                return null;
            }
        }

        #endregion //Properties

        #region Events

        /// <summary>
        /// Pauses updates while a navigation runs, so views see one completed change instead of
        /// every intermediate index.
        /// </summary>
        void _autoForwardMonitor_Locked(object sender, System.EventArgs e)
        {
            this.SuspendUpdates();
            this.OnTransitionStarted();
        }
        public event EventHandler TransitionStarted;
        public event EventHandler<TransitionCompletedEventArgs> TransitionCompleted;

        #endregion //Events

        #region Event Trigers

        public void Start()
        {
            using (_autoForwardMonitor.Use())
            {
                // Resetting to -1 makes the first TransitionCompleted report OldStepIndex -1 and
                // StepIndex 0.
                _displayStepIndex = -1;
                CurrentStepIndex = 0;
            }
        }

        /// <summary>
        /// Runs OnExit directly, without StepError handling. It then resets the index field without
        /// going through the setter, so no property change is raised and no commands are rebuilt.
        /// </summary>
        public void Stop()
        {
            using (_autoForwardMonitor.Use())
            {
                if (CurrentStep != null)
                {
                    if (CurrentStep.OnExit != null)
                    {
                        CurrentStep.OnExit();
                    }
                }
                _currentStepIndex = -1;

            }
        }
        void AutoForwardMonitorReleased(object sender, System.EventArgs e)
        {
            // The event args capture the old display index before it is overwritten, so
            // OldStepIndex is the last shown step rather than the setter's old index.
            var eArgs = new TransitionCompletedEventArgs(this._displayStepIndex, this._currentStepIndex);
            _displayStepIndex = _currentStepIndex; //Make visual Step the new step;
            ResumeUpdates(true);
            OnTransitionCompleted(eArgs);
        }
        /// <summary>
        /// Moves past a step that is not required when it can advance, or closes with true on the
        /// last step. Through ExecuteNextCommand, which calls AutoForward again when IsAutoForward
        /// is set, this can skip several steps in a row.
        /// </summary>
        public void AutoForward()
        {
            using (_autoForwardMonitor.Use())
            {
                if (!CanAutoForward()) return;
                if (CanExecuteNextCommand() && !this.IsLastStep)
                {
                    ExecuteNextCommand();
                    return;
                }

                if (this.IsLastStep) Close(true);
            }
        }
        protected override void OnClosed(ClosedEventArgs e)
        {
            // Setting -1 through the setter runs the current step's OnExit before the base close
            // logic continues.
            this.CurrentStepIndex = -1;
            base.OnClosed(e);
        }
        /// <summary>
        /// A required step always blocks auto-forwarding, even when its Next condition is
        /// satisfied.
        /// </summary>
        protected virtual bool CanAutoForward()
        {
            return CurrentStep != null && !this.CurrentStep.IsRequired && (CanExecuteNextCommand() || IsLastStep);
        }
        /// <summary>
        /// A step without a CanExecuteNextStepDelegate cannot go forward, so each step must opt in.
        /// </summary>
        public bool CanExecuteNextCommand()
        {
            if (CurrentStep == null) return false;
            if (CurrentStep.CanExecuteNextStepDelegate == null) return false;
            return CurrentStep.CanExecuteNextStepDelegate();
        }
        public void ExecuteNextCommand()
        {
            using (_autoForwardMonitor.Use())
            {
                if (CurrentStep == null) return;
                // Does nothing on the last step. With 4 steps, index 3 gives 3 <= 3 and returns.
                if (this._steps.Count - 1 <= _currentStepIndex) return;
                try
                {
                    if (CurrentStep.OnForward != null)
                    {
                        // OnForward returning false vetoes the move. If it throws and a handler
                        // marks the error Handled, the index still advances.
                        if (!CurrentStep.OnForward()) return;
                    }
                }
                catch (Exception ex)
                {
                    var eArgs = new StepErrorEventArgs(ex, Stage.OnForward);
                    OnStepError(eArgs);
                    if (!eArgs.Handled) throw;
                }


                CurrentStepIndex++;
                if (IsAutoForward) AutoForward();
            }
        }

        public bool CanExecutePreviousCommand()
        {
            if (CurrentStep == null) return false;
            if (CurrentStep.CanExecutePreviousStepDelegate == null) return false;
            return CurrentStep.CanExecutePreviousStepDelegate();
        }
        /// <summary>
        /// Works like ExecuteNextCommand but stops at index 0 and never triggers AutoForward.
        /// </summary>
        public void ExecutePreviousCommand()
        {
            using (_autoForwardMonitor.Use())
            {

                if (CurrentStep == null) return;
                if (_currentStepIndex <= 0) return;
                try
                {
                    if (CurrentStep.OnPrevious != null)
                    {
                        if (!CurrentStep.OnPrevious()) return;
                    }
                }
                catch (Exception ex)
                {
                    var eArgs = new StepErrorEventArgs(ex, Stage.OnPrevious);
                    OnStepError(eArgs);
                    if (!eArgs.Handled) throw;
                }
                CurrentStepIndex--;
            }
        }
        public bool CanExecuteCancelCommand()
        {
            // Disabled unless the current step supplies a CanExecuteCancelDelegate that returns
            // true.
            return CurrentStep != null && CurrentStep.CanExecuteCancelDelegate != null && CurrentStep.CanExecuteCancelDelegate();
        }
        public void ExecuteCancelCommand()
        {
            using (_autoForwardMonitor.Use())
            {
                if (CurrentStep == null) return;
                try
                {
                    if (CurrentStep.OnCancel != null)
                    {
                        if (!CurrentStep.OnCancel()) return;
                    }
                }
                catch (Exception ex)
                {
                    var eArgs = new StepErrorEventArgs(ex, Stage.OnCancel);
                    OnStepError(eArgs);
                    if (!eArgs.Handled) throw;
                }
                // A step's CancelDelegate takes the place of closing the dialog. Whether it
                // succeeds or fails, the method returns without calling Close(false).
                if (CurrentStep.CancelDelegate != null)
                {
                    try
                    {
                        CurrentStep.CancelDelegate();
                        return;
                    }
                    catch (Exception ex)
                    {
                        var eArgs = new StepErrorEventArgs(ex, Stage.OnCancel);
                        OnStepError(eArgs);
                        if (!eArgs.Handled) throw;
                        return;
                    }
                }
                Close(false);
            }
        }
        /// <summary>
        /// Unlike the other checks, exit is allowed by default when there is no step or no
        /// delegate.
        /// </summary>
        public bool CanExecuteExitCommand()
        {
            if (CurrentStep == null) return true;
            if (CurrentStep.CanExecuteExitDelegate == null) return true;
            return CurrentStep.CanExecuteExitDelegate();
            
        }
        /// <summary>
        /// Closes with true without consulting CanExecuteExitCommand; the command binding does that
        /// check.
        /// </summary>
        public void ExecuteExitCommand()
        {
            Close(true);
        }

        /// <summary>
        /// Bit flags that can be combined. All (0xF) sets all four navigation bits.
        /// </summary>
        [Flags]
        public enum Commands
        {
            Next = 0x1,
            Previous = 0x2,
            Cancel = 0x4,
            Exit = 0x8,
            All = 0xF,

        }
        protected virtual void OnTransitionStarted()
        {
            // Copying the handler to a local first keeps the null check and the call on the same
            // delegate if a subscriber detaches in between.
            var handle = this.TransitionStarted;
            if (handle != null) handle(this, EventArgs.Empty);
        }
        protected virtual void OnTransitionCompleted(TransitionCompletedEventArgs args)
        {
            var handle = this.TransitionCompleted;
            if (handle != null) handle(this, args);
        }
        
        public event EventHandler<StepErrorEventArgs> StepError;
        protected virtual void OnStepError(StepErrorEventArgs e)
        {
            var handle = this.StepError;
            if (handle != null) handle(this, e);
        }
        #endregion //Event Trigers



    }

    /// <summary>
    /// Handled is false when created. A StepError handler sets it to true to swallow the exception
    /// instead of letting the wizard rethrow it.
    /// </summary>
    public class StepErrorEventArgs
    {
        public StepErrorEventArgs(Exception e, Stage stage)
        {
            this.Exception = e;
            this.Stage = stage;
        }
        public bool Handled { get; set; }
        public Exception Exception { get; private set; }
        public Stage Stage { get; private set; }

    }

    /// <summary>
    /// OldStepIndex is the previously displayed step and StepIndex is the step now shown; they can
    /// differ by more than one after auto-forwarding.
    /// </summary>
    public class TransitionCompletedEventArgs : EventArgs
    {
        public TransitionCompletedEventArgs(int oldStepIndex, int stepIndex)
        {
            this.StepIndex = stepIndex;
            this.OldStepIndex = oldStepIndex;
        }
        public int OldStepIndex { get; private set; }
        public int StepIndex { get; private set; }
    }
}
