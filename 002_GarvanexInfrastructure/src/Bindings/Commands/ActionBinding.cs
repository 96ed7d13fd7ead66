using System.ComponentModel;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// Keeps a PropertyChanged handler attached to a view model until disposed; the control is the
	/// target the binding is grouped under.
	/// </summary>
	public class ActionBinding : BindingBase
	{
		private readonly INotifyPropertyChanged _viewModel;
		private readonly PropertyChangedEventHandler _handler;

		public ActionBinding(INotifyPropertyChanged viewModel, object control, PropertyChangedEventHandler handler)
			: base(control)
		{
			_viewModel = viewModel;
			_handler = handler;
			_viewModel.PropertyChanged += _handler;
		}

		protected override void OnDisposing()
		{
			_viewModel.PropertyChanged -= _handler;
		}
	}
}
