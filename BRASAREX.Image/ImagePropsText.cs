/*
 * Supplies the host's text system with the four labels of the image properties panel: width,
 * height, aspect ratio and the keep option. TextIds announces which ids this module answers for.
 * Text maps one of those ids plus a language id to an English or Russian string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Image
{
	class ImagePropsText : IUITextModule
	{
		/// <summary>
		/// Each id here must appear both in TextIds and in a branch of Text, or its label is lost.
		/// </summary>
		public static readonly Guid WidthId = new Guid("5A946156-D683-45FC-92B2-61374A74EA0E");
		public static readonly Guid HeightId = new Guid("F75B14BA-73A3-4295-8B6F-7C175F2DF1C4");
		public static readonly Guid AspectRatioId = new Guid("1E5C7BFE-3E84-413E-8BFE-864D0062C3BF");
		public static readonly Guid KeepId = new Guid("8519FAB6-D651-4C6A-A0B1-E32C1A8A19C9");

		public IEnumerable<Guid> TextIds
		{
			get {
				yield return WidthId;
				yield return HeightId;
				yield return AspectRatioId;
				yield return KeepId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// Any language other than English gets the Russian text.
			var isEnglish = languageId == EnglishUILanguage.IdValue;
			// The ids are distinct, so the order of these checks does not change any result.
			if (textId == WidthId)
				return isEnglish ? "Width:" : "Ширина:";
			if (textId == HeightId)
				return isEnglish ? "Height:" : "Высота:";
			if (textId == AspectRatioId)
				return isEnglish ? "Aspect ratio:" : "Пропорция:";
			if (textId == KeepId)
				return isEnglish ? "Keep" : "Сохранять";
			// Unknown ids get an empty string, not an exception.
			return "";
		}
	}
}
