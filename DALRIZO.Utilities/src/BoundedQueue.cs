using System.Collections.Generic;

namespace DALRIZO.Utilities
{
    /// <summary>
    /// A bounded queue is a queue that has a specified fixed upper bound as to how many items it can contain.
    /// </summary>
    /// <typeparam name="T">Type of item stored in the queue.</typeparam>
    public class BoundedQueue<T> : Queue<T>
    {
        #region [ Properties ]

        /// <summary>
        /// Gets or sets the max capacity.
        /// </summary>
        /// <value>The max capacity.</value>
        public int MaxCapacity
        {
            get;
            set;
        }

        #endregion [ Properties ]

        #region [ Constructor ]

        /// <summary>
        /// Initializes a new instance of the <see cref="BoundedQueue&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="maxCapacity">The max capacity.</param>
        public BoundedQueue(int maxCapacity)
        {
            // MaxCapacity must be at least 1. With 0 or less, the loop in Enqueue empties the
            // queue and Dequeue then throws.
            MaxCapacity = maxCapacity;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoundedQueue&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="sizeInit">Specifies the initial size of the queue.</param>
        /// <param name="maxCapacity">The max capacity.</param>
        public BoundedQueue(int sizeInit, int maxCapacity)
            : base(sizeInit)
        {
            MaxCapacity = maxCapacity;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoundedQueue&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="maxCapacity">The max capacity.</param>
        public BoundedQueue(IEnumerable<T> collection, int maxCapacity)
            : base(collection)
        {
            // The collection is not trimmed, so the queue can start above MaxCapacity until the
            // next Enqueue.
            MaxCapacity = maxCapacity;
        }

        #endregion [ Constructor ]

        #region [ Methods ]

        /// <summary>
        /// Add an item to the queue and remove an item if there is not enough space.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>Number of item automatically dequeued.</returns>
        public int Enqueue(T data)
        {
            int removedItems = 0;

            if (Count >= MaxCapacity)
            {
                // Oldest items are removed until there is room. For example, with 5 items and
                // MaxCapacity 3, three are dequeued and 3 is returned.
                while (Count >= MaxCapacity)
                {
                    Dequeue();
                    removedItems++;
                }
            }

            base.Enqueue(data);
            return removedItems;
        }

        #endregion [ Methods ]
    }
}
