/*
 * Builds a suggested condition name from the indices of the master and slave tools.
 */
using ivF1.ActiveChannelCondition.Entities;

namespace ivF1.MachineTool.Implementations
{
    public static class ivF1MachineToolActiveChannelConditionNameSuggester
    {

        public static string SuggestName(F1Enums.F1_MACHINE_TOOL_ENUM masterTool, F1Enums.F1_MACHINE_TOOL_ENUM slaveTool)
        {
            string name = "Master:" + ivF1MachineToolUtils.GetIndex(masterTool);
            // Pads to eleven characters so the slave part starts at a fixed column. A longer
            // master part is left as is.
            name = name.PadRight(11);
            name += "Slave:" + ivF1MachineToolUtils.GetIndex(slaveTool);
            return name;
        }
    }
}
