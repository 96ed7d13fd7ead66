namespace Garvanex.Controls.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using static Helpers.StyleControllers;
    using Infrastructure.Annotations;
    using Infrastructure.Bindings;

    /// <summary>
    /// Declares associated <see cref="BaseControl" />.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GarvanexBaseControlProperties : GarvanexControlProperties
    {
        /// <summary>
        /// Base owner control object
        /// </summary>
        private readonly BaseControl _owner;

        /// <summary>
        /// The UISTYLE.
        /// </summary>
        private Style _uiStyleControllerStyle;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="GarvanexBaseControlProperties"/> class.
        /// </summary>
        /// <param name="owner">The Owner.</param>
        public GarvanexBaseControlProperties(BaseControl owner)
            : base(owner)
        {
            // Kept as a BaseControl, besides the Control stored by the base class, because
            // StyleController is assigned through this reference.
            _owner = owner;
        }

        /// <summary>
        /// Gets or sets the StyleController.
        /// </summary>
        [UsedImplicitly]
        [DefaultValue(Style.None)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        public Style UiStyleConrtollerStyle
        {
            get { return _uiStyleControllerStyle; }
            set
            {
                _uiStyleControllerStyle = value;
                // Replaces the owner's StyleController on every set, even with an unchanged value.
                // The controller is looked up in the shared Helpers.Ui.StyleControllers table.
                _owner.StyleController = Garvanex.Controls.Helpers.Ui.StyleControllers[_uiStyleControllerStyle];
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Only the values are joined, for example "Default, Editor"; the keys are never
            // output. This text is the collapsed value shown in the property grid.
            var result = new Dictionary<String, String>
            {
                {"UiStyle", ControlStyle.ToString()},
                {"UiStyleConrtollerStyle", UiStyleConrtollerStyle.ToString()}
            };
            return string.Join(", ", result.Values);
        }
    }
}
