/*
 * Lookup data adapter that can replace the default filter with one that matches every
 * space-separated word of the typed prefix anywhere in the filter field.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors.ListControls;

namespace Garvanex.Controls.Controls
{
    public class GarvanexLookUpListDataAdapter : LookUpListDataAdapter
    {
        public GarvanexLookUpListDataAdapter(GarvanexRepositoryItemLookUpEdit item)
            : base(item)
        {
        }

        [Localizable(false)]
        protected override string CreateFilterExpression()
        {
            // The cast relies on the constructor accepting only GarvanexRepositoryItemLookUpEdit.
            // The switch is read each time a filter is built, so toggling it takes effect on the
            // next filter.
            if (!((GarvanexRepositoryItemLookUpEdit) Item).UseCustomDataAdapterFilter)
                return base.CreateFilterExpression();

            // A null or empty prefix yields an empty expression.
            if (String.IsNullOrEmpty(FilterPrefix))
                return String.Empty;

            // RemoveEmptyEntries drops the blanks from runs of spaces, and a prefix of only spaces
            // yields an empty string after the join. Single quotes are doubled, so o'k becomes
            // '%o''k%'.
            var strings = from word in FilterPrefix.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries)
                select String.Format("[{0}] Like '%{1}%'", FilterField, word.Replace("'", "''"));

            // For example, the prefix "red car" on field Name gives [Name] Like '%red%' AND [Name]
            // Like '%car%', so a row must contain both words.
            return String.Join(" AND ", strings.ToArray());
        }
    }
}
