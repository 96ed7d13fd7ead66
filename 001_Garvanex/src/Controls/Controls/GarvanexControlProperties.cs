namespace Garvanex.Controls.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Helpers;
    using Infrastructure.Annotations;
    using Infrastructure.Bindings;
    using Infrastructure.Ui;
    using Ui = Helpers.Ui;

    /// <summary>
    /// Declares associated <see cref="Control" />.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GarvanexControlProperties
    {
        /// <summary>
        /// Owner base control.
        /// </summary>
        private readonly Control _owner;

        /// <summary>
        /// The UISTYLE.
        /// </summary>
        private ControlStyleKind _controlStyle;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="GarvanexControlProperties"/> class.
        /// </summary>
        /// <param name="owner">Base control.</param>
        public GarvanexControlProperties(Control owner)
        {
            _owner = owner;
            // Fires on every handle creation, including recreation, and is not unsubscribed here.
            // Subclasses react by overriding OnOwnerHandleCreated.
            owner.HandleCreated += OnOwnerHandleCreated;
        }
        
        /// <summary>
        /// Gets owner of base settings.
        /// </summary>
        [UsedImplicitly]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control Owner
        {
            get { return _owner; }
        }

        /// <summary>
        /// Gets or sets the UIStlye.
        /// </summary>
        [UsedImplicitly]
        [DefaultValue(ControlStyleKind.None)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        public ControlStyleKind ControlStyle
        {
            get { return _controlStyle; }
            set
            {
                PropertyChangedNotifier.SetField(ref _controlStyle, value);
                // The style is pushed to the owner only in the designer; at run time setting it
                // only stores the value.
                if (Owner.IsDesignMode())
                    Ui.ApplyControlStyle(_owner, _controlStyle);
            }
        }

        /// <summary>
        /// Gets the control style.
        /// </summary>
        /// <returns></returns>
        public ControlStyle GetControlStyle()
        {
            // Looks up the style definition for the current kind in the shared Ui.ControlStyles
            // table.
            return Ui.ControlStyles[ControlStyle];
        }

        /// <summary>
        /// Hook for subclasses; the base does nothing.
        /// </summary>
        protected virtual void OnOwnerHandleCreated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // A single value, for example "Default". This text is the collapsed value shown in the
            // property grid.
            var result = new Dictionary<String, String>
            {
                {"UiStyle", ControlStyle.ToString()}
            };
            return string.Join(", ", result.Values);
        }
    }
}
