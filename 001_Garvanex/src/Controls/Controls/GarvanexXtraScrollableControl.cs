/*
 * Replaces the scrollbar layout of XtraScrollableControl with its own and reads and writes the
 * base class's private fields through reflection. AdjustFormScrollbars fetches the current display
 * rectangle and passes it to ApplyScrollbarChanges. That method sizes the content from the
 * auto-scroll minimum, the margin from CalcScrollMargin and the edges of visible children, decides
 * which bars are needed and stores the result. A counter lets callers suspend this work, either
 * with paired IgnoreScrollbars and ResuemeScrollbars calls or by disposing the object that
 * WithIgnoreScrollbars returns.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls {
  /// <summary>
  /// Обходим баг в DX 9.2: если спрятать, а потом показать скроллбар, то он больше не появтится при необходимости
  /// </summary>
  public class GarvanexXtraScrollableControl : XtraScrollableControl {
    /// <summary>
    /// Handles to private members of the base class and of XtraScrollProperties, looked up once and
    /// shared by all instances.
    /// </summary>
    private static readonly FieldInfo displayRectFieldInfo = typeof (XtraScrollableControl).GetField("displayRect", BindingFlags.NonPublic | BindingFlags.Instance);
    private static readonly FieldInfo requestedScrollMarginFieldInfo = typeof (XtraScrollableControl).GetField("requestedScrollMargin", BindingFlags.NonPublic | BindingFlags.Instance);
    private static readonly FieldInfo scrollMarginFieldInfo = typeof (XtraScrollableControl).GetField("scrollMargin", BindingFlags.NonPublic | BindingFlags.Instance);
    private static readonly FieldInfo userAutoScrollMinSizeFieldInfo = typeof (XtraScrollableControl).GetField("userAutoScrollMinSize", BindingFlags.NonPublic | BindingFlags.Instance);
    private static readonly FieldInfo XtraScrollPropertiesVisibleFieldInfo = typeof (XtraScrollProperties).GetField("visible", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>
    /// Nesting depth of IgnoreScrollbars; scrollbar changes are applied only while it is zero.
    /// </summary>
    private int _ignoreScrollbars;

    protected override bool ApplyScrollbarChanges(Rectangle display) {
      // While suspended, nothing is recomputed and no change is reported.
      if (_ignoreScrollbars != 0) {
        return false;
      }

      var changeScroll = false;
      var hScrollVisible = false;
      var vScrollVisible = false;
      // availableClient becomes the area with no bars and availableServer the area with both bars.
      // For example, a 200x100 client that shows only the horizontal bar, with 20-pixel bars,
      // gives 200x120 and 180x100.
      var availableClient = ClientRectangle;
      var availableServer = availableClient;

      if (HScrollVisible) {
        availableClient.Height += DefaultHScrollBarHeight;
      }
      else {
        availableServer.Height -= DefaultHScrollBarHeight;
      }
      if (VScrollVisible) {
        availableClient.Width += DefaultVScrollBarWidth;
      }
      else {
        availableServer.Width -= DefaultVScrollBarWidth;
      }

      // By default the content size is the area that is left with both bars shown.
      var width = availableServer.Width;
      var height = availableServer.Height;

      CalcScrollMargin();

      var userAutoScrollMinSizeFieldValue = ReflectionHelpers.GetValue<Size>(userAutoScrollMinSizeFieldInfo,this);
      // A set AutoScrollMinSize replaces that default with the minimum plus the scroll margin and
      // marks both bars as needed; the checks below then drop any bar whose axis fits.
      if (!userAutoScrollMinSizeFieldValue.IsEmpty) {
        var scrollMargin = ReflectionHelpers.GetValue<Size>(scrollMarginFieldInfo, this);
        width = userAutoScrollMinSizeFieldValue.Width + scrollMargin.Width;
        height = userAutoScrollMinSizeFieldValue.Height + scrollMargin.Height;
        hScrollVisible = true;
        vScrollVisible = true;
      }

      // Visible children can push the content size outward on either axis.
      UpdateDisplayRectangleBounds(display, ref hScrollVisible, ref vScrollVisible, ref width,
        ref height);

      // Each bar is first judged against the area with no bars.
      if (width <= availableClient.Width) {
        hScrollVisible = false;
      }

      if (height <= availableClient.Height) {
        vScrollVisible = false;
      }

      if (hScrollVisible) {
        availableClient.Height -= DefaultHScrollBarHeight;
      }
      if (vScrollVisible) {
        availableClient.Width -= DefaultVScrollBarWidth;
      }

      // Showing one bar takes room from the other axis, which can then overflow. For content of
      // 190x130 in a 200x120 area with 20-pixel bars, only the vertical bar is needed at first;
      // the width then drops to 180, and since 190 > 180 the horizontal bar turns on too.
      if (hScrollVisible && height > availableClient.Height) {
        vScrollVisible = true;
      }

      if (vScrollVisible && width > availableClient.Width) {
        hScrollVisible = true;
      }

      // On an axis with no bar, the display size equals the client size.
      if (!hScrollVisible) {
        width = availableClient.Width;
      }

      if (!vScrollVisible) {
        height = availableClient.Height;
      }

      // A bar is shown only if it is needed and the private visible flag of its scroll properties
      // is set, while the computed size is based on need alone.
      var horzScrollVisible = hScrollVisible
        && ReflectionHelpers.GetValue<bool>(XtraScrollPropertiesVisibleFieldInfo, HorizontalScroll);

      var vertScrollVisible = vScrollVisible
        && ReflectionHelpers.GetValue<bool>(XtraScrollPropertiesVisibleFieldInfo, VerticalScroll);

      changeScroll = SetVisibleScrollbars(horzScrollVisible, vertScrollVisible) || changeScroll;

      // A size change counts toward the result only while a bar is shown; with no bars the size is
      // still stored but not reported.
      if (HScrollVisible || VScrollVisible) {
        changeScroll = SetDisplayRectangleSize(width, height) || changeScroll;
      }
      else {
        SetDisplayRectangleSize(width, height);
      }

      SyncScrollbars();

      return changeScroll;
    }


    /// <summary>
    /// Reads the base's current display rectangle through a private method. It hides both bars when
    /// scrollbars are not to be displayed and otherwise runs ApplyScrollbarChanges.
    /// </summary>
    protected override void AdjustFormScrollbars(bool displayScrollbars) {
      MethodInfo methodInfo = typeof(XtraScrollableControl).GetMethod("GetDisplayRectInternal", BindingFlags.Instance | BindingFlags.NonPublic);

      var changeScroll = false;
      var currentDisplayRect = (Rectangle)methodInfo.Invoke(this, null);

      InitScrollsRects();
      if (!displayScrollbars) {
        if (HScrollVisible || VScrollVisible) {
          changeScroll = SetVisibleScrollbars(false, false);
        }
      }

      if (!displayScrollbars) {
        currentDisplayRect.Width = ClientRectangle.Width;
        currentDisplayRect.Height = ClientRectangle.Height;
      }
      else {
        changeScroll |= ApplyScrollbarChanges(currentDisplayRect);
      }

      // A reported change runs PerformLayout so children are placed for the new bars, and the
      // non-client layout is refreshed on every call.
      if (changeScroll) {
        PerformLayout();
      }

      PerformNCAreaLayout();
    }

    private void CalcScrollMargin()
    {
      if (Controls.Count == 0)
      {
        // With no children, scrollMargin keeps its previous value.
        return;
      }

      // The margin is the requested margin plus the bottom and right DockPadding plus the sizes of
      // visible children docked Bottom or Right. For example, a requested 0x0 margin, bottom
      // padding of 5 and one bottom-docked child 30 high give a height of 35. Size is copied, so
      // requestedScrollMargin itself is not changed.
      Size requestedScrollMarginFieldValue = ReflectionHelpers.GetValue<Size>(requestedScrollMarginFieldInfo, this);

      requestedScrollMarginFieldValue.Height += DockPadding.Bottom;
      requestedScrollMarginFieldValue.Width += DockPadding.Right;
      for (int i = 0; i < Controls.Count; i++)
      {
        Control control = Controls[i];
        if (control != null && control.Visible)
        {
          switch (control.Dock)
          {
            case DockStyle.Bottom:
              requestedScrollMarginFieldValue.Height = requestedScrollMarginFieldValue.Height + control.Size.Height;
              break;
            case DockStyle.Right:
              requestedScrollMarginFieldValue.Width = requestedScrollMarginFieldValue.Width + control.Size.Width;
              break;
          }
        }
      }
      scrollMarginFieldInfo.SetValue(this, requestedScrollMarginFieldValue);
    }

    private bool SetVisibleScrollbars(bool horiz, bool vert) {
      var stateChange = !(horiz == HScrollVisible && vert == VScrollVisible);
      if (stateChange) {
        Rectangle displayRectFieldValue = ReflectionHelpers.GetValue<Rectangle>(displayRectFieldInfo, this);
        var loc = new Point(displayRectFieldValue.X, displayRectFieldValue.Y);
        // On each axis that loses its bar, the scroll offset is reset to zero, so content is not
        // left scrolled out of view.
        if (!horiz) { loc.X = 0; }
        if (!vert) { loc.Y = 0; }

        SetDisplayRectLocation(loc.X, loc.Y);
        HScrollVisible = horiz;
        VScrollVisible = vert;

        UpdateStyles();
      }
      return stateChange;
    }

    void UpdateDisplayRectangleBounds(Rectangle display, ref bool hScrollVisible, ref bool vScrollVisible, ref int width, ref int height) {
      if (Controls.Count == 0) {
        return;
      }
      Size scrollMargin = ReflectionHelpers.GetValue<Size>(scrollMarginFieldInfo, this);
      for (int i = 0; i < Controls.Count; i++) {
        bool currentHorzScroll = true;
        bool currentVertScroll = true;

        Control control = Controls[i];
        if (control != null && control.Visible) {
          UpdateScrollsVisibility(ref currentHorzScroll, ref currentVertScroll, control);
          if (currentHorzScroll || currentVertScroll) {
            // Child edges are measured in content coordinates, and display.X is the negative
            // scroll offset. With display.X = -50, a child at X 300 that is 100 wide and zero
            // margin, cRight is 450.
            var cRight = -display.X + control.Bounds.X + control.Bounds.Width + scrollMargin.Width;
            var cBottom = -display.Y + control.Bounds.Y + control.Bounds.Height + scrollMargin.Height;
            if (cRight > width && currentHorzScroll) {
              hScrollVisible = true;
              width = cRight;
            }
            if (cBottom > height && currentVertScroll) {
              vScrollVisible = true;
              height = cBottom;
            }
          }
        }
      }
    }

    private void UpdateScrollsVisibility(ref bool hScrollVisible, ref bool vScrollVisible, Control control) {
    }
    public void IgnoreScrollbars() {
      _ignoreScrollbars++;
    }

    public void ResuemeScrollbars() {
      _ignoreScrollbars--;
    }

    /// <summary>
    /// Meant for a using block: the counter goes up now and down again when the returned object is
    /// disposed.
    /// </summary>
    public IDisposable WithIgnoreScrollbars() {
      IgnoreScrollbars();
      return new WithIgnoreScrollbarsHelper(this);
    }

    private class WithIgnoreScrollbarsHelper : IDisposable {
      private readonly GarvanexXtraScrollableControl _control;

      public WithIgnoreScrollbarsHelper(GarvanexXtraScrollableControl control) {
        _control = control;
      }

      public void Dispose() {
        _control.ResuemeScrollbars();
      }
    }
  }
}
