/*
 * Represents an inclusive range of comparable values, with a factory that orders its two
 * arguments.
 */
using System;

namespace Garvanex.Views.PropertiesView
{
    public class Range<T> where T: IComparable<T>
    {
        public T Max { get; set; }
        public T Min { get; set; }

        public bool Contains(T value)
        {
            return Min.CompareTo(value) <= 0 && Max.CompareTo(value) >= 0;
        }

        public static Range<T> FromValues(T value1, T value2)
        {
            // Example: FromValues(5, 1) gives Min 1 and Max 5, and Contains(5) then returns true
            // because both ends are inclusive.
            return value2.CompareTo(value1) < 0
                ? new Range<T> { Min = value2, Max = value1 }
                : new Range<T> { Min = value1, Max = value2 };
        }
    }
}
