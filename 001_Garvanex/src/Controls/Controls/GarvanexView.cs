namespace Garvanex.Controls.Controls
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Utililities.Controls;

    /// <summary>
    /// Represents an UserControl view.
    /// </summary>
    public class GarvanexView : GarvanexUserControl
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
        /// Initializes a new instance of the <see cref="GarvanexView" /> class.
        /// </summary>
        public GarvanexView()
        {
            // Creates the components container that Dispose releases.
            InitializeComponent();
        }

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
        public bool IsBound { get; private set; }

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
                if (Equals(value, _viewModel)) 
                    return;

                // Null is always accepted. Any other value must be an instance of ViewModelType
                // when that type is set.
                if (ViewModelType != null && value != null && !ViewModelType.IsInstanceOfType(value))
                    throw new Exception(string.Format("Unsupported type {0}. Expected type {1}", value.GetType(), ViewModelType));

                // Redraw and layout stay suspended across the whole swap, so the control is not
                // painted between detaching the old model and attaching the new one.
                using (this.NoRedraw())
                using (this.NoLayout(true))
                {
                    // Must run while _viewModel still holds the old model; moving it below the
                    // assignment would unbind the new model instead.
                    UnbindViewModelInternal();
                    _viewModel = value;
                    OnViewModelChanged();
                    // Binds only if a handle already exists. Otherwise binding is left to OnLoad.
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

        /// <summary>
        /// <see cref="E:System.Windows.Forms.Control.HandleDestroyed" /> event.
        /// </summary>
        /// <param name="e">
        /// The <see cref="System.EventArgs" /> instance containing the event data.
        /// </param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Detaches the view model when the handle goes away; the ViewModel property keeps its
            // value.
            UnbindViewModelInternal();
        }

        /// <summary>
        /// Binds the view model at the appropriate time.
        /// </summary>
        private void BindViewModelInternal()
        {
            // Needs both a handle and a model; without either, nothing happens and IsBound is left
            // as it was. IsBound is set before ViewModelBound is raised, so handlers of that event
            // see true.
            if (IsHandleCreated && _viewModel != null)
            using(this.NoRedraw())
            using (this.NoLayout(true))
            {
                OnViewModelBinding();
                // Overrides run between ViewModelBinding and ViewModelBound, with ViewModel
                // already holding the new model.
                BindViewModel();
                IsBound = true;
                OnViewModelBound();
            }
        }

        /// <summary>
        /// Unbinds the view model at the appropriate time.
        /// </summary>
        private void UnbindViewModelInternal()
        {
            // Mirrors binding. UnbindViewModel runs while ViewModel still holds the model being
            // detached, and IsBound is false before ViewModelUnbound is raised.
            if (IsHandleCreated && _viewModel != null)
                using (this.NoRedraw())
                using (this.NoLayout(true))
                {
                    OnViewModelUnbinding();
                    UnbindViewModel();
                    IsBound = false;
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

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">
        /// <c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the view model is not touched.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Required method for designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
