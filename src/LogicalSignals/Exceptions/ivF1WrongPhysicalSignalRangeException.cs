/*
 * Thrown when a range is built with its first index above its last.
 */
using System;

namespace ivF1.LogicalSignals.Exceptions
{
    public class ivF1WrongPhysicalSignalRangeException : Exception
    {
        public ivF1WrongPhysicalSignalRangeException(string message) : base(message)
        {
        }
    }
}
