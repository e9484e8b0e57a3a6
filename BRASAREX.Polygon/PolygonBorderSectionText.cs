using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon
{
	///<summary>
	///Класс реализации текстового сообщения, относящегося к секции панели свойств выделенного графического объекта, отображающей параметры границ полигона.
	///</summary>
	class PolygonBorderSectionText : IUITextModule
	{
		///<summary>
		///Граница.
		///</summary>
		public static readonly Guid BordersId = new Guid("474a7f77-47fa-4343-b3e5-f19b87b43d86");

		///<summary>
		///Ширина.
		///</summary>
		public static readonly Guid BorderWidthId = new Guid("84923869-f487-4184-8d98-5d5f60b45481");

		///<summary>
		///Возвращает перечисление идентификаторов текстовых сообщений.
		///</summary>
		public IEnumerable<Guid> TextIds
		{
			// Ids a text provider publishes for the border section captions.
			get
			{
				yield return BordersId;
				yield return BorderWidthId;
			}
		}

		/// <summary>
		/// Any language other than English gets the Russian caption. Unknown ids yield an empty
		/// string.
		/// </summary>
		public string Text(Guid textId, Guid languageId)
		{
			bool isEnglish = languageId == EnglishUILanguage.IdValue;
			if(textId == BordersId)
				return isEnglish ? "Borders:" : "Граница:";
			if(textId == BorderWidthId)
				return isEnglish ? "Width:" : "Ширина:";
			return "";
		}
	}
}
