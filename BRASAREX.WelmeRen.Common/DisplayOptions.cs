using System;
using System.Globalization;
using Ninject;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// Параметры отображения
	/// </summary>
	public class DisplayOptions : IOptions
	{
		/// <summary>
		///     Параметры отображения со значениями по умолчанию
		/// </summary>
		public static readonly DisplayOptions Default = new DisplayOptions();

		/// <summary>
		/// Название параметра "Использовать проекции для отображение модели"
		/// </summary>
		private const String UseProjectionForDisplayField = "Display.UseProjectionForDisplay";

		/// <summary>
		/// Буфер для параметра "Использовать проекции для отображение модели"
		/// </summary>
		private Boolean? _useProjectionForDisplay;

		/// <inheritdoc />
		public String LoadOption(String optionName)
		{
			if(optionName == null)
			{
				throw new ArgumentNullException(nameof(optionName));
			}

			return IoC.Default.TryGet<IOptions>()?.LoadOption(optionName);
		}

		/// <inheritdoc />
		public void SetOption(String optionName, String optionValue)
		{
			if(optionName == null)
			{
				throw new ArgumentNullException(nameof(optionName));
			}

			IoC.Default.TryGet<IOptions>()?.SetOption(optionName, optionValue);
		}

		/// <inheritdoc />
		public void Save()
		{
			IoC.Default.TryGet<IOptions>()?.Save();
		}

		/// <summary>
		///     Признак того, что для отображения моделей используются проекции
		/// </summary>
		public Boolean UseProjectionForDisplay
		{
			get
			{
				// The value is cached after the first read, so changes made directly in the store
				// are not seen later.
				if(_useProjectionForDisplay.HasValue)
				{
					return _useProjectionForDisplay.Value;
				}

				// A missing value defaults to false, and a stored value that is not True or False
				// makes Boolean.Parse throw.
				_useProjectionForDisplay = Boolean.Parse(LoadOption(UseProjectionForDisplayField) ?? "False");


				return _useProjectionForDisplay.Value;
			}
			set
			{
				_useProjectionForDisplay = value;
				SetOption(UseProjectionForDisplayField, value.ToString(CultureInfo.InvariantCulture));
			}
		}
	}
}
