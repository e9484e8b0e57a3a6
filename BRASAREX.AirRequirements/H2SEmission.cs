/*
 * Describes hydrogen sulfide emission as an air component type with a fixed Guid, a bilingual
 * name, a resource icon, order index 1.0 and the Summation method.
 */
using System;
using System.Windows.Media;
using Ninject;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Выделение H2S
	/// </summary>
	class H2SEmission : IAirComponentType
	{
		/// <summary>
		/// Гуид для выделения H2S
		/// </summary>
		public static readonly Guid IdValue = new Guid("472ed62b-37f3-4c84-b51c-8fa8acdfabea");

		#region IAirConsumerType Implementation

		public Guid Id => IdValue;

		/// <summary>
		/// Chooses English or Russian text by the language flag at each read.
		/// </summary>
		public string Name => IoC.LanguageIsEnglish ? "Hydrogen sulfide emission" : "Выделение сероводорода";

		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/h2s_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // H2SEmission
} // BRASAREX.AirRequirements
