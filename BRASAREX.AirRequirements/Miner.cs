/*
 * Describes the continuous miner as an air component type with a fixed Guid, a language-dependent
 * name, an icon loaded as a drawing from a XAML resource, order index 1.0 and the Summation
 * method.
 */
using System;
using System.Windows.Media;
using Ninject;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Горный комбайн
	/// </summary>
	class Miner : IAirComponentType
	{
		/// <summary>
		/// Гуид для горного комбайна
		/// </summary>
		public static readonly Guid IdValue = new Guid("6d8e5046-52d0-4769-8609-3e4ce56e4509");

		public const string IconPath = "pack://application:,,,/BRASAREX;component/Images/miner.xaml";

		#region IAirConsumerType Implementation

		public Guid Id => IdValue;

		public string Name => IoC.LanguageIsEnglish ? "Continuous miner" : "Горный комбайн";

		/// <summary>
		/// Loads the XAML drawing again on each read.
		/// </summary>
		public ImageSource Icon => UIHelpers.LoadDrawing(IconPath);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // Miner
} // BRASAREX.AirRequirements
