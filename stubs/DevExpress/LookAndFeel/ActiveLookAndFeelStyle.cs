// Stand-in for DevExpress WinForms: the paint style in effect.
namespace DevExpress.LookAndFeel
{
    public enum ActiveLookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }
}
