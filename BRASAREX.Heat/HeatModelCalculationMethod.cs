/*
 * Runs a full heat calculation for a HeatModel context, from time zero to the model's EndTime, in
 * a modal progress dialog. It then refreshes the scene if the heat display mode is on. Other
 * contexts return false.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class HeatModelCalculationMethod : IExternalMethod
    {
        public string MethodName => "Heat.HeatCalculation";

        /// <summary>
        /// HeatCalculationContinueForm takes its view mode ID from this field.
        /// </summary>
        public static readonly Guid HeatModelViewModeId =
            new Guid("627d0ce7-2eb4-459e-b136-4b38f722a9bb");
        
        public bool Execute(object dataContext)
        {
            var model = dataContext as HeatModel;

            if (model == null)
                return false;

            // No append flag is passed, so addToPreviousResults defaults to false.
            var calculationForm = new HeatModelCalculationForm(model, 0, model.EndTime)
            {
                Owner = IoC.Shell.OwnerForDialogs
            };
            calculationForm.ShowDialog();

            var scene = IoC.Scene;
            
            if (scene.HasDisplayModeEnabled(HeatModelViewModeId))
                scene.Refresh();
            
            return true;
        }
    }
}
