/*
 * Keeps a collection of view models in step with an observable collection of models. The
 * constructor builds one view model per current source item. It then subscribes to the source's
 * CollectionChanged event, so each later add, move, remove, replace or reset is replayed on this
 * collection. The replay works by index, so the two lists stay aligned only while their orders
 * match.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace DALRIZO.DataStudio.Utilities.Classes
{
    public class ObservableViewModelCollection<TViewModel, TModel> : ObservableCollection<TViewModel>
        where TViewModel : class
    {
        readonly ObservableCollection<TModel> m_Source;
        readonly Func<TModel, TViewModel> m_ViewModelFactory;

        /// <summary>
        /// The base collection is filled from the source before the handler is attached, so items
        /// present at construction are not seen again as Add events.
        /// </summary>
        public ObservableViewModelCollection(ObservableCollection<TModel> source, Func<TModel, TViewModel> viewModelFactory)
            : base(source.Select(viewModelFactory))
        {
            m_Source = source;
            m_ViewModelFactory = viewModelFactory;
            m_Source.CollectionChanged += OnSourceCollectionChanged;
        }

        /// <summary>
        /// The constructor calls the factory directly through Select, so an override of this hook
        /// affects only items added after construction.
        /// </summary>
        protected virtual TViewModel CreateViewModel(TModel model)
        {
            return m_ViewModelFactory(model);
        }

        void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    for (var i = 0; i < e.NewItems.Count; ++i)
                    {
                        // Each new view model goes at the source index plus its offset in the
                        // batch; NewStartingIndex 3 with two new items inserts at 3 and then 4.
                        Insert(e.NewStartingIndex + i, CreateViewModel((TModel)e.NewItems[i]));
                    }

                    break;

                case NotifyCollectionChangedAction.Move:
                    if (e.OldItems.Count == 1)
                    {
                        Move(e.OldStartingIndex, e.NewStartingIndex);
                    }
                    else
                    {
                        // The moved view models are copied out before removal so the same
                        // instances can be re-inserted from NewStartingIndex onward.
                        var items = this.Skip(e.OldStartingIndex).Take(e.OldItems.Count).ToList();

                        for (var i = 0; i < e.OldItems.Count; ++i)
                        {
                            // Removing at the same index repeatedly works because each removal
                            // shifts the following items down by one.
                            RemoveAt(e.OldStartingIndex);
                        }

                        for (var i = 0; i < items.Count; ++i)
                        {
                            Insert(e.NewStartingIndex + i, items[i]);
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    for (var i = 0; i < e.OldItems.Count; ++i)
                    {
                        RemoveAt(e.OldStartingIndex);
                    }

                    break;

                case NotifyCollectionChangedAction.Replace:
                    for (var i = 0; i < e.OldItems.Count; ++i)
                    {
                        // The old view models are dropped first; the Add branch then creates view
                        // models for NewItems at NewStartingIndex.
                        RemoveAt(e.OldStartingIndex);
                    }

                    goto case NotifyCollectionChangedAction.Add;

                case NotifyCollectionChangedAction.Reset:
                    // Reset only empties this collection; nothing is rebuilt from the source here.
                    Clear();

                    break;
            }
        }
    }
}
