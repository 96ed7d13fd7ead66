namespace Garvanex.Controls.UserControls
{
	/// <summary>
	/// One choice of a GarvanexRadioList: Text on the radio button, Description under it, and the
	/// Key that becomes SelectedValue when it is chosen.
	/// </summary>
	public class RadioListItem
	{
		public string Text { get; set; }

		public string Description { get; set; }

		public object Key { get; set; }
	}
}
