/*
 * Describes blasting as an air component type with a fixed Guid, a bilingual name, a resource
 * icon, order index 1.0 and, unlike most types here, the Maximum method rather than Summation.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Взрывные работы
	/// </summary>
	class Blasting : IAirComponentType
	{
		/// <summary>
		/// Гуид для взрывных работ
		/// </summary>
		public static readonly Guid IdValue = new Guid("820a9ec1-74eb-452b-bb0e-13d432f3363e");

		#region IAirConsumerType Implementation

		public Guid Id => IdValue;

		public string Name => IoC.LanguageIsEnglish ? "Blasting" : "Взрывные работы";

		/// <summary>
		/// A new image source is requested on every read of Icon.
		/// </summary>
		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/blasting_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Maximum;

		#endregion
	} // Blasting
} // BRASAREX.AirRequirements
