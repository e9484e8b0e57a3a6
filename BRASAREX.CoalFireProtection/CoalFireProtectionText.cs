/*
 * Supplies the fire-protection category caption that the rib item templates use as their
 * CategoryName, in English or Russian.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class CoalFireProtectionText: IUITextModule
    {
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return FireProtectionId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// Any language other than English falls back to Russian.
			var en = languageId == EnglishUILanguage.IdValue;

			if (textId == FireProtectionId)
				return en ? "Fire Protection" : "Противопожарная защита";

			return "";
		}

		public static Guid FireProtectionId = new Guid("843E23A8-FE11-4F41-A634-B9DF28716310");
    }
}
