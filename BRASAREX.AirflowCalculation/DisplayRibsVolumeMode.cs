/*
 * A selectable mine-section display mode; RibsVolumeIndicator reports itself applicable only while
 * IoC.MineSections has this mode's IdValue enabled, so that constant links the mode to its
 * indicator.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
	internal class DisplayRibsVolumeMode : CalculatedQDisplayMode
	{
		public static readonly Guid IdValue = new Guid("32a28371-7788-4632-ae7b-425c6b40d4c7");

		public const string DisplayNameRu = "Объем выработок";

		public const string DisplayNameEn = "Ribs volume";

		public override Guid Id => IdValue;

		public override Guid ExclusiveTokenId => new Guid("99c98410-713d-4fd1-9964-ee95f03ed287");

		/// <summary>
		/// The language flag is read on every access, so the name changes as soon as the language
		/// does.
		/// </summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? DisplayNameEn : DisplayNameRu;

		public override string Description => IoC.LanguageIsEnglish ? "Displays ribs volume for each mine section." : "Отображение объема выработок на участках рудника.";
	}
}
