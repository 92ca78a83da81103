/*
 * Generic check of whether a condition of one specific condition type is currently satisfied.
 */
namespace ivF1.ActiveChannelCondition.Interfaces {

    public interface IivF1ActiveChannelConditionVerifier<ConditionType>
        where ConditionType : IivF1ActiveChannelCondition {

        bool ConditionsIsSatisfied(ConditionType condition);

    }
}
