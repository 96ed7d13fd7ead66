// Stand-in for DevExpress WinForms: an error text and its severity.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class ErrorInfo
    {
        public ErrorInfo() { }

        public ErrorInfo(string errorText, ErrorType errorType)
        {
            ErrorText = errorText;
            ErrorType = errorType;
        }

        public string ErrorText { get; set; }
        public ErrorType ErrorType { get; set; }
    }
}
