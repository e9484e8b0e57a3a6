/*
 * Creates a heat model of the type picked in a selection dialog, registers it with the heat model
 * service and refreshes the ribbon. Fire and gas emission models are added and refreshed at once.
 * The default type first opens a parameters editor, whose callback either keeps the model or
 * removes it again by id. Cancelling the type dialog exits before anything is created or the base
 * Execute runs.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Ninject;
using Ninject.Parameters;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace BRASAREX.Heat
{
    class CreateNewHeatModelCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("30f062a9-83f0-423b-aad7-045cd52ef76b");

        public override Guid Id { get { return IdValue; } }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Create a new heat model" : "Создание новой теплофизической модели"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HeatId); }
        }

        public override void Execute(object args)
        {
            var typeSelectionForm = new HeatModelTypeSelectionForm { Owner = IoC.Shell.OwnerForDialogs };
            // ShowDialog returns a nullable bool, so both false and null count as a cancel.
            if (typeSelectionForm.ShowDialog() != true)
                return;

            HeatModelTypes modelType = typeSelectionForm.ModelType;

            HeatModel heatModel;
            switch (modelType)
            {
                case HeatModelTypes.Fire:
                    heatModel = new FireHeatModel();
                    break;
                case HeatModelTypes.GasEmission:
                    heatModel = new GasEmissionHeatModel();
                    break;
                // Any type other than Fire or GasEmission, including Default, gets a plain
                // HeatModel.
                default:
                    heatModel = new HeatModel();
                    break;
            }

            heatModel.LimitSavedPartCount = true;
            // The model is added before the editor opens, so a rejected edit has to remove it
            // again by id.
            HeatModelService.Default.AddHeatModel(heatModel);

            if (modelType == HeatModelTypes.Default)
            {
                // Only an accepted edit re-checks whether view mode can be turned on.
                HeatModelParamsForm.EditHeatModel(heatModel, 
                    result =>
                    {
                        if (result)
                            RibbonHeatTabVM.Default.CheckViewModeCanBeTurnedOn();
                        else HeatModelService.Default.RemoveHeatModel(heatModel.Id);
                    });
            }
            else
            {
                // The ribbon list is rebuilt explicitly here; the Default branch does not call
                // PopulateHeatModels.
                RibbonHeatTabVM.Default.PopulateHeatModels();
                RibbonHeatTabVM.Default.CheckViewModeCanBeTurnedOn();
            }

            base.Execute(args);
        }

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
                {
                    ShellCommandId = IdValue,
                    FirstKey = Key.T,
                    SecondKey = Key.N
                };
        }

        public override bool CanBeAutoRepeated
        {
            get { return false; }
        }
    }
}
