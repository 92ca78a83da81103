/*
 * Thrown when a signal's range is too wide for its type, overlaps another range or exceeds the
 * inputs; it carries that range.
 */
using System;
using ivF1.LogicalSignals.Entities;

namespace ivF1.LogicalSignals.Exceptions
{
    public class ivF1LogicalSignalRangeException : Exception
    {
        public ivF1PhysicalSignalRange Range { get; set; }

        public ivF1LogicalSignalRangeException(ivF1PhysicalSignalRange range, string message)
            : base(message)
        {
            Range = range;
        }
    }
}
