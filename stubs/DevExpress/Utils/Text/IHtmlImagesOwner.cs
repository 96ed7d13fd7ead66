// Stand-in for DevExpress WinForms: holder of the images that markup names.
namespace DevExpress.Utils.Text
{
    /// <summary>Implemented by the HTML context objects (labels, editors, view infos): gives their image collection.</summary>
    public interface IHtmlImagesOwner
    {
        object HtmlImages { get; }
    }
}
