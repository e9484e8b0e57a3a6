using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon.UI.Properties.Position_Coordinates
{
	///<summary>
	///Класс реализации текстовых сообщений представления секции панели свойств полигона, отображающих координаты расположения полигона.
	///</summary>
	public class PolygonCoordinatesText : IUITextModule
	{
		///<summary>
		///Координата Z.
		///</summary>
		public static readonly Guid ElevationId = new Guid("3788c7ef-9dd8-49c3-9d55-22b7e0bb9e00");

		///<summary>
		///Координата X.
		///</summary>
		public static readonly Guid CoordinateXId = new Guid("68966a44-d259-4a8b-aed0-a6bffc23c2d2");

		///<summary>
		///Координата Y.
		///</summary>
		public static readonly Guid CoordinateYId = new Guid("29fca9f4-0d1c-4d84-b257-d67c16f404b2");

		///<summary>
		///Возвращает перечисление идентификаторов текстовых сообщений панели свойств полигона.
		///</summary>
		public IEnumerable<Guid> TextIds
		{
			// Ids for the coordinate captions published by this provider.
			get
			{
				yield return ElevationId;
				yield return CoordinateXId;
				yield return CoordinateYId;
			}
		}

		/// <summary>
		/// Languages other than English fall back to Russian. Unknown ids give string.Empty.
		/// </summary>
		public string Text(Guid textId, Guid languageId)
		{
			bool isEnglish = languageId == EnglishUILanguage.IdValue;
			if(textId == ElevationId)
				return isEnglish ? "Elevation Z:" : "Высотная отметка Z:";
			if(textId == CoordinateXId)
				return isEnglish ? "Coordinate X:" : "Координата X:";
			if(textId == CoordinateYId)
				return isEnglish ? "Coordinate Y:" : "Координата Y:";
			return string.Empty;
		}
	}
}
