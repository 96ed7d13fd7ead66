// Stand-in for DevExpress WinForms: kind of a parsed text block.
namespace DevExpress.Utils.Text.Internal
{
    public enum StringBlockType { Text, Image, Link, Character, LineBreak }
}
