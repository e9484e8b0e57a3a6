/*
 * Rib indicator for the yearly ventilation cost per unit of rib length. It implements
 * IRibIndicator directly rather than deriving from RibQuantityIndicator, so it builds its own unit
 * string, formatting, search visibility and ToString. Value comes from
 * RibProperties.CalculateVentCostPerYearPerL, and ValueStr rounds and formats it for display.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;


namespace BRASAREX.AirflowCalculation
{
	class RibVentCostPerLIndicator : IRibIndicator
	{
		/// <summary>
		/// Used as Id and as the per-rib lookup key in IsDisplayed.
		/// </summary>
		public readonly Guid IdValue = new Guid("97cc9795-98b3-4e81-b090-9200d4e40b00");
		public Guid Id
		{
			get { return IdValue; }
		}

		public string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Финзатраты на единицу длины";
				else
					return "Cost of ventilation per unit length";
			}
		}

		public string GroupName
		{
			get { return IoC.Language.Text(CommonUITextModule.VentilationOutputDataId); }
		}

		public double GroupIndex
		{
			get { return 2; }
		}

		public double OrderIndex
		{
			get { return 3.151; }
		}

		/// <summary>
		/// The unit is built as currency name + "/y" (or "/г") + "." + length unit. For example,
		/// currency "USD" with length unit "m" in English gives "USD/y.m".
		/// </summary>
		public string UnitOfMeasure
		{
			get 
			{
				string str = IoC.UnitStr(RibLengthQuantity.IdValue);
				return AirOptions.Default.CurrencyName + (IoC.LanguageIsEnglish ? "/y" : "/г")
				+ "." + str;
			}
		}

		public string ShortDisplayName
		{
			get { return "P"; }
		}

		public bool IsDisplayed(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}

			// With the scene mode on, every rib shows the cost; otherwise only ribs with this
			// indicator attached do.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayVentCostPerLMode.ModeId))
			{
				return true;
			}

			return ObjectWithIndicators.HasIndicator(rib, IdValue);
		}

		public bool IsSearchVisible
		{
			get { return true; }
		}

		public object Value(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}

			return RibProperties.CalculateVentCostPerYearPerL(rib);
		}

		/// <summary>
		/// Objects that are not ribs produce an empty string. For ribs, the value is rounded to a
		/// whole number before thousands separation, so 12345.6 becomes 12346.
		/// </summary>
		public string ValueStr(IObjectWithCustomFields visualObject)
		{
			if (visualObject == null)
			{
				throw new ArgumentNullException("visualObject");
			}

			IRib rib = visualObject as IRib;
			if (rib == null)
			{
				return "";
			}

			return Conversions.ToStringWithThousandsSeparated(Math.Round((double)Value(rib), 0));
		}
		/// <summary>
		/// Returning DisplayName makes lists and combo boxes that call ToString show the localized
		/// name.
		/// </summary>
		public override string ToString()
		{
			return DisplayName;
		}
	}
}
