/*
 * Describes people as an air component type with a fixed Guid, an English or Russian name, a
 * resource icon, order index 1.0 and the Summation method.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Люди
	/// </summary>
	class People : IAirComponentType
	{
		/// <summary>
		/// Гуид для людей
		/// </summary>
		public static readonly Guid IdValue = new Guid("a5627299-1012-465e-946b-e1a5dfbb6741");

		#region IAirConsumerType Implementation

		/// <summary>
		/// Returns the static IdValue, so every instance reports the same Guid.
		/// </summary>
		public Guid Id => IdValue;

		public string Name => IoC.LanguageIsEnglish ? "People" : "Люди";

		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/people_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // People
} // BRASAREX.AirRequirements
