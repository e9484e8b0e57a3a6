/*
 * Declares an accident rib mode for smoke distribution from simulation results, in the ribs
 * subcategory. It is not an indicator and defines no activation logic of its own.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal class DisplayRibSmokeMode : AccidentDisplayMode
	{
		public static readonly Guid ModeId = new Guid("ab220cfe-20da-4235-b5fe-5ffeeb5f7862");
		/// <summary>
		/// This is the same token value as the dead-end and dangerous overturning modes.
		/// </summary>
		public static readonly Guid ModeExclusiveTokenId = new Guid("59e6658d-40a8-441a-a129-fe3a99810ad6");

		public override Guid Id => ModeId;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Распределение задымления";
				else
					return "Smoke distribution";
			}
		}

		public override string Description
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Отображение задымления выработок по результатам моделирования.";
				else
					return "Smoke display of ribs based on simulation results.";
			}
		}

		public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

		public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

		public override bool IsForIndicator => false;
	}
}
