/*
 * Describes mass blasting as an air component type with a fixed Guid, a bilingual name, a resource
 * icon, order index 1.0 and, like Blasting, the Maximum method instead of Summation.
 */
using System;
using System.Windows.Media;
using Ninject;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Массовые взрывные работы
	/// </summary>
	class MassBlasting : IAirComponentType
	{
		/// <summary>
		/// Гуид для массовых взрывных работ
		/// </summary>
		public static readonly Guid IdValue = new Guid("29f6fa70-91a8-43fc-90a8-3c18a07d031d");

		#region IAirConsumerType Implementation

		public Guid Id => IdValue;

		public string Name => IoC.LanguageIsEnglish ? "Mass blasting" : "Массовые взрывные работы";

		/// <summary>
		/// A new image source is built from the pack URI on every read.
		/// </summary>
		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/mass_blasting_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Maximum;

		#endregion
	} // MassBlasting
} // BRASAREX.AirRequirements
