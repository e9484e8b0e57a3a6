/*
 * Describes nitrogen oxides emission as an air component type with a fixed Guid, a bilingual name,
 * a resource icon, order index 1.0 and the Summation method.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Выделение NOx
	/// </summary>
	class NOxEmission : IAirComponentType
	{
		/// <summary>
		/// Гуид для выделения NOx
		/// </summary>
		public static readonly Guid IdValue = new Guid("3fb63084-eb40-48e1-838c-2f5abcfc7b0e");

		#region IAirConsumerType Implementation

		public Guid Id => IdValue;

		/// <summary>
		/// Evaluated on each access, so the text follows the current language flag.
		/// </summary>
		public string Name => IoC.LanguageIsEnglish ? "Nitrogen oxides emission" : "Выделение окислов азота";

		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/nox_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // NOxEmission
} // BRASAREX.AirRequirements
