/*
 * Describes a service camera as an air component type with a fixed Guid, a language-dependent
 * name, a resource icon, order index 1.0 and the Summation method.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Технологическая камера
	/// </summary>
	class Camera : IAirComponentType
	{
		/// <summary>
		/// Гуид для технологических камер
		/// </summary>
		public static readonly Guid IdValue = new Guid("69808e3d-00b4-4cb4-986a-6ac8c41f6f01");

		#region IAirConsumerType Implementation

		/// <summary>
		/// Returns the static IdValue, so the Guid is shared by all instances and stays the same
		/// across runs.
		/// </summary>
		public Guid Id => IdValue;

		public string Name => IoC.LanguageIsEnglish ? "Service camera" : "Технологическая камера";

		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/camera_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // Camera
} // BRASAREX.AirRequirements
