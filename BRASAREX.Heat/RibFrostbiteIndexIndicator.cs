/*
 * Exposes a rib's frostbite index as an indicator in the heat group. It shows on every rib while
 * the frostbite index display mode is on, and otherwise only on ribs that carry it.
 */
using System;
using System.Globalization;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class RibFrostbiteIndexIndicator : IRibIndicator, IObjectIndicator
	{
		public readonly Guid IdValue = new Guid("ae15cf01-61a1-47b3-aeb3-2c5e6747aa05");

		public Guid Id => IdValue;

		public string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Интегральный показатель условий охлаждения (обморожения) (ИПУОО)";
				}
				return "Frostbite index";
			}
		}

		public string GroupName => IoC.Language.Text(CommonUITextModule.HeatId);

		public double GroupIndex => 4.0;

		public double OrderIndex => 20.0;

		/// <summary>
		/// No unit is reported for this value.
		/// </summary>
		public string UnitOfMeasure => string.Empty;

		public string ShortDisplayName => "ИПУОО";

		public bool IsDisplayed(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibFrostbiteIndexMode.ModeId))
			{
				return true;
			}
			return rib.HasIndicator(IdValue);
		}

		public bool IsSearchVisible => false;

		public object Value(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			return rib.FrostbiteIndex();
		}

		public string ValueStr(IObjectWithCustomFields visualObject)
		{
			if (visualObject == null)
			{
				throw new ArgumentNullException("visualObject");
			}
			// Objects that are not ribs yield an empty string instead of an error. Ribs are
			// formatted with the invariant culture, so the decimal separator is a dot whatever the
			// UI language.
			if (!(visualObject is IRib rib))
			{
				return "";
			}
			return rib.FrostbiteIndex().ToString(CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return DisplayName;
		}
	}
}
