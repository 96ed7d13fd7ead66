/*
 * Hosts the control for the wizard view model's current DisplayStep and animates step changes with
 * a push transition built from two snapshots. BindViewModel subscribes to the view model, and each
 * DisplayStep change swaps the hosted control through GetView and DisplayView. TransitionStarted
 * stores the step, snapshots the view and suspends redraw; TransitionCompleted picks a push
 * direction, snapshots again, runs the transition and resumes redraw. CustomTransition feeds the
 * two snapshots to the transition manager and AfterTransitionEnds disposes them. Step controls
 * come from the ViewAttribute on the step's ViewKind enum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils.Animation;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Controls.Controls;
using Control = System.Windows.Forms.Control;

namespace Garvanex.Views.Wizards 
{
    public partial class WizardDialogView : GarvanexXtraView, IDialogView
    {
        /// <summary>
        /// Control now docked in the view; DisplayView replaces it and disposes it unless it is in
        /// _controlCache.
        /// </summary>
        private Control _control;
        /// <summary>
        /// DisplayStep seen when a transition starts; completion skips the animation when it has
        /// not changed.
        /// </summary>
        private WizardStep _step;
        /// <summary>
        /// Snapshots taken before (_image1) and after (_image2) the step change, disposed in
        /// AfterTransitionEnds.
        /// </summary>
        private Image _image1;
        private Image _image2;

        /// <summary>
        /// Keyed by WizardStep reference, as WizardStep does not override equality; holds only
        /// steps whose ViewAttribute sets Cache.
        /// </summary>
        private readonly Dictionary<WizardStep, Control> _controlCache = new Dictionary<WizardStep, Control>();

        //----------------------------------------------------------
        public WizardDialogView() 
        {
            this.InitializeComponent();

            // Subscribed after InitializeComponent, which creates _transitionManager.
            _transitionManager.CustomTransition += this._transitionManager_CustomTransition;
            _transitionManager.AfterTransitionEnds += this._transitionManager_AfterTransitionEnds;
        }

        //----------------------------------------------------------
        public WizardViewModelBase WizardViewModel { get { return (WizardViewModelBase)this.ViewModel; } }
        IDialogViewModel IDialogView.DialogViewModel { get { return (IDialogViewModel)this.ViewModel; } }

        //----------------------------------------------------------
        public System.Windows.Forms.IButtonControl AcceptButton { get{return null;} }
        /// <summary>
        /// Like AcceptButton, returns null, so this view supplies no default dialog buttons.
        /// </summary>
        public System.Windows.Forms.IButtonControl CancelButton { get{return null;} }

        //----------------------------------------------------------
        protected override void BindViewModel()
        {
            this.WizardViewModel.TransitionStarted += this.WizardViewModelTransitionStarted;
            this.WizardViewModel.TransitionCompleted += this.WizardViewModelTransitionCompleted;
            this.WizardViewModel.PropertyChanged += this.WizardViewModel_PropertyChanged;

            // Shows the initial step's control, or clears the host when there is no DisplayStep.
            this.DisplayView( this.WizardViewModel.DisplayStep != null ?  this.GetView(this.WizardViewModel.DisplayStep) : null);
        }

        //----------------------------------------------------------
        private void WizardViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DisplayStep")
            {
                // A null DisplayStep leaves the current control in place.
                if (this.WizardViewModel.DisplayStep != null)
                    this.DisplayView(this.GetView(this.WizardViewModel.DisplayStep));
            }
        }

        //----------------------------------------------------------
        private void WizardViewModelTransitionCompleted(object sender, TransitionCompletedEventArgs e)
        {
            try
            {
                // Moving from index 2 to 3 gives Forward, 3 to 2 gives Backward, and equal indices
                // give None.
                Direction d = e.OldStepIndex < e.StepIndex ? Direction.Forward : (e.OldStepIndex > e.StepIndex ? Direction.Backward : Direction.None);
                
                // init transition with final view
                if (_transitionManager.IsTransition)
                    _transitionManager.EndTransition();

                // The running transition is ended before these early returns; the outer finally
                // still resumes redraw.
                if (!this.EnableTransition)
                    return;

                if (ReferenceEquals(_step, this.WizardViewModel.DisplayStep))
                    return;

                // The designer registers a PushTransition for this control, which this cast
                // depends on.
                PushTransition t = (PushTransition)_transitionManager.Transitions[this].TransitionType;
                switch (d)
                {
                    case Direction.None:
                        t.Parameters.EffectOptions = PushEffectOptions.Right;
                        break;
                    case Direction.Backward:
                        t.Parameters.EffectOptions = PushEffectOptions.Left;
                        break;
                    case Direction.Forward:
                        t.Parameters.EffectOptions = PushEffectOptions.Top;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("direction", d, null);
                }

                // Snapshot after the change; _image1 and _image2 bracket the step switch, and
                // without both no animation runs.
                if (_control != null)
                    _image2 = ControlExportHelper.GetControlImage(this);

                if (_image1 == null || _image2 == null)
                    return;

                // The finally ends the transition even if StartTransition throws.
                try
                {
                    _transitionManager.StartTransition(this);
                }
                finally
                {
                    _transitionManager.EndTransition();
                }
            }
            finally
            {
                // Pairs with SuspendRedraw in WizardViewModelTransitionStarted and runs on every
                // exit path, including early returns.
                this.ResumeRedraw(true);
            }
        }

        //----------------------------------------------------------
        private void WizardViewModelTransitionStarted(object sender, EventArgs e)
        {
            try
            {
                // initilize transition with current view
                _step = this.WizardViewModel.DisplayStep;
                if (_transitionManager.IsTransition)
                    _transitionManager.EndTransition();

                // Without transitions enabled or a hosted control, _image1 is left as it was.
                if (this.EnableTransition && _control!=null)
                    _image1 = ControlExportHelper.GetControlImage(this);
            }
            finally
            {
                this.SuspendRedraw();
            }
        }

        //----------------------------------------------------------
        protected override void UnbindViewModel()
        {
            // Undoes BindViewModel, disposes every cached control, empties the cache, then clears
            // the host.
            this.ControlBindings.Clear();
            this.WizardViewModel.PropertyChanged -= this.WizardViewModel_PropertyChanged;
            this.WizardViewModel.TransitionCompleted -= this.WizardViewModelTransitionCompleted;
            this.WizardViewModel.TransitionStarted -= this.WizardViewModelTransitionStarted;
            foreach (Control control in _controlCache.Values)
            {
                control.Dispose();
            }
            _controlCache.Clear();
            
            this.DisplayView(null);
        }

        //----------------------------------------------------------
        protected bool EnableTransition { get; set; }

        //----------------------------------------------------------
        private void DisplayView(Control control)
        {
            // The view model stays inside an Updater scope while the hosted control is swapped.
            using (new Updater((ISupportUpdate)this.WizardViewModel, true))
            {
                if (control != null)
                {
                    // The new control is docked and parented before the old one is detached.
                    control.Dock = System.Windows.Forms.DockStyle.Fill;
                    control.Parent = this;

                    var view = control as IView;
                    if (view != null)
                        view.ViewModel = this.WizardViewModel;
                }
                
                if (_control != null)
                {
                    var view = _control as IView;
                    if (view != null)
                        view.ViewModel = null;

                    _control.Parent = null;
                    // Cached controls are only detached so GetView can reuse them; uncached ones
                    // are disposed.
                    if (!_controlCache.ContainsValue(_control))
                        _control.Dispose();
                }

                _control = control;
            }
        }

        //----------------------------------------------------------
        private void _transitionManager_AfterTransitionEnds(ITransition transition, System.EventArgs e)
        {
            if (_image1 != null)
            {
                _image1.Dispose();
                _image1 = null;
            }

            if (_image2 != null)
            {
                _image2.Dispose();
                _image2 = null;
            }
        }

        //----------------------------------------------------------
        private void _transitionManager_CustomTransition(ITransition transition, CustomTransitionEventArgs e)
        {
            if (_image1 != null)
                e.ImageStart = _image1;
            if (_image2 != null)
                e.ImageEnd = _image2;
        }

        //----------------------------------------------------------
        protected virtual Control GetView(WizardStep step)
        {
            // Returns null when the step or ViewKind is null, ViewKind is not an enum, or it has
            // no ViewAttribute.
            if (step == null)
                return null;

            var viewKind = step.ViewKind;
            if (viewKind == null || !viewKind.GetType().IsEnum)
                return null;

            var enumAttributes = viewKind.GetEnumAttributes<ViewAttribute>();
            var enumAttribute = enumAttributes != null ? enumAttributes.FirstOrDefault() : null;
            if (enumAttribute == null)
                return null;

            Control control;
            // A cached control is reused; otherwise ViewType is created through its parameterless
            // constructor and cached only when Cache is set, so uncached steps get a new control
            // on each call.
            if (!_controlCache.TryGetValue(step, out control))
            {
                control = (Control)Activator.CreateInstance(enumAttribute.ViewType);
                if (enumAttribute.Cache)
                    _controlCache.Add(step, control);
            }

            return control;
        }
    }
}
