namespace BRASAREX.WelmeRen.Core
{
    using System;
    using System.Threading;

    /// <summary>
    /// Background thread that runs WorkAction over and over until it is terminated; while
    /// suspended it waits before the next run.
    /// </summary>
    public class SuspendableThread
    {
        private readonly ManualResetEvent _resumed = new ManualResetEvent(true);
        private volatile bool _terminated;
        private Thread _thread;

        public Action WorkAction { get; set; }

        public void Start()
        {
            _thread = new Thread(Run) { IsBackground = true };
            _thread.Start();
        }

        public void Suspend()
        {
            _resumed.Reset();
        }

        public void Resume()
        {
            _resumed.Set();
        }

        /// <summary>
        /// Ends the loop after the current run.
        /// </summary>
        public void Terminate()
        {
            _terminated = true;
            _resumed.Set();
        }

        /// <summary>
        /// Ends the loop and does not wait for the current run; the thread is a background one.
        /// </summary>
        public void Abort()
        {
            Terminate();
            _thread?.Interrupt();
        }

        private void Run()
        {
            try
            {
                while (!_terminated)
                {
                    _resumed.WaitOne();
                    if (!_terminated)
                        WorkAction?.Invoke();
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }
}
