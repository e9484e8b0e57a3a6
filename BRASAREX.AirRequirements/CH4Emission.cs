/*
 * Describes methane emission as an air component type with a fixed Guid, a name chosen by the
 * English-language flag, a resource icon, order index 1.0 and the Summation method.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Выделение метана
	/// </summary>
	class CH4Emission : IAirComponentType
	{
		/// <summary>
		/// Гуид для выделения метана
		/// </summary>
		public static readonly Guid IdValue = new Guid("df8f6c33-6ab0-40cd-b760-6e1dca1516cc");

		#region IAirConsumerType Implementation

		/// <summary>
		/// Every instance returns the same static Guid.
		/// </summary>
		public Guid Id => IdValue;

		public string Name => IoC.LanguageIsEnglish ? "Methane emission" : "Выделение метана";

		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/ch4_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // CH4Emission
} // BRASAREX.AirRequirements
