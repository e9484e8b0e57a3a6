/*
 * Rib indicator for a rib's volume, computed as its real length times its cross-section area and
 * listed with the ventilation input data. It is displayed when its scene mode is on or the rib has
 * this indicator attached.
 */
using System;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class RibVolumeIndicator : RibQuantityIndicator
	{
		/// <summary>
		/// Used as Id and as the per-rib lookup key in IsDisplayed.
		/// </summary>
		public readonly Guid IdValue = new Guid("c90ebabf-d3ca-455a-96f3-68084b9e5c0e");
		public override Guid Id
		{
			get { return IdValue; }
		}

        public override Guid QuantityId
		{
			get { return RibVolumeQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get 
			{
				if (!IoC.LanguageIsEnglish)
					return "Объем";
				else
					return "Volume";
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
            // An order of 8.1 places it after the other input indicators in these files, whose
            // orders are 3 or lower.
            get { return 8.1; }
		}

		public override string ShortDisplayName
		{
			get { return "V"; }
		}

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}

			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibVolumeMode.ModeId))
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

            // For example, a real length of 200 and a cross-section area of 12 give a volume of
            // 2400.
            return rib.RealLength() * RibProperties.CrossSectionArea(rib);
		}

	}
}
