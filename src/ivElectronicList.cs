using System.Collections.Generic;

namespace ivF1
{
    /// <summary>
    /// List of F1 electronic resources (modules, settings, time slots, inputs...).
    /// </summary>
    public class ivElectronicList<T> : List<T>
    {
    }
}
