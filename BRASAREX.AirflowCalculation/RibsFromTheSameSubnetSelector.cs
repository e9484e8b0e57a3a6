/*
 * Selects every visible rib in the same fully connected subnet as the clicked rib. A calculation
 * net is built from the scene and split into fully connected subnets. The subnet that holds the
 * clicked rib's id is found before any selection change, and only the reselection runs in the
 * postponed callback.
 */
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class RibsFromTheSameSubnetSelector : ISimilarObjectsSelector
    {
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Выработки из одной подсети";
                }
                return "Airways from one subnet";
            }
        }
        public double Priority
        {
            get { return 2.0; }
        }


        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRib;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {

            var selectedRib = visualObject as IRib;
            if (selectedRib == null)
            {
                return;
            }

            var calculationTask = AirflowCalculationTask.BuildNet<AiredRib, AiredNode>(true, null);
            var subnets = calculationTask.FullyConnectedSubnets().ToList();
            // A rib that belongs to no subnet leaves the selection unchanged.
            var currentSubnet = subnets.FirstOrDefault(s => s.Rib(selectedRib.Id) != null);
            if (currentSubnet == null)
            {
                return;
            }

            IoC.Scene.PostponeSelectedObjectChanged(() =>
                                                    {

                                                        // Subnet ribs are matched back to scene ribs by id;
                                                        // ids with no scene rib and hidden ribs are dropped,
                                                        // and clearing plus adding run as one registered
                                                        // command.
                                                        var ribsFromSubnet = currentSubnet.Ribs.Select(r => IoC.Scene.Rib(r.Id)).Where(r => r != null && r.IsVisible).ToArray();
                                                        string commandName = (IoC.LanguageIsEnglish) ? "Selecting airways from the current subnet" : "Выделение выработок из текущей подсети";
                                                        new ContainerCommand(commandName, new ClearSelectionCommand(), new AddSelectedObjectsCommand(ribsFromSubnet)).Execute().Register();
                                                    });
        }
    }
}
