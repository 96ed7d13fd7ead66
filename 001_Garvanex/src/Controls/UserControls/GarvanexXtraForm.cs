/*
 * The base form uses font autoscaling and gives subclasses a lazily fetched binding set. It passes
 * wheel input to the nearest enclosing GarvanexScrollableControl unless something under the cursor
 * should take the wheel itself. WndProc swallows one narrow case of exception from the base
 * handler.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTreeList;
using Garvanex.Controls.Controls;
using Ralsavel.Diagnostics;

namespace  Garvanex.Controls.UserControls
{
	public class GarvanexXtraForm : XtraForm
	{
		private readonly Lazy<ControlBindings> _bindingManager;

		public GarvanexXtraForm()
		{
			// The ControlBindingManager.Default lookup runs on the first read of ControlBindings,
			// not during construction. Later reads reuse that result.
			_bindingManager = new Lazy<ControlBindings>(() => ControlBindingManager.Default[this]);

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

			MouseWheel+=GarvanexXtraForm_MouseWheel;
		}
		protected ControlBindings ControlBindings
		{
			get
			{
				return _bindingManager.Value;
			}
		}
		/// <summary>
		/// The wheel is left alone when an open popup, a focused spin editor, or a self-scrolling
		/// control wants it. Otherwise it scrolls the nearest GarvanexScrollableControl ancestor by
		/// the wheel delta.
		/// </summary>
		private void GarvanexXtraForm_MouseWheel(object sender,MouseEventArgs e)
		{
			Control activeControl = Garvanex.Infrastructure.Bindings.Helpers.FindActiveControl(this);
			PopupBaseEdit popupEdit = activeControl as PopupBaseEdit;

			if (popupEdit != null && popupEdit.IsPopupOpen) {
				return;
			}

			Control hoveredControl = Garvanex.Infrastructure.Bindings.Helpers.FindControlAtCursor(this);
			if (hoveredControl == null) {
				return;
			}

			// The spin-editor check runs only when the hovered control is the focused one or lies
			// inside it. An unfocused spin editor under the cursor therefore does not block
			// scrolling.
			if (activeControl != null &&
				(activeControl == hoveredControl || activeControl.Contains(hoveredControl))) {
				
				var spinEdit = Garvanex.Infrastructure.Bindings.Helpers.FindParent<BaseSpinEdit>(hoveredControl);
				if (spinEdit != null) {
					return;
				}
			}

			// A control implementing IScrollableInfo decides for itself through CanScroll. Only
			// when none is found do the fixed type checks run, and they test just the hovered
			// control, not its parents.
			var scrollableControl = hoveredControl as IScrollableInfo ?? Garvanex.Infrastructure.Bindings.Helpers.FindParent<IScrollableInfo>(hoveredControl);

			if (scrollableControl!=null) {

				if (scrollableControl.CanScroll(e)) {
					return;
				}
			} else {

				if (hoveredControl is GarvanexScrollableControl) {
					return;
				}

				if (hoveredControl is RichEditControl) {
					return;
				}
				
				if (hoveredControl is GridControl) {
					return;
				}
				
				if (hoveredControl is TreeList) {
					return;
				}

				if (hoveredControl is ListBoxControl) {
					return;
				}
			}

			var hoverScrollable = Garvanex.Infrastructure.Bindings.Helpers.FindParent<GarvanexScrollableControl>(hoveredControl);
			if (hoverScrollable == null) {
				return;
			}

			// The wheel event is marked handled before scrolling, and the raw e.Delta is passed
			// unscaled as the vertical offset.
			DXMouseEventArgs.GetMouseArgs(e).Handled = true;
			hoverScrollable.SetOffset(0, e.Delta);
		}

		protected override void WndProc(ref Message msg)
		{
			//Exception source: https://www.devexpress.com/Support/Center/Question/Details/A51752/debugging-xtraform-modal-dialogs-from-a-referenced-windows-forms
			//Exception Date: April 18, 2016
			//Cause: string message = new IntPtr((long)msg.WParam); causes errors in 64-bit  
			try{
				base.WndProc(ref msg);
			}catch(Exception ex){
				// The exception is dropped only for message 160 with a WParam outside the signed
				// 32-bit range. Every other case is traced and rethrown with its original stack.
				if(msg.Msg!=160){
					Trace.Write(msg.ToString());
					Trace.Write(ex);
					throw;
				}
				long lp=msg.WParam.ToInt64();
				if(lp<=Int32.MaxValue&& lp>=Int32.MinValue){
					Trace.Write(msg.ToString());
					Trace.Write(ex);
					throw;
				}
			}
		}
	}
}
