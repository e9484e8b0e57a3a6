using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Содержит интернационализированный текст элементов окна настроек тепловых моделей.
	/// </summary>
	internal class HeatOptionsFormTextModule: IUITextModule
	{
		/// <summary>
		/// "Параметры выработки по умолчанию".
		/// </summary>
		public static readonly Guid RibDefaultsId = new Guid(@"eeac867d-7f35-4104-9a61-8d389fb27095");

		/// <summary>
		/// "Коэф-т теплоотдачи у стенок:".
		/// </summary>
		public static readonly Guid WallHeatTransferFactorId = new Guid(@"aaef55f3-874a-4f6c-a240-c1e087f1c636");

		/// <summary>
		/// "При Q:".
		/// </summary>
		public static readonly Guid WhenQIsId = new Guid(@"0560ccf7-3bf1-45f4-af98-8cd9d9cc1e7c");

		/// <summary>
		/// "Параметры конечного узла по умолчанию".
		/// </summary>
		public static readonly Guid RibEndNodeDefaultsId = new Guid(@"77aa6767-0c39-49c5-9692-c6a7da507d76");

		/// <summary>
		/// "Температура воздуха:".
		/// </summary>
		public static readonly Guid AirTemperatureId = new Guid(@"4aebf41c-191b-40ac-82f3-ce0c10f42199");

		/// <summary>
		/// "Температура стенок:".
		/// </summary>
		public static readonly Guid WallTemperatureId = new Guid(@"255edfb0-f908-4252-9609-f262be7d45ab");



		#region Члены IUITextModule

		/// <summary>
		/// <inheritdoc cref="IUITextModule.TextIds"/>
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			// Every id handled in Text must also be yielded here, and the other way round, or the
			// label goes unregistered or shows as empty.
			get
			{
				yield return RibDefaultsId;
				yield return WallHeatTransferFactorId;
				yield return WhenQIsId;
				yield return RibEndNodeDefaultsId;
				yield return AirTemperatureId;
				yield return WallTemperatureId;
			}
		}

		/// <summary>
		/// <inheritdoc cref="IUITextModule.Text"/>
		/// </summary>
		public string Text(Guid textId, Guid languageId)
		{
			// Every language that is not English falls back to the Russian text.
			bool isEn = (languageId == EnglishUILanguage.IdValue);

			if (textId == RibDefaultsId)
			{
				return (!isEn) ? "Параметры выработки по умолчанию" : "Airway Defaults";
			}

			if (textId == WallHeatTransferFactorId)
			{
				// The English label holds a line break so the long caption wraps onto two lines.
				return (!isEn) ? "Коэф-т теплоотдачи у стенок:" : "Wall heat \ntransfer factor:";
			}

			if (textId == WhenQIsId)
			{
				return (!isEn) ? "При Q:" : "When air quantity:";
			}

			if (textId == RibEndNodeDefaultsId)
			{
				return (!isEn) ? "Параметры конечного узла по умолчанию" : "End Node Defaults";
			}

			if (textId == AirTemperatureId)
			{
				return (!isEn) ? "Температура воздуха:" : "Air temperature:";
			}

			if (textId == WallTemperatureId)
			{
				return (!isEn) ? "Температура стенок:" : "Wall temperature:";
			}

			// An id not listed above gives an empty string.
			return "";
		}

		#endregion
	}
}
