// Stand-in for DevExpress WinForms: an object that tells the error of each of its properties.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    public interface IDXDataErrorInfo
    {
        void GetPropertyError(string propertyName, ErrorInfo info);
        void GetError(ErrorInfo info);
    }
}
