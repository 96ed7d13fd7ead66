using System;

namespace Garvanex.Infrastructure.Exceptions
{
    /// <summary>
    /// An error whose message is meant for the user; dialogs show it as a plain error box
    /// without technical details.
    /// </summary>
    public class GarvanexException : Exception
    {
        public GarvanexException(string message)
            : base(message)
        {
        }
    }
}
