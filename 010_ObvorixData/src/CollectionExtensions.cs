using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Obvorix.Data
{
    /// <summary>
    /// Helpers on sequences and object graphs used across the client parts.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Runs the action on every item now and hands the same items on.
        /// </summary>
        public static IEnumerable<T> PerformOnEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            var items = source.ToList();
            items.ForEach(action);
            return items;
        }

        /// <summary>
        /// Maps every item lazily, so a null source only fails once it is read.
        /// </summary>
        public static IEnumerable<TResult> ExecuteForEach<T, TResult>(this IEnumerable<T> source, Func<T, TResult> func)
        {
            foreach (var item in source)
            {
                yield return func(item);
            }
        }

        /// <summary>
        /// Keeps the first item of each key, in order.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            return source.Where(item => seen.Add(keySelector(item)));
        }

        public static bool ContainsProperty<T>(this IEnumerable<T> source, Func<T, bool> predicate) =>
            source != null && source.Any(predicate);

        /// <summary>
        /// True when the object or any member along the chain is null, for example
        /// exam.IsNull(e => e.ExamGroup.EnrollmentNumber).
        /// </summary>
        public static bool IsNull<T>(this T root, Expression<Func<T, object>> chain)
        {
            var visitor = new IsNullVisitor { CurrentObject = root };
            if (root != null)
            {
                visitor.Visit(chain.Body);
            }
            return root == null || visitor.IsNull;
        }
    }
}
