/*
 * Supplies the localized window title for the gas concentration chart, keyed by one fixed Guid,
 * with English chosen when the language id matches the English UI language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	internal class GasConcentrationChartFormText: IUITextModule
	{
		public static readonly Guid TitleId = new Guid("dcacf60a-3f2a-49d6-bb91-4d35e79cd566");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return TitleId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			bool englishLanguage = languageId == EnglishUILanguage.IdValue;
			if (textId == TitleId)
			{
				return englishLanguage ? "Gas concentration chart" : "Диаграмма концентраций газов";
			}

			// Any id other than the title gets an empty string.
			return "";
		}
	}
}
