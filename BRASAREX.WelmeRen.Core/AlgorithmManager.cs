/*
 * Keeps the single active algorithm for the view panels and switches between algorithms. Assigning
 * Current cancels the previous algorithm if it is unfinished and auto-cancel is on, then starts
 * the new one if auto-start is on. ReplaceCurrentAlgorithm swaps in an algorithm without
 * cancelling the old one, and puts the old one back, without restarting it, once the new one
 * finishes or is cancelled. SetDefaultAlgorithm picks the registered default algorithm with the
 * highest priority. The two flags are shared state that is switched off and on around assignments,
 * so the order of those steps matters.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// Реализация менеджера управляющего алгоритмами работы с панелями видов.
    /// </summary>
    public class AlgorithmManager : IAlgorithmManager
    {
        /// <summary>
        /// Единственный экземпляр по умолчанию.
        /// </summary>
        private static AlgorithmManager _default;

        /// <summary>
        /// Экземпляр текущего алгоритма.
        /// </summary>
        private IAlgorithm _current;

        /// <summary>
        /// Инициализирует класс.
        /// </summary>
        public AlgorithmManager()
        {
            this.DoAutoCancelCurrentAlgorithm = true;
            this.DoAutoStartCurrentAlgorithm = true;
        }

        /// <summary>
        /// Единственный экземпляр по умолчанию.
        /// </summary>
        public static AlgorithmManager Default => _default ?? (_default = new AlgorithmManager());

        /// <inheritdoc />
        public IAlgorithm Current
        {
            get => this._current;
            set
            {
                // Assigning the same instance again does nothing, so a running algorithm is never
                // cancelled and restarted by itself.
                if (this._current == value) return;

                // Cancel receives the incoming algorithm, which may be null.
                if (this._current != null && !this._current.IsFinishedOrCancelled && this.DoAutoCancelCurrentAlgorithm)
                    this._current.Cancel(value);

                this._current = value;

                if (this._current != null && this.DoAutoStartCurrentAlgorithm)
                    this._current.Start();
            }
        }

        /// <inheritdoc />
        public void ReplaceCurrentAlgorithm(IAlgorithm newAlgorithm)
        {
            if (newAlgorithm == null) throw new ArgumentNullException(nameof(newAlgorithm));

            // With auto-cancel off, the old algorithm stays alive and unfinished, so it can be
            // made current again later.
            DoAutoCancelCurrentAlgorithm = false;
            IoC.StatusBar?.SaveCurrentSettings();
            var oldAlgorithm = IoC.Algorithm.Current;
            this.Current = newAlgorithm;
            DoAutoCancelCurrentAlgorithm = true;
            // The handler is attached after the assignment, so it reacts only to the new algorithm
            // finishing or being cancelled later.
            newAlgorithm.FinishedOrCancelled += (o, e) =>
            {
                // Auto-start is off here so the restored algorithm resumes as it was instead of
                // getting Start called again.
                DoAutoStartCurrentAlgorithm = false;
                this.Current = oldAlgorithm;
                DoAutoStartCurrentAlgorithm = true;
                IoC.StatusBar?.RestoreSettings();
            };
        }

        /// <inheritdoc />
        public void SetDefaultAlgorithm()
        {
            // For example, with default algorithms of PriorityIndex 1.0 and 0.5, the 1.0 one wins;
            // with none registered, Current stays unchanged.
            var defaultAlgorithm = IoC.Default.GetAll<IAlgorithm>().OfType<IDefaultAlgorithm>().OrderByDescending(a => a.PriorityIndex).FirstOrDefault();
            if (defaultAlgorithm != null)
                this.Current = defaultAlgorithm;
        }

        /// <inheritdoc />
        public Boolean DoAutoStartCurrentAlgorithm { get; private set; }

        /// <inheritdoc />
        public Boolean DoAutoCancelCurrentAlgorithm { get; private set; }
    }
}
