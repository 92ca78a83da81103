/*
 * Thrown when a logical signal is added under a name already in use; it carries that signal.
 */
using System;
using ivF1.LogicalSignals.Entities;

namespace ivF1.LogicalSignals.Exceptions
{
    public class ivF1LogicalSignalNameException : Exception
    {
        public ivF1LogicalSignal LogicalSignal { get; set; }

        public ivF1LogicalSignalNameException(ivF1LogicalSignal signal, string message)
            : base(message)
        {
            LogicalSignal = signal;
        }
    }
}
