/*
 * An observable collection that delivers each change notification on the thread its subscriber
 * needs. A handler whose target is a DispatcherObject owned by another thread runs through that
 * object's dispatcher at DataBind priority. Any other handler, including a static one with no
 * target, is called directly on the raising thread. The event is overridden so that
 * OnCollectionChanged can walk its own invocation list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Threading;



namespace DALRIZO.DataStudio.Utilities.Classes
{
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        // Use of CollectionChanged
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        public ObservableCollectionEx()
            : base()
        { }
        protected ObservableCollectionEx(List<T> list)
            : base(list)
        { }
        protected ObservableCollectionEx(IEnumerable<T> collection)
            : base(collection)
        { }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The base reentrancy block is held while every handler runs and is released when the
            // returned object is disposed.
            using (BlockReentrancy())
            {
                var eventHandler = this.CollectionChanged;
                if (eventHandler == null)
                    return;

                var delegates = eventHandler.GetInvocationList();
                // Walk thru invocation list
                foreach (NotifyCollectionChangedEventHandler handler in delegates)
                {
                    var dispatcherObject = handler.Target as DispatcherObject;
                    // If the subscriber is a DispatcherObject and different thread
                    if (dispatcherObject != null && dispatcherObject.CheckAccess() == false)
                    {
                        // Invoke handler in the target dispatcher's thread
                        dispatcherObject.Dispatcher.Invoke(DispatcherPriority.DataBind, handler, this, e);
                    }
                    else // Execute handler as is
                        handler(this, e);
                }
            }
        }
    }
}
