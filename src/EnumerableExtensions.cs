/*
 * Sequence helpers: SortBy copies the items into a new list and sorts it with a less-than
 * predicate, and Do applies an action to every item at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Элементы, упорядоченные по isLess
        /// </summary>
        public static IEnumerable<T> SortBy<T>(this IEnumerable<T> items, Func<T, T, bool> isLess)
        {
            List<T> sorted = items.ToList();
            // When neither item is less, the result is 0; List.Sort is unstable, so equal items
            // may swap places.
            sorted.Sort((a, b) => isLess(a, b) ? -1 : isLess(b, a) ? 1 : 0);
            return sorted;
        }

        /// <summary>
        /// Выполняет action для каждого элемента сразу
        /// </summary>
        public static void Do<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
                action(item);
        }
    }
}
