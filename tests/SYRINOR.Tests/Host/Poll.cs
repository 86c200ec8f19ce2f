// Waits for what the app or the server finishes in its own time, where no screen text marks it.
using System;
using System.Diagnostics;
using System.Threading;

namespace SYRINOR.Tests.Host
{
    public static class Poll
    {
        /// <summary>Checks done every 100 ms until it holds; after 30 s throws a TimeoutException saying what did not happen.</summary>
        public static void Until(Func<bool> done, string what)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.Elapsed > TimeSpan.FromSeconds(30))
                    throw new TimeoutException(what);
                Thread.Sleep(100);
            }
        }
    }
}
