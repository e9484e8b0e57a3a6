/*
 * Supplies the label for the journal-usage checkbox: English when the language id matches the
 * English UI language, Russian for any other language, and an empty string for any unknown text
 * id.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
	internal class FanPropsText : IUITextModule
	{
		#region Constants

		public static readonly Guid UsedInVentJournalId = new Guid("76eb6495-2153-4b8a-b8f9-4ca94bb36a52");

		#endregion

		#region IUITextModule

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return UsedInVentJournalId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			bool en = languageId == EnglishUILanguage.IdValue;
			if (textId == UsedInVentJournalId)
			{
				if (en)
					return "Used in ventilation journal";
				return "Используется в вентжурнале";
			}

			return "";
		}

		#endregion
	}
}
