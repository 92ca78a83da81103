// Stand-in for the host application's framework (ivCommands): command server descriptions.
using System.Collections.Generic;

namespace ivCommands.Logic.Documentation
{
    /// <summary>Description of one command of a server.</summary>
    public class ivCommandServerCommandDescription
    {
        public string Name;
        public string Summary;
    }

    /// <summary>Description of a command server: its commands.</summary>
    public class ivCommandServerDescription
    {
        public List<ivCommandServerCommandDescription> Commands = new List<ivCommandServerCommandDescription>();
    }
}
