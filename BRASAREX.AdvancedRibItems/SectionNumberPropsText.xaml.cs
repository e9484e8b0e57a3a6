/*
 * Supplies the "Number:" label for the section-number panel. It returns English text when the
 * requested language is English and Russian for any other language. Any unknown text id returns an
 * empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems{
	/// <summary>
	/// Текстовый модуль объекта «Номер участка (подготовительного)».
	/// </summary>
	internal class SectionNumberPropsText:IUITextModule{
		public static readonly Guid SectionNumberId=new Guid("c2b07e4b-d3f0-4dd6-a2b2-899f6e3ec555");

		public IEnumerable<Guid> TextIds{
			get{
				yield return SectionNumberId;
			}
		}

		public string Text(Guid textId,Guid languageId){
			bool isEnglish=languageId==EnglishUILanguage.IdValue;
			if(textId==SectionNumberId) return (isEnglish?"Number:":"Номер:");
			return "";
		}
	}
}
