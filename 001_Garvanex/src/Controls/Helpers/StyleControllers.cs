/*
 * Builds a fixed set of DevExpress StyleController objects once per instance and hands them out by
 * Style value. Most controllers are clones of a parent, made with Utils.Clone and then adjusted. A
 * child therefore starts from its parent's settings as they are at cloning time, and later changes
 * to the parent do not reach it. Every enum value is registered in the constructor, with
 * Style.None mapped to a null controller.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Controls.Helpers
{
    public class StyleControllers
    {
        public enum Style
        {
            None,
            Default,
            Italic,
            EditorCaption,
            Description,
            DescriptionGray,
            Heading2Warning,
            Editor,
            Heading1,
            Heading2,
            Button,
            DefaultPropertyEditor,
            Small,
            SmallDescriptionLabel
        }

        /// <summary>
        /// Filled only in the constructor; Dictionary.Add throws if a Style is registered twice.
        /// </summary>
        private readonly Dictionary<Style, StyleController> _styleControllers = new Dictionary<Style, StyleController>();

        public StyleControllers()
        {
            // The indexer returns null for None, so callers must handle a missing controller.
            _styleControllers.Add(Style.None, null);

            // Default must exist before the others because most are cloned from it. Its font is
            // set here, before any cloning, so the clones start with it.
            DefaultStyleController = CreateStyleController(Style.Default);
            DefaultStyleController.Appearance.Font = ControlStyles.DefaultFont;
            DefaultStyleController.Appearance.Options.UseFont = true;

            var italic = CreateStyleController(Style.Italic, DefaultStyleController);
            italic.Appearance.FontStyleDelta = FontStyle.Italic;

            var caption = CreateStyleController(Style.EditorCaption, DefaultStyleController);
            caption.Appearance.FontSizeDelta = 1;

            var description = CreateStyleController(Style.Description, DefaultStyleController);
            description.Appearance.FontSizeDelta = -2;
            description.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            description.Appearance.Options.UseTextOptions = true;

            // Cloned only after description is configured, so it starts from the finished
            // description instead of from the default.
            var descriptionGray = CreateStyleController(Style.DescriptionGray, description);
            descriptionGray.Appearance.BackColor = Color.Transparent;
            descriptionGray.Appearance.Options.UseBackColor = true;
            descriptionGray.Appearance.ForeColor = Color.Gray;
            descriptionGray.Appearance.Options.UseForeColor = true;

            // An unchanged clone of the default, kept as its own object under Style.Editor.
            var editor = CreateStyleController(Style.Editor, DefaultStyleController);

            var h1 = CreateStyleController(Style.Heading1, DefaultStyleController);
            h1.Appearance.FontSizeDelta = +2;

            var h2 = CreateStyleController(Style.Heading2, DefaultStyleController);
            h2.Appearance.FontStyleDelta = FontStyle.Bold;

            var h2Warning = CreateStyleController(Style.Heading2Warning, h2);
            h2Warning.Appearance.ForeColor = UiGlobals.WarningBackColor;
            h2Warning.Appearance.Options.UseForeColor = true;

            var button = CreateStyleController(Style.Button, DefaultStyleController);
            button.BorderStyle = BorderStyles.Default;

            var small = CreateStyleController(Style.Small, DefaultStyleController);
            small.Appearance.FontSizeDelta = -1;

            // Reads Small back from the dictionary, so Small has to be created before this line.
            var sdl = CreateStyleController(Style.SmallDescriptionLabel, this[Style.Small]);
            sdl.Appearance.BackColor = Color.Transparent;
            sdl.Appearance.Options.UseBackColor = true;
            sdl.Appearance.ForeColor = Color.Gray;
            sdl.Appearance.Options.UseForeColor = true;
            sdl.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            sdl.Appearance.Options.UseTextOptions = true;

            // Created with no source, so it does not start from the default font.
            DefaultPropertyEditorStyleController = CreateStyleController(Style.DefaultPropertyEditor);
        }

        public StyleController DefaultStyleController { get; private set; }
        public StyleController DefaultPropertyEditorStyleController { get; private set; }

        public StyleController this[Style style]
        {
            get
            {
                // Throws KeyNotFoundException for a value that is not an enum member, such as an
                // out-of-range cast.
                return _styleControllers[style];
            }
        }

        private StyleController CreateStyleController(Style style, StyleController source = null)
        {
            var clone = source != null ? source.Clone() : new StyleController();

            _styleControllers.Add(style, clone);

            return clone;
        }
    }
}
