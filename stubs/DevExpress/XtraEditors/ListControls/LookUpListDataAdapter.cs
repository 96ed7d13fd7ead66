// Stand-in for DevExpress WinForms: filters a lookup's rows by the text typed into it.
using System;
using System.Collections;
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

        /// <summary>The rows whose display text matches the prefix as the filter mode says.</summary>
        internal IList GetFilteredRows()
        {
            var rows = Item.GetRows();
            if (string.IsNullOrEmpty(FilterPrefix)) return rows;
            var words = Item.PopupFilterMode == PopupFilterMode.Contains ? FilterPrefix.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new[] { FilterPrefix };
            var result = new ArrayList();
            foreach (var row in rows)
            {
                var value = Item.GetRowValue(row, FilterField);
                var text = value == null ? string.Empty : value.ToString();
                var match = true;
                foreach (var word in words)
                {
                    var i = text.IndexOf(word, StringComparison.CurrentCultureIgnoreCase);
                    if (i < 0 || (Item.PopupFilterMode != PopupFilterMode.Contains && i != 0)) { match = false; break; }
                }
                if (match) result.Add(row);
            }
            return result;
        }
    }
}
