/*
 * Supplies the English or Russian label for the number-of-people field, keyed by its text id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class PeoplePropsText : IUITextModule
	{
		public static readonly Guid NumberOfPeopleId = new Guid("b6a1c7e2-3d4f-4a58-9b60-7c81d92e0f13");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return NumberOfPeopleId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			var isEnglish = languageId == EnglishUILanguage.IdValue;

			if (textId == NumberOfPeopleId)
				return isEnglish ? "Number of people:" : "Количество людей:";

			// Any id other than NumberOfPeopleId gets an empty string.
			return "";
		}
	}
}
