namespace Garvanex.Controls.Grids.Heplers {
    /// <summary>
    /// Перечисление типов колонок, которые могут быть у грида.
    /// </summary>
    public enum GridColumnType {
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so inserting or reordering
        /// shifts the numbers of every later member.
        /// </summary>
        Auto,

        Image,

        Text,

        Lookup,

        GridLookup,

        BooleanCheckbox,

        Memo,

        SimpleHtmlText,

        ProgressBar,

        Color
    }
}
