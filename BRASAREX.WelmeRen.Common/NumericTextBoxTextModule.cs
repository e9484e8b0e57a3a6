/*
 * Supplies error strings for NumericTextBox input, keyed by the three Guid ids that TextIds
 * enumerates, each in English or Russian.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
	public class NumericTextBoxTextModule : IUITextModule
	{
		public System.Collections.Generic.IEnumerable<Guid> TextIds
		{
			get
			{
				yield return BadNumberFormatId;
				yield return TooBigNumberId;
				yield return TooSmallNumberId;
			}
		}

		public static readonly Guid BadNumberFormatId = new Guid("2614c48d-e83f-4bc8-bd3c-a5ce88fe8986");
		public static readonly Guid TooBigNumberId = new Guid("bc847b3a-e67e-4b57-96c9-b8f63515db14");
		public static readonly Guid TooSmallNumberId = new Guid("14ca8d11-3fe2-41d3-b888-a39e480024a7");

		public string Text(Guid textId, Guid languageId)
		{
			// Any language id that is not the English one gets the Russian text.
			var isRussian = languageId != EnglishUILanguage.IdValue;

			if (textId == BadNumberFormatId)
				return isRussian ? "Неправильный формат вещественного числа" : "Bad number format string";
			// Both range messages keep a {0} placeholder, so callers must pass them through
			// string.Format to show the limit.
			if (textId == TooBigNumberId)
				return isRussian ? "Введенное значение больше максимально допустимого ({0})" : "The entered value is larger than the maximum allowed ({0})";
			if (textId == TooSmallNumberId)
				return isRussian ? "Введенное значение меньше минимально допустимого ({0})" : "The entered value is smaller than the minimum allowed ({0})";

			// Unrecognised ids return an empty string.
			return "";
		}
	}
}
