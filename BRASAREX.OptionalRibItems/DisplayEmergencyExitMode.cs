/*
 * Declares a scene display mode that switches the display of emergency exits on or off. It is
 * enabled by default and is not an indicator mode, and its name and description switch between
 * English and Russian on IoC.LanguageIsEnglish.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{

	public class DisplayEmergencyExitMode : RibItemsDisplayMode
	{

		public static readonly Guid ModeId = new Guid("7b1ad592-6419-4903-935a-a86861b2a8cb");

		/// <summary>
		/// A second fixed Guid, separate from ModeId, returned as this mode's ExclusiveTokenId.
		/// </summary>
		public static readonly Guid ModeExclusiveTokenId = new Guid("73e607bc-4b6e-4643-b7cc-d52f1cf0dd2b");

		public override bool IsEnabledByDefault
		{
			get
			{
				return true;
			}
		}

		public override Guid Id
		{
			get
			{
				return ModeId;
			}
		}

		public override string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return "Emergency exits";
				}
				return "Запасные выходы";
			}
		}

		public override string Description
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return "Enabling or disabling the display of emergency exits.";
				}
				return "Включение или отключение отображения запасных выходов.";
			}
		}

		public override string SubCategoryName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.RibItemsId);
			}
		}

		public override Guid ExclusiveTokenId
		{
			get
			{
				return ModeExclusiveTokenId;
			}
		}

		public override bool IsForIndicator
		{
			get
			{
				return false;
			}
		}
	}

}
