/*
 * Shell command that reruns the calculation of the heat model whose results are currently shown.
 * It does this by finding that model's ribbon item and executing the item's own calculate command.
 * When no results are current, it falls back to the only model if exactly one exists. Otherwise
 * nothing is calculated, but the base Execute still runs.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace BRASAREX.Heat
{
    class CalculateCurrentHeatModelCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("30f1d82c-adcc-4440-9bd4-c70452a506e3");

        public override Guid Id { get { return IdValue; } }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Simulate the current heat model" : "Пересчет текущей теплофизической модели"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HeatId); }
        }

        public override void Execute(object args)
        {
            var models = RibbonHeatTabVM.Default.HeatModels;
            var resultsModel = HeatModelResults.CurrentHeatModel;
            if (resultsModel != null)
            {
                // Matches by reference against the models wrapped by the ribbon items. If the
                // current results belong to a model that is no longer listed, nothing is
                // calculated.
                var model = models.FirstOrDefault(m => m.HeatModel == resultsModel);
                if (model != null)
                {
                    model.CalculateCommand.Execute(null);
                }
            }
            else if (models.Count == 1)
                models.First().CalculateCommand.Execute(null);

            base.Execute(args);
        }

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.C,
                SecondKey = Key.T
            };
        }

        public override bool CanBeAutoRepeated
        {
            get { return false; }
        }
    }
}
