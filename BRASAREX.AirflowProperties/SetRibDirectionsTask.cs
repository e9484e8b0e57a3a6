/*
 * Collects a ReverseRibCommand for every scene rib with negative Q and re-renders each such rib.
 * It then executes and registers the whole batch as one container command.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    public class SetRibDirectionsTask
    {
        public ContainerCommand ContainerCommand { get; private set; }

        public void Run()
        {
            ContainerCommand = new ContainerCommand((string)null);

            var ribs = IoC.Scene.Ribs().ToList();
            for (int i = 0, l = ribs.Count; i < l; i++)
            {
                var rib = ribs[i];
                // Ribs with zero flow are left as they are.
                if (rib.Q < 0)
                {
                    ContainerCommand.Add(new ReverseRibCommand(rib));
                    rib.Render(false);
                }
            }
            ContainerCommand.Execute();
            ContainerCommand.Register();
        }
    }
}
