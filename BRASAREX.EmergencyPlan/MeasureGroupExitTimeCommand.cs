/*
 * Makes a ViewGroupExitTimeAlgorithm the current scene algorithm and hands it the
 * RegulationsService given at construction.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class MeasureGroupExitTimeCommand : ShellCommandBase
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, and is then passed to the
        /// algorithm as null.
        /// </summary>
        private RegulationsService _rescuerService;

        public static readonly Guid IdValue = new Guid("b08acf69-baba-4967-88d8-c0dd9e3b3d31");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Measure exit time" : "Вычисление времени выхода";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public MeasureGroupExitTimeCommand()
        {
        }

        public MeasureGroupExitTimeCommand(RegulationsService rescuerService)
        {
            _rescuerService = rescuerService;
        }

        public override void Execute(object args)
        {
            // Replaces whatever algorithm was current, each time the command runs.
            IoC.Algorithm.Current = new ViewGroupExitTimeAlgorithm(_rescuerService);
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => true;
    }
}
