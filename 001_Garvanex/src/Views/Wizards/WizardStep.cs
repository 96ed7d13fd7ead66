/*
 * Holds one wizard step's settings: predicates and callbacks for navigation, cancel and exit,
 * indexing and requirement flags, and optional Commands; with no equality override, dictionaries
 * key it by reference.
 */
using System;

namespace Garvanex.Views.Wizards
{
    public class WizardStep
    {
        public object Tag { get; set; }

        public Func<bool> CanExecuteNextStepDelegate { get; set; }

        public Func<bool> CanExecutePreviousStepDelegate { get; set; }

        public Func<bool> CanExecuteCancelDelegate { get; set; }

        public Func<bool> CanExecuteExitDelegate { get; set; }

        public Action CancelDelegate { get; set; }

        public Action<int> EnterDelegate { get; set; }

        public Func<bool> OnForward { get; set; }

        public Func<bool> OnPrevious { get; set; }

        public Func<bool> OnCancel { get; set; }

        public Action OnExit { get; set; }

        public bool IsIndexed { get; set; }

        public int IndexGroup { get; set; }

        public bool IsRequired { get; set; }

        /// <summary>
        /// WizardDialogView uses this value's first ViewAttribute to create, and possibly cache,
        /// the step's control.
        /// </summary>
        public Enum ViewKind { get; set; }

        public WizardViewModelBase.Commands? Commands { get; set; }
    }
}
