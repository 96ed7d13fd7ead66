/*
 * Holds one DateTime and exposes it whole, as a date part and as a time part, so separate editors
 * can change either part of the same field.
 */
namespace Garvanex.Infrastructure.Bindings
{
    using System;
    using Utililities;

    public class DateTimeProperty : ChangeableViewModel
    {
        [TrackChanges]
        private DateTime _dateTime;

        [NotifyPropertyChanged(false)]
        public DateTime Date
        {
            get { return _dateTime.Date; }
            set
            {
                if (_dateTime.Date == value.Date)
                    return;

                // Keeps the current hour, minute and second; the rebuilt value has no milliseconds
                // and an unspecified Kind.
                SetField2(ref _dateTime,
                    new DateTime(value.Year, value.Month, value.Day, _dateTime.Hour,
                        _dateTime.Minute, _dateTime.Second));
            }
        }

        [NotifyPropertyChanged(false)]
        public DateTime Time
        {
            get { return _dateTime; }
            set
            {
                if (_dateTime.TimeOfDay == value.TimeOfDay)
                    return;

                // Example: current 14:30:15.500 and new time 09:00:00 give 09:00:00 on the same
                // day, with the milliseconds dropped.
                SetField2(ref _dateTime,
                    new DateTime(_dateTime.Year, _dateTime.Month, _dateTime.Day, value.Hour,
                        value.Minute, value.Second));
            }
        }

        [NotifyPropertyChanged(false)]
        public DateTime Value
        {
            get { return _dateTime; }
            set { SetField2(ref _dateTime, value); }
        }
    }
}
