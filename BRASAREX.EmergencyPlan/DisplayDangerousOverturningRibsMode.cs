/*
 * Declares an accident-category rib display mode with a fixed mode id, an exclusive token, a
 * bilingual name and description, and the ribs subcategory. It adds no activation handler of its
 * own. IsForIndicator is false, which groups it with the plain rib modes rather than the indicator
 * modes.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal class DisplayDangerousOverturningRibsMode : AccidentDisplayMode
	{
		public static readonly Guid ModeId = new Guid("d31644da-e787-4c2a-80a9-cf75d6df50c5");
		/// <summary>
		/// This is the same token value used by the dead-end and smoke distribution modes in this
		/// namespace.
		/// </summary>
		public static readonly Guid ModeExclusiveTokenId = new Guid("59e6658d-40a8-441a-a129-fe3a99810ad6");

		public override Guid Id => ModeId;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Выработки, опасные по опрокидыванию";
				else
					return "Dangerous overturning airways";
			}
		}

		public override string Description
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Подсветка наклонных выработок с нисходящей струей воздуха.";
				else
					return "Highlights of inclined airways with a descending stream of air.";
			}
		}

		public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

		public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

		public override bool IsForIndicator => false;
	}
}
