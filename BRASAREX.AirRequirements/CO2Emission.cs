/*
 * Describes carbon dioxide emission as an air component type with a fixed Guid, an English or
 * Russian name, a packed resource icon, order index 1.0 and the Summation method.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Выделение CO2
	/// </summary>
	class CO2Emission : IAirComponentType
	{
		/// <summary>
		/// Гуид для выделения CO2
		/// </summary>
		public static readonly Guid IdValue = new Guid("4d596de2-559b-4d6f-9cc9-2441024d2746");

		#region IAirConsumerType Implementation

		public Guid Id => IdValue;

		/// <summary>
		/// Evaluated on each read, so the text tracks the current language flag.
		/// </summary>
		public string Name => IoC.LanguageIsEnglish ? "Carbon dioxide emission" : "Выделение углекислого газа";

		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/co2_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // CO2Emission
} // BRASAREX.AirRequirements
