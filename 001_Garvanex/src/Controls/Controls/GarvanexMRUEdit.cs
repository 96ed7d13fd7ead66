/*
 * Extends the most-recently-used edit with a cancelable event before an item action is handled and
 * a notification after it. OnActionItemClick raises RemovingMRUItem first. If a handler sets
 * Cancel, the base handling is skipped and RemovedMRUItem is not raised. Otherwise the base
 * handles the click and RemovedMRUItem follows with the same item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.Utils;
using DevExpress.Utils.ToolTip;
using DevExpress.XtraEditors;
using Garvanex.Controls.Helpers.Events;
using Garvanex.Infrastructure.Bindings;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using Garvanex.Controls.Helpers;
using System.Linq;
using Garvanex.Controls.Helpers.Editors;


namespace Garvanex.Controls.Controls
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof (TimeEdit))]
	public class GarvanexMRUEdit : MRUEdit, IGarvanexBaseControl
	{
		public GarvanexMRUEdit()
		{
			// With the FixedHeight style cleared, Windows Forms does not treat this control's
			// height as fixed.
			SetStyle(System.Windows.Forms.ControlStyles.FixedHeight, false);
			GarvanexControlProperties = new GarvanexBaseControlProperties(this)
			{
				ControlStyle = ControlStyleKind.Default,
				UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor
			};
		}

		#region Published members

		[UsedImplicitly, Category("Appearance"),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

		/// <summary>Occurs after any item has been removed from the list.</summary>
		public event EventHandler<RemovedMRUItemEventArgs> RemovedMRUItem;

		/// <summary>Occurs when item is removing from the list.</summary>
		public event EventHandler<RemovingMRUItemEventArgs> RemovingMRUItem;

		#endregion

		#region Overrides

		#region RemovedMRUItem events

		protected override void OnActionItemClick(ListItemActionInfo action)
		{
			// Both event argument objects are built from action.Item, so handlers of the two
			// events receive the same item.
			var eventArgs = new RemovingMRUItemEventArgs(action.Item);
			OnRemovingMruItem(eventArgs);
			if (eventArgs.Cancel)
				return;

			base.OnActionItemClick(action);
			OnRemovedMruItem(new RemovedMRUItemEventArgs(action.Item));
		}

		protected virtual void OnRemovedMruItem(RemovedMRUItemEventArgs e)
		{
			// Copying the delegate to a local means a handler removed between the null check and
			// the call cannot leave a null to invoke.
			var handler = RemovedMRUItem;
			if (handler != null)
				handler(this, e);
		}
		
		protected virtual void OnRemovingMruItem(RemovingMRUItemEventArgs e)
		{
			var handler = RemovingMRUItem;
			if (handler != null)
				handler(this, e);
		}

		#endregion

		#endregion
	}

	public class RemovingMRUItemEventArgs : CancelEventArgs
	{
		public RemovingMRUItemEventArgs(object item)
		{
			Item = item;
		}

		public object Item { get; private set; }
	}

	public class RemovedMRUItemEventArgs : EventArgs
	{
		public RemovedMRUItemEventArgs(object item)
		{
			Item = item;
		}

		public object Item { get; private set; }
	}
}
