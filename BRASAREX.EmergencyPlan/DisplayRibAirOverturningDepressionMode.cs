/*
 * Declares an accident indicator mode that shows calculated thermal overturning depressions,
 * listed under the rib indicators subcategory. Unlike the rib highlight modes, it reports
 * IsForIndicator as true and has an exclusive token that no other mode here uses.
 */
using System;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal class DisplayRibAirOverturningDepressionMode : AccidentDisplayMode
	{
		public static readonly Guid ModeId = new Guid("8c96a07e-4c3b-4628-9125-ada91349a731");
		public static readonly Guid ModeExclusiveTokenId = new Guid("c5f967d4-57bd-4bfc-888d-6215a59a1695");

		public override Guid Id => ModeId;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Тепловая депрессия опрокидывания";
				else
					return "Air overturning depression";
			}
		}

		public override string Description
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Отображение вычисленных тепловых депрессий, которые опрокидывают воздушную струю.";
				else
					return "Displays the calculated air overturning depressions.";
			}
		}

		public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibIndicatorsId);

		public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

		/// <summary>
		/// True groups this mode with the gas concentration indicator; the rib highlight modes
		/// return false.
		/// </summary>
		public override bool IsForIndicator => true;
	}
}
