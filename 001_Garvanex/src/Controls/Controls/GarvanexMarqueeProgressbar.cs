namespace Garvanex.Controls.Controls
{
    using System.ComponentModel;
    using Contracts;
    using DevExpress.XtraEditors;
    using Infrastructure.Annotations;

    /// <summary>
    /// Progressbar with continous dynamic animation.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexMarqueeProgressbar : MarqueeProgressBarControl, IGarvanexBaseControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GarvanexMarqueeProgressbar"/> class.
        /// </summary>
        public GarvanexMarqueeProgressbar()
        {
            // Style.Default is assigned explicitly so that the setter runs and assigns the Default
            // style controller. Leaving it unset would assign none.
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = Helpers.ControlStyleKind.Default,
                UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Default
            };
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether animation must be stopped.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [stopped]; otherwise, <c>false</c>.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Stopped 
        {
            // Passes through to Properties. It is hidden from designer serialization, so it is
            // only set from code at run time.
            get { return Properties.Stopped; }
            set { Properties.Stopped = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether animation must be paused.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [paused]; otherwise, <c>false</c>.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Paused
        {
            // Passes through to Properties. Like Stopped, it is only set from code at run time.
            get { return Properties.Paused; }
            set { Properties.Paused = value; }
        }

        [UsedImplicitly]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }
    }
}
