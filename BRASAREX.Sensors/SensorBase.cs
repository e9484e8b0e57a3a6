/*
 * Shared base for the sensor templates: the localized sensors category, the general object
 * creation mode and a fixed 1.512 scale.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Sensors
{
	internal abstract class SensorBase : RibItemTemplateBase
	{
		public override string CategoryName
		{
			get
			{
				return  IoC.Language.Text(CommonUITextModule.SensorsId);
			}
		}

		public override Guid? CreationModeId
		{
			get
			{
				return GeneralObjectDisplayModeId;
			}
		}

		public override double Scale
		{
			get
			{
				return 1.512;
			}
		}

		/// <summary>
		/// A disabled sensor has no property enabled. Otherwise the general-purpose property is
		/// always enabled, and all other properties defer to the base rule.
		/// </summary>
		public override bool HasPropertyEnabled(string propertyName)
		{
			if (IsDisabled)
			{
				return false;
			}

			if (propertyName == IsGeneralPurposeProperty)
			{
				return true;
			}

			return base.HasPropertyEnabled(propertyName);
		}
	}
}
