/*
 * Rib indicator for the full aerodynamic resistance of a rib, listed with the ventilation input
 * data. It is shown when its scene mode is on or the rib has this indicator attached, and its
 * value is the magnitude of RibProperties.CalculateFullR.
 */
using System;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class RibResistanceIndicator : RibQuantityIndicator
	{
		/// <summary>
		/// Used as Id and as the per-rib lookup key in IsDisplayed.
		/// </summary>
		public readonly Guid IdValue = new Guid("32f87f42-1afc-4648-9f62-8e6037b5d97b");
		public override Guid Id
		{
			get { return IdValue; }
		}

		public override Guid QuantityId
		{
			get { return AirResistanceQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get 
			{
				if (!IoC.LanguageIsEnglish)
					return "Аэродинамическое сопротивление";
				else
					return "Aerodynamic resistance";
			}
		}

		public override string GroupName
		{
			get { return IoC.Language.Text(CommonUITextModule.VentilationInputDataId); }
		}

		public override double GroupIndex
		{
			get { return 1; }
		}

		public override double OrderIndex
		{
			get { return 3; }
		}

		public override string ShortDisplayName
		{
			get { return "R"; }
		}

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}

			// With the scene mode on, every rib shows its resistance; otherwise only ribs with
			// this indicator attached do.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibResistancesMode.ModeId))
			{
				return true;
			}

			return ObjectWithIndicators.HasIndicator(rib, IdValue);
		}

		public override object Value(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}

			// Only the magnitude is shown, so a full resistance of -0.04 displays as 0.04.
			return Math.Abs(RibProperties.CalculateFullR(rib));
		}
	}
}
