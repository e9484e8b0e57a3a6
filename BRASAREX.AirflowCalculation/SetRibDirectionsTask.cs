/*
 * Reverses each rib whose flow Q is negative, gathering the reversals into one container command
 * that is executed and then registered.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class SetRibDirectionsTask 
	{
		public ContainerCommand ContainerCommand
		{
			get; private set;
		}

		public void Run()
		{
			ContainerCommand = new ContainerCommand();
			var ribs = IoC.Scene.Ribs().ToList();
			int n = ribs.Count;
			for (int i = 0; i < n; i++)
			{
				IRib rib = ribs[i];
				// Zero flow is left unreversed.
				if (rib.Q >= 0)
					continue;
				ContainerCommand.Add(new ReverseRibCommand(rib));
				rib.Render(false);
			}
			ContainerCommand.Execute();
			ContainerCommand.Register();
		}
	}
}
