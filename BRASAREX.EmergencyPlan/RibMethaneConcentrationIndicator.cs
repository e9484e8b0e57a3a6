/*
 * Reports a rib's methane concentration in the accident-output group. It is displayed on every rib
 * while the gas-concentration mode is enabled; otherwise it appears only where the rib carries
 * this indicator's id. Non-positive values are returned as null.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	class RibMethaneConcentrationIndicator : RibQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("bc855fea-2338-44c7-b7de-4037f2872dab");

		public override Guid Id { get { return IdValue; } }

		public override Guid QuantityId
		{
			get { return MethaneConcentrationQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish ? "Methane concentration" : "Концентрация метана";
			}
		}

		public override string GroupName
		{
			get { return IoC.Language.Text(CommonUITextModule.AccidentOutputDataId); }
		}

		public override double GroupIndex { get { return 3; } }

		public override double OrderIndex { get { return 1; } }

		public override string ShortDisplayName { get { return "CH4"; } }

		/// <summary>
		/// Throws on a null rib. The result is true if the global mode is on or the rib has this
		/// indicator attached.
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
		/// Positive concentrations come back boxed. Zero or negative values, for example 0 or -0.1,
		/// return null, so nothing is displayed.
		/// </summary>
		public override object Value(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}

			var res = BRASAREX.AirflowProperties.RibProperties.MethaneConcentration(rib);
			return res.CompareTo(0) <= 0 ? null : (object)res;
		}
	}
}
