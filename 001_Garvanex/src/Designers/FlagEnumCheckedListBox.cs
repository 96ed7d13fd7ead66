/*
 * Lists every value of an enum as a checkable item and keeps the checks consistent with one
 * combined flag value. Setting EditValue fills the items and checks each value whose bits are all
 * present. Each click recomputes the combined integer and re-applies it to every item, and reading
 * EditValue ORs the checked items back into the enum type.
 */
namespace Garvanex.Designers
{
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows.Forms;

	public class FlagEnumCheckedListBox : CheckedListBox
	{
		private System.Enum _editValue;
		private Type _editValueType;

		/// <summary>
		/// Set while UpdateCheckedItems calls SetItemChecked, which raises ItemCheck again;
		/// OnItemCheck returns early then, so updates do not recurse.
		/// </summary>
		private bool _isUpdatingCheckStates;

		public FlagEnumCheckedListBox()
		{
			CheckOnClick = true;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Enum EditValue
		{
			get
			{
				// Built from the current checks rather than from _editValue, so it includes the
				// user's clicks.
				return (System.Enum)Enum.ToObject(_editValueType, GetCurrentValue());
			}

			set
			{
				Items.Clear();

				_editValue = value;
				_editValueType = value.GetType();

				var enumValues = Enum.GetValues(_editValueType).Cast<System.Enum>();
				foreach (var enumValue in enumValues)
				{
					Items.Add(new EnumFlagCheckedListBoxItem(enumValue));
				}

				UpdateCheckedItems(Convert.ToInt32(_editValue));

			}
		}

		protected override void OnItemCheck(ItemCheckEventArgs e)
		{
			base.OnItemCheck(e);

			if (_isUpdatingCheckStates)
			{
				return;
			}

			var flagValue = ((EnumFlagCheckedListBoxItem)Items[e.Index]).GetIntValue();
			// Clicking a zero-valued item clears every flag: all other items end up unchecked and
			// the result stays 0.
			if (flagValue == 0)
			{
				UpdateCheckedItems(0);
			}

			var intValue = GetCurrentValue();
			if (e.NewValue == CheckState.Unchecked)
			{
				intValue &= ~flagValue;
			}
			else
			{
				intValue |= flagValue;
			}

			UpdateCheckedItems(intValue);
		}

		private void UpdateCheckedItems(int value)
		{
			_isUpdatingCheckStates = true;
			for (var i = 0; i < Items.Count; i++)
			{
				var item = (EnumFlagCheckedListBoxItem)Items[i];
				// Example with A=1, B=2, AB=3 and value 3: A, B and AB are all checked; with value
				// 1, only A is. A zero item is checked only when value is 0.
				if (item.GetIntValue() == 0)
				{
					SetItemChecked(i, value == 0);
				}
				else if (((item.GetIntValue() & value) == item.GetIntValue()) && item.GetIntValue() != 0)
				{
					SetItemChecked(i, true);
				}
				else
				{
					SetItemChecked(i, false);
				}
			}
			_isUpdatingCheckStates = false;
		}

		private int GetCurrentValue()
		{
			return CheckedItems.Cast<EnumFlagCheckedListBoxItem>().Aggregate(0, (current, item) => current | item.GetIntValue());
		}

		private class EnumFlagCheckedListBoxItem
		{
			private readonly System.Enum _value;

			public EnumFlagCheckedListBoxItem(System.Enum value)
			{
				_value = value;
			}

			public override string ToString()
			{
				return _value.ToString();
			}

			public int GetIntValue()
			{
				return Convert.ToInt32(_value);
			}
		}
	}
}
