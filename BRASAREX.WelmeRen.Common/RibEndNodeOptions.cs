/*
 * Provides the colour of a selected network vertex marker, stored as an ARGB integer string in the
 * container's IOptions store. Only the Default instance exists. Without a registered store, reads
 * fall back to StandardColors.DesignerRed and writes are dropped.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using Ninject;

namespace BRASAREX.WelmeRen.Common

{
	/// <summary>
	///     Параметры маркера выделения
	/// </summary>
	public class RibEndNodeOptions : IOptions
	{
		#region Поля

		/// <summary>
		/// Параметры маркера выделения со значениями по умолчанию
		/// </summary>
		public static readonly RibEndNodeOptions Default = new RibEndNodeOptions();

		#endregion

		#region Конструкторы

		private RibEndNodeOptions()
		{
		}

		#endregion

		#region Реализация интерфейса IOptions

		/// <inheritdoc />
		public String LoadOption(String optionName)
		{
			var options = IoC.Default.TryGet<IOptions>();
			if(options != null)
			{
				return options.LoadOption(optionName);
			}

			return null;
		}

		/// <inheritdoc />
		public void SetOption(String optionName, String optionValue)
		{
			var options = IoC.Default.TryGet<IOptions>();
			if(options != null)
			{
				options.SetOption(optionName, optionValue);
			}
		}

		/// <inheritdoc />
		public void Save()
		{
			var options = IoC.Default.TryGet<IOptions>();
			if(options != null)
			{
				options.Save();
			}
		}

		#endregion

		#region Свойства

		#region Цвет выделенной вершины

		private Color? _defaultColor;

		/// <summary>
		///     Цвет выделенной вершины сети
		/// </summary>
		public Color DefaultColor
		{
			get
			{
				// Only a value assigned through the setter is cached; a colour loaded from the
				// store is returned but not kept, so each read before the first set goes to the
				// store again.
				if(_defaultColor.HasValue)
				{
					return _defaultColor.Value;
				}
					
				var color = LoadOption("RibEndNode.DefaultColor");
				// Empty as well as missing text falls back to the default colour.
				if(!String.IsNullOrEmpty(color))
				{
					return ColorExtensions.FromArgb(Int32.Parse(color));
				}
				return StandardColors.DesignerRed;
			}
			set
			{
				_defaultColor = value;
				SetOption("RibEndNode.DefaultColor", value.ToArgb().ToString(CultureInfo.InvariantCulture));
			}
		}

		#endregion

		#endregion
	}
}
