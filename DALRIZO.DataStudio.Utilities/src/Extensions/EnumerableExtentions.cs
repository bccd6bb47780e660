/*
 * LINQ-style helpers for sequences. They merge comma-separated tag ids into a concurrent cache,
 * chunk sequences by size, by predicate or by changing key, and pick the item with the lowest or
 * highest score. They also test emptiness or overlap and collapse sorted indices into contiguous
 * ranges. The predicate Split overloads and SplitIntoKeyedSegments are iterators, so they run only
 * as they are enumerated, while GetContinuousSegments builds its list eagerly.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace DALRIZO.DataStudio.Utilities.Extensions
{
    public static class EnumerableExtentions
    {
        public static void AddOrUpdateTagCache(this ConcurrentDictionary<long, IList<long>> dictionary, long id, string tagIds)
        {
            // Every comma-separated part must parse as a long, or Convert.ToInt64 throws; a new
            // key stores the parsed list as is, duplicates included.
            var ids = tagIds.Split(',').Select(s => Convert.ToInt64(s)).ToList();
            // For an existing id, the existing list is extended in place with only the ids it
            // lacks; merging "5,7" into [3,5] yields [3,5,7].
            dictionary.AddOrUpdate(id, key => ids, (key, tags) =>
                                                          {
                                                              foreach (var tag in ids.Where(i => !tags.Contains(i))) tags.Add(tag);
                                                              return tags;
                                                          });
        }

        public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> values, int chunckSize)
        {
            if (values == null) throw new ArgumentNullException("values");
            if (chunckSize < 1) throw new ArgumentOutOfRangeException("chunckSize");


            // Integer division assigns chunk numbers; with size 2, indices 0 to 4 map to
            // 0,0,1,1,2, giving [a,b],[c,d],[e].
            return values
                .Select((value, index) => new { Index = index, Value = value })
                .GroupBy(x => x.Index / chunckSize)
                .Select(g => g.Select(x => x.Value));
        }

        public static IList<IList<T>> SplitToLists<T>(this IEnumerable<T> values, int chunckSize)
        {
            // Materialises each chunk and the outer list, so the source is enumerated only once.
            return values.Split(chunckSize).Select(e => (IList<T>) e.ToList()).ToList();
        }

        /// <summary>
        /// Yields each run of consecutive items accepted by the predicate; rejected items act as
        /// separators and are dropped, and empty runs are never yielded. With "is even",
        /// 2,4,1,6,3,5,8 gives [2,4],[6],[8]; the index counts every source item.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> source, Func<T, int, bool> includeItemFunc)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (includeItemFunc == null) throw new ArgumentNullException("includeItemFunc");

            var index = 0;
            var chunk = new List<T>();

            foreach (var item in source)
            {
                if (includeItemFunc(item, index++))
                {
                    chunk.Add(item);
                }
                else if (chunk.Any())
                {
                    yield return chunk;
                    // A new list is started rather than clearing the old one, because the yielded
                    // chunk now belongs to the caller.
                    chunk = new List<T>();
                }
            }

            if (chunk.Any()) yield return chunk;
        }

        /// <summary>
        /// Groups consecutive items with equal keys into keyed segments, optionally placing a
        /// connector between neighbouring segments. The connector is keyed "old,new" and holds the
        /// last item of one segment and the first of the next. Keys A,A,B yield (A,[a1,a2]),
        /// ("A,B",[a2,b1]), (B,[b1]).
        /// </summary>
        public static IEnumerable<KeyValuePair<string, IEnumerable<TValue>>> SplitIntoKeyedSegments<TValue>(this IEnumerable<TValue> source, Func<TValue, string> getKey, string separator = ",", bool includeConnectorSegments = true)
        {
            var lastKey = string.Empty;
            var isStart = true;
            var chunk = new List<TValue>();
            foreach (var item in source)
            {
                var key = getKey(item);
                // isStart lets the first item open the first chunk whatever its key.
                if (isStart || lastKey.Equals(key))
                    chunk.Add(item);
                else
                {
                    yield return new KeyValuePair<string, IEnumerable<TValue>>(lastKey, chunk);
                    if (includeConnectorSegments && chunk.Any())
                    {
                        var keyName = string.Join(separator, lastKey, key);
                        var connector = new List<TValue> { chunk.Last(), item };
                        yield return new KeyValuePair<string, IEnumerable<TValue>>(keyName, connector);
                    }
                    chunk = new List<TValue> { item };
                }
                isStart = false;
                lastKey = key;
            }
            // The chunk is empty only for an empty source, which therefore yields nothing.
            if (chunk.Any()) yield return new KeyValuePair<string, IEnumerable<TValue>>(lastKey, chunk);
        }

        public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> source, Func<T, bool> includeItemFunc)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (includeItemFunc == null) throw new ArgumentNullException("includeItemFunc");

            // Adapts the predicate to the indexed overload by ignoring the index.
            return source.Split((item, _) => includeItemFunc(item));
        }

        /// <summary>
        /// Returns null for an empty sequence; because the comparison is strict, ties keep the
        /// earliest item.
        /// </summary>
        public static T MinItem<T>(this IEnumerable<T> values, Func<T, double> func) where T : class
        {
            T min = null;
            foreach (var item in values)
            {
                if (min == null) min = item;
                if (func(item) < func(min)) min = item;
            }
            return min;
        }

        /// <summary>
        /// Mirrors MinItem with a strict greater-than, so ties also keep the earliest item.
        /// </summary>
        public static T MaxItem<T>(this IEnumerable<T> values, Func<T, double> func) where T : class
        {
            T max = null;
            foreach (var item in values)
            {
                if (max == null) max = item;
                if (func(item) > func(max)) max = item;
            }
            return max;
        }

        public static bool IsEmpty<T>(this IEnumerable<T> values)
        {
            // Any stops at the first element, so only one item is read.
            return !values.Any();
        }

        public static bool ContainsAny<T>(this IEnumerable<T> source, IEnumerable<T> values)
        {
            // The source is searched once per value, so the cost grows with the product of the two
            // counts.
            return values.Any(value => source.Contains(value));
        }

        public static bool ContainsAny<T>(this IEnumerable<T> source, IEnumerable<T> values, IEqualityComparer<T> equalityComparer)
        {
            return values.Any(value => source.Contains(value, equalityComparer));
        }

        /// <summary>
        /// Turns ordered indices into inclusive (start, end) ranges of consecutive values;
        /// 1,2,3,7,8,10 gives (1,3),(7,8),(10,10). An end of -1 marks the range still open. A
        /// repeated index starts a new range: 3,3,4 gives (3,3),(3,4).
        /// </summary>
        public static IEnumerable<Tuple<long, long>> GetContinuousSegments<T>(this IOrderedEnumerable<T> v, Func<T, long> getIndex)
        {
            var segments = new List<Tuple<long, long>>();
            var isStart = true;
            var lastItemIndex = -1L;

            foreach (var vItem in v)
            {
                var index = getIndex(vItem);
                if (isStart)
                {
                    isStart = false;
                    lastItemIndex = index;
                    segments.Add(new Tuple<long, long>(index, -1L));
                }
                else
                {
                    if (index != lastItemIndex + 1)
                    {
                        // The open segment is always the last entry, so closing it in place and
                        // adding the next one keeps segments in ascending order.
                        segments[segments.Count - 1] = new Tuple<long, long>(segments[segments.Count - 1].Item1, lastItemIndex);
                        segments.Add(new Tuple<long, long>(index, -1L));
                    }
                    lastItemIndex = index;
                }
            }

            // Closes the last open range; the count check lets an empty input return an empty
            // list.
            if (segments.Count > 0 && segments[segments.Count - 1].Item2 == -1)
            {
                segments[segments.Count - 1] = new Tuple<long, long>(segments[segments.Count - 1].Item1, lastItemIndex);
            }

            return segments;
        }
    }
}
