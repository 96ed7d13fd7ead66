using System;
using System.Drawing;
using Garvanex.Infrastructure.Tools.Formatters;

namespace Garvanex.Controls
{
    /// <summary>
    /// Settings shared by all controls and views: the colour scheme, the dialog icon, the
    /// formatters, the HTML image stores, the comparers, and the hook that maps texts for the UI.
    /// </summary>
    public static class UiGlobals
    {
        static UiGlobals()
        {
            FormaterCollection = new FormatterCollection();
            ImageStore16 = new ImageStore();
            ImageStore32 = new ImageStore();
            Comparers = new UiComparers();
            DefaultDialogIcon = SystemIcons.Application;
        }

        #region Colours

        /// <summary>Back colour of an editor showing its saved value.</summary>
        public static readonly Color ControlColor = Color.White;

        /// <summary>Back colour of an editor whose value has been changed and not yet saved.</summary>
        public static readonly Color UpdatedFieldColor = Color.FromArgb(255, 250, 214);

        public static readonly Color DisabledTextColor = Color.Gray;

        /// <summary>Back colour of dialog footers, the button area below the content.</summary>
        public static readonly Color FooterBackColor = Color.WhiteSmoke;

        public static readonly Color HeaderBackColor = Color.FromArgb(0, 122, 61);

        public static readonly Color HeaderForeColor = Color.White;

        /// <summary>The selected row of a lookup list, the same green as a selected grid row.</summary>
        public static readonly Color LookupSelectedColor = Color.FromArgb(204, 236, 215);

        /// <summary>Colour that marks warnings, also used as the text colour of warning headings.</summary>
        public static readonly Color WarningBackColor = Color.FromArgb(224, 102, 0);

        public static readonly Color IconButtonColor = Color.FromArgb(96, 96, 96);

        public static readonly Color IconButtonDisabledColor = Color.FromArgb(192, 192, 192);

        public static readonly Color IconButtonHoverColor = Color.FromArgb(0, 122, 61);

        public static readonly Color IconButtonPressedColor = Color.FromArgb(0, 92, 46);

        /// <summary>Icon buttons on the header back colour.</summary>
        public static readonly Color HeaderIconButtonColor = Color.White;

        public static readonly Color HeaderIconButtonDisabledColor = Color.FromArgb(128, 188, 158);

        public static readonly Color HeaderIconButtonHoverColor = Color.FromArgb(204, 236, 215);

        public static readonly Color HeaderIconButtonPressedColor = Color.FromArgb(166, 214, 184);

        #endregion

        public static Icon DefaultDialogIcon { get; private set; }

        public static IFormatterCollection FormaterCollection { get; private set; }

        /// <summary>16-pixel images for HTML texts in grids, lookups and headers.</summary>
        public static ImageStore ImageStore16 { get; private set; }

        /// <summary>32-pixel images for HTML texts in dialogs.</summary>
        public static ImageStore ImageStore32 { get; private set; }

        public static UiComparers Comparers { get; private set; }

        /// <summary>
        /// Maps a text for display, for example to the UI language; null leaves texts as they are.
        /// </summary>
        public static Func<string, string> TextMapping { get; set; }

        /// <summary>
        /// The text as it should be shown: the text itself where no mapping is set.
        /// </summary>
        public static string ToUi(this string text)
        {
            var mapping = TextMapping;
            return mapping == null ? text : mapping(text);
        }
    }
}
