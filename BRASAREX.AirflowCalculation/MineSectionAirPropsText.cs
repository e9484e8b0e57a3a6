/*
 * Supplies one localized label keyed by a fixed Guid: TextIds yields that id, and Text returns the
 * English wording only when the language id equals EnglishUILanguage.IdValue, otherwise the
 * Russian one.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	internal class MineSectionAirPropsText : IUITextModule
	{
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return PollutesPassingAirflowId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			bool lIsEnglish = languageId == EnglishUILanguage.IdValue;
			if (textId == PollutesPassingAirflowId)
				return lIsEnglish ? "Pollutes the passing airflow" : "Загрязняет проходящий воздух";
			// Unknown ids get an empty string rather than an exception.
			return "";
		}

		public static readonly Guid PollutesPassingAirflowId = new Guid( "a8d16a25-8458-4776-b3e7-77e5356238db" );
	}
}
