/*
 * Lists the rib end nodes that have an atmosphere. The name and description come from the
 * atmosphere end-node display mode that this class holds.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.WelmeRen.Common;
	using System.Collections.Generic;
	using System.Linq;

	internal class AtmosphereSearch : VentilationSearch
	{
		private DisplayAtmosphereRibEndNodeMode _mode = new DisplayAtmosphereRibEndNodeMode();

		public override string DisplayName => _mode.DisplayName;

		public override string Description => _mode.Description;

		public override IList<ITextSearchable> Search()
		{
			// The matching display mode is switched on before the scan, so the found nodes appear
			// in it. This method does not switch the mode off again.
			IoC.Scene.EnableDisplayMode(DisplayAtmosphereRibEndNodeMode.RibEndNodeModeId);
			List<ITextSearchable> result = new List<ITextSearchable>();
			List<IRibEndNode> items = Enumerable.ToList(IoC.Scene.RibEndNodes());
			for (int i = 0; i < items.Count; i++)
			{
				IRibEndNode ribEndNode = items[i];
				if (ribEndNode.HasAtmosphere)
				{
					result.Add(ribEndNode);
				}
			}
			return result;
		}
	}
}
