/*
 * Declares an accident indicator mode that shows calculated gas concentrations on ribs, listed
 * under the rib indicators subcategory, with fixed identifiers, bilingual texts and IsForIndicator
 * set to true.
 */
using System;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal class DisplayRibGasConcentrationMode : AccidentDisplayMode
	{
		public static readonly Guid ModeId = new Guid("b757032f-51af-4858-87b0-4b28ce197b9f");
		/// <summary>
		/// This token differs from that of every other mode in this namespace.
		/// </summary>
		public static readonly Guid ModeExclusiveTokenId = new Guid("25a0b4c1-fce9-4ff2-a3ed-dfe09af2b5bf");

		public override Guid Id => ModeId;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Концентрация газа";
				else
					return "Gas concentration";
			}
		}

		public override string Description
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Отображение вычисленных концентраций газа.";
				else
					return "Displays the calculated gas concentrations.";
			}
		}

		public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibIndicatorsId);

		public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

		public override bool IsForIndicator => true;
	}
}
