/*
 * Describes dust removal as an air component type with a fixed Guid, a language-dependent name, a
 * resource icon, order index 1.0 and the Summation method.
 */
using System;
using System.Windows.Media;
using Ninject;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Вынос пыли
	/// </summary>
	class Dust : IAirComponentType
	{
		/// <summary>
		/// Гуид для выноса пыли
		/// </summary>
		public static readonly Guid IdValue = new Guid("e6eac1cf-bf40-4b94-b4a8-d0928e3138cf");

		#region IAirConsumerType Implementation

		public Guid Id => IdValue;

		public string Name => IoC.LanguageIsEnglish ? "Dust removal" : "Вынос пыли";

		/// <summary>
		/// Each read creates the image source again from the pack URI.
		/// </summary>
		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/dust_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // Dust
} // BRASAREX.AirRequirements
