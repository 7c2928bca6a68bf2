using System;
using System.Threading.Tasks;

namespace SYBEZO.Core.Helpers
{
    /// <summary>
    /// Runs async work to completion from synchronous code. The work runs on the thread pool, so
    /// a blocked UI thread cannot deadlock its continuations.
    /// </summary>
    public static class AsyncHelper
    {
        public static void RunSync(Func<Task> func)
        {
            Task.Run(func).GetAwaiter().GetResult();
        }

        public static T RunSync<T>(Func<Task<T>> func)
        {
            return Task.Run(func).GetAwaiter().GetResult();
        }
    }
}
