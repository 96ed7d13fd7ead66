/*
 * Keeps a tree of view models in step. UpdateState raises Updating, asks each registered command
 * that implements IRaiseCanExecuteChanged to re-raise CanExecuteChanged, pushes property
 * notifications, may raise an all-properties change, and then raises StateChanged, walking child
 * models at each of these steps. Children are stored by member name, and their StateChanged is
 * wired to this model's UpdateState, so a change in a child refreshes the parent. The Set* helpers
 * assign a value and swap command or child registrations; the *2 variants then run UpdateState.
 * SuspendUpdates/ResumeUpdates and BeginInit/EndInit nest a counter, and UpdateState returns at
 * once while that counter is above zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    public abstract class CommandViewModel : ViewModel, ICommandViewModel
    {
        /// <summary>
        /// Child models keyed by the member or property name they were registered under. That name
        /// is the handle used to unregister them, and registering a second model under a name
        /// already present throws from Dictionary.Add.
        /// </summary>
        protected readonly IDictionary<string, CommandViewModel> Children = new Dictionary<string, CommandViewModel>();
        /// <summary>
        /// Commands whose CanExecuteChanged is re-raised on each update pass. Duplicates are not
        /// filtered, so a command registered twice is held twice and needs two UnregisterCommand
        /// calls.
        /// </summary>
        private readonly IList<ICommand> _commands = new List<ICommand>();
        protected CommandViewModel()
        {
            // On by default, so an update pass also calls the parameterless RaisePropertyChanged;
            // UpdateState decides on which pass.
            RaiseEmptyPropertyChanged = true;
        }

        #region ready

        /// <summary>
        /// Caps the update requests accepted per outermost UpdateState call: the outer request plus
        /// one nested request. Any further request during the same call is dropped.
        /// </summary>
        private const int MAX_REENTRY = 2;
        /// <summary>
        /// Nesting depth of SuspendUpdates; UpdateState does nothing while it is above zero.
        /// </summary>
        private int _suspendUpdates;

        /// <summary>
        /// Non-zero while a pass runs. A nested request raises it to 2, which makes the loop run
        /// one more pass.
        /// </summary>
        private int _updateCount;
        /// <summary>
        /// Counts requests since the outermost UpdateState began; it is reset to 0 when that call
        /// ends, whether it returns or throws.
        /// </summary>
        private int _updateRequestCount;

        public bool RaiseEmptyPropertyChanged { get; set; }

        public event EventHandler StateChanged;

        public void SuspendUpdates()
        {
            _suspendUpdates++;
        }

        /// <summary>
        /// Calls must pair with SuspendUpdates. An update runs only when the last one closes,
        /// bringing the counter back to 0, and force is true.
        /// </summary>
        public void ResumeUpdates(bool force = true)
        {
            _suspendUpdates--;
            if (_suspendUpdates == 0 & force)
                UpdateState();
        }

        public void Update()
        {
            UpdateState();
        }

        public void BeginInit()
        {
            SuspendUpdates();
        }

        /// <summary>
        /// Ends a BeginInit block with force false, so leaving initialization runs no update; call
        /// Update afterwards to refresh state.
        /// </summary>
        public void EndInit()
        {
            ResumeUpdates(false);
        }


        public bool IsUpdating
        {
            get { return _updateCount > 0; }
        }

        public event EventHandler Updating;

        /// <summary>
        /// Worked case: an outer call sets the request count to 1 and the update count to 1 and
        /// runs a pass. If a handler calls UpdateState during it, the request count becomes 2 and
        /// the update count 2, and that call returns at once. The inner finally then drops the
        /// update count to 1, so the loop runs a second pass. A third request in the same outer
        /// call sees a request count of 3 and is ignored.
        /// </summary>
        public void UpdateState()
        {
            if (_suspendUpdates > 0)
                return;
            _updateRequestCount++;
            if (_updateRequestCount > MAX_REENTRY)
                return;
            // A count above 1 here means a pass is already running further up the stack; bumping
            // it schedules another pass instead of recursing.
            if (++_updateCount > 1)
                return;
            try
            {
                while (_updateCount > 0)
                {
                    try
                    {
                        OnUpdating();
                        NotifyCommands();
                        NotifyProperties();
                        // The count is 2 here only if a request arrived earlier in this pass; the
                        // all-properties notification is then left to the following pass.
                        if (_updateCount == 1 && RaiseEmptyPropertyChanged)
                            RaisePropertyChanged();

                        // Raised last, after commands and properties of the whole child tree have
                        // been refreshed.
                        OnStateChanged();
                    }
                    finally
                    {
                        // we need to always decrease update count
                        // sometimes state change calls change update as well and update count can be something bigger than 1
                        if (--_updateCount > 1)
                            _updateCount = 1;
                    }
                }
            }
            finally
            {
                _updateRequestCount = 0;
            }
            #endregion
        }

        /// <summary>
        /// Sets a child-model property through a wrapper built from the selector and keeps Children
        /// in step. Nothing happens when the new value equals the current one. Otherwise the old
        /// child is unregistered under the wrapper's name, and the value read back after the set is
        /// registered under that name.
        /// </summary>
        protected internal static void AssignSubmodel<TObject, TProperty>(TObject model,
            Expression<Func<TObject, TProperty>> selectorExpression, TProperty submodel)
            where TObject : CommandViewModel where TProperty : CommandViewModel
        {
            var wrapper = PropertyWrapperFactory.CreatePropertyWrapper(selectorExpression, true);
            var oldValue = wrapper.Get(model);
            if (Equals(oldValue, submodel))
                return;
            if (oldValue != null)
                model.UnregisterSubModel(wrapper.Name);
            wrapper.Set(model, submodel);
            // Reads the property back rather than using submodel, so the registered model is what
            // the property holds after its setter ran.
            var value = wrapper.Get(model);
            if (value != null)
                model.RegisterSubModel(wrapper.Name, value);
        }

        /// <summary>
        /// Recurses through the child tree, so one update at the root refreshes command state in
        /// every descendant.
        /// </summary>
        protected virtual void NotifyCommands()
        {
            foreach (var cmd in _commands.OfType<IRaiseCanExecuteChanged>())
                cmd.RaiseCanExecuteChanged();
            foreach (var child in Children)
                child.Value.NotifyCommands();
        }

        protected override void NotifyProperties(bool force = false)
        {
            base.NotifyProperties(force);
            foreach (var child in Children)
                child.Value.NotifyProperties(force);
        }

        /// <summary>
        /// Detaching this model's handler before recursing stops each child's StateChanged from
        /// calling this model's UpdateState again during the same pass; the handler is attached
        /// again afterwards. Children raise their own StateChanged here without running their own
        /// update loop.
        /// </summary>
        private void OnStateChanged()
        {
            foreach (var kvp in Children)
                kvp.Value.StateChanged -= model_StateChanged;
            foreach (var kvp in Children)
                kvp.Value.OnStateChanged();
            foreach (var kvp in Children)
                kvp.Value.StateChanged += model_StateChanged;
            var handler = StateChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnUpdating()
        {
            var handler = Updating;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected void RegisterCommand(ICommand command)
        {
            _commands.Add(command);
        }

        /// <summary>
        /// The selector body must be a plain member access such as () =&gt; Child. The member name
        /// becomes the key, and the current value is obtained by compiling and invoking the
        /// expression. A value that is not a CommandViewModel, including null, registers nothing.
        /// </summary>
        protected void RegisterSubModel(Expression<Func<object>> selectorExpression)
        {
            var member = selectorExpression.Body as MemberExpression;
            if (member == null)
                throw new ArgumentException("The body must be a member expression");
            var name = member.Member.Name;
            var model = selectorExpression.Compile().Invoke() as CommandViewModel;
            RegisterSubModel(name, model);
        }

        protected void RegisterSubModel(string name, CommandViewModel model)
        {
            if (model == null)
                return;
            Children.Add(name, model);
            model.StateChanged += model_StateChanged;
        }

        /// <summary>
        /// Here the selector only supplies the name; the model is passed in, so nothing is
        /// compiled.
        /// </summary>
        protected void RegisterSubModel(CommandViewModel model, Expression<Func<object>> selectorExpression)
        {
            var member = selectorExpression.Body as MemberExpression;
            if (member == null)
                throw new ArgumentException("The body must be a member expression");
            var name = member.Member.Name;
            RegisterSubModel(name, model);
        }

        /// <summary>
        /// Follows the same sequence as AssignSubmodel, for a command property. On a change, the
        /// old command leaves _commands and the value read back after the set joins it.
        /// </summary>
        protected internal static void SetCommand<TObject, TProperty>(TObject model,
            Expression<Func<TObject, TProperty>> selectorExpression, TProperty command) where TObject : CommandViewModel
            where TProperty : ICommand
        {
            var wrapper = PropertyWrapperFactory.CreatePropertyWrapper(selectorExpression, true);
            var oldValue = wrapper.Get(model);
            if (Equals(oldValue, command))
                return;
            if (oldValue != null)
                model.UnregisterCommand(oldValue);
            wrapper.Set(model, command);
            var value = wrapper.Get(model);
            if (value != null)
                model.RegisterCommand(value);
        }

        /// <summary>
        /// Swaps command registration only when PropertyChangedNotifier.SetField reports a change.
        /// It does not run UpdateState; SetCommandField2 adds that.
        /// </summary>
        protected bool SetCommandField(ref ICommand field, ICommand value)
        {
            var older = field;
            if (!PropertyChangedNotifier.SetField(ref field, value))
                return false;
            if (older != null)
                UnregisterCommand(older);
            if (field != null)
                RegisterCommand(field);
            return true;
        }

        protected bool SetCommandField2(ref ICommand field, ICommand value)
        {
            if (!SetCommandField(ref field, value))
                return false;
            UpdateState();
            return true;
        }

        /// <summary>
        /// The *2 setters run UpdateState only after a real change, and while updates are suspended
        /// that call returns at once.
        /// </summary>
        protected bool SetField2<T>(ref T field, T value)
        {
            if (!PropertyChangedNotifier.SetField(ref field, value))
                return false;
            UpdateState();
            return true;
        }

        protected bool SetProperty2<T>(ref T field, T value, [CallerMemberName] string property = null)
        {
            if (!SetProperty(ref field, value, property))
                return false;
            UpdateState();
            return true;
        }

        protected bool SetProperty2<T>(Func<T> getter, Action<T> setter, T value, [CallerMemberName] string property = null)
        {
            if (!SetProperty(getter, setter, value, property))
                return false;
            UpdateState();
            return true;
        }

        /// <summary>
        /// Unregisters whatever child is stored under the property name, assigns the value,
        /// registers it if it is a CommandViewModel, and raises PropertyChanged for the property.
        /// It does not run UpdateState.
        /// </summary>
        protected virtual bool SetSubmodel<T>(ref T field, T value, [CallerMemberName] string property = null)
        {
            if (Equals(value, field))
                return false;
            UnregisterSubModel(property);
            field = value;
            RegisterSubModel(property, value as CommandViewModel);
            OnPropertyChanged(property);
            return true;
        }

        /// <summary>
        /// Removes one occurrence; an unknown command is ignored.
        /// </summary>
        protected void UnregisterCommand(ICommand command)
        {
            if (_commands.Contains(command))
                _commands.Remove(command);
        }

        protected void UnregisterSubModel(Expression<Func<object>> selectorExpression)
        {
            var member = selectorExpression.Body as MemberExpression;
            if (member == null)
                throw new ArgumentException("The body must be a member expression");
            var name = member.Member.Name;
            UnregisterSubModel(name);
        }

        /// <summary>
        /// Unknown names are ignored. The child's StateChanged handler is detached before the entry
        /// is removed, so the old child no longer triggers updates here.
        /// </summary>
        protected void UnregisterSubModel(string name)
        {
            CommandViewModel obsoleteModel;
            if (!Children.TryGetValue(name, out obsoleteModel))
                return;
            obsoleteModel.StateChanged -= model_StateChanged;
            Children.Remove(name);
        }

        /// <summary>
        /// A child's state change runs this model's full update, whose own StateChanged in turn
        /// reaches any parent subscribed to it.
        /// </summary>
        private void model_StateChanged(object sender, EventArgs e)
        {
            UpdateState();
        }
    }
}
