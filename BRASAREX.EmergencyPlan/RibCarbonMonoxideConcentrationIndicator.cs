/*
 * Reports a rib's carbon monoxide concentration as an accident-output indicator. It is shown for
 * every rib while the gas-concentration display mode is on; otherwise it appears only on ribs that
 * carry this indicator's id. Non-positive readings yield null.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	class RibCarbonMonoxideConcentrationIndicator : RibQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("9d6f6cac-5be3-49d1-8308-27736ebc551e");

		public override Guid Id { get { return IdValue; } }

		public override Guid QuantityId
		{
			get { return CarbonMonoxideConcentrationQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish ? "Carbon monoxide concentration" : "Концентрация угарного газа";
			}
		}

		public override string GroupName
		{
			get { return IoC.Language.Text(CommonUITextModule.AccidentOutputDataId); }
		}

		/// <summary>
		/// These are the same group and order indices as the hydrogen and methane indicators, so
		/// all three share one slot position.
		/// </summary>
		public override double GroupIndex { get { return 3; } }

		public override double OrderIndex { get { return 1; } }

		public override string ShortDisplayName { get { return "CO"; } }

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
		/// Throws on a null rib. A reading of 0 or below returns null, so no value is shown; a
		/// reading of 0.5 is returned boxed as 0.5.
		/// </summary>
		public override object Value(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}

			var res = BRASAREX.AirflowProperties.RibProperties.CarbonMonoxideConcentration(rib);
			return res.CompareTo(0) <= 0 ? null : (object)res;
		}
	}
}
