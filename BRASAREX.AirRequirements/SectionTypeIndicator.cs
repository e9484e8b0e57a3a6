/*
 * Shows the type of each mine section as a short label in the current language. Value exposes the
 * type as its integer enum value, and ValueStr turns the same type into Russian or English text.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class SectionTypeIndicator : MineSectionIndicatorBase
	{
		public static readonly Guid IdValue =
			new Guid("296EEB7D-492D-4514-9873-E964FDC1A292");

		public override Guid Id => IdValue;

		public override string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish == false)
				{
					return "Типы участков";
				}
				return "Mine section types";
			}
		}

		public override string ColumnHeader
		{
			get
			{
				if (IoC.LanguageIsEnglish == false)
				{
					return "Тип";
				}
				return "Type";
			}
		}

		public override double OrderIndex => 10;

        public override bool IsApplicable
            => IoC.MineSections.HasDisplayModeEnabled(DisplaySectionTypeMode.IdValue);

        protected override Double? Value(MineSection mineSection)
		{
			if (mineSection == null)
			{
				throw new ArgumentNullException("mineSection");
			}

			// The type is returned as its underlying enum integer, so the number follows the
			// enum's declaration and not the label text.
			return (int)MineSectionProps.MineSectionType(mineSection);
        }

		/// <summary>
		/// Maps each known type to a label in the current language. Unknown shows "???" in both
		/// languages, and any value no case matches yields an empty string.
		/// </summary>
		public override string ValueStr(MineSection mineSection)
		{
			switch (MineSectionProps.MineSectionType(mineSection))
			{
				case MineSectionTypes.Block:
					if (IoC.LanguageIsEnglish == false)
					{
						return "Блок";
					}
					return "Block";

				case MineSectionTypes.Longwall:
					if (IoC.LanguageIsEnglish == false)
					{
						return "Лава";
					}
					return "Longwall";

				case MineSectionTypes.Camera:
					if (IoC.LanguageIsEnglish == false)
					{
						return "КСН";
					}
					return "Camera";

				case MineSectionTypes.Level:
					if (IoC.LanguageIsEnglish == false)
					{
						return "Гор-онт";
					}
					return "Level";

				case MineSectionTypes.Mine:
					if (IoC.LanguageIsEnglish == false)
					{
						return "Рудник";
					}
					return "Mine";

				case MineSectionTypes.Panel:
					if (IoC.LanguageIsEnglish == false)
					{
						return "Панель";
					}
					return "Panel";

				case MineSectionTypes.Unknown:
					return "???";

				case MineSectionTypes.Wing:
					if (IoC.LanguageIsEnglish == false)
					{
						return "Крыло";
					}
					return "Wing";

				case MineSectionTypes.WorkArea:
					if (IoC.LanguageIsEnglish == false)
					{
						return "Р. зона";
					}
					return "W. area";

				default:
					return "";
			}
        }
	}
}
