/*
 * Exception carrying a Name string, which the constructor sets and a public property exposes.
 */
using System;

namespace ivF1.Settings__Time_Slots.Exceptions
{
    public class ivF1ConditionAssociatedException : Exception
    {
        public string Name
        {
            get;
            set;
        } 

        public ivF1ConditionAssociatedException(string name)
        {
            Name = name;
        }
    }
}
