using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// Provides binding in model layer.
	/// Synchronizes two notify property changed objects.
	/// </summary>
	/// <seealso cref="BindingBase"/>
	public class NotifyPropertyChangedBinding : BindingBase
	{
		/// <summary>
		/// Source object
		/// </summary>
		private readonly object _source;
		/// <summary>
		/// Source property value getter
		/// </summary>
		private readonly Func<object, object> _sourceGetter;
		/// <summary>
		/// Source notify property changed handler
		/// </summary>
		private readonly INotifyPropertyChanged _sourceNotifyPropertyChanged;
		/// <summary>
		/// Source property name
		/// </summary>
		private readonly string _sourcePropertyName;
		/// <summary>
		/// Source property value setter
		/// </summary>
		private readonly Action<object, object> _sourceSetter;
		/// <summary>
		/// Target property value getter
		/// </summary>
		private readonly Func<object, object> _targetGetter;

		/// <summary>
		/// Target object
		/// </summary>
		private readonly object _target;
		/// <summary>
		/// Target notify property changed handler
		/// </summary>
		private readonly INotifyPropertyChanged _targetNotifyPropertyChanged;
		/// <summary>
		/// Target property name
		/// </summary>
		private readonly string _targetPropertyName;
		/// <summary>
		/// Target property value setter
		/// </summary>
		private readonly Action<object, object> _targetSetter;

		/// <summary>
		/// Initializes a new instance of the <see cref="NotifyPropertyChangedBinding"/> class.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="targetProperty">The target field.</param>
		/// <param name="source">The source.</param>
		/// <param name="sourceProperty">The source field.</param>
		/// <param name="targetUpdateMode">The target update mode.</param>
		/// <param name="sourceUpdateMode">The source update mode.</param>
		/// <param name="format">The format.</param>
		/// <param name="parse">The parse.</param>
		public NotifyPropertyChangedBinding(object target, string targetProperty, object source, string sourceProperty, ControlUpdateMode targetUpdateMode = ControlUpdateMode.OnPropertyChanged, ControlUpdateMode sourceUpdateMode = ControlUpdateMode.OnPropertyChanged, Func<object, object> format = null, Func<object, object> parse = null)
			: base(target)
		{
			// Values flow source to target through format and target to source through parse, e.g.
			// with format v => v.ToString() a source value 5 reaches the target as "5".
			_target = target;
			_source = source;
			_sourcePropertyName = sourceProperty;
			_targetPropertyName = targetProperty;
			// Properties are looked up by exact name; when one is not found its getter and setter
			// stay null and that direction is never wired.
			var targetPropertyInfo = _target.GetType().GetProperty(_targetPropertyName);
			// setter generation
			if (targetPropertyInfo != null)
			{
				if (targetPropertyInfo.CanWrite)
				{
					var targetSetMethod = targetPropertyInfo.GetSetMethod();
					// Reflection Invoke wraps any exception thrown by the setter in
					// TargetInvocationException.
					_targetSetter = format != null
					                	? new Action<object, object>((o, p) => targetSetMethod.Invoke(o, new[] { format(p) }))
					                	: new Action<object, object>((o, p) => targetSetMethod.Invoke(o, new[] { p }));
				}

				// getter generation
				if (targetPropertyInfo.CanRead)
				{
					var targetGetMethod = targetPropertyInfo.GetGetMethod();
					_targetGetter = parse != null
					                	? o => parse(targetGetMethod.Invoke(o, null))
					                	: new Func<object, object>(o => targetGetMethod.Invoke(o, null));
				}
			}

			var sourcePropertyInfo = _source.GetType().GetProperty(_sourcePropertyName);
			// setter generation
			if (sourcePropertyInfo != null)
			{
				if (sourcePropertyInfo.CanWrite)
				{
					var sourceSetMethod = sourcePropertyInfo.GetSetMethod();
					_sourceSetter = (o, p) => sourceSetMethod.Invoke(o, new[] {p});
				}

				// getter generation
				if (sourcePropertyInfo.CanRead)
				{
					var sourceGetMethod = sourcePropertyInfo.GetGetMethod();
					_sourceGetter = o => sourceGetMethod.Invoke(o, null);
				}
			}

			// Target to source is wired only when the source is writable, the target readable, its
			// mode is OnPropertyChanged and the target raises PropertyChanged.
			if ((_sourceSetter != null) && (_targetGetter != null) && (sourceUpdateMode == ControlUpdateMode.OnPropertyChanged))
			{
				_targetNotifyPropertyChanged = _target as INotifyPropertyChanged;
				if (_targetNotifyPropertyChanged != null)
				{
					_targetNotifyPropertyChanged.PropertyChanged += target_PropertyChanged;
				}
			}

			// Source to target is wired under the matching conditions, and the target is filled
			// from the source at once, so the source wins at start.
			if (_targetSetter != null && _sourceGetter != null && targetUpdateMode == ControlUpdateMode.OnPropertyChanged)
			{
				_sourceNotifyPropertyChanged = _source as INotifyPropertyChanged;
				if (_sourceNotifyPropertyChanged != null)
				{
					_sourceNotifyPropertyChanged.PropertyChanged += source_PropertyChanged;
				}

				_targetSetter(_target, _sourceGetter(_source));
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:System.Object"/> and optionally releases the managed resources.
		/// </summary>
		protected override void OnDisposing()
		{
			// The fields are set only on subscription, so only handlers actually attached are
			// detached.
			if (_targetNotifyPropertyChanged != null)
			{
				_targetNotifyPropertyChanged.PropertyChanged -= target_PropertyChanged;
			}

			if (_sourceNotifyPropertyChanged != null)
			{
				_sourceNotifyPropertyChanged.PropertyChanged -= source_PropertyChanged;
			}
		}

		/// <summary>
		/// Handles the PropertyChanged event of the source control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
		private void source_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only an exact name match is handled; an empty or null name, though it means all
			// properties changed, is ignored.
			if (e.PropertyName != _sourcePropertyName) return;

			var sourceValue = _sourceGetter(_source);

			_targetSetter(_target, sourceValue);
		}

		/// <summary>
		/// Handles the PropertyChanged event of the target control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
		private void target_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// There is no re-entry guard: writing the source raises its PropertyChanged and writes
			// back to the target, so each property must notify only on a real change or the two
			// handlers recurse.
			if (e.PropertyName != _targetPropertyName) return;

			var targetValue = _targetGetter(_target);

			_sourceSetter(_source, targetValue);
		}
	}
}
