/*
 * Wraps one RibRSelectionCommand per scene rib in a single ContainerCommand. It then executes that
 * container and registers it.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    internal class SettingProjectResistancesTask
    {
        public void Run()
        {
            var scene = IoC.Scene;
            
            var containerCommand = new ContainerCommand((string)null);
            
            var ribs = scene.Ribs().ToList();
            
            for (var i = 0; i < ribs.Count; i++)
            {
                var command = new RibRSelectionCommand(ribs[i]);
                
                containerCommand.Add(command);
            }
            
            // The container runs only after every rib command has been added.
            containerCommand.Execute();
            containerCommand.Register();
        }
    }
}
