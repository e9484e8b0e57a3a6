/*
 * Gives the English or Russian labels for the elevation and X and Y coordinate fields of the rib
 * end node coordinates panel, keyed by fixed ids. Any language other than English receives the
 * Russian label. An id outside TextIds yields an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	internal class RibEndNodePropsText : IUITextModule
	{
		public static readonly Guid ElevationId = new Guid("8bc1a96a-5e1b-4548-b61c-ca8a2dadd1ae");
		public static readonly Guid CoordinateXId = new Guid("b8f4dd2b-d6cd-4eee-a567-ea7f3a096b46");
		public static readonly Guid CoordinateYId = new Guid("5952e9f2-dbf6-4d6b-93ba-d112cb2a4974");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return ElevationId;
				yield return CoordinateXId;
				yield return CoordinateYId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			bool isRussian = languageId != EnglishUILanguage.IdValue;

			if (textId == ElevationId)
			{
				return isRussian ? "Высотная отметка Z:" : "Elevation Z:";
			}
			else if (textId == CoordinateXId)
			{
				return isRussian ? "Координата X:" : "Coordinate X:";
			}
			else if (textId == CoordinateYId)
			{
				return isRussian ? "Координата Y:" : "Coordinate Y:";
			}

			return "";
		}
	}
}
