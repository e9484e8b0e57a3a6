/*
 * Adds a shell-level action that saves the end-node air temperatures for the currently shown heat
 * model and time. It is available only while heat-model view mode is on. On execute it builds
 * SaveEndNodeAirTCommand from the current model and time, runs and registers it, and shows a
 * notification if it executed.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    class SaveEndNodeAirTemperatureShellCommand : ShellCommandBase
    {
        /// <summary>
        /// Fixed identifier returned by Id for this command.
        /// </summary>
        public static readonly Guid IdValue = new Guid("8140b2ed-1553-45ca-a271-d91d4b5bec5a");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish
                       ? "Save end nodes' air temperatures"
                       : "Сохранение температуры воздуха в конечных узлах";
            }
        }

        public override string CategoryName
        {
            get
            { 
                return IoC.Language.Text(CommonUITextModule.HeatId);
            }
        }

        /// <summary>
        /// Checks only the view mode. A missing model or time is handled in Execute by doing
        /// nothing.
        /// </summary>
        public override bool CanExecute(object args)
        {
            return IoC.Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId);
        }

        public override void Execute(object args)
        {
            if (HeatModelResults.CurrentHeatModel == null || !HeatModelResults.CurrentTime.HasValue)
            {
                return;
            }

            var cmd = new SaveEndNodeAirTCommand(HeatModelResults.CurrentHeatModel, HeatModelResults.CurrentTime.Value);
            // The notification below depends on IsExecuted, so no message appears when the command
            // reported no changes.
            cmd.Execute().Register();
            if (cmd.IsExecuted)
            {
                var title = IoC.LanguageIsEnglish ? "Saving air temperatures" : "Сохранение температуры";
                var message = IoC.LanguageIsEnglish
                              ? "End nodes' air temperatures have been saved."
                              : "Сохранена температура воздуха в конечных узлах выработок";
                IoC.Notification.Notify(title, message);       
            }
        }
    }
}
