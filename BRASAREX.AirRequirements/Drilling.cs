/*
 * Describes drilling as an air component type with a fixed Guid, an English or Russian name, a
 * resource PNG icon, order index 1.0 and the Summation method.
 */
using System;
using System.Windows.Media;
using Ninject;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Буровые работы
	/// </summary>
	class Drilling : IAirComponentType
	{
		/// <summary>
		/// Гуид для буровых работ
		/// </summary>
		public static readonly Guid IdValue = new Guid("654f5277-729b-4d9c-90c3-d0b1d312fc98");

		#region IAirConsumerType Implementation

		public Guid Id => IdValue;

		/// <summary>
		/// The language flag is checked on every read, not cached.
		/// </summary>
		public string Name => IoC.LanguageIsEnglish ? "Drilling" : "Буровые работы";

		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/drilling_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // Drilling
} // BRASAREX.AirRequirements
