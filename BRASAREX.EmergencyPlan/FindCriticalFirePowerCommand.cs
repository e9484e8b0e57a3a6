/*
 * Toggles the DisplayFindingCriticalHeatPower flag on the shared ribbon view model, so one run of
 * the command turns the critical fire power display on and the next turns it off.
 */
using System;
using BRASAREX.WelmeRen.Common;
// ReSharper disable LocalizableElement

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Команда для расчёта вычисления критической мощности пожара.
    /// </summary>
    public sealed class FindCriticalFirePowerCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("d498e16a-4620-4e3e-b649-078625dfec29");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? 
            "Calculating airflow stability" : 
            "Расчёт устойчивости воздушных потоков по фактору тепловой депрессии";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override void Execute(object args)
        {
            // The command keeps no state of its own; the current value on
            // RibbonBrasarexTabVM.Default decides which way the toggle goes.
            RibbonBrasarexTabVM.Default.DisplayFindingCriticalHeatPower = !RibbonBrasarexTabVM.Default.DisplayFindingCriticalHeatPower;
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
