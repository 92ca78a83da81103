/*
 * Contract for a serializable registry of logical signal types and logical signal instances. It
 * raises events when signals are added or removed and can refresh their status. It can clear the
 * signals alone, or the signals together with their registered types.
 */
using mutKernel;
using System.Collections.Generic;
using ivF1.LogicalSignals.Entities;

namespace ivF1.LogicalSignals.Interfaces {

    /// <summary>
    /// Signature of LogicalSignalAdded and LogicalSignalRemoved handlers, which receive the
    /// affected signal.
    /// </summary>
    public delegate void ivF1LogicalSignalDelegate(ivF1LogicalSignal signal);

    public interface IivF1LogicalSignalManager : mutISerializable {

        void RegisterLogicalSignalType(ivF1LogicalSignalType type);

        event ivF1LogicalSignalDelegate LogicalSignalAdded;

        event ivF1LogicalSignalDelegate LogicalSignalRemoved;

        void AddLogicalSignal(ivF1LogicalSignal logicalSignal);

        void RemoveLogicalSignal(ivF1LogicalSignal logicalSignal);

        IList<ivF1LogicalSignalType> GetRegisteredTypes();

        IList<ivF1LogicalSignal> GetLogicalSignals();

        void RefreshStatus();

        void ClearSignalsAndTypes();

        void RemoveAllLogicalSignals();

    }
}
