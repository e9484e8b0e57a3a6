/*
 * A display mode tied to TotalFanUsefulPowerIndicator: that indicator is applicable only while
 * IoC.MineSections reports this mode's IdValue as enabled, so the useful fan power column depends
 * on it.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
	internal class DisplayTotalFanUsefulPowerMode : CalculatedQDisplayMode
	{
		public static readonly Guid IdValue = new Guid("032c2d48-374d-41f1-b59c-ceb16f7062d6");

		public const string DisplayNameRu = "Полезная мощность вентиляторов";

		public const string DisplayNameEn = "Useful fan power";

		public override Guid Id => IdValue;

		public override Guid ExclusiveTokenId => new Guid("be9c4427-4e2d-4426-b1b1-684964218398");

		/// <summary>
		/// Both name and description choose their language at read time, not at construction.
		/// </summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? DisplayNameEn : DisplayNameRu;

		public override string Description => IoC.LanguageIsEnglish ? "Displays total useful fan power for each mine section." : "Отображение суммарной полезной мощности вентиляторов на участках рудника.";
    }
}
