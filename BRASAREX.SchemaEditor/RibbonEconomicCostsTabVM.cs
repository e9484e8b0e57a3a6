/*
 * Ribbon view model for economic costs. It watches shell events for a fixed id and runs the
 * command that opens economic costs. It also exposes a calculate command that is created on first
 * access and then reused.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    class RibbonEconomicCostsTabVM : ViewModelBase
    {
        public RibbonEconomicCostsTabVM()
        {
            // Each instance adds its own handler, so every constructed tab view model reacts to
            // the event.
            IoC.Shell.OnShellEvent += (o, e) =>
            {
                if (e.EventId == OpenEconomicCostsEventId)
                    new OpenEconomicCostsShellCommand().Execute(null);
            };

        }

        private static readonly Guid OpenEconomicCostsEventId = new Guid("643a2cbb-b803-492e-9213-75441859a1c8");

        private CalculateEconomicCostsShellCommand _calculateEconomicCostsCommand;
        public CalculateEconomicCostsShellCommand CalculateEconomicCostsCommand
            => _calculateEconomicCostsCommand ?? (_calculateEconomicCostsCommand = new CalculateEconomicCostsShellCommand());
    }
}
