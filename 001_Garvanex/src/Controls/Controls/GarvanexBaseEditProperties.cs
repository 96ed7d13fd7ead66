namespace Garvanex.Controls.Controls
{
    using System.ComponentModel;
    using DevExpress.XtraEditors;
    using Infrastructure.Annotations;

    /// <summary>Declares associated <see cref="BaseEdit" />.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GarvanexBaseEditProperties : GarvanexBaseControlProperties
    {
        /// <summary>Initializes a new instance of the <see cref="GarvanexBaseEditProperties" /> class.</summary>
        /// <param name="owner"> Base owner edit. </param>
        public GarvanexBaseEditProperties(BaseEdit owner)
            : base(owner)
        {
        }
    }
}
