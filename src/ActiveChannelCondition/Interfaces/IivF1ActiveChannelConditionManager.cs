/*
 * Contract for a serializable collection of active channel conditions: add, remove, clear, look up
 * by name or list them, with events for additions and removals.
 */
using mutKernel;
using System.Collections.Generic;

namespace ivF1.ActiveChannelCondition.Interfaces {

    /// <summary>
    /// Handler signature shared by ConditionAdded and ConditionRemoved; it receives the condition
    /// concerned.
    /// </summary>
    public delegate void ivF1ActiveChannelConditionDelegate(
        IivF1ActiveChannelCondition condtion);

    public interface IivF1ActiveChannelConditionManager : mutISerializable {

        void AddCondition(IivF1ActiveChannelCondition condition);

        void RemoveCondition(IivF1ActiveChannelCondition condition);

        void RemoveAllConditions();

        IivF1ActiveChannelCondition GetConditionByName(string name);

        List<IivF1ActiveChannelCondition> GetConditions();

        event ivF1ActiveChannelConditionDelegate ConditionAdded;

        event ivF1ActiveChannelConditionDelegate ConditionRemoved;

    }
}
