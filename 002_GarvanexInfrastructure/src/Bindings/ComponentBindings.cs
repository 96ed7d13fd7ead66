/*
 * Owns the bindings made for one component and releases them with it: the constructor hooks the
 * owner's Disposed event, and Dispose clears every binding once. WinForms Binding objects are
 * attached to the control's DataBindings and grouped per control in DataBindings. Other bindings
 * are kept in Bindings, grouped by their target object, with plain disposables stored under this
 * instance as key. The Add* helpers turn expression selectors into property names or paths, build
 * the binding, register it, and return either the binding or this for chaining. ControlBindings
 * adds a handle-destroyed hook that clears bindings without disposing, so the same instance can
 * bind again.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Binding = System.Windows.Forms.Binding;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// Binding sets manager.
    /// </summary>
    /// <remarks>
    /// <para>
    /// It is intented to handle the life time of binding sets, avoiding to
    /// left orphan bindings in memory.
    /// </para>
    /// <para>
    /// It handles the owner dispose event. When the owner is being disposed
    /// then the binding manager will dispose all managed binding set.
    /// </para>
    /// </remarks>
    public class ComponentBindings : IDisposable
    {
		/// <summary>
		/// Set only after Clear and OnDisposing have run; a second Dispose then returns at once.
		/// </summary>
		public bool IsDisposed { get; private set; }
        public IComponent Owner { get; private set; }
        /// <summary>
        /// Disposables grouped by key: a BindingBase's Target, or this instance for items passed to
        /// Register(IDisposable).
        /// </summary>
        public readonly Dictionary<object, IList<System.IDisposable>> Bindings = new Dictionary<object, IList<IDisposable>>();
        /// <summary>
        /// WinForms bindings grouped by the control they were added to; Clear uses this to empty
        /// those controls' DataBindings.
        /// </summary>
        public readonly Dictionary<Control, IList<Binding>> DataBindings = new Dictionary<Control, IList<Binding>>();

        public ComponentBindings(IComponent owner)
        {
            Owner = owner;
            // Stays attached until the owner is disposed; owner_Disposed detaches it again.
            owner.Disposed += owner_Disposed;
        }

        public void Dispose()
        {
			if (IsDisposed)
				return;
			// Bindings are released before the OnDisposing hook runs.
			Clear();
			OnDisposing();
			IsDisposed = true;
        }

        private void owner_Disposed(object sender, EventArgs e)
        {
            // Detached first, so the owner no longer holds a handler pointing at this instance.
            Owner.Disposed -= owner_Disposed;
            Dispose();
        }

        /// <summary>
        /// The action runs once now to bring the control in line with the view model. The handler
        /// then runs it again for every notification it receives, whatever property that
        /// notification names.
        /// </summary>
        public ActionBinding AddActionBinding<TControl, TViewModel>(TControl control, TViewModel viewModel, Action<TControl, TViewModel> action)
            where TControl : Control
            where TViewModel : INotifyPropertyChanged
        {
            PropertyChangedEventHandler handler = (o, e) => action(control, viewModel);
            action(control, viewModel);

            var binding = new ActionBinding(viewModel, control, handler);
            Register(binding);
            return binding;
        }

        public ActionBinding AddActionBinding<TControl, TViewModel, TViewModelProperty>(TControl control, TViewModel viewModel,
            Expression<Func<TViewModel, TViewModelProperty>> viewModelTriggerPropertySelector, Action<TControl, TViewModel> action)
            where TViewModel : INotifyPropertyChanged
        {
            PropertyInfo viewModelTriggerPropertyInfo = viewModelTriggerPropertySelector.GetPropertyInfo();
            string property = viewModelTriggerPropertyInfo.Name;

            // Only notifications naming the selected property trigger the action; a notification
            // with a null or empty name does not match.
            PropertyChangedEventHandler handler = (o, e) =>
            {
                if (e.PropertyName == property)
                {
                    action(control, viewModel);
                }
            };
            action(control, viewModel);

            var binding = new ActionBinding(viewModel, control, handler);
            Register(binding);
            return binding;
        }


        public ActionBinding AddActionPropertyBinding<TControl, TViewModel, TViewModelProperty>(TControl control, TViewModel viewModel,
            Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector, Action<TControl, TViewModelProperty> action)
            where TViewModel : INotifyPropertyChanged
        {
            // The property is read by reflection on each notification and cast to
            // TViewModelProperty, so each call receives the value current at that moment.
            PropertyInfo viewModelPropertyInfo = viewModelPropertySelector.GetPropertyInfo();
            string property = viewModelPropertyInfo.Name;

            PropertyChangedEventHandler handler = (o, e) =>
            {
                if (e.PropertyName == property)
                {
                    action(control, (TViewModelProperty)viewModelPropertyInfo.GetValue(viewModel));
                }
            };
            action(control, (TViewModelProperty)viewModelPropertyInfo.GetValue(viewModel));
            ActionBinding binding = new ActionBinding(viewModel, control, handler);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// The binding must be added to the control first. Register groups it by binding.Control,
        /// which WinForms sets only when the binding joins a control's DataBindings, and a null
        /// dictionary key would throw.
        /// </summary>
        public void AddBinding(Control control, Binding binding)
        {
            control.DataBindings.Add(binding);
            Register(binding);
        }

        public ComponentBindings AddBinding<TControl, TControlProperty, TViewModel, TViewModelProperty>(TControl control,
            Expression<Func<TControl, TControlProperty>> controlPropertySelector, TViewModel viewModel,
            Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector,
            Func<TViewModelProperty, object> format = null,
            Func<object, TViewModelProperty> parse = null,
            DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged,
            bool refreshAfterDataSourceUpdate = false)
            where TControl : Control
        {
            PropertyInfo controlProperty = controlPropertySelector.GetPropertyInfo();
            string dataMember = ReflectionHelpers.GetPropertyPath(viewModelPropertySelector);

            // Null maps to null in both directions, and no format string or provider is set, so
            // conversion rests on the Format and Parse handlers below and WinForms' default
            // formatting.
            var binding = new Binding(controlProperty.Name, viewModel, dataMember)
            {
                DataSourceNullValue = null,
                FormattingEnabled = true,
                DataSourceUpdateMode = dataSourceUpdateMode,
                NullValue = null,
                FormatString = null,
                FormatInfo = null
            };
            if (format != null)
                binding.Format += (o, e) => e.Value = format((TViewModelProperty)e.Value);

            if (parse != null)
                binding.Parse += (o, e) => e.Value = parse(e.Value);

            // After the control writes to the view model, ReadValue pulls the value back, so the
            // control shows whatever the view model actually stored.
            if (refreshAfterDataSourceUpdate)
                binding.BindingComplete += (o, e) =>
                {
                    if (e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate)
                        e.Binding.ReadValue();
                };
            AddBinding(control, binding);
            // Returns this so calls can be chained.
            return this;
        }

        public ComponentBindings AddBinding<TControl, TControlProperty, TViewModel, TViewModelProperty>(TControl control,
            Expression<Func<TControl, TControlProperty>> controlPropertySelector, TViewModel viewModel,
            Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector, DataSourceUpdateMode dataSourceUpdateMode)
            where TControl : Control
        {
            // Leaves format and parse unset and refreshAfterDataSourceUpdate false.
            return AddBinding(control, controlPropertySelector, viewModel, viewModelPropertySelector, null, null, dataSourceUpdateMode);
        }

        public ActionBinding AddCommandBinding<TControl, TViewModel, TViewModelProperty>(TControl control,
            TViewModel viewModel, Expression<Func<TViewModel, TViewModelProperty>> commandPropertySelector, BindingOptions bindingOption = BindingOptions.Visible, BindingOptions commandBindingOption = BindingOptions.Enabled)
            where TControl : Control
            where TViewModel : INotifyPropertyChanged
            where TViewModelProperty : ICommand
        {
            // The action passes CommandBinding.UpdateControl whether the command property is
            // non-null, together with bindingOption (Visible by default). commandBindingOption
            // (Enabled by default) goes to the CommandBinding made for each non-null command.
            return AddCommandBinding<TControl, TViewModel, TViewModelProperty>(control, viewModel,
                commandPropertySelector, x => CommandBinding.UpdateControl(control, x != null, bindingOption), commandBindingOption);
        }

        public ActionBinding AddCommandBinding<TControl, TViewModel, TViewModelProperty>(TControl control,
            TViewModel viewModel, Expression<Func<TViewModel, TViewModelProperty>> commandPropertySelector,
            Action<TViewModelProperty> action, BindingOptions commandBindingOption = BindingOptions.Enabled)
            where TControl : Control
            where TViewModel : INotifyPropertyChanged
            where TViewModelProperty : ICommand
        {
            // Captured by the lambda below, so each change of the command property can find and
            // release the CommandBinding made for the previous command.
            BindingBase commandBinding = null;
            return AddActionPropertyBinding(control, viewModel, commandPropertySelector,
                (ctrl, cmd) =>
                {
					// Unregister disposes the previous binding before a new one is made. On the
					// first, immediate invocation this variable is still null and nothing is
					// released.
					if (commandBinding != null)
					{
						Unregister(commandBinding);
						commandBinding = null;
					}
					if (action != null)
						action(cmd);
					if (cmd != null)
						commandBinding = AddCommandBinding(control, cmd, commandBindingOption);
				});
        }

        /// <summary>
        /// Used by the lambda above; Register files it under the binding's Target like any
        /// BindingBase.
        /// </summary>
        private CommandBinding AddCommandBinding(Control control, ICommand command, BindingOptions bindingOption = BindingOptions.Enabled, object commandParameter = null)
        {
            var binding = new CommandBinding(control, command, bindingOption, commandParameter);
            Register(binding);
            return binding;
        }

        public ComponentBindings AddNotifyPropertyChangedBinding<TTarget, TTargetProperty, TSource, TSourceProperty>(TTarget target,
            Expression<Func<TTarget, TTargetProperty>> targetPropertySelector,
            TSource source, Expression<Func<TSource, TSourceProperty>> sourcePropertySelector,
            Func<TSourceProperty, TTargetProperty> format = null, Func<TTargetProperty, TSourceProperty> parse =
                null,
                ControlUpdateMode targetUpdateMode = ControlUpdateMode.OnPropertyChanged,
                ControlUpdateMode sourceUpdateMode = ControlUpdateMode.OnPropertyChanged)
        {
            // Both sides are resolved to property-path strings. The typed format and parse
            // delegates are wrapped as object-to-object functions with casts, and a missing
            // delegate stays null rather than being wrapped.
            string controlProperty = ReflectionHelpers.GetPropertyPath(targetPropertySelector);
            string dataMember = ReflectionHelpers.GetPropertyPath(sourcePropertySelector);
            var binding = new NotifyPropertyChangedBinding(target, controlProperty, source, dataMember,
                                                                               targetUpdateMode, sourceUpdateMode,
                                                                               format == null
                                                                                   ? (Func<object, object>)null
                                                                                   : x => format((TSourceProperty)x),
                                                                               parse == null
                                                                                   ? (Func<object, object>)null
                                                                                   : x => parse((TTargetProperty)x));
            Register(binding);
            return this;
        }

        public ComponentBindings AddOneWayBinding<TControl, TControlProperty, TViewModel, TViewModelProperty>(
            TControl control, Expression<Func<TControl, TControlProperty>> controlPropertySelector,
            TViewModel viewModel, Expression<Func<TViewModel, TViewModelProperty>> viewModelPropertySelector,
            Func<TViewModelProperty, object> format = null)
            where TControl : Control
        {
            // DataSourceUpdateMode.Never keeps control edits from being written back to the view
            // model.
            return AddBinding(control, controlPropertySelector, viewModel, viewModelPropertySelector, format, dataSourceUpdateMode: DataSourceUpdateMode.Never);
        }

        public ComponentBindings AddOneWayNotifyPropertyChangedBinding<TTarget, TTargetProperty, TSource, TSourceProperty>(
            TTarget target, Expression<Func<TTarget, TTargetProperty>> targetPropertySelector,
            TSource source, Expression<Func<TSource, TSourceProperty>> sourcePropertySelector,
            Func<TSourceProperty, TTargetProperty> format = null)
        {
            // Source update mode Never and no parse delegate make data flow only from source to
            // target.
            return AddNotifyPropertyChangedBinding(target, targetPropertySelector, source, sourcePropertySelector,
                                          format, null,
                                          ControlUpdateMode.OnPropertyChanged, ControlUpdateMode.Never);
        }

        /// <summary>
        /// Leaves the instance usable, so new bindings can be added afterwards. Clear on a
        /// control's DataBindings removes every binding on that control, including any not added
        /// through this instance.
        /// </summary>
        public void Clear()
        {
            // Clear data bindings
            foreach (var kvp in DataBindings)
            {
                Control control = kvp.Key;
                if (control != null)
                    control.DataBindings.Clear();
            }
            DataBindings.Clear();

            // dispose other bindings
            foreach (var targetBindings in Bindings.Reverse())
                foreach (IDisposable binding in targetBindings.Value.Reverse())
                    binding.Dispose();
            Bindings.Clear();
        }

        #region registration

        /// <summary>
        /// Adds the binding to the list for its control, creating the list on first use.
        /// binding.Control must already be set, which AddBinding ensures.
        /// </summary>
        public void Register(Binding binding)
        {
            IList<Binding> bindings;
            if (!DataBindings.TryGetValue(binding.Control, out bindings))
            {
                bindings = new List<Binding>();
                DataBindings.Add(binding.Control, bindings);
            }
            bindings.Add(binding);
        }

        /// <summary>
        /// Groups the binding by its Target, creating the list on first use; the same binding can
        /// be added twice.
        /// </summary>
        public void Register(BindingBase binding)
        {
            IList<IDisposable> bindings;
            if (!Bindings.TryGetValue((object)binding.Target, out bindings))
            {
                bindings = new List<IDisposable>();
                Bindings.Add(binding.Target, bindings);
            }
            bindings.Add(binding);
        }

        /// <summary>
        /// Plain disposables share one list stored under this instance as key.
        /// </summary>
        public void Register(IDisposable disposable)
        {
            IList<IDisposable> bindings;
            if (!Bindings.TryGetValue(this, out bindings))
            {
                bindings = new List<IDisposable>();
                Bindings.Add(this, bindings);
            }
            bindings.Add(disposable);
        }

        /// <summary>
        /// A binding not found under its Target is left alone and not disposed. A found one is
        /// removed and disposed, and its list is dropped once empty.
        /// </summary>
        public void Unregister(BindingBase binding)
        {
            IList<IDisposable> bindings;
            if (!Bindings.TryGetValue(binding.Target, out bindings))
                return;
            if (!bindings.Remove(binding))
                return;
            binding.Dispose();
            if (bindings.Count == 0)
                Bindings.Remove(binding.Target);
        }

        /// <summary>
        /// Works like the BindingBase overload, for disposables registered under this instance.
        /// </summary>
        public void Unregister(IDisposable disposable)
        {
            IList<IDisposable> bindings;
            if (!Bindings.TryGetValue(this, out bindings))
                return;
            if (!bindings.Remove(disposable))
                return;
            disposable.Dispose();
            if (bindings.Count == 0)
                Bindings.Remove(this);
        }

        #endregion

		/// <summary>
		/// Hook for subclasses, called once during Dispose after all bindings are released.
		/// </summary>
		protected virtual void OnDisposing()
		{
		}
    }

    /// <summary>
    /// Bindings scoped to a Control. When the control's handle is destroyed, every binding is
    /// cleared while this instance stays undisposed and usable; the handle hook is removed when the
    /// owner is disposed.
    /// </summary>
    public class ControlBindings : ComponentBindings
    {
        public ControlBindings(Control owner)
            : base(owner)
        {
            Control.HandleDestroyed += owner_HandleDestroyed;
        }

        public Control Control
		{ 
            // The cast holds because the only constructor takes a Control.
            get { return (Control)Owner; } 
        }

        public ControlCommandBinding AddCommandBinding(Control control, ICommand command,
            BindingOptions bindingOption = BindingOptions.Enabled, object commandParameter = null)
        {
            // Passes the owning control as well as the control that carries the command.
            var binding = new ControlCommandBinding(Control, control, command, bindingOption, commandParameter);
            Register(binding);
            return binding;
        }

        public UniversalCommandBinding AddCommandBinding(ICommandBindable control, ICommand command,
            BindingOptions bindingOption = BindingOptions.Enabled, object commandParameter = null)
        {
            // Same as the Control overload, for targets that implement ICommandBindable instead of
            // being a Control.
            var binding = new UniversalCommandBinding(Control, control, command, bindingOption, commandParameter);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// Called from Dispose, so the handle hook is removed along with the Disposed hook.
        /// </summary>
        protected override void OnDisposing()
        {
            Control.HandleDestroyed -= owner_HandleDestroyed;
        }

        private void owner_HandleDestroyed(object sender, EventArgs e)
        {
            // Only clears; IsDisposed stays false, so bindings can be added again after the handle
            // is recreated.
            Clear();
        }
    }
}
