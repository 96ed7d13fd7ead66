/*
 * Routes a skinned label's HTML text through GlyphSkinnedStringPainter instead of the stock skin
 * painter. The control creates a GlyphSkinnedLabelViewInfo. When that view info rebuilds its
 * painters, it runs the BaseControlViewInfo step and then uses reflection to write a painter,
 * chosen by the active look-and-feel, into the private labelPainter field. Under a skin that
 * painter is GlyphLabelControlSkinObjectPainter, which reads the text layout through the view
 * info's public StringInfo, moves it to the text rectangle and draws it.
 */
using System;
using System.Reflection;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using Garvanex.Controls.Editors;

namespace Garvanex.Controls.Controls
{
    public class GarvanexGlyphSkinnedLabel : GarvanexLabel
    {
        internal class GlyphSkinnedLabelViewInfo : LabelControlViewInfo
        {
            public GlyphSkinnedLabelViewInfo(BaseStyleControl obj) : base(obj) {}

            /// <summary>
            /// Makes the inherited StringInfo public so the nested skin painter, which holds only
            /// the view info, can read and position the parsed text.
            /// </summary>
            public new DevExpress.Utils.Text.StringInfo StringInfo { get { return base.StringInfo; } set { base.StringInfo = value; } }

            protected override void UpdatePainters() {
                // Binding an Action to this object over the raw function pointer calls
                // BaseControlViewInfo.UpdatePainters directly, without virtual dispatch, so any
                // override between that class and this one is not run.
                var baseUpdatePaintersPointer = typeof (BaseControlViewInfo).GetMethod("UpdatePainters", BindingFlags.Instance | BindingFlags.NonPublic).MethodHandle.GetFunctionPointer();
                ((Action)Activator.CreateInstance(typeof(Action), this, baseUpdatePaintersPointer)) ();

                var labelPainter = typeof (LabelControlViewInfo).GetField("labelPainter", BindingFlags.Instance | BindingFlags.NonPublic);
                // If the field is not found, the painter set by the base step stays in place.
                if(labelPainter != null) {
                    var newValue = GetPainter(OwnerControl.BorderStyle, OwnerControl.LookAndFeel);
                    labelPainter.SetValue(this, newValue);
                }
            }

            static LabelControlObjectPainter GetPainter(DevExpress.XtraEditors.Controls.BorderStyles style, UserLookAndFeel lookAndFeel) {
                if (lookAndFeel == null)
                    lookAndFeel = UserLookAndFeel.Default;
                switch (lookAndFeel.ActiveStyle) {
                    case ActiveLookAndFeelStyle.Office2003:
                    case ActiveLookAndFeelStyle.WindowsXP:
                        return new LabelControlWindowsXPObjectPainter();
                    case ActiveLookAndFeelStyle.Skin:
                        return new GlyphLabelControlSkinObjectPainter(lookAndFeel);
                    default:
                        return new LabelControlObjectPainter();
                }
            }
        }

        private class GlyphLabelControlSkinObjectPainter : LabelControlSkinObjectPainter {
            public GlyphLabelControlSkinObjectPainter(ISkinProvider skinProvider) : base(skinProvider) {}

            protected override void DrawHtmlString(LabelInfoArgs le)
            {
                if (le.ViewInfo != null)
                {
                    // The cast assumes the label's view info is a GlyphSkinnedLabelViewInfo; any
                    // other view-info type would throw here.
                    var info = (GlyphSkinnedLabelViewInfo) le.ViewInfo;
                    GlyphSkinnedStringPainter.Default.UpdateLocation(info.StringInfo, le.TextRect);
                    GlyphSkinnedStringPainter.Default.DrawString(le.Cache, info.StringInfo);
                } else if (le.StringInfo != null) {
                    GlyphSkinnedStringPainter.Default.UpdateLocation(le.StringInfo, le.TextRect);
                    GlyphSkinnedStringPainter.Default.DrawString(le.Cache, le.StringInfo); 
                }
            }
        }
        protected override BaseStyleControlViewInfo CreateViewInfo() { return new GlyphSkinnedLabelViewInfo(this); }

        internal new GlyphSkinnedLabelViewInfo ViewInfo { get { return base.ViewInfo as GlyphSkinnedLabelViewInfo; } }
    }
}
