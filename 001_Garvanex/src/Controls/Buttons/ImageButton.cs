/*
 * A label that acts as a clickable image button. It centers its image, places the image to the
 * right of any text, and implements IButtonControl so PerformClick raises the normal Click.
 * Changes to IsRounded, Inflate and the label's Appearance are all routed to OnPropertiesChanged.
 * The rounded clip is built only in OnResize, not in the setters, so a new IsRounded or Inflate
 * value reshapes the control at its next resize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Buttons
{
    [ToolboxItem(true)]
    public class ImageButton : LabelControl, IButtonControl
    {
        /// <summary>
        /// Pixels added on every side of the bounds when building the elliptical clip; a negative
        /// value shrinks the ellipse, e.g. -2 on 40x20 gives (2, 2, 36, 16).
        /// </summary>
        private int _inflate;
        private bool _isRounded;

        public ImageButton()
        {
            Appearance.ImageAlign = ContentAlignment.MiddleCenter;
            AutoSizeMode = LabelAutoSizeMode.Default;
            ImageAlignToText = ImageAlignToText.RightCenter;
            Appearance.Changed += Appearance_Changed;
        }

        [DefaultValue("")]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsRounded
        {
            get { return _isRounded; }
            set
            {
                // OnPropertiesChanged runs only when SetField reports true.
                if (PropertyChangedNotifier.SetField(ref _isRounded, value))
                    OnPropertiesChanged();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Inflate
        {
            get { return _inflate; }
            set
            {
                if (PropertyChangedNotifier.SetField(ref _inflate, value))
                    OnPropertiesChanged();
            }
        }

        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            // A disabled button ignores programmatic clicks; enabled ones raise Click through
            // OnClick.
            if (Enabled)
                OnClick(EventArgs.Empty);
        }

        public DialogResult DialogResult { get; set; }

        private void Appearance_Changed(object sender, EventArgs e)
        {
            // Any appearance change, such as a new image or color, is treated like a change to
            // this control's own properties.
            OnPropertiesChanged();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (_isRounded)
                using (var path = new GraphicsPath())
                {
                    // Width 40, Height 20, Inflate 2 gives the ellipse bounds (-2, -2, 44, 24),
                    // spanning x from -2 to 42.
                    path.AddEllipse(new Rectangle(-_inflate, -_inflate, Width + 2 * _inflate, Height + 2 * _inflate));
                    // The Region keeps the ellipse's outline after the GraphicsPath is disposed
                    // when the using block ends, so the clip survives.
                    Region = new Region(path);
                }
        }
    }
}
