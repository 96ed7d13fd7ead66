/*
 * Marks a property for PropertyChangedNotifierEx to report. With AlwaysNotify true, it is reported
 * on every NotifyProperties call, not only after its value changes.
 */
using System;

namespace Garvanex.Infrastructure.Bindings
{
    [AttributeUsage(AttributeTargets.Property)]
    public class NotifyPropertyChangedAttribute : Attribute
    {
        private readonly bool _alwaysNotify;
        public NotifyPropertyChangedAttribute(bool alwaysNotify=false)
        {
            _alwaysNotify = alwaysNotify;
        }

        public bool AlwaysNotify
        {
            get { return _alwaysNotify; }
        }
    }
}
