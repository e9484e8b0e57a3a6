/*
 * Supplies the English and Russian labels of the polygon background section, keyed by fixed ids.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon
{
	internal class PolygonBackgroundSectionText: IUITextModule
	{
		#region PolygonBackgroundSection section

		/// <summary>
		/// Each id below has one branch in Text and one entry in TextIds; adding a text needs all
		/// three.
		/// </summary>
		public	static	readonly	Guid	BackgroundId			=	Guid.Parse("7d6e44ca-28ca-4cc3-9406-388bba14a430");
		public	static	readonly	Guid	ColorId					=	Guid.Parse("614f9676-d4e8-4a9b-bd42-3c623507ed6e");
		public	static	readonly	Guid	HatchingId				=	Guid.Parse("67a44b47-245b-419b-88f7-3100f62c0a6a");
		public	static	readonly	Guid	NoneId					=	Guid.Parse("9a70b638-9af7-4f6b-8285-82f12eb0dec6");

		#endregion

		/// <summary>
		/// The ids Text answers to, in the order they are declared.
		/// </summary>
		public	IEnumerable<Guid>	TextIds
		{
			get
			{
				yield return	BackgroundId;
				yield return	ColorId;
				yield return	HatchingId;
				yield return	NoneId;
			}
		}

		public	string	Text(Guid textId, Guid languageId)
		{
			// Any language other than English falls back to Russian text.
			var isEnglish	=	languageId	==	EnglishUILanguage.IdValue;
			
			if(textId	==	BackgroundId)
				return	isEnglish	?	"Background:"	:	"Фон:";
			
			if(textId	==	ColorId)
				return	isEnglish	?	"Color:"	:	"Цвет:";
			
			if(textId	==	HatchingId)
				return	isEnglish	?	"Hatching:"	:	"Штриховка:";
			
			if(textId	==	NoneId)
				return	isEnglish	?	"None"	:	"Нет";
			
			// Unknown ids give an empty string instead of throwing.
			return	"";
		}
	}
}
