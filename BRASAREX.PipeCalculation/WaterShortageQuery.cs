/*
 * Search query that collects every rib end node with a water shortage. It runs the same test as
 * WaterShortageTemplate, through HasWaterShortage. Its display name and description come from the
 * water shortage display mode object.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
	internal class WaterShortageQuery : ISearchQuery
	{
        #region Public Members

		public string DisplayName
		{
			get { return _mode.DisplayName; }
		}
		public string Description
		{
			get { return _mode.Description; }
		}

		public string Category
		{
			get { return IoC.Language.Text(CommonUITextModule.PipesId); }
		}

		/// <summary>
		/// Порядок сопряжен с порядком инцидентов/индикаторов/режимов рисования для облегчения обучения.
		/// </summary>
		public double CategoryOrderIndex
		{
			// Same value as LargeWaterVelocitySearch, so both queries share the pipes category's
			// place.
			get { return 10; }
		}

		public IList<ITextSearchable> Search()
		{
			var result = new List<ITextSearchable>();

			// The nodes are copied with ToList before testing. A scene with no end nodes gives an
			// empty list.
			foreach (var endNode in IoC.Scene.RibEndNodes().ToList())
			{
				if (WaterShortageTemplate.HasWaterShortage(endNode))
				{
					result.Add(endNode);
				}
			}
			return result;
		}

        #endregion

        #region Private Members

		private readonly DisplayWaterShortageMode _mode = new DisplayWaterShortageMode();

        #endregion
    }
}
