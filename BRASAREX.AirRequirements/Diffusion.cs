/*
 * Describes diffusion ventilation after blasting as an air component type with a fixed Guid, a
 * bilingual name, an icon drawn from a XAML resource rather than a PNG, order index 1.0 and the
 * Summation method.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Диффузионное проветривание
	/// </summary>
	class Diffusion : IAirComponentType
	{
		/// <summary>
		/// Гуид для диффузионного проветривания
		/// </summary>
		public static readonly Guid IdValue = new Guid("17aa10e6-858d-4041-a4fb-a9fef74e3734");

		public const string IconPath = "pack://application:,,,/BRASAREX;component/Images/diffusion.xaml";

		#region IAirComponentType Implementation

		public Guid Id => IdValue;

		public string Name => IoC.LanguageIsEnglish ? "Ventilation after blasting by diffusion" : "Диффузионное проветривание после взрыва";

		/// <summary>
		/// The drawing is loaded again on every read of Icon.
		/// </summary>
		public ImageSource Icon => UIHelpers.LoadDrawing(IconPath);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // Diffusion
} // BRASAREX.AirRequirements
