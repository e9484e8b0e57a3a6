using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Содержит интернационализированный текст элементов окна свойств датчиков влажности.
	/// </summary>
	internal class HumidityMeasurementPropsText: IUITextModule
	{
		/// <summary>
		/// "Влажность воздуха".
		/// </summary>
		public static readonly Guid HumidityId = new Guid(@"ad644c19-c454-4f2f-9275-e2ef7bb5fd02");


		#region Члены IUITextModule

		/// <summary>
		/// <inheritdoc cref="IUITextModule.TextIds"/>
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return HumidityId;
			}
		}

		/// <summary>
		/// <inheritdoc cref="IUITextModule.Text"/>
		/// </summary>
		public string Text(Guid textId, Guid languageId)
		{
			// Every language other than English gets the Russian text.
			bool isEn = (languageId == EnglishUILanguage.IdValue);

			if (textId == HumidityId)
			{
				// The Russian text has no trailing colon, while the English one does.
				return (!isEn) ? "Влажность воздуха" : "Relative humidity:";
			}

			// An unknown id gives an empty string.
			return "";
		}

		#endregion
	}
}
