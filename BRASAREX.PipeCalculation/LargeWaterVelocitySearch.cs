/*
 * Search query that collects every rib whose water velocity is above its limit. It runs the same
 * test as LargeWaterVelocityTemplate, through WaterVelocityIsTooLarge. Its display name and
 * description come from the large-velocity display mode object.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
	internal class LargeWaterVelocitySearch : ISearchQuery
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
			get { return 10; }
		}

		public IList<ITextSearchable> Search()
		{
			var result = new List<ITextSearchable>();

			// The ribs are copied with ToList before testing. Ribs with no water pipe or no
			// velocity limit are never added, and an empty scene gives an empty list.
			foreach (var rib in IoC.Scene.Ribs().ToList())
			{
				if (LargeWaterVelocityTemplate.WaterVelocityIsTooLarge(rib))
				{
					result.Add(rib);
				}
			}
			return result;
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Used only to supply DisplayName and Description.
		/// </summary>
		private readonly DisplayLargeWaterVelocityMode _mode = new DisplayLargeWaterVelocityMode();

		#endregion
	}
}
