using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// Represents restricted command. <see cref="UiCommand"/> units with restrictions like <see cref="EnabledVisibilityRestriction"/>
	/// </summary>
	public class UiRestrictedCommand : UiCommand
	{
		/// <summary>
		/// Gets or sets the restrictions.
		/// </summary>
		/// <value>
		/// The restrictions.
		/// </value>
		public IList<IRestriction> Restrictions { get; } = new List<IRestriction>();

		/// <summary>
		/// Initializes a new instance of the <see cref="UiRestrictedCommand" /> class.
		/// </summary>
		/// <param name="command"></param>
		public UiRestrictedCommand(ICommand command)
			: base(command)
		{
		}

		/// <summary>
		/// Определяет, может ли данная команда быть выполнена в ее текущем состоянии.
		/// </summary>
		/// <param name="parameter">Данные, используемые данной командой. Если для этого класса не требуется передавать данные, этот объект можно задать как null.</param>
		/// <returns>
		/// Возвращает <c>true</c>, если данную команду можно выполнить; в противном случае возвращает <c>false</c>.
		/// </returns>
		public override bool CanExecute(object parameter)
		{
			// Every restriction must grant access before the wrapped command is asked; one denial
			// returns false without calling base.CanExecute. An empty list leaves the decision to
			// the base.
			if (Restrictions == null || Restrictions.All(x => x.CheckAccess()))
			{
				return base.CanExecute(parameter);
			}

			return false;
		}
	}
}
