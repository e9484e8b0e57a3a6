/*
 * Copies each visible rib's ventilation survey air quantity into its temperature survey air
 * quantity. It creates one SetRibTSurveyQCommand per rib, groups them in a single container, then
 * executes and registers that container.
 */
using System.Collections.Generic;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class SetRibTSurveyQsTask
    {
        public ContainerCommand ContainerCommand { get; private set; }

        private IList<IRib> TargetRibs()
        {
            return IoC.Scene.VisibleRibs();
        }

        public void Run()
        {
            // Each run builds a new container, and the property exposes the one from the latest
            // run; with no visible ribs the container is empty.
            ContainerCommand = new ContainerCommand();

            IList<IRib> targetRibs = TargetRibs();
            for (int i = 0, count = targetRibs.Count; i < count; i++)
            {
                IRib rib = targetRibs[i];
                double qw = RibProperties.VentSurveyQ(rib);
                var setRibTSurveyQCommand = new SetRibTSurveyQCommand(rib, qw);
                ContainerCommand.Add(setRibTSurveyQCommand);
            }
            ContainerCommand.Execute();
            ContainerCommand.Register();
        }
    }
}
