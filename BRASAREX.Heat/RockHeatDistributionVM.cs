using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Opens the view forms of rock heat distributions and keeps track of them.
    /// </summary>
    internal static class RockHeatDistributionVM
    {
        private static readonly List<RockHeatDistributionForm> _openedForms = new List<RockHeatDistributionForm>();

        /// <summary>
        /// Shows the distribution in its own form (non-modal).
        /// </summary>
        public static void OpenViewForm(RockHeatDistribution heatDistribution)
        {
            var form = new RockHeatDistributionForm(heatDistribution) { Owner = IoC.Shell.OwnerForDialogs };
            form.Closed += (o, e) => _openedForms.Remove(form);
            _openedForms.Add(form);
            form.Update();
            form.Show();
        }

        /// <summary>
        /// Closes every form opened by <see cref="OpenViewForm"/>.
        /// </summary>
        public static void CloseAllOpenedForms()
        {
            foreach (var form in _openedForms.ToList())
            {
                form.Close();
            }
        }
    }
}
