/*
 * Describes the auxiliary fan as an air component type with a fixed Guid, a language-dependent
 * name, a resource PNG icon, order index 2.0 and the Summation method.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Вентилятор местного проветривания
	/// </summary>
	class AuxiliaryFan : IAirComponentType
	{
		/// <summary>
		/// Гуид для вентиляторов местного проветривания
		/// </summary>
		public static readonly Guid IdValue = new Guid("5b6ce776-7c8c-4636-8afe-b8dbe0ecc281");

		#region IAirComponentType Implementation

		public Guid Id => IdValue;

		/// <summary>
		/// The language flag is read on each access, so the name follows a language change.
		/// </summary>
		public string Name => IoC.LanguageIsEnglish ? "Auxiliary fan" : "Вентилятор местного проветривания";

		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/fan_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 2.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // AuxiliaryFan
} // BRASAREX.AirRequirements
