/*
 * Builds the rows shown in the permeability window, once, from the constructor. It takes each rib
 * item template that has the seal property enabled, in display-name order. For each one it looks
 * up air permeability and energy of destruction and pairs them in a row view model.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Ninject;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
    class BulkheadPermeabilityFormVM : ViewModelBase
    {
        private readonly List<BulkheadPermeabilityAndEnergyOfDestructionVM> _permeabilities = new List<BulkheadPermeabilityAndEnergyOfDestructionVM>();

        public BulkheadPermeabilityFormVM()
        {
            PopulatePermeabilities();
        }
        /// <summary>
        /// Exposes the backing list itself, which is a plain List and raises no change
        /// notifications to the view.
        /// </summary>
        public IEnumerable<BulkheadPermeabilityAndEnergyOfDestructionVM> BulkheadPermeabilities => _permeabilities;

        private void PopulatePermeabilities()
        {
            //очистить список коэффициентов
            _permeabilities.Clear();

            //перебрать названия
            foreach (var template in IoC.Default.Get<IRibItemTemplateService>().Templates.Where(t => t.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty)).OrderBy(t => t.DisplayName))
            {
                // Both services are keyed by the template code, so each row describes exactly one
                // seal template.
                var permeability = BulkheadPermeabilityService.Default.AirPermeability(template.Code);
                var energyOfDestruction = BulkheadEnergyOfDestructionService.Default.EnergyOfDestruction(template.Code);

                _permeabilities.Add(new BulkheadPermeabilityAndEnergyOfDestructionVM(permeability, energyOfDestruction));
            }
        }
    }
}
