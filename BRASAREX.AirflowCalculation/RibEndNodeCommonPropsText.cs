/*
 * Provides three localized labels keyed by fixed Guids: TextIds yields them, and Text returns
 * English wording when the language id equals EnglishUILanguage.IdValue and Russian for any other
 * language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	internal class RibEndNodeCommonPropsText : IUITextModule
	{
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return AirTemperatureId;
				yield return AtmosphereConnectionId;
				yield return AtmosphereTemperatureId;
			}
		}

		public string Text( Guid textId, Guid languageId )
		{
			bool lIsEnglish = languageId == EnglishUILanguage.IdValue;

			if( textId == AirTemperatureId )
				return lIsEnglish ? @"Air temperature:" : @"Температура воздуха:";
			if( textId == AtmosphereConnectionId )
				return lIsEnglish ? "Connection with\n the atmosphere:" : @"Связь с атмосферой:";
			if( textId == AtmosphereTemperatureId )
				return lIsEnglish ? @"Atmosphere temperature:" : @"Температура атмосферы:";

			// Unknown ids give an empty string.
			return "";
		}

		public static readonly Guid AirTemperatureId = new Guid( "34964410-3fa8-441c-bb8c-44607dae628a" );
		public static readonly Guid AtmosphereConnectionId = new Guid( "20149846-524b-4aef-871e-a31c6fadcb0a" );
		public static readonly Guid AtmosphereTemperatureId = new Guid( "54228124-9795-4c9e-b2e8-99f1706f1c4a" );
	}
}
