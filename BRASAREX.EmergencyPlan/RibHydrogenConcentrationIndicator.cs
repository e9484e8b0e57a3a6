/*
 * Reports a rib's hydrogen concentration as an accident-output indicator. It is visible on all
 * ribs while the gas-concentration mode is enabled, and otherwise only on ribs that have this
 * indicator's id attached. Zero or negative concentrations produce null.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	class RibHydrogenConcentrationIndicator : RibQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("63cb1ffc-9c2b-444d-aff6-e866d2c10952");

		public override Guid Id { get { return IdValue; } }

		public override Guid QuantityId
		{
			get { return HydrogenConcentrationQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish ? "Hydrogen concentration" : "Концентрация водорода";
			}
		}

		public override string GroupName
		{
			get { return IoC.Language.Text(CommonUITextModule.AccidentOutputDataId); }
		}

		public override double GroupIndex { get { return 3; } }

		public override double OrderIndex { get { return 1; } }

		public override string ShortDisplayName { get { return "H2"; } }

		/// <summary>
		/// A null rib throws before the mode check, even though the mode alone would decide the
		/// result.
		/// </summary>
		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}

			return IoC.Scene.HasDisplayModeEnabled(DisplayRibGasConcentrationMode.ModeId)
				|| ObjectWithIndicators.HasIndicator(rib, IdValue);
		}

		/// <summary>
		/// The value comes from the rib's airflow properties. Any result at or below zero becomes
		/// null, so an empty cell is shown instead of 0.
		/// </summary>
		public override object Value(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}

			var res = BRASAREX.AirflowProperties.RibProperties.HydrogenConcentration(rib);
			return res.CompareTo(0) <= 0 ? null : (object)res;
		}
	}
}
