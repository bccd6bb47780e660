/*
 * Mirrors two observable collections into each other. Source items are paired with target items
 * built by a factory, and adds, moves, removes, replaces and resets on either side are replayed on
 * the other at the same indices, so both collections must keep the same length and order. The
 * pairing lives in two dictionaries that are kept in step. Each replay raises a change event back
 * on the side it came from. Those echoes are absorbed because pairs are registered or dropped
 * before the replayed collection call. Target adds reach the source only when a source factory is
 * supplied.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace DALRIZO.DataStudio.Utilities.Classes
{
    public class ObservableCollectionSyncer<TTarget, TSource>
        where TSource : class
        where TTarget : class
    {
        private readonly ObservableCollection<TSource> m_SourceCollection;

        private readonly ObservableCollection<TTarget> m_TargetCollection;
        private readonly Func<TSource, TTarget> m_ViewModelFactory;
        private readonly Func<TTarget, TSource> m_ModelFactory;

        /// <summary>
        /// Keys use the items' own Equals and GetHashCode. The two Create and two Remove helpers
        /// change both maps together, so a pair is in both maps or in neither.
        /// </summary>
        private readonly IDictionary<TTarget, TSource> targetToSourceDict = new Dictionary<TTarget, TSource>();

        private readonly IDictionary<TSource, TTarget> sourceToTargetDict = new Dictionary<TSource, TTarget>();

        public ObservableCollectionSyncer(ObservableCollection<TSource> source, ObservableCollection<TTarget> target,
            Func<TSource, TTarget> targetFactroy, Func<TTarget, TSource> sourceFactory = null)
        {
            // The target is cleared before the handlers are attached, so this clear is not
            // replayed onto the source.
            target.Clear();
            m_SourceCollection = source;
            m_TargetCollection = target;
            m_ViewModelFactory = targetFactroy;
            m_ModelFactory = sourceFactory;


            // Add source items to viewmodel
            foreach (var o in m_SourceCollection)
            {
                // If two source items are equal by Equals, the second Dictionary.Add throws
                // ArgumentException, so the source must hold distinct items.
                m_TargetCollection.Add(CreateTarge(o));
            }
            // Listen on collection changes
            m_TargetCollection.CollectionChanged += OnTargetCollectionChanged;
            m_SourceCollection.CollectionChanged += OnSourceCollectionChanged;
        }

        private bool CanCreateModel()
        {
            return m_ModelFactory != null;
        }

        private bool CanCreateViewModel()
        {
            return m_ViewModelFactory != null;
        }

        private TSource CreateSource(TTarget viewModel)
        {
            var model = m_ModelFactory(viewModel);
            // The pair is registered before the caller inserts the model. The source Add echo then
            // finds the model in sourceToTargetDict and skips it instead of building a second
            // target.
            sourceToTargetDict.Add(model, viewModel);
            targetToSourceDict.Add(viewModel, model); 
            return model;
        }

        private TTarget CreateTarge(TSource model)
        {
            var viewModel = m_ViewModelFactory(model);
            targetToSourceDict.Add(viewModel, model);
            sourceToTargetDict.Add(model, viewModel); 
            return viewModel;
        }

        private TTarget RemoveTarget(TSource model)
        {
            // The indexer throws KeyNotFoundException for an unpaired model, which is why both
            // Remove overloads check ContainsKey first.
            var viewModel = sourceToTargetDict[model];
            sourceToTargetDict.Remove(model);
            targetToSourceDict.Remove(viewModel);
            return viewModel;
        }

        private TSource RemoveSource(TTarget viewModel)
        {
            var source = targetToSourceDict[viewModel];
            targetToSourceDict.Remove(viewModel);
            sourceToTargetDict.Remove(source);
            return source;
        }

        private void OnTargetCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add: // Insert new item to source collection
                    if (CanCreateModel())
                    {
                        // Each new item lands at the matching source index: two items added at
                        // NewStartingIndex 3 become sources at indices 3 and 4.
                        for (var i = 0; i < e.NewItems.Count; i++)
                        {
                            var viewModel = e.NewItems[i] as TTarget;
                            // Items not of type TTarget are skipped, and so are items already
                            // paired, which is how the echo of a source add is ignored.
                            if (viewModel != null && !targetToSourceDict.ContainsKey(viewModel))
                            {
                                m_SourceCollection.Insert(e.NewStartingIndex + i, CreateSource(viewModel));
                            }
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Move: // Move item in source collection
                    if (e.OldItems.Count == 1)
                    {
                        // For example, moving a target from 0 to 2 moves its source from 0 to 2.
                        // The source's echo then finds target[2] already paired with it and skips,
                        // which ends the round trip. An unpaired item is moved anyway.
                        if (!(targetToSourceDict.TryGetValue((TTarget)e.OldItems[0], out var pairedSource)
                              && Equals(m_SourceCollection[e.NewStartingIndex], pairedSource)))
                        {
                            m_SourceCollection.Move(e.OldStartingIndex, e.NewStartingIndex);
                        }
                    }
                    else
                    {
                        var items = m_TargetCollection.Skip(e.OldStartingIndex).Take(e.OldItems.Count).ToList();
                        for (var i = 0; i < e.OldItems.Count; i++)
                        {
                            m_SourceCollection.RemoveAt(e.OldStartingIndex);
                        }
                        for (int i = 0; i < items.Count; i++)
                        {
                            m_SourceCollection.Insert(e.NewStartingIndex + i, targetToSourceDict[items[i]]);
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Remove: // Remove item from source collection
                    Remove(e.OldItems.Cast<TTarget>());
                    break;

                case NotifyCollectionChangedAction.Replace: // Replace existing item with another one
                    // Replace drops the old pair and its source, then runs Add for the new item.
                    // Without a source factory the Add part does nothing, so the new target stays
                    // unpaired and the source ends up one item shorter.
                    Remove(e.OldItems.Cast<TTarget>());
                    goto case NotifyCollectionChangedAction.Add;

                case NotifyCollectionChangedAction.Reset: // The collection is clear
                    // On reset the pairing maps and the source are cleared.
                    targetToSourceDict.Clear();
                    sourceToTargetDict.Clear();
                    // Clear on ObservableCollection raises Reset even when the collection is
                    // empty. Without this check, each side's Reset would keep clearing the other;
                    // with it, the echo stops at the empty collection.
                    if (m_SourceCollection.Count > 0)
                    {
                        m_SourceCollection.Clear();
                    }
                    break;
            }
        }

        private void Remove(IEnumerable<TTarget> oldItems)
        {
            foreach (var viewModel in oldItems)
            {
                if (targetToSourceDict.ContainsKey(viewModel))
                {
                    // Both maps are emptied before the source removal, so the source Remove echo
                    // no longer finds the model and does nothing.
                    var model = RemoveSource(viewModel);
                    m_SourceCollection.Remove(model);
                }
            }
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add: // Insert new item to view collection
                    if (CanCreateViewModel())
                    {
                        for (var i = 0; i < e.NewItems.Count; i++)
                        {
                            var model = e.NewItems[i] as TSource;
                            // Mirrors the target-side Add, but guarded by the view model factory
                            // instead of the source factory.
                            if (model != null && !sourceToTargetDict.ContainsKey(model))
                            {
                                m_TargetCollection.Insert(e.NewStartingIndex + i, CreateTarge((TSource)e.NewItems[i]));
                            }
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Move: // Move item in view collection
                    if (e.OldItems.Count == 1)
                    {
                        if (!(sourceToTargetDict.TryGetValue((TSource)e.OldItems[0], out var pairedTarget)
                              && Equals(m_TargetCollection[e.NewStartingIndex], pairedTarget)))
                        {
                            m_TargetCollection.Move(e.OldStartingIndex, e.NewStartingIndex);
                        }
                    }
                    else
                    {

                        var items = m_SourceCollection.Skip(e.OldStartingIndex).Take(e.OldItems.Count).ToList();
                        for (var i = 0; i < e.OldItems.Count; i++)
                        {
                            m_TargetCollection.RemoveAt(e.OldStartingIndex);
                        }
                        for (int i = 0; i < items.Count; i++)
                        {
                            m_TargetCollection.Insert(e.NewStartingIndex + i, sourceToTargetDict[items[i]]);
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Remove: // Remove item from view collection
                    Remove(e.OldItems.Cast<TSource>());
                    break;

                case NotifyCollectionChangedAction.Replace: // Replace existing item with another one
                    Remove(e.OldItems.Cast<TSource>());
                    goto case NotifyCollectionChangedAction.Add;

                case NotifyCollectionChangedAction.Reset: // The collection is clear
                    targetToSourceDict.Clear();
                    sourceToTargetDict.Clear();
                    // Stops the echo in the same way as the target-side Reset.
                    if (m_TargetCollection.Count > 0)
                    {
                        m_TargetCollection.Clear();
                    }
                    break;
            }
        }

        private void Remove(IEnumerable<TSource> enumerable)
        {
            foreach (var model in enumerable)
            {
                if (sourceToTargetDict.ContainsKey(model))
                {
                    var viewModel = RemoveTarget(model);
                    // Collection.Remove takes out the first item equal to the paired target.
                    m_TargetCollection.Remove(viewModel);
                }
            }
        }

    }
}
