/*
 * Searches a ventilation network for ribs whose airflow inverts when a fire of fixed power starts
 * at each rib in turn. RunAsync clears old fire marks, runs one baseline airflow calculation, then
 * feeds every rib id through a two-stage dataflow pipeline: a TransformBlock clones the whole rib
 * set into run parameters, and an ActionBlock runs one stability calculation per clone and
 * collects the inverted ribs into a ConcurrentBag. The inverted ribs are then marked with the fire
 * flag and a report is printed to a console. A status form polls the status text and can cancel
 * through a linked token source.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using System.Windows;
using System.Windows.Threading;
using BRASAREX.AirflowCalculation;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.Tasks.AirflowStability
{
    public sealed class FindCritialFirePowerTask
    {
        private readonly object _locker = new object();

        /// <summary>
        /// Count of finished per-rib calculations; incremented with Interlocked from pool threads
        /// and reset to zero by CleanUp after every run.
        /// </summary>
        private volatile int _comletedTaskCount;
        /// <summary>
        /// UI dispatcher captured at construction, so the task must be created while
        /// Application.Current is set; scene rib lookups and closing the status form go through it.
        /// </summary>
        private readonly Dispatcher _dispatcher;

        /// <summary>
        /// Written by the run at each phase change and read by the status form through
        /// GetStatusText on another thread, hence volatile.
        /// </summary>
        private volatile string _currentStatusText;

        /// <summary>
        /// Raised only when the run ends through an OperationCanceledException; cancellation is not
        /// rethrown, so callers learn of it only from this event.
        /// </summary>
        public event EventHandler Canceled;

        public FindCritialFirePowerTask()
        {
            _dispatcher = Application.Current.Dispatcher;
        }

        /// <summary>
        /// Returns normally on cancellation and rethrows other failures; the caller's token and the
        /// status form both stop the run because they share one linked source.
        /// </summary>
        public async Task RunAsync(CancellationToken token = default)
        {
            // Clears fire marks left by a previous run, since this run marks inverted ribs with
            // the same flag.
            foreach (var rib in IoC.Scene.Ribs())
            {
                rib.SetHasFire(false);
            }

            _currentStatusText = IoC.LanguageIsEnglish ? "Data structure preparation" : "Подготовка структуры данных";

            var swBase = System.Diagnostics.Stopwatch.StartNew();

            AirflowStabilityCalculationTask.AllocConsole();

            // 32766 is the largest height the console accepts, because it must stay below
            // Int16.MaxValue; the per-rib report can be long.
            Console.BufferHeight = 32766;
            Console.WriteLine(DateTime.Now);
            Console.WriteLine("Задача определения критической мощности пожара, действующего в фиксированной выработке вентиляционной сети.");
            Console.WriteLine("Фаза 1: нахождение опрокинувшихся выработок.");
            Console.WriteLine("Выполняю расчёты, пожалуйста, ждите ...");
            // The linked source cancels if either the caller's token or the form cancels, and it
            // is disposed only after the finally block has closed the form.
            using (var formCancelTokenSource = CancellationTokenSource.CreateLinkedTokenSource(token))
            {
                var statusForm = ShowStatusForm(formCancelTokenSource);

                // Both options are read once, so every start rib is calculated with the same fire
                // power and the same distribution setting.
                var firePowerMBt = PositionOptions.Default.FindCriticalFirePowerRelease;
                var useUnusedRibs = PositionOptions.Default.CritialFirePowerDistributeFireViaUnusedRibs;

                try
                {
                    var cancellationToken = formCancelTokenSource.Token;
                    // Baseline airflow calculation on a pool thread; a false result is turned into
                    // an exception before any pipeline is built.
                    await Task.Run(() =>
                    {
                        new AirflowCalculationTask(null, null) { SeparateCalculationThread = false, SilentModeIsOn = true }.Run(result =>
                        {
                            if (!result)
                            {
                                throw new Exception("AirflowCalculationTask result = false");
                            }
                        });
                    }, cancellationToken);

                    var ribs = IoC.Scene.Ribs().ToArray();

                    // One record per start rib and inverted rib pair; a ConcurrentBag because
                    // calculations add to it from several pool threads.
                    var invertedRibDataList = new ConcurrentBag<(Guid fireRibGuid, Guid invertedRibGuid, double invertedRibVolume, double invertedRibFirePower)>();

                    var ribsLength = ribs.Length;
                    
                    // Each message clones every rib, so each calculation works on its own copy of
                    // the network and not on the scene; AsOrdered keeps the clones in the original
                    // rib order when cloning runs in parallel.
                    Func<Guid, AirflowStabilityRunOnceParameters> converter = guid =>
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        var workingRibs = ribsLength > 2000
                            ? ribs.AsParallel().AsOrdered().Select(r => (IRib)r.Clone()).ToArray()
                            : ribs.Select(r => (IRib)r.Clone()).ToArray();

                        // FireOffset 0 puts the fire at the start of the rib, as the report
                        // wording says; the same clone array serves as both the working and the
                        // visible ribs.
                        return new AirflowStabilityRunOnceParameters
                        {
                            FireOffset = 0,
                            StartRibGuid = guid,
                            UseUnusedRibs = useUnusedRibs,
                            FirePowerMBt = firePowerMBt,
                            WorkingRibs = workingRibs,
                            WorkingVisibleRibs = workingRibs
                        };
                    };

                    // Above 2000 ribs, one message is prepared at a time and the cloning itself
                    // runs in parallel; otherwise up to ProcessorCount messages are cloned
                    // sequentially. BoundedCapacity 8 makes SendAsync wait once eight cloned
                    // networks are held, which limits memory. SingleProducerConstrained holds only
                    // while the send loop below is the sole producer.
                    var dataPrepareBlock = new TransformBlock<Guid, AirflowStabilityRunOnceParameters>(converter, new ExecutionDataflowBlockOptions
                    {
                        MaxDegreeOfParallelism = (ribsLength > 2000) ? 1 : Environment.ProcessorCount,
                        CancellationToken = cancellationToken,
                        TaskScheduler = TaskScheduler.Default,
                        BoundedCapacity = 8,
                        MaxMessagesPerTask = -1,
                        SingleProducerConstrained = true
                    });

                    Console.WriteLine("Обработано выработок:");
                    // Runs the stability calculation for one start rib and records each inverted
                    // rib it reports, tagged with that start rib's id.
                    Func<AirflowStabilityRunOnceParameters, Task> calculationAction = async taskParameters =>
                    {
                        try
                        {
                            cancellationToken.ThrowIfCancellationRequested();

                            var ribGuid = taskParameters.StartRibGuid;
                            var calculateTask = new AirflowStabilityCalculationTask(IoC.MessageMediator);
                            // ConfigureAwait(false) resumes on a pool thread, which is why the
                            // shared bag and the counter need thread-safe access.
                            var invertedRibGuids = await calculateTask.RunOnceAndGetInvertedRibsGuidAsync(taskParameters, cancellationToken).ConfigureAwait(false);
                            cancellationToken.ThrowIfCancellationRequested();

                            foreach (var ribInvertedData in invertedRibGuids)
                            {
                                var invertedRibGuid = ribInvertedData.invertedRibGuid;
                                var invertedRibVolume = ribInvertedData.invertedRibVolume;
                                var invertedRibFirePower = ribInvertedData.invertedRibFirePower;
                                invertedRibDataList.Add((ribGuid, invertedRibGuid, invertedRibVolume, invertedRibFirePower));
                            }

                            Interlocked.Increment(ref _comletedTaskCount);
                            Console.Write(string.Empty, _comletedTaskCount);
                        }
                        finally
                        {
                            // For networks above 2000 ribs, the clone references are dropped and a
                            // full collection is forced after every message, even a failed or
                            // cancelled one, so large copies do not pile up.
                            if (ribsLength > 2000)
                            {
                                taskParameters.WorkingRibs = null;
                                taskParameters.WorkingVisibleRibs = null;
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                                GC.Collect();
                            }
                        }
                    };

                    // Bounded capacity also counts messages being processed, so at most 2
                    // calculations run at once above 2000 ribs, or 4 otherwise, whatever
                    // ProcessorCount is. Example: 3000 ribs gives at most eight messages in the
                    // preparation block and two calculating.
                    var calculationBlock = new ActionBlock<AirflowStabilityRunOnceParameters>(calculationAction, new ExecutionDataflowBlockOptions
                    {
                        MaxDegreeOfParallelism = Environment.ProcessorCount,
                        CancellationToken = cancellationToken,
                        TaskScheduler = TaskScheduler.Default,
                        BoundedCapacity = ribsLength > 2000 ? 2 : 4,
                        MaxMessagesPerTask = -1
                    });

                    // PropagateCompletion lets Complete on the preparation block finish the
                    // calculation block once it drains.
                    dataPrepareBlock.LinkTo(calculationBlock, new DataflowLinkOptions { PropagateCompletion = true });
                    // A failed calculation faults the preparation block too, so the send loop is not left
                    // waiting on its full buffer and the failure reaches the await below.
                    _ = calculationBlock.Completion.ContinueWith(t => ((IDataflowBlock)dataPrepareBlock).Fault(t.Exception), TaskContinuationOptions.OnlyOnFaulted);

                    var needChangeStatusText = false;
                    for (var index = 0; index < ribsLength; index++)
                    {
                        var rib = ribs[index];
                        await dataPrepareBlock.SendAsync(rib.Id, cancellationToken);
                        // Switches the status once half the ids are sent: for 10 ribs at index 5,
                        // for 1 rib at index 0. With no ribs the loop is skipped and the report
                        // says no rib inverted.
                        if (!needChangeStatusText && index >= ribsLength / 2)
                        {
                            _currentStatusText = IoC.LanguageIsEnglish ? "Starting processing threads" : "Запуск потоков обработки";
                            needChangeStatusText = true;
                        }
                    }

                    dataPrepareBlock.Complete();
                    // Waits for all calculations; a cancelled block surfaces here as
                    // OperationCanceledException and a faulted one as its exception.
                    await calculationBlock.Completion;

                    _currentStatusText = IoC.LanguageIsEnglish ? "Results processing" : "Обработка результатов";
                    // Several start ribs can invert the same rib, so after the ids are mapped to
                    // scene ribs on the UI thread, a second Distinct leaves each rib once to be
                    // marked.
                    HighlightInvertedRibs(invertedRibDataList
                                          .Distinct()
                                          .Select(g => _dispatcher.Invoke(() => IoC.Scene.Rib(g.invertedRibGuid)))
                                          .Distinct()
                                          .ToArray());

                    var hasInvertedRibs = invertedRibDataList.Any();
                    // Grouping by inverted rib gives the count printed below and one report
                    // section per inverted rib.
                    var invertedRibsDataForFires = invertedRibDataList.GroupBy(d => d.invertedRibGuid).ToArray();

                    Console.WriteLine($"Расчёт заврешен. Общее время выполения {swBase.Elapsed.TotalSeconds} сек.");
                    Console.WriteLine("    Опрокидывание: " + (!hasInvertedRibs ? "ни в одной выработке" : $"в {invertedRibsDataForFires.Length} выраб."));

                    foreach (var invertedRibData in invertedRibsDataForFires)
                    {
                        var fireInvertedRib = _dispatcher.Invoke(() => IoC.Scene.Rib(invertedRibData.Key));
                        // The flow before calculation is taken from the group's first record.
                        Console.WriteLine($"     Выработка '{fireInvertedRib}' (расход до расчётов: {Math.Round(invertedRibData.First().invertedRibVolume, 4)} м3/с)");
                        // Lists each start rib that inverted this rib, with the fourth tuple value
                        // printed in m3/s.
                        foreach ((Guid fireRibGuid, _, _, var power) in invertedRibData)
                        {
                            var fireRib = _dispatcher.Invoke(() => IoC.Scene.Rib(fireRibGuid));
                            Console.WriteLine($"        Когда пожар в начале выработки '{fireRib}', расход: {Math.Round(power, 4)} м3/с");
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is reported and signalled through Canceled instead of being
                    // rethrown.
                    Console.WriteLine("Задача прервана.");
                    OnCanceled();
                }
                catch (AggregateException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    // Rethrows while keeping the original stack trace.
                    ExceptionDispatchInfo.Capture(ex).Throw();
                    throw;
                }
                finally
                {
                    // Runs on success, cancellation and failure: it refreshes the scene, resets
                    // the counter, closes the form on the UI thread and forces a full collection
                    // to free the cloned networks.
                    IoC.Scene.Refresh();
                    CleanUp();
                    _dispatcher.Invoke(() => { statusForm.Close(); });
                    GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// Shows the form non-modally so RunAsync continues; the form gets GetStatusText to read
        /// the status and the token source to cancel. It is created on the thread calling RunAsync,
        /// before the first await.
        /// </summary>
        private FindCritialFirePowerStatusForm ShowStatusForm(CancellationTokenSource cancellationTokenSource)
        {
            var form = new FindCritialFirePowerStatusForm(GetStatusText, cancellationTokenSource)
            {
                Owner = IoC.Shell.OwnerForDialogs
            };

            form.Show();

            return form;
        }

        private string GetStatusText()
        {
            return _currentStatusText;
        }
        /// <summary>
        /// Resets the progress count so a later run on the same instance starts from zero.
        /// </summary>
        private void CleanUp()
        {
            _comletedTaskCount = 0;
        }

        #region Facade
        /// <summary>
        /// Marks inverted ribs by setting their fire flag; RunAsync clears all flags first, so only
        /// the current run's results stay marked.
        /// </summary>
        private static void HighlightInvertedRibs(System.Collections.Generic.IEnumerable<IRib> invertedRibs)
        {
            foreach (var invertedRib in invertedRibs)
            {
                invertedRib.SetHasFire(true);
            }
        }
        #endregion

        private void OnCanceled()
        {
            Canceled?.Invoke(this, EventArgs.Empty);
        }
    }
}
