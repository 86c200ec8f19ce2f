/*
 * Overrides the time that DateTimeProvider returns, for the current thread only. Creating an
 * instance pushes it onto a per-thread stack, and disposing it pops that stack. Nested
 * using-blocks therefore restore the outer time when they exit.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace SYRINOR.Core.Common
{
    public class DateTimeProviderContext : IDisposable
    {
        public DateTime ContextDateTimeUtcNow { get; set; }

        public DateTimeProviderContext(DateTime contextDateTimeUtcNow)
        {
            ContextDateTimeUtcNow = contextDateTimeUtcNow;
            ThreadScopeStack.Value.Push(this);
        }

        /// <summary>
        /// Each thread has its own stack, so code that continues on another thread does not see a
        /// context opened here.
        /// </summary>
        private static readonly ThreadLocal<Stack<DateTimeProviderContext>> ThreadScopeStack =
            new ThreadLocal<Stack<DateTimeProviderContext>>(() => new Stack<DateTimeProviderContext>());

        public static DateTimeProviderContext Current
        {
            get
            {
                if (ThreadScopeStack.Value.Count == 0)
                {
                    return null;
                }

                return ThreadScopeStack.Value.Peek();
            }
        }

        /// <summary>
        /// Pops whatever is on top, not necessarily this instance. Contexts must therefore be
        /// disposed in reverse order of creation, on the thread that created them.
        /// </summary>
        public void Dispose()
        {
            ThreadScopeStack.Value.Pop();
        }
    }
}
