/*
 * Declares three interfaces that each expose a property bag under the same name,
 * GarvanexControlProperties, differing only in the bag's type.
 */
using Garvanex.Controls.Helpers;
using Garvanex.Properties;
using DevExpress.LookAndFeel;

namespace Garvanex.Controls.Controls
{
    public interface IGarvanexControl
    {
        GarvanexControlProperties GarvanexControlProperties { get; }
    }

    /// <summary>
    /// A class implementing two of these interfaces must implement at least one explicitly, because
    /// the member names clash.
    /// </summary>
    public interface IGarvanexBaseControl
    {
        GarvanexBaseControlProperties GarvanexControlProperties { get; }
    }

    public interface IGarvanexBaseEdit
    {
        GarvanexBaseEditProperties GarvanexControlProperties { get; }
    }
}
