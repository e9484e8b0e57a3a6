/*
 * Describes sulfur dioxide emission as an air component type with a fixed Guid, a
 * language-dependent name, a resource icon, order index 1.0 and the Summation method.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Выделение SO2
	/// </summary>
	class SO2Emission : IAirComponentType
	{
		/// <summary>
		/// Гуид для выделения SO2
		/// </summary>
		public static readonly Guid IdValue = new Guid("92ba7754-620f-426f-b4c2-c4961f5da311");

		#region IAirConsumerType Implementation

		public Guid Id => IdValue;

		public string Name => IoC.LanguageIsEnglish ? "Sulfur dioxide emission" : "Выделение сернистого газа";

		/// <summary>
		/// The icon is rebuilt from the pack URI on every read.
		/// </summary>
		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/so2_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // SO2Emission
} // BRASAREX.AirRequirements
