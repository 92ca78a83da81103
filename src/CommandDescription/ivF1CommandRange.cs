namespace ivF1.CommandDescription
{
    public class ivF1CommandRange<T>
    {
        #region Fields
        /// <summary>
        /// Minimum is readonly with no constructor, so it always holds default(T), while Maximum
        /// and Step can be set.
        /// </summary>
        public readonly T Minimum;

        public T Maximum;

        public T Step;
        #endregion
    }
}
