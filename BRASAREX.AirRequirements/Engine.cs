/*
 * Describes the combustion engine as an air component type whose calculation method, unlike the
 * others here, is read from the default air service's method on each access.
 */
using System;
using System.Windows.Media;
using Ninject;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Двигатель внутреннего сгорания
	/// </summary>
	class Engine : IAirComponentType
	{
		/// <summary>
		/// Гуид для двигателя внутреннего сгорания
		/// </summary>
		public static readonly Guid IdValue = new Guid("d1441065-dd42-4a15-936a-ec3370966c27");

		#region IAirConsumerType Implementation

		public Guid Id => IdValue;

		public string Name => IoC.LanguageIsEnglish ? "Combustion engine" : "Двигатель внутреннего сгорания";

		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/engine_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		/// <summary>
		/// Because it is evaluated on each read, the value follows whatever EngineCalculation the
		/// returned method holds at that moment.
		/// </summary>
		public AirCalculations CalculationMethod => AirService.Default.Method().EngineCalculation;

		#endregion
	} // Engine
} // BRASAREX.AirRequirements
