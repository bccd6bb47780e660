namespace DALRIZO.DataStudio.Utilities.Classes
{
    /// <summary>
    /// A tree node that wraps the item it shows.
    /// </summary>
    public abstract class TreeListItem<T> : TreeListItem
    {
        protected TreeListItem(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }
    }
}
