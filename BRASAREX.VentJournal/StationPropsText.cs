/*
 * Supplies the "Number:" and "Location:" labels for the station properties panel, in English when
 * the language id matches the English UI language and in Russian otherwise. Any text id it does
 * not list yields an empty string.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
	internal class StationPropsText : IUITextModule
	{
		#region Constants

		public static readonly Guid NumberId = new Guid("b933939f-3293-44b8-bccb-609c90414a5a");
		public static readonly Guid LocationId = new Guid("96b0f028-b39b-4813-9fef-dc8b54913c19");

		#endregion

		#region IUITextModule

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return NumberId;
				yield return LocationId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			bool en = languageId == EnglishUILanguage.IdValue;
			if (textId == NumberId)
			{
				if (en)
					return "Number:";
				return "Номер:";
			}

			if (textId == LocationId)
			{
				if (en)
					return "Location:";
				return "Местоположение:";
			}

			return "";
		}

		#endregion
	}
}
