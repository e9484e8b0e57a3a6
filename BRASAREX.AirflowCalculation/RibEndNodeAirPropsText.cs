/*
 * Provides five localized labels keyed by fixed Guids: TextIds yields each id, and Text maps it to
 * English only when the language id equals EnglishUILanguage.IdValue, otherwise to Russian.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	internal class RibEndNodeAirPropsText : IUITextModule
	{
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return CorrectedPressureId;
				yield return CalculatedParamsId;
				yield return AirflowBalanceId;
				yield return CalculatedPressureId;
				yield return TemperatureId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			bool lIsEnglish = languageId == EnglishUILanguage.IdValue;

			if (textId == CorrectedPressureId)
				return lIsEnglish ? @"Corrected pressure:" : "Приведенное\nдавление:";
			if (textId == CalculatedParamsId)
				return lIsEnglish ? "Calculated Parameters" : "Вычисленные параметры";
			if (textId == AirflowBalanceId)
				return lIsEnglish ? "Airflow balance:" : "Баланс расходов:";
			if (textId == CalculatedPressureId)
				return lIsEnglish ? "Pressure:" : "Давление:";
			if (textId == TemperatureId)
				return lIsEnglish ? "Temperature:" : "Температура:";

			// Any id not handled above falls through to an empty string.
			return "";
		}

		/// <summary>
		/// A new label needs its id here, a yield in TextIds and a branch in Text to be both listed
		/// and translated.
		/// </summary>
		public static readonly Guid CorrectedPressureId = new Guid( "5240654e-7ca3-43ad-b8a6-0de5f7f04b3b" );
		public static readonly Guid CalculatedParamsId = new Guid( "a2febcc5-fc6e-41c5-95b9-d3b342321a0d" );
		public static readonly Guid AirflowBalanceId = new Guid( "a78f9c16-80f2-4347-ac01-304a7fd7b352" );
		public static readonly Guid CalculatedPressureId = new Guid( "b907b75b-8e3f-4ad2-890f-777e154d8065" );
		public static readonly Guid TemperatureId = new Guid( "919252bc-da5e-42e8-8c92-d1c0093a2816" );
	}
}
