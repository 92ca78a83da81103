// The plug-in's own command contract (ivF1Commands).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ivCommands.Logic.Utils;
using ivF1Commands.Client;
using ivF1Commands.Entities;

namespace ivF1Commands.Utils
{
    /// <summary>
    /// Reads the description attributes of the command ids: the processor method of an id, the id
    /// of a method and the parameter types a text command must carry.
    /// </summary>
    public static class ivF1CommandUtils
    {
        /// <summary>
        /// The description attribute of the id, or null for an id no method answers. Aliases of a
        /// value share the attribute of the member that carries it.
        /// </summary>
        public static ivF1CommandDescriptionAttribute GetCommandDescriptionAttribute(ivF1CommandId commandId)
        {
            ivF1CommandDescriptionAttribute attribute;
            Descriptions.TryGetValue(commandId, out attribute);
            return attribute;
        }

        /// <summary>
        /// The id whose description names the method. Throws ArgumentException when none does.
        /// </summary>
        public static ivF1CommandId GetCommandId(string methodName)
        {
            foreach (var pair in Descriptions)
            {
                if (pair.Value.MethodName == methodName)
                {
                    return pair.Key;
                }
            }
            throw new ArgumentException(string.Format("No command id for method '{0}'", methodName));
        }

        /// <summary>
        /// The types of the values a text command of this id carries, in order. A request object
        /// stands for its properties, ordered by their PropertyIndex.
        /// </summary>
        public static List<Type> GetMethodParameterTypes(ivF1CommandId commandId)
        {
            var methodInfo = typeof(ivF1CommandClientInterface).GetMethod(GetCommandDescriptionAttribute(commandId).MethodName);
            List<Type> types = new List<Type>();
            foreach (var parameter in methodInfo.GetParameters())
            {
                if (ivCommandUtils.IsRequestObject(parameter.ParameterType))
                {
                    types.AddRange(parameter.ParameterType.GetProperties()
                        .OrderBy(p => ((ivRequestObjectPropertyAttribute)p.GetCustomAttributes(typeof(ivRequestObjectPropertyAttribute), true)[0]).PropertyIndex)
                        .Select(p => p.PropertyType));
                }
                else
                {
                    types.Add(parameter.ParameterType);
                }
            }
            return types;
        }

        /// <summary>
        /// Parses the name of a member of the enumeration T.
        /// </summary>
        public static bool TryParse<T>(string text, out T value) where T : struct
        {
            return Enum.TryParse<T>(text, out value);
        }

        private static Dictionary<ivF1CommandId, ivF1CommandDescriptionAttribute> Descriptions
        {
            get
            {
                if (m_descriptions == null)
                {
                    var descriptions = new Dictionary<ivF1CommandId, ivF1CommandDescriptionAttribute>();
                    foreach (FieldInfo enum_field in typeof(ivF1CommandId).GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        var attribute = (ivF1CommandDescriptionAttribute)Attribute.GetCustomAttribute(enum_field, typeof(ivF1CommandDescriptionAttribute));
                        if (attribute != null)
                        {
                            descriptions[(ivF1CommandId)enum_field.GetValue(null)] = attribute;
                        }
                    }
                    m_descriptions = descriptions;
                }
                return m_descriptions;
            }
        }

        private static Dictionary<ivF1CommandId, ivF1CommandDescriptionAttribute> m_descriptions;
    }
}
