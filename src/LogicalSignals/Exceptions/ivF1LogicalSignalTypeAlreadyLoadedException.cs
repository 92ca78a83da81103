/*
 * Thrown when a type instance that is already in the registered list is registered again; it
 * carries that type.
 */
using System;
using ivF1.LogicalSignals.Entities;

namespace ivF1.LogicalSignals.Exceptions
{
    public class ivF1LogicalSignalTypeAlreadyLoadedException : Exception
    {
        public ivF1LogicalSignalType LogicalSignalType { get; set; }

        public ivF1LogicalSignalTypeAlreadyLoadedException(ivF1LogicalSignalType type, string message)
            : base(message)
        {
            LogicalSignalType = type;
        }
    }
}
