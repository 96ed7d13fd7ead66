/*
 * A label whose HTML-style text can contain image blocks that act as small buttons. CreateViewInfo
 * supplies GlyphSkinnedLabelViewInfo, whose UpdatePainters runs BaseControlViewInfo's painter
 * setup and then writes a look-and-feel-specific painter into LabelControlViewInfo's private
 * labelPainter field. Under skins that painter is GlyphLabelControlSkinObjectPainter, which draws
 * the string through Editors.GlyphSkinnedStringPainter2. On mouse move and mouse down,
 * GetImageByPoint finds the image block under the pointer and the label raises ImageMouseMove or
 * ImageMouseDown. Unless a handler clears Process, the block is then tinted. _block keeps the
 * tinted block, so its tint is reset when the pointer reaches another block, text or empty space,
 * or leaves the control.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.Utils.Caching;
using DevExpress.Utils.Design;
using DevExpress.Utils.Text.Internal;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository.StyleController;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Controls.Controls
{
    internal class GarvanexGlyphSkinnedLinkLabel : GarvanexLabel
    {
        /// <summary>
        /// The image block currently tinted for hover or press, or null. Holding it lets the old
        /// tint be cleared to Color.Empty when another block takes over.
        /// </summary>
        private StringBlock _block;

        
        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new GlyphSkinnedLabelViewInfo(this);
        }

        /// <summary>
        /// Hides the base ViewInfo with an as-cast; the mouse and cursor handlers treat a null
        /// result as "no string to hit-test".
        /// </summary>
        internal new GlyphSkinnedLabelViewInfo ViewInfo
        {
            get { return base.ViewInfo as GlyphSkinnedLabelViewInfo; }
        }

        internal class GlyphSkinnedLabelViewInfo : LabelControlViewInfo
        {
            public GlyphSkinnedLabelViewInfo(BaseStyleControl obj) : base(obj)
            {
            }

            public new StringInfo StringInfo
            {
                get { return base.StringInfo; }
                set
                {
                    base.StringInfo = value;
                }
            }


            protected override void UpdatePainters()
            {
                Type type = typeof(BaseControlViewInfo);
                MethodInfo info = type.GetMethod("UpdatePainters", BindingFlags.NonPublic | BindingFlags.Instance);
                // The Action is bound to the raw function pointer, so BaseControlViewInfo's exact
                // method body runs without virtual dispatch. Calling info.Invoke(this) would
                // dispatch virtually back into this override and recurse. Any override between
                // BaseControlViewInfo and this class is not run.
                var action = (Action)Activator.CreateInstance(typeof(Action), this, 
                                                                info.MethodHandle.GetFunctionPointer());

                action();

                type = typeof(LabelControlViewInfo);
                // Looks up the private field by name. If the field is not found, the painter
                // chosen by the base setup is kept and no glyph painter is installed.
                FieldInfo labelPainterField = type.GetField("labelPainter", BindingFlags.NonPublic | BindingFlags.Instance);
                if (labelPainterField != null)
                {
                    LabelControlObjectPainter painter = GetPainter(OwnerControl.BorderStyle,
                                                                       OwnerControl.LookAndFeel);

                    labelPainterField.SetValue(this, painter);
                }
            }

            private static LabelControlObjectPainter GetPainter(BorderStyles style, UserLookAndFeel lookAndFeel)
            {
                // A null look-and-feel falls back to the application-wide UserLookAndFeel.Default.
                if (lookAndFeel == null)
                    lookAndFeel = UserLookAndFeel.Default;

                // WindowsXP and Office2003 share the XP painter; Skin gets the glyph painter;
                // every other style gets the plain painter. So glyph drawing through
                // GlyphSkinnedStringPainter2 happens only when the active style is Skin.
                switch (lookAndFeel.ActiveStyle)
                {
                    case ActiveLookAndFeelStyle.WindowsXP:
                    case ActiveLookAndFeelStyle.Office2003:
                        return new LabelControlWindowsXPObjectPainter();

                    case ActiveLookAndFeelStyle.Skin:
                        // The UserLookAndFeel is passed as the ISkinProvider the base skin painter
                        // reads its skin elements from.
                        return new GlyphLabelControlSkinObjectPainter(lookAndFeel);

                    default:
                        return new LabelControlObjectPainter();
                }
            }

        }

        
        private class GlyphLabelControlSkinObjectPainter : LabelControlSkinObjectPainter
        {
            public GlyphLabelControlSkinObjectPainter(ISkinProvider skinProvider) : base(skinProvider)
            {
            }

            protected override void DrawHtmlString(LabelInfoArgs le)
            {
                // When ViewInfo is present it is cast directly, so it must be a
                // GlyphSkinnedLabelViewInfo or the cast throws. The string info is moved to
                // le.TextRect before it is drawn.
                if (le.ViewInfo != null)
                {
                    var vi = (GlyphSkinnedLabelViewInfo) le.ViewInfo;
                    Editors.GlyphSkinnedStringPainter2.Default.UpdateLocation(vi.StringInfo, le.TextRect);
                    Editors.GlyphSkinnedStringPainter2.Default.DrawString(le.Cache, vi.StringInfo);
                    return;
                }
                // Without a view info, the painter falls back to the arguments' own StringInfo,
                // and nothing is drawn when that is also null.
                if (le.StringInfo == null)
                    return;
                Editors.GlyphSkinnedStringPainter2.Default.UpdateLocation(le.StringInfo, le.TextRect);
                Editors.GlyphSkinnedStringPainter2.Default.DrawString(le.Cache, le.StringInfo);
            }
        }




        /// <summary>
        /// Возникает при наведении указателя мыши на кнопку
        /// </summary>
        public event EventHandler<StringBlockMouseEventArgs> ImageMouseMove;
        
        /// <summary>
        /// Возникает при нажании на кнопку
        /// </summary>
        public event EventHandler<StringBlockMouseEventArgs> ImageMouseDown;

        public event EventHandler<StringBlockMouseEventArgs> ImageMouseUp;

        public event EventHandler<StringBlockMouseEventArgs> ImageMouseClick;
        

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // With no view info or no parsed string, the hover bookkeeping is skipped entirely,
            // but base handling below still runs.
            StringInfo stringInfo = (ViewInfo != null) ? ViewInfo.StringInfo : null;
            if (stringInfo != null)
            {
                StringBlock block = null;
                StringBlock hitBlock;
                // When the result is -1, hitBlock is null and is not used.
                int imageIndex = GetImageByPoint(e.Location, out hitBlock);
                if (imageIndex >= 0)
                {
                    // Process starts true. A handler sets it false to keep the block from being
                    // tinted, which also clears any tint left on the previous block.
                    var args = new StringBlockMouseEventArgs(stringInfo, imageIndex, e.Button, 
                                                e.Clicks, e.X, e.Y, e.Delta)
                                                {
                                                    Process = true
                                                };
                    OnImageMouseMove(args);
                    if (args.Process)
                    {
                        // hitBlock is non-null here, because GetImageByPoint returns a
                        // non-negative index only after assigning the image block.
                        block = hitBlock;
                        block.SetMatchColorInfo(UiGlobals.IconButtonHoverColor, block.MatchBack);
                    }
                }
                // Resets the old block only when the hit block differs. For example, moving within
                // one icon keeps _block equal and just reapplies the hover color; moving from the
                // icon onto text makes block null, so the icon's tint is cleared.
                if (_block != block)
                {
                    if (_block != null)
                        _block.SetMatchColorInfo(System.Drawing.Color.Empty, _block.MatchBack);

                    _block = block;
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Returns the block index only when the block under the point is an image. A text block or
        /// a miss gives -1 with block set to null.
        /// </summary>
        private int GetImageByPoint(System.Drawing.Point point, out StringBlock block)
        {
            if ((ViewInfo != null) && (ViewInfo.StringInfo != null))
            {
                int i = GetStringBlockIndexPoint(ViewInfo.StringInfo, point);
                if (i >= 0)
                {
                    block = ViewInfo.StringInfo.Blocks[i];
                    if (block.Type == StringBlockType.Image)
                        return i;
                }

                block = null;
                return -1;
            }
            block = null;
            return -1;
        }


        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);    
        }

        /// <summary>
        /// Clearing the tint and forgetting the block here means the next entry starts with no
        /// block highlighted.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            if (_block != null)
                _block.SetMatchColorInfo(System.Drawing.Color.Empty, _block.MatchBack);
                
            _block = null;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Mirrors OnMouseMove with the pressed color. When the pressed icon is the one already
        /// hovered, _block stays the same and only its color changes.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            StringInfo stringInfo = (ViewInfo != null) ? ViewInfo.StringInfo : null;
            if (stringInfo != null)
            {
                StringBlock block = null;
                StringBlock hitBlock;
                int imageIndex = GetImageByPoint(e.Location, out hitBlock);
                if (imageIndex >= 0)
                {
                    var args = new StringBlockMouseEventArgs(stringInfo, imageIndex, e.Button, 
                                                             e.Clicks, e.X, e.Y, e.Delta) 
                                                             {Process = true};

                    OnImageMouseDown(args);
                    if (args.Process)
                    {
                        block = hitBlock;
                        block.SetMatchColorInfo(UiGlobals.IconButtonPressedColor, block.MatchBack);
                    }
                }
                if (_block != block)
                {
                    if (_block != null)
                        _block.SetMatchColorInfo(System.Drawing.Color.Empty, _block.MatchBack);
                    _block = block;
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Only forwards to base, so the pressed tint stays until the next mouse move recolors the
        /// block or the pointer leaves.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }



        /// <summary>
        /// Linear search in block order, returning the first block whose bounds contain the point.
        /// The loop expects BlocksBounds to have an entry for every block; a null Blocks list gives
        /// -1.
        /// </summary>
        public static int GetStringBlockIndexPoint(StringInfo stringInfo, System.Drawing.Point pt)
        {
            if (stringInfo.Blocks == null)
                return -1;

            for (int i = 0; i < stringInfo.Blocks.Count; i++)
            {
                if (stringInfo.BlocksBounds[i].Contains(pt))
                    return i;
            }
            return -1;

        }


        /// <summary>
        /// Shows the hand cursor only over a link. When there is no string info, the cursor is left
        /// as it was.
        /// </summary>
        protected override void UpdateHyperlinkCursor(MouseEventArgs e)
        {
            if (ViewInfo != null && ViewInfo.StringInfo != null)
            {
                var link = ViewInfo.StringInfo.GetLinkByPoint(e.Location);
                Cursor = link != null ? Cursors.Hand : Cursors.Default;
            }
        }

        protected virtual void OnImageMouseMove(StringBlockMouseEventArgs e)
        {
            // Copying the delegate to a local keeps an unsubscribe between the null check and the
            // call from causing a null invocation.
            var handler = ImageMouseMove;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnImageMouseDown(StringBlockMouseEventArgs e)
        {
            var handler = ImageMouseDown;
            if (handler != null) 
                handler(this, e);
        }


    }
}
