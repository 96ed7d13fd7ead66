/*
 * Decides whether a row of text fields matches every search term: each term must occur, ignoring
 * case, in at least one non-null field. No terms, or null fields, counts as a match; e.g. terms
 * ["ab", "x"] against ["cAB", null] fail on "x".
 */
using System;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{
    public static class SearchHelpers
    {
        public static bool GetIsVisibleAll(IList<string> fields, IList<string> strings)
        {
            if (strings == null || strings.Count == 0 || fields == null)
                return true;

            foreach (var target in strings)
            {
                bool found = false;
                foreach (var source in fields)
                {
                    if (source != null && source.IndexOf(target, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                    return false;
            }

            return true;
        }
    }
}
