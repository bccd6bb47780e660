/*
 * Turns an observable collection's CollectionChanged event into an Rx observable, so that changes
 * can be filtered, throttled or combined with LINQ operators.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;


namespace DALRIZO.DataStudio.Utilities.Extensions
{
    public static class ObservableCollectionExtentions
    {
        /// <summary> 
        /// Treat ObservableCollection's individual CollectionChanged events as an IObservable stream. 
        /// </summary> 
        public static IObservable<EventPattern<NotifyCollectionChangedEventArgs>> FromCollectionChangedEvent<T>(this ObservableCollection<T> observableCollection)
        {
            // The handler is attached when the observable is subscribed to and detached when that
            // subscription is disposed.
            return Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>((h) => observableCollection.CollectionChanged += h, (h) => observableCollection.CollectionChanged -= h);
        }

    }
}
