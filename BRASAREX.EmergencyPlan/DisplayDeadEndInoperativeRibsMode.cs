/*
 * Defines an accident rib mode that, on every activation, asks the dead-end search service for the
 * suitable ribs and sets a highlight flag on each scene rib to match. It belongs to the ribs
 * subcategory, shares its exclusive token with two other rib modes, and is not an indicator.
 */
using System;
using System.Linq;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal class DisplayDeadEndInoperativeRibsMode : AccidentDisplayMode
	{
		public static readonly Guid ModeId = new Guid("a3cfacad-42bd-483a-b44c-49b4b9fa7acb");
		public static readonly Guid ModeExclusiveTokenId = new Guid("59e6658d-40a8-441a-a129-fe3a99810ad6");

		public override Guid Id => ModeId;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Тупиковая недействующая выработка";
				else
					return "Dead-end inoperative rib";
			}
		}

		public override string Description
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Подсветка выработок, которые частью сечения проходят по рудному телу в кровле, стенках или почве.";
				else
					return "Highlights the airways that pass through the ore body in the roof, walls or soil as part of the section.";
			}
		}

		public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

		public DisplayDeadEndInoperativeRibsMode()
		{
			// Subscribed once per instance, so each activation recomputes the set against the
			// current scene.
			OnActivation += (_, _) =>
			{
				var ribsForDisplay = DeadEndGroupsSearchService.Default.GetAllSuitableDeadEndRibs();

				foreach (var rib in IoC.Scene.Ribs())
				{
					// The flag is assigned rather than only set to true, so ribs highlighted by an
					// earlier activation that no longer qualify are reset to false.
					rib.DeadEndRibNeededHighlight = ribsForDisplay.Contains(rib);
				}
			};
		}

		public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

		public override bool IsForIndicator => false;
	}
}
