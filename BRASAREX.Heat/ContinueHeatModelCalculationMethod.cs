/*
 * Implements the command that continues an existing heat calculation. It takes a HeatModel data
 * context and shows the continue dialog modally, then refreshes the scene if the heat display mode
 * is on. It returns false for any other context.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class ContinueHeatModelCalculationMethod : IExternalMethod
    {
        public string MethodName => "Heat.ContinueHeatCalculation";

        public static readonly Guid HeatModelViewModeId =
            new Guid("627d0ce7-2eb4-459e-b136-4b38f722a9bb");

        public bool Execute(object dataContext)
        {
            var model = dataContext as HeatModel;

            if (model == null)
                return false;

            var calculationForm = new HeatCalculationContinueForm(model)
            {
                Owner = IoC.Shell.OwnerForDialogs
            };
            calculationForm.ShowDialog();

            var scene = IoC.Scene;
            
            // The dialog may have added results to the model, so the scene is redrawn, but only
            // while the heat results mode is shown.
            if (scene.HasDisplayModeEnabled(HeatModelViewModeId))
                scene.Refresh();

            return true;
        }
    }
}
