/*
 * Orders WinForms controls for tab navigation by comparing their ancestor chains. Both chains are
 * built root-first, the shared prefix is skipped, and the first differing ancestors are compared
 * by TabIndex, then Top, then Left. An ancestor sorts before its descendants, and null sorts after
 * any control. The non-generic overload casts its arguments, so the comparer also works where a
 * plain IComparer is required.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Garvanex.Controls.Helpers
{
	public class ControlTabOrderComparer : IComparer<Control>, IComparer
	{
		private readonly FlowDirection _flowDirection;

		public ControlTabOrderComparer(FlowDirection direction = FlowDirection.LeftToRight)
		{
			_flowDirection = direction;
		}

		public int Compare(Control a, Control b)
		{
			if (ReferenceEquals(a, b))
				return 0;

			if (a == null)
				return 1;

			if (b == null)
				return -1;

			var aChain = GetControlChain(a);
			var bChain = GetControlChain(b);
			int depth = 0;
			// Depth stops at the first level where the chains differ, e.g. [form, panel, a] and
			// [form, panel, b] give depth 2, so a and b themselves are compared.
			for (; depth < aChain.Count && depth < bChain.Count && ReferenceEquals(aChain[depth], bChain[depth]); depth++)
			{
			}
			// An ancestor sorts before its descendants.
			if (depth == aChain.Count)
				return -1;
			if (depth == bChain.Count)
				return 1;
			int comparison = Comparer<int>.Default.Compare(aChain[depth].TabIndex, bChain[depth].TabIndex);
			if (comparison != 0)
				return comparison;

			comparison = Comparer<int>.Default.Compare(aChain[depth].Top, bChain[depth].Top);
			if (comparison != 0)
				return comparison;
			comparison = Comparer<int>.Default.Compare(aChain[depth].Left, bChain[depth].Left);
			if (comparison != 0)
				return comparison;

			return 0;
		}

		public int Compare(object a, object b)
		{
			return Compare((Control) a, (Control) b);
		}

		/// <summary>
		/// Index 0 is the top-level ancestor and the last entry is the control itself.
		/// </summary>
		private IList<Control> GetControlChain(Control control)
		{
			var result = new List<Control>();
			for (; control != null; control = control.Parent)
			{
				result.Add(control);
			}
			result.Reverse();
			return result;
		}
	}
}
