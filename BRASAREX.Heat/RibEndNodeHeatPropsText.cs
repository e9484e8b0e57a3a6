using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Содержит интернационализированный текст элементов окна свойств конечного узла.
	/// </summary>
	internal class RibEndNodeHeatPropsText: IUITextModule
	{
		/// <summary>
		/// "Температура стенок:" 
		/// </summary>
		public static readonly Guid WallTemperatureId = new Guid(@"fef1ba6b-e1c8-4291-ade9-f29baa2c1a69");

		/// <summary>
		/// "Концентрация газа:". 
		/// </summary>
		public static readonly Guid GasConcentrationId = new Guid(@"6097813b-b0d1-4c8b-b456-7510124b636f");


		#region Члены IUITextModule

		/// <summary>
		/// <inheritdoc cref="IUITextModule.TextIds"/>
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return WallTemperatureId;
				yield return GasConcentrationId;
			}
		}

		/// <summary>
		/// <inheritdoc cref="IUITextModule.Text"/>
		/// </summary>
		public string Text(Guid textId, Guid languageId)
		{
			bool isEn = (languageId == EnglishUILanguage.IdValue);

			if (textId == WallTemperatureId)
			{
				return (!isEn) ? "Температура стенок:" : "Wall temperature:";
			}

			if (textId == GasConcentrationId)
			{
				return (!isEn) ? "Концентрация газа:" : "Gas concentration:";
			}

			return "";
		}

		#endregion
	}
}
