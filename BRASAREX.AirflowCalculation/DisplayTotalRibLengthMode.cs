/*
 * A display mode whose IdValue TotalRibLengthIndicator checks in IsApplicable, so the total airway
 * length column appears only while IoC.MineSections has this mode enabled.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
	internal class DisplayTotalRibLengthMode : CalculatedQDisplayMode
	{
		public static readonly Guid IdValue = new Guid("6fb3a7fb-ef15-451d-a4b4-53cbd9a1aa12");

		public const string DisplayNameRu = "Длина выработок";

		public const string DisplayNameEn = "Airway lengths";

		public override Guid Id => IdValue;

		public override Guid ExclusiveTokenId => new Guid("07b009f8-9dc9-46a3-8f97-5b80c26ff720");

		/// <summary>
		/// Chosen per access from IoC.LanguageIsEnglish between the two public constants.
		/// </summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? DisplayNameEn : DisplayNameRu;

		public override string Description => IoC.LanguageIsEnglish ? "Displays total airway length for each mine section." : "Отображение суммарных длин выработок у участков рудника.";
	}
}
