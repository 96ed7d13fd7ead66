using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// Provides logic AND for other restrictions
	/// </summary>
	public class CombinedRestriction : IRestriction
	{
		/// <summary>
		/// Combined restrictions
		/// </summary>
		private readonly IReadOnlyCollection<IRestriction> _restrictions;

		/// <summary>
		/// Initializes a new instance of the <see cref="CombinedRestriction"/> class.
		/// </summary>
		/// <param name="restrictions">The restrictions.</param>
		public CombinedRestriction(IEnumerable<IRestriction> restrictions)
		{
			// The restrictions are copied, so later changes to the passed sequence do not affect
			// this instance.
			_restrictions = new List<IRestriction>(restrictions).AsReadOnly();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CombinedRestriction"/> class.
		/// </summary>
		/// <param name="restrictions">The restrictions.</param>
		public CombinedRestriction(params IRestriction[] restrictions)
		{
			_restrictions = new List<IRestriction>(restrictions).AsReadOnly();
		}

    	/// <summary>
		/// Checks access
		/// </summary>
		/// <returns></returns>
		public bool CheckAccess()
		{
			if (_restrictions != null)
			{
				// All returns true for an empty set and stops at the first restriction that denies
				// access.
				return _restrictions.All(x => x.CheckAccess());
			}

			return true;
		}
    }
}
