/*
 * Runs the rock heat calculation when the context is a Tuple of RockHeatModel and
 * RockHeatDistribution. It returns true only when the dialog ends with DialogResult true; any
 * other context type returns false.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class RockHeatModelCalculationMethod : IExternalMethod
    {
        public string MethodName => "Heat.RockHeatCalculation";

        public bool Execute(object dataContext)
        {
            var data = dataContext 
                as Tuple<RockHeatModel, RockHeatDistribution>;

            if (data == null)
                return false;

            // A tuple that holds a null item reaches the constructor, which throws
            // ArgumentNullException.
            var calculationForm = new RockHeatModelCalculation(data.Item1, data.Item2)
            {
                Owner = IoC.Shell.OwnerForDialogs
            };
            return calculationForm.ShowDialog() == true;
        }
    }
}
