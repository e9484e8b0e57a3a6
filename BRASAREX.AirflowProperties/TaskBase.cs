/*
 * A base for calculation tasks that run work either on a new background thread or inline, and that
 * hand UI work synchronously to the WPF dispatcher. Cancellation is cooperative: CancelCalculation
 * sets a flag and adds the running thread to a shared, locked set. DoActionOnUiThread then throws
 * OperationCanceledException when it is called from a thread in that set, and the thread wrapper
 * catches it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;

namespace BRASAREX.AirflowProperties
{
    public abstract class TaskBase
    {
        public const double Epsilon = 0.0001;
        public const double MinResistance = 1e-9;
        public const double MaxResistance = 10000;
        public const double AbsoluteTemperatureZero = -273.15;
        public const double G = 9.81;
        protected TaskBase()
        {
            SeparateCalculationThread = true;
            SaveResultsAfterCalculation = true;
        }

        protected Thread CalculationThread;

        private static readonly HashSet<Thread> CancelledThreads = new HashSet<Thread>();

        public bool SeparateCalculationThread { get; set; }

        public bool SaveResultsAfterCalculation { get; set; }

        public bool SilentModeIsOn { get; set; }

        protected void DoActionOnCalculationThread(Action action)
        {
            // Reset on each run, so a cancel from an earlier run does not carry over.
            // CalculationThread is overwritten by each run on a separate thread.
            CalculationIsCancelled = false;
            if (SeparateCalculationThread)
            {
                CalculationThread = new Thread(() => { 
                    try
                    {
                        action();
                    }
                    catch (OperationCanceledException)
                    {
                        // Cancelled: the thread stopped at its next hand-over to the UI thread.
                    }
                    finally
                    {
                        // Removing the thread in finally keeps the static set free of finished
                        // threads, whether the action ended normally, was cancelled or failed.
                        lock (CancelledThreads) { CancelledThreads.Remove(Thread.CurrentThread); }
                    }
                }) { IsBackground = true };
                CalculationThread.Start();                
            }
            else
            {
                action();
            }
        }
        
        public static void DoActionOnUiThread(Action action)
        {
            lock (CancelledThreads)
            {
                if (CancelledThreads.Contains(Thread.CurrentThread)) { throw new OperationCanceledException(); }
            }
            if (Application.Current?.Dispatcher != null)
            {
                // Wait blocks the calling thread until the UI thread has run the action.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    action();
                })).Wait();
            }
            else
            {
                action();
            }
        }

        public bool CalculationIsCancelled { get; private set; }

        public void CancelCalculation()
        {
            CalculationIsCancelled = true;
            // When there is no live thread, which includes inline runs, only the flag is set.
            if (CalculationThread == null || !CalculationThread.IsAlive) { return; }
            // Thread.Abort throws on this runtime: the thread stops at its next hand-over to the UI thread.
            lock (CancelledThreads) { CancelledThreads.Add(CalculationThread); }
        }
    }
}
