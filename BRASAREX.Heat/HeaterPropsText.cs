using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Содержит интернационализированный текст элементов окна свойств тепловых обменников в помещениях.
	/// </summary>
	internal class HeaterPropsText: IUITextModule
	{
		/// <summary>
		/// "Мощность:".
		/// </summary>
		public static readonly Guid PowerId = new Guid(@"0c36d1bb-c2fb-40d6-83df-513576235f76");


		#region Члены IUITextModule

		/// <summary>
		/// <inheritdoc cref="IUITextModule.TextIds"/>
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return PowerId;
			}
		}

		/// <summary>
		/// <inheritdoc cref="IUITextModule.Text"/>
		/// </summary>
		public string Text(Guid textId, Guid languageId)
		{
			// Every language other than English gets the Russian text.
			bool isEn = (languageId == EnglishUILanguage.IdValue);

			if (textId == PowerId)
			{
				return (!isEn) ? "Мощность:" : "Power:";
			}

			// An unknown id gives an empty string rather than an error.
			return "";
		}

		#endregion
	}
}
