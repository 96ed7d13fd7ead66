// Stand-in for DevExpress WinForms: filters a lookup's rows by the text typed into it.
using System;
using System.Collections;
using System.Text.RegularExpressions;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ListControls
{
    public class LookUpListDataAdapter
    {
        private string _filterPrefix = string.Empty;

        public LookUpListDataAdapter(RepositoryItemLookUpEdit item)
        {
            Item = item;
        }

        public RepositoryItemLookUpEdit Item { get; private set; }

        public string FilterField { get { return Item.DisplayMember; } }

        /// <summary>The typed text; setting it recalculates <see cref="FilterExpression"/>.</summary>
        public string FilterPrefix
        {
            get { return _filterPrefix; }
            set
            {
                _filterPrefix = value ?? string.Empty;
                FilterExpression = CreateFilterExpression();
            }
        }

        internal string FilterExpression { get; private set; }

        protected virtual string CreateFilterExpression()
        {
            if (string.IsNullOrEmpty(FilterPrefix)) return string.Empty;
            var pattern = Item.PopupFilterMode == PopupFilterMode.Contains ? "%{1}%" : "{1}%";
            return string.Format("[{0}] Like '" + pattern + "'", FilterField, FilterPrefix.Replace("'", "''"));
        }

        /// <summary>The rows that <see cref="FilterExpression"/> accepts: "[Field] Like 'pattern'" terms joined by " AND ", '%' any run, letters without case.</summary>
        internal IList GetFilteredRows()
        {
            var rows = Item.GetRows();
            var terms = Regex.Matches(FilterExpression ?? string.Empty, @"\G\[([^\]]+)\] Like '((?:[^']|'')*)'(?: AND |$)");
            if (terms.Count == 0) return rows;
            var result = new ArrayList();
            foreach (var row in rows)
            {
                var match = true;
                foreach (Match term in terms)
                {
                    var value = Item.GetRowValue(row, term.Groups[1].Value);
                    var parts = term.Groups[2].Value.Replace("''", "'").Split('%');
                    var pattern = "^" + string.Join(".*", Array.ConvertAll(parts, Regex.Escape)) + "$";
                    if (!Regex.IsMatch(value == null ? string.Empty : value.ToString(), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline)) { match = false; break; }
                }
                if (match) result.Add(row);
            }
            return result;
        }
    }
}
