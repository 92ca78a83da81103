/*
 * Generic holder for a command value's minimum, maximum and step.
 */
namespace ivF1.CommandDescription
{
    public class ivF1CommandRange<T>
    {
        #region Fields
        public T Minimum;

        public T Maximum;

        public T Step;
        #endregion
    }
}
