/*
 * Describes the automatic ventilation door as an air component type, exposing a fixed Guid, a name
 * in English or Russian, a PNG icon from the application resources, order index 3.0 and the
 * Summation method.
 */
using System;
using System.Windows.Media;
using Ninject;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Автоматическая вентиляционная дверь
	/// </summary>
	class AutomaticVentDoor : IAirComponentType
	{
		/// <summary>
		/// Гуид для автоматических вентиляционных дверей
		/// </summary>
		public static readonly Guid IdValue = new Guid("d209904a-82f4-4bd3-b671-b96264e0e894");

		#region IAirComponentType Implementation

		public Guid Id => IdValue;

		public string Name => IoC.LanguageIsEnglish ? "Automatic ventilation door" : "Автоматическая вентиляционная дверь";

		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/automatic_door.png", UriKind.RelativeOrAbsolute);

		/// <summary>
		/// 3.0 is higher than the order index of any other component type here.
		/// </summary>
		public double CalculationOrderIndex => 3.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // AutomaticVentDoor
} // BRASAREX.AirRequirements
