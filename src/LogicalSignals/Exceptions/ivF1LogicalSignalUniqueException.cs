/*
 * Thrown when a second signal of a unique type is added; it carries the new signal.
 */
using System;
using ivF1.LogicalSignals.Entities;

namespace ivF1.LogicalSignals.Exceptions
{
    public class ivF1LogicalSignalUniqueException : Exception
    {
        public ivF1LogicalSignal LogicalSignal { get; set; }

        public ivF1LogicalSignalUniqueException(ivF1LogicalSignal signal, string message)
            : base(message)
        {
            LogicalSignal = signal;
        }
    }
}
