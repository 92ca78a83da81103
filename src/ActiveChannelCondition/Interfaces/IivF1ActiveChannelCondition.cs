/*
 * Contract for a named, serializable condition that can test whether it is disjoint from another.
 */
using mutKernel;

namespace ivF1.ActiveChannelCondition.Interfaces {

    public interface IivF1ActiveChannelCondition : mutISerializable {

        string Name { get; }

        bool IsDisjoint(IivF1ActiveChannelCondition condition);

    }
}
