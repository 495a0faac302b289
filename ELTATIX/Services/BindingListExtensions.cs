namespace ELTATIX.Services {
    using System.ComponentModel;

    public static class BindingListExtensions
    {
        /// <summary>
        /// Swaps the items at i and j.
        /// </summary>
        public static void Exchange<T>(this BindingList<T> list, int i, int j)
        {
            T item = list[i];
            list[i] = list[j];
            list[j] = item;
        }
    }
}
