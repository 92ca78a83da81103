// The plug-in's own command contract (ivF1Commands).
using System;

namespace ivF1Commands.Entities
{
    /// <summary>How a command is routed to its processor.</summary>
    public enum ivF1CommandType
    {
        /// <summary>Handled by the general processor.</summary>
        GeneralCommand,
        /// <summary>Routed by the receiver module of the physical channel in the first argument.</summary>
        RXCommand,
        /// <summary>Routed by the transmitter module of the physical channel in the first argument.</summary>
        TXCommand,
        /// <summary>Routed by the module whose MAC is the first argument.</summary>
        ModuleCommand,
    }

    /// <summary>Names the processor method of a command id and its routing.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ivF1CommandDescriptionAttribute : Attribute
    {
        public ivF1CommandDescriptionAttribute(string methodName, ivF1CommandType type)
        {
            MethodName = methodName;
            Type = type;
        }

        public string MethodName { get; private set; }
        public ivF1CommandType Type { get; private set; }
    }
}
