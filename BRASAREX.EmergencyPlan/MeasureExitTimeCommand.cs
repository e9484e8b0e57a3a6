/*
 * Makes a ViewExitTimeAlgorithm the current scene algorithm and hands it the RegulationsService
 * given at construction.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class MeasureExitTimeCommand : ShellCommandBase
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, and is then passed to the
        /// algorithm as null.
        /// </summary>
        private RegulationsService _rescuerService;

        public static readonly Guid IdValue = new Guid("0ae5d2ba-0f59-4381-b88f-ed0bbdf5f97b");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Measure exit time" : "Вычисление времени выхода";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public MeasureExitTimeCommand()
        {
        }

        public MeasureExitTimeCommand(RegulationsService rescuerService)
        {
            _rescuerService = rescuerService;
        }

        public override void Execute(object args)
        {
            // Replaces whatever algorithm was current, each time the command runs.
            IoC.Algorithm.Current = new ViewExitTimeAlgorithm(_rescuerService);
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => true;
    }
}
