using System.Collections;
using System.Collections.Generic;

namespace Garvanex.Controls.Grids.Heplers
{
    /// <summary>
    /// Lets a typed comparer stand where a column takes a non-generic IComparer. Both values are
    /// cast to T, so a value of another type throws InvalidCastException.
    /// </summary>
    public class ComparerWrapper<T> : IComparer
    {
        private readonly IComparer<T> _comparer;

        public ComparerWrapper(IComparer<T> comparer)
        {
            _comparer = comparer;
        }

        public int Compare(object x, object y)
        {
            return _comparer.Compare((T)x, (T)y);
        }
    }
}
