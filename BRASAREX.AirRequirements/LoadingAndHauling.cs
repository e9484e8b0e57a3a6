/*
 * Describes loading and hauling work as an air component type with a fixed Guid, a name in English
 * or Russian, a resource PNG icon, order index 1.0 and the Summation method.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Осуществление погрузочно-доставочных работ
	/// </summary>
	class LoadingAndHauling : IAirComponentType
	{
		/// <summary>
		/// Гуид для погрузочно-доставочных работ
		/// </summary>
		public static readonly Guid IdValue = new Guid("ba37399b-7c50-4626-b0d3-b166a29a0429");

		#region IAirConsumerType Implementation

		/// <summary>
		/// Every instance has the same Guid, taken from the static IdValue.
		/// </summary>
		public Guid Id => IdValue;

		public string Name => IoC.LanguageIsEnglish ? "Loading and transportation" : "Погрузочно-доставочные работы";

		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/loading_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // LoadingAndHauling
} // BRASAREX.AirRequirements
