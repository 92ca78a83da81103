// The plug-in's own command contract (ivF1Commands).
using ivCommands.Logic.Utils;

namespace ivF1Commands.Entities
{
    /// <summary>A channel index given to a command.</summary>
    public class ivF1RequestObjectChannel
    {
        public ivF1RequestObjectChannel()
        {
        }

        public ivF1RequestObjectChannel(int value)
        {
            Value = value;
        }

        [ivRequestObjectProperty(0)]
        public int Value { get; set; }

        public static implicit operator ivF1RequestObjectChannel(int value)
        {
            return new ivF1RequestObjectChannel(value);
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }

    /// <summary>A shot index given to a command.</summary>
    public class ivF1RequestObjectShot
    {
        public ivF1RequestObjectShot()
        {
        }

        public ivF1RequestObjectShot(int value)
        {
            Value = value;
        }

        [ivRequestObjectProperty(0)]
        public int Value { get; set; }

        public static implicit operator ivF1RequestObjectShot(int value)
        {
            return new ivF1RequestObjectShot(value);
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }

    /// <summary>A measure cursor (1 or 2) of one shot of a physical channel.</summary>
    public class ivF1RequestObjectCursor
    {
        [ivRequestObjectProperty(0)]
        public int Channel { get; set; }

        [ivRequestObjectProperty(1)]
        public int Shot { get; set; }

        [ivRequestObjectProperty(2)]
        public int Cursor { get; set; }
    }
}
