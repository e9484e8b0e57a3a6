/*
 * A display mode that TotalFanPowerIndicator checks through IdValue in its IsApplicable, so the
 * fan power column shows only while IoC.MineSections has this mode enabled.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
	internal class DisplayTotalFanPowerMode : CalculatedQDisplayMode
	{
		public static readonly Guid IdValue = new Guid("62bfd1a5-a2f0-4e33-8788-95f13062b646");

		public const string DisplayNameRu = "Мощность вентиляторов";

		public const string DisplayNameEn = "Fan power";

		public override Guid Id => IdValue;

		public override Guid ExclusiveTokenId => new Guid("91ddd595-f7c1-4a13-9051-d8b376ba5dea");

		/// <summary>
		/// Evaluated on each read, so the English or Russian text follows the current
		/// IoC.LanguageIsEnglish value.
		/// </summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? DisplayNameEn : DisplayNameRu;

		public override string Description => IoC.LanguageIsEnglish ? "Displays total consumed fan power for each mine section." : "Отображение суммарной потребляемой мощности вентиляторов на участках рудника.";
	}
}
