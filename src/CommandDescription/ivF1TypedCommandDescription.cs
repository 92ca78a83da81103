/*
 * Extends the command description with its value type T, reported at runtime through Type, and a
 * range of T that the constructor leaves null.
 */
using System;

namespace ivF1.CommandDescription
{
    public class ivF1TypedCommandDescription<T> : ivF1CommandDescription
    {
        #region Properties
        public Type Type
        {
            get { return typeof(T); }
        }
        #endregion

        #region Fields
        public ivF1CommandRange<T> Range;
        #endregion

        #region Constructors
        public ivF1TypedCommandDescription(int commandId, bool isAvailable) : base(commandId, isAvailable)
        {}
        #endregion
    }
}
