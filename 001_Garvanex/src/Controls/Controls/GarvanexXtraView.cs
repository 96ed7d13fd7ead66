namespace Garvanex.Controls.Controls
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using Infrastructure.Bindings;
    using Infrastructure.Tools;
    using Infrastructure.Utililities.Controls;

    /// <summary>
    /// Represents an UserControl view.
    /// </summary>
    public class GarvanexXtraView : GarvanexXtraUserControl, IView, IDisposable
    {
        /// <summary>The view model has been unbound.</summary>
        public event EventHandler ViewModelUnbound;

        /// <summary>The view model has been bound.</summary>
        public event EventHandler ViewModelBound;

        /// <summary>The view model is bounding.</summary>
        public event EventHandler ViewModelBinding;

        /// <summary>The view model is unbounding.</summary>
        public event EventHandler ViewModelUnbinding;

        /// <summary>The view model has been changed.</summary>
        public event EventHandler ViewModelChanged;

        /// <summary>
        /// Backing field for the view model property.
        /// </summary>
        private object _viewModel;

        /// <summary>
        /// Gets or sets the type of the view model.
        /// </summary>
        /// <value></value>
        [SuppressMessage(
          "Microsoft.Design",
          "CA1044:PropertiesShouldNotBeWriteOnly",
          Justification = "It is not entirely write-only.")]
        public Type ViewModelType { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether this view is bound (ViewModel is set.)
        /// </summary>
        /// <value><c>true</c> if this view is bound; otherwise, <c>false</c>.</value>
        public bool IsBound
        {
            // Computed rather than tracked. It is true as soon as a handle and a model exist, even
            // before BindViewModel has run, for example during ViewModelChanged and
            // ViewModelBinding handlers.
            get { return IsHandleCreated && _viewModel != null; }
        }

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value></value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object ViewModel
        {
            get { return _viewModel; }
            set
            {
                // Assigning an equal view model is a no-op: nothing is unbound or rebound, and no
                // event is raised.
                if (Equals(_viewModel, value))
                    return;

                // Null is always accepted. Any other value must be an instance of ViewModelType
                // when that type is set.
                if (ViewModelType != null && value != null && !ViewModelType.IsInstanceOfType(value))
                    throw new Exception(string.Format("Unsupported type {0}. Expected type {1}", value.GetType(), ViewModelType));

                using (this.NoRedraw())
                using (this.NoLayout(true))
                {
                    // Must run while _viewModel still holds the old model; moving it below the
                    // assignment would unbind the new model instead.
                    UnbindViewModelInternal();
                    _viewModel = value;
                    OnViewModelChanged();
                    BindViewModelInternal();
                }
            }
        }

        /// <summary>
        /// <see cref="E:System.Windows.Forms.UserControl.Load" /> event.
        /// </summary>
        /// <param name="e">
        /// The <see cref="System.EventArgs" /> instance containing the event data.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Attaches a view model that was assigned before the handle existed, because the
            // setter skipped binding then.
            BindViewModelInternal();
        }

        /// <summary>Called on first load view.</summary>
        protected override void OnFirstLoad()
        {
            base.OnFirstLoad();
            // Runs only on the first load, with redraw and layout suspended so that the work of
            // ParseControl is not painted or laid out step by step.
            using (this.NoRedraw())
            using (this.NoLayout(true))
            {
                Tools.ParseControl(this);
            }
        }

        /// <summary>
        /// <see cref="E:System.Windows.Forms.Control.HandleDestroyed" /> event.
        /// </summary>
        /// <param name="e">
        /// The <see cref="System.EventArgs" /> instance containing the event data.
        /// </param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Unbinds before the base raises HandleDestroyed, so subscribers to that event run
            // after the view model is detached.
            UnbindViewModelInternal();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Binds the view model at the appropriate time.
        /// </summary>
        private void BindViewModelInternal()
        {
            // Needs both a handle and a model; otherwise nothing happens. There is no bound flag
            // to update, because IsBound is derived.
            if (IsHandleCreated && _viewModel != null)
                using (this.NoRedraw())
                using (this.NoLayout(true))
                {
                    OnViewModelBinding();
                    // Overrides run between ViewModelBinding and ViewModelBound, with ViewModel
                    // already holding the new model.
                    BindViewModel();
                    OnViewModelBound();
                }
        }

        /// <summary>
        /// Unbinds the view model at the appropriate time.
        /// </summary>
        private void UnbindViewModelInternal()
        {
            // Mirrors binding. UnbindViewModel runs while ViewModel still holds the model being
            // detached.
            if (IsHandleCreated && _viewModel != null)
                using (this.NoRedraw())
                using (this.NoLayout(true))
                {
                    OnViewModelUnbinding();
                    UnbindViewModel();
                    OnViewModelUnbound();
                }
        }

        /// <summary>
        /// Binds the view model to elements in this instance.
        /// </summary>
        protected virtual void BindViewModel()
        {
        }

        /// <summary>
        /// Unbinds the view model from elements in this instance.
        /// </summary>
        protected virtual void UnbindViewModel()
        {
        }

        /// <summary>
        /// Invoked after the view model has been unbound.
        /// Raises <see cref="ViewModelUnbound" />.
        /// </summary>
        protected virtual void OnViewModelUnbound()
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave it null. The other raisers below follow the same pattern.
            var handler = ViewModelUnbound;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Invoked after the view model has been bound.
        /// Raises <see cref="ViewModelBound" />.
        /// </summary>
        protected virtual void OnViewModelBound()
        {
            var handler = ViewModelBound;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Invoked before the view model is bound.
        /// Raises <see cref="ViewModelBinding" />.
        /// </summary>
        protected virtual void OnViewModelBinding()
        {
            var handler = ViewModelBinding;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Invoked before the view model is unbound.
        /// Raises <see cref="ViewModelUnbinding" />.
        /// </summary>
        protected virtual void OnViewModelUnbinding()
        {
            var handler = ViewModelUnbinding;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Invoked after the view model has been changed.
        /// Raises <see cref="ViewModelChanged" />.
        /// </summary>
        protected virtual void OnViewModelChanged()
        {
            var handler = ViewModelChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
