/*
 * Makes a new impact wave chart algorithm the scene's current algorithm. The command is enabled
 * only while the scene holds at least one rib item with code 213.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using System;
using System.ComponentModel;
using System.Linq;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Построение графика распространения ударной волны при взрыве.
    /// </summary>
    internal class CreateImpactWaveChartCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("b6478448-bdd1-4739-b4e0-d973e410bbfb");
        /// <summary>
        /// Rib item code that CanExecute passes to RibItems to decide whether the command is
        /// available.
        /// </summary>
        private const int ExplosionLocationCode = 213;

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish
            ? "Создание графика ударной волны"
            : "Create impact wave chart";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergenciesId);

        public override bool CanExecute(object args)
        {
            // Returns false on a scene with no rib items of that code, so the chart cannot be
            // started there.
            return IoC.Scene.RibItems(ExplosionLocationCode).Any();
        }

        public override void Execute(object args)
        {
            // Replaces whatever algorithm is current with a fresh instance on every run.
            IoC.Algorithm.Current = new ImpactWaveChartAlgorithm();

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
