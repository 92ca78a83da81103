/*
 * Contract that holds the master and slave machine tool selections as read-write properties.
 */
namespace ivF1.MachineTool.Interfaces {

    /// <summary>
    /// Callback signature that carries both tool values at once, in the same roles as MasterTool
    /// and SlaveTool.
    /// </summary>
    public delegate void ivF1CurrentToolDelegate(
                        F1Enums.F1_MACHINE_TOOL_ENUM masterTool,
                        F1Enums.F1_MACHINE_TOOL_ENUM slaveTool);

    public interface IivF1CurrentToolManager {

        F1Enums.F1_MACHINE_TOOL_ENUM MasterTool { get; set; }

        F1Enums.F1_MACHINE_TOOL_ENUM SlaveTool { get; set; }

    }
}
