// Stand-in for the host application's framework (ivCommands): requests, results, responses and their helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ivCommands.Logic.Utils
{
    /// <summary>Result of a command: its error code and optional notes.</summary>
    public class ivCommandResult<TErr> where TErr : struct
    {
        public ivCommandResult(TErr error)
        {
            Error = error;
        }

        public TErr Error { get; set; }
        public string Notes { get; set; }
    }

    /// <summary>Result of a command that answers a value.</summary>
    public class ivCommandValueResult<TErr, T> : ivCommandResult<TErr> where TErr : struct
    {
        public ivCommandValueResult(TErr error) : base(error)
        {
        }

        public ivCommandValueResult(TErr error, T value) : base(error)
        {
            Value = value;
        }

        public T Value { get; set; }
    }

    /// <summary>A command request: the command id and its parameters already converted to their types.</summary>
    public class ivCommandRequest<TId> where TId : struct
    {
        public TId CommandId { get; set; }
        public object[] InParameters { get; set; }

        public ivCommandRequest()
        {
            InParameters = new object[0];
        }

        /// <summary>Converts each text parameter to the type at the same position; the counts must agree.</summary>
        public void ParseParameters(string[] parameters, List<Type> types)
        {
            if (parameters.Length != types.Count)
            {
                throw new ArgumentException(string.Format("{0} parameters expected, {1} received", types.Count, parameters.Length));
            }
            object[] values = new object[types.Count];
            for (int i = 0; i < types.Count; i++)
            {
                values[i] = ivCommandUtils.ParseValue(parameters[i], types[i]);
            }
            InParameters = values;
        }
    }

    /// <summary>The answer to a request: the return code and the result; ToString() gives the reply text.</summary>
    public class ivCommandResponse<TErr> where TErr : struct
    {
        public ivCommandResponse(ivCommandResult<TErr> result)
        {
            Result = result;
            ReturnCode = result.Error;
        }

        public ivCommandResponse(TErr returnCode)
            : this(new ivCommandResult<TErr>(returnCode))
        {
        }

        public TErr ReturnCode { get; private set; }
        public ivCommandResult<TErr> Result { get; private set; }

        /// <summary>Reply text: the numeric return code, then the value of a value result, fields separated by spaces.</summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder(Convert.ToInt32(ReturnCode).ToString(CultureInfo.InvariantCulture));
            PropertyInfo valueProperty = Result.GetType().GetProperty("Value");
            if (valueProperty != null)
            {
                ivCommandUtils.AppendValue(text, valueProperty.GetValue(Result, null));
            }
            return text.ToString();
        }
    }

    /// <summary>Names the flag (first word) of the text commands a server accepts.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ivCommandFlagAttribute : Attribute
    {
        public ivCommandFlagAttribute(string flag)
        {
            Flag = flag;
        }

        public string Flag { get; private set; }
    }

    /// <summary>Marks a property of a request object with its position among the parameters of the object.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ivRequestObjectPropertyAttribute : Attribute
    {
        public ivRequestObjectPropertyAttribute(int propertyIndex)
        {
            PropertyIndex = propertyIndex;
        }

        public int PropertyIndex { get; private set; }
    }

    public static class ivCommandUtils
    {
        /// <summary>Flag of the server's ivCommandFlag attribute, or null.</summary>
        public static string GetCommandFlag(object server)
        {
            var attribute = (ivCommandFlagAttribute)Attribute.GetCustomAttribute(server.GetType(), typeof(ivCommandFlagAttribute));
            return attribute == null ? null : attribute.Flag;
        }

        /// <summary>A request object is a type with properties marked ivRequestObjectProperty.</summary>
        public static bool IsRequestObject(Type type)
        {
            return type.GetProperties().Any(p => p.IsDefined(typeof(ivRequestObjectPropertyAttribute), true));
        }

        /// <summary>Converts one text parameter to the given type (numbers in invariant culture).</summary>
        public static object ParseValue(string text, Type type)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        internal static void AppendValue(StringBuilder text, object value)
        {
            if (value == null)
            {
                return;
            }
            if (value is string || value.GetType().IsPrimitive || value is Enum || value is decimal)
            {
                text.Append(' ').Append(Convert.ToString(value is Enum ? Convert.ToInt32(value) : value, CultureInfo.InvariantCulture));
            }
            else if (value is IEnumerable)
            {
                foreach (object item in (IEnumerable)value)
                {
                    AppendValue(text, item);
                }
            }
            else
            {
                foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    AppendValue(text, field.GetValue(value));
                }
                foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (property.GetIndexParameters().Length == 0)
                    {
                        AppendValue(text, property.GetValue(value, null));
                    }
                }
            }
        }
    }

    public static class ivCommandExtensions
    {
        /// <summary>Copy of length items from index on.</summary>
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            T[] result = new T[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        /// <summary>True when both values differ by less than epsilon.</summary>
        public static bool EqualsEpsilon(this double value, double other, double epsilon)
        {
            return Math.Abs(value - other) < epsilon;
        }
    }

    /// <summary>Reads the XML documentation of a member; none is shipped with the stand-in, so it finds none.</summary>
    public static class DocsByReflection
    {
        public static System.Xml.XmlElement XMLFromMember(MethodInfo method)
        {
            return null;
        }
    }
}
