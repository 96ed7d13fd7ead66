// Stand-in for DevExpress WinForms: names the static method registering a custom editor.
using System;

namespace DevExpress.XtraEditors.Registrator
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registrationMethodName) { RegistrationMethodName = registrationMethodName; }

        internal string RegistrationMethodName { get; private set; }
    }
}
