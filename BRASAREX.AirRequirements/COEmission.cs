/*
 * Describes carbon monoxide emission as an air component type with a fixed Guid, a bilingual name,
 * a resource icon, order index 1.0 and the Summation method.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Выделение CO
	/// </summary>
	class COEmission : IAirComponentType
	{
		/// <summary>
		/// Гуид для выделения CO
		/// </summary>
		public static readonly Guid IdValue = new Guid("4814d1c8-037c-4064-a408-4f7671fd0650");

		#region IAirConsumerType Implementation

		public Guid Id => IdValue;

		public string Name => IoC.LanguageIsEnglish ? "Carbon monoxide emission" : "Выделение окиси углерода";

		/// <summary>
		/// The icon is built anew from a pack URI into the application's resources on each read.
		/// </summary>
		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/co_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // COEmission
} // BRASAREX.AirRequirements
