// Stand-in for SmartThreadPool (Amib.Threading; not served by any registry): work items are handed to
// the .NET thread pool.
using System;
using System.Threading;

namespace Amib.Threading
{
    public class STPStartInfo
    {
        /// <summary>Milliseconds an idle worker waits before it ends (the .NET pool manages its own).</summary>
        public int IdleTimeout { get; set; } = 60 * 1000;

        public int MinWorkerThreads { get; set; }

        public bool StartSuspended { get; set; }
    }

    public class SmartThreadPool
    {
        private readonly STPStartInfo startInfo;

        public SmartThreadPool(STPStartInfo stpStartInfo)
        {
            startInfo = stpStartInfo;
            ThreadPool.GetMinThreads(out int workers, out int ports);
            if (startInfo.MinWorkerThreads > workers)
                ThreadPool.SetMinThreads(startInfo.MinWorkerThreads, ports);
        }

        /// <summary>
        /// Runs action(arg) on a pool thread. As in SmartThreadPool, an exception thrown by the work
        /// item stays with the work item and does not end the program.
        /// </summary>
        public void QueueWorkItem<T>(Action<T> action, T arg)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    action(arg);
                }
                catch (Exception)
                {
                }
            });
        }
    }
}
