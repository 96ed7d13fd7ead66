/*
 * Translates validation results into DevExpress presentation types: a severity becomes an
 * ErrorType for error-provider icons, and an error source's last validation result becomes a
 * navigation bar notification holding two counts.
 */
namespace Garvanex.Infrastructure.Bindings
{
    using System.Collections.Generic;
    using DevExpress.XtraEditors.DXErrorProvider;
    using Validation;
    using Garvanex.Controls.NavBar;

    public static class DxValidationExtensions
    {
        public static ErrorType ToErrorType(this ValidationSeverity severity)
        {
            switch (severity)
            {
                case ValidationSeverity.Critical:
                    return ErrorType.Critical;
                case ValidationSeverity.Warning:
                    return ErrorType.Warning;
                case ValidationSeverity.Error:
                    // Error maps to ErrorType.Default and Information to User1; any value not
                    // listed falls back to ErrorType.Information.
                    return ErrorType.Default;
                case ValidationSeverity.Information:
                    return ErrorType.User1;
                default:
                    return ErrorType.Information;
            }
        }

        public static Notification ToNavBarItemNotification(this IErrorSource errorSource)
        {
            if (errorSource?.LastValidationResult == null)
                return null;

            Dictionary<ValidationSeverity, int> errorCounts = errorSource.LastValidationResult.GetErrorCounts();
            if (errorCounts != null)
            {
                int criticalCount;
                // TryGetValue leaves the count at 0 when a severity is missing from the
                // dictionary.
                errorCounts.TryGetValue(ValidationSeverity.Critical, out criticalCount);
                int errorCount;
                errorCounts.TryGetValue(ValidationSeverity.Error, out errorCount);
                criticalCount += errorCount;
                int warningCount;
                errorCounts.TryGetValue(ValidationSeverity.Warning, out warningCount);
                int informationCount;
                errorCounts.TryGetValue(ValidationSeverity.Information, out informationCount);
                warningCount += informationCount;

                // Critical and Error counts share CriticalText, and Warning and Information counts
                // share WarningText; a zero total leaves that text null. Example: 2 critical, 1
                // error, 0 warnings and 3 informations give CriticalText "3" and WarningText "3".
                return new Notification
                {
                    CriticalText = criticalCount == 0 ? null : criticalCount.ToString(),
                    WarningText = warningCount == 0 ? null : warningCount.ToString()
                };
            }

            return null;
        }
    }
}
