/*
 * Edits an enum property in the designer through a drop-down. The value is loaded into one reused
 * FlagEnumCheckedListBox, the drop-down is shown, and the value rebuilt from the checked items is
 * returned.
 */
namespace Garvanex.Designers
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms.Design;

	public class EnumUiEditor : UITypeEditor
	{
		private readonly FlagEnumCheckedListBox _listBox;

		public EnumUiEditor()
		{
			_listBox = new FlagEnumCheckedListBox { BorderStyle = System.Windows.Forms.BorderStyle.None };
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Returns null, not the incoming value, when there is no context, instance, provider
			// or editor service.
			if ((context == null) || (context.Instance == null) || (provider == null))
			{
				return null;
			}

			var edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (edSvc == null)
			{
				return null;
			}

			var e = (Enum)value;

			_listBox.EditValue = e;
			edSvc.DropDownControl(_listBox);
			return _listBox.EditValue;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}
	}
}
