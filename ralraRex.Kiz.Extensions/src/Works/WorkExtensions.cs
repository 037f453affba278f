/*
 * Wraps a step sequence in a SequenceWork; the steps are enumerated and run only when the returned
 * work executes.
 */
using System.Collections.Generic;

namespace ralraRex.Kiz.Extensions.Works
{
    /// <summary>
    /// Работа из последовательности шагов (итератора yield return).
    /// </summary>
    public static class WorkExtensions
    {
        /// <summary>
        /// The result type is object, so the last non-null step result of any type is kept.
        /// </summary>
        public static Work Work(this IEnumerable<IWork> steps)
        {
            return new SequenceWork<object>(steps);
        }

        public static Work<T> Work<T>(this IEnumerable<IWork> steps)
        {
            return new SequenceWork<T>(steps);
        }
    }
}
