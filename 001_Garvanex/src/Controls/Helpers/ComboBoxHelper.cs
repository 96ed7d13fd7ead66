/*
 * Extension giving a DevExpress combo box ten drop-down rows and an item height matching the grid
 * row height when one is set.
 */
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Helpers
{
	public static class ComboBoxHelper
	{
		public static void DefaultUi(this RepositoryItemComboBox lookupEdit)
		{
			lookupEdit.DropDownRows = 10;
			if (Ui.ControlStyles.GridStyle.RowHeight.HasValue)
				lookupEdit.DropDownItemHeight = Ui.ControlStyles.GridStyle.RowHeight.Value;
		}
	}
}
