// Stand-in for DevExpress WinForms: text trimming mode.
namespace DevExpress.Utils
{
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
}
