/*
 * Three indicators for measurement stations: cross-sectional area, air speed and model air
 * quantity. Each applies only to rib items whose template has IsStationProperty enabled. The first
 * two read the latest air-quantity measurement recorded for the rib item, while the third reads
 * the airflow on the rib's model. Each is shown when the rib item carries its indicator id; the
 * model quantity is also shown on every station while DisplayModelAirQStationMode is enabled.
 */
namespace BRASAREX.VentSurvey
{
	using System;

	using BRASAREX.WelmeRen.Common;

	public class CrossSectionalAreaQIndicator : RibItemQuantityIndicator
	{
		/// <summary>
		/// An instance field rather than a static one, but it holds the same constant GUID in every
		/// instance.
		/// </summary>
		public readonly Guid IdValue = new Guid("6b6bebc0-94fc-4312-9854-a0e192ced47e");

		public override Guid Id { get { return IdValue; } }

		public override Guid QuantityId
		{
			get { return BRASAREX.WelmeRen.Common.RibCrossAreaQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Cross-sectional area at the station" : "Площадь сечения на станции"; }
		}

		public override string GroupName
		{
			get { return IoC.Language.Text(BRASAREX.WelmeRen.Common.CommonUITextModule.VentilationInputDataId); }
		}

		/// <summary>
		/// All three indicators return group 1 and order 2, so nothing in this group and order
		/// separates them from each other.
		/// </summary>
		public override double GroupIndex
		{
			get
			{
				return 1;
			}
		}

		public override double OrderIndex
		{
			get
			{
				return 2;
			}
		}

		public override string ShortDisplayName
		{
			get
			{
				return "S";
			}
		}

		public override bool IsApplicable(BRASAREX.WelmeRen.Common.IRibItem ribItem)
		{
			if (ribItem == null)
				throw new ArgumentNullException("ribItem");

			// IsApplicable, IsDisplayed and Value each throw ArgumentNullException on a null rib
			// item before touching it.
			return ribItem.Template.HasPropertyEnabled(BRASAREX.WelmeRen.Common.RibItemTemplateBase.IsStationProperty);
		}

		public override bool IsDisplayed(BRASAREX.WelmeRen.Common.IRibItem ribItem)
		{
			if (ribItem == null)
				throw new ArgumentNullException("ribItem");
			return ribItem.HasIndicator(IdValue);
		}

		public override object Value(BRASAREX.WelmeRen.Common.IRibItem ribItem)
		{
			if (ribItem == null)
				throw new ArgumentNullException("ribItem");

			// The area is derived from the last AirQ measurement by
			// MeasurementProps.CalculateCrossArea, not read from a separate area quantity.
			var measurement = IoC.Measurements.LastMeasurement(ribItem.Id, BRASAREX.WelmeRen.Common.AirQQuantity.IdValue);
			return BRASAREX.AirflowProperties.MeasurementProps.CalculateCrossArea(measurement);
		}
	}

	public class StationAirSpeedQIndicator : RibItemQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("d304bdbc-631e-47a6-9fc8-d2e8f7678648");

		public override Guid Id { get { return IdValue; } }

		public override Guid QuantityId
		{
			get { return BRASAREX.WelmeRen.Common.AirVelocityQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Air speed at the station" : "Скорость воздуха на станции"; }
		}

		public override string GroupName
		{
			get { return IoC.Language.Text(BRASAREX.WelmeRen.Common.CommonUITextModule.VentilationInputDataId); }
		}

		public override double GroupIndex
		{
			get
			{
				return 1;
			}
		}

		public override double OrderIndex
		{
			get
			{
				return 2;
			}
		}

		public override string ShortDisplayName
		{
			get
			{
				return "V";
			}
		}

		public override bool IsApplicable(BRASAREX.WelmeRen.Common.IRibItem ribItem)
		{
			if (ribItem == null)
				throw new ArgumentNullException("ribItem");

			return ribItem.Template.HasPropertyEnabled(BRASAREX.WelmeRen.Common.RibItemTemplateBase.IsStationProperty);
		}

		public override bool IsDisplayed(BRASAREX.WelmeRen.Common.IRibItem ribItem)
		{
			if (ribItem == null)
				throw new ArgumentNullException("ribItem");
			return ribItem.HasIndicator(IdValue);
		}

		public override object Value(BRASAREX.WelmeRen.Common.IRibItem ribItem)
		{
			if (ribItem == null)
				throw new ArgumentNullException("ribItem");

			// Uses the same AirQ measurement as the area indicator; the speed comes from its
			// "Air.AirVelocity" custom field.
			var measurement = IoC.Measurements.LastMeasurement(ribItem.Id, BRASAREX.WelmeRen.Common.AirQQuantity.IdValue);
			// The null-conditional passes null to GetDouble when no measurement is found, instead
			// of throwing on CustomFields.
			return CommonUtils.GetDouble(measurement?.CustomFields["Air.AirVelocity"]);
		}
	}

    internal class StationModelQIndicator : RibItemQuantityIndicator
    {
		public readonly Guid IdValue = new Guid("561a1a10-f83c-4fe4-a7f6-04ef9d863b5f");
		public override Guid Id { get { return IdValue; } }

        public override Guid QuantityId
        {
			get { return BRASAREX.WelmeRen.Common.AirQQuantity.IdValue; }
        }

        public override string DisplayName
        {
			get { return IoC.LanguageIsEnglish ? "Model air quantity at a station" : "Модельный расход воздуха на станции"; }
        }

        public override string GroupName
        {
			get { return IoC.Language.Text(BRASAREX.WelmeRen.Common.CommonUITextModule.VentilationInputDataId); }
        }

		public override double GroupIndex
		{
			get
			{
				return 1;
			}
		}

		public override double OrderIndex
		{
			get
			{
				return 2;
			}
		}

        public override string ShortDisplayName
        {
            get
            {
                return "Q";
            }
		}

        public override bool IsApplicable(BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

			return ribItem.Template.HasPropertyEnabled(BRASAREX.WelmeRen.Common.RibItemTemplateBase.IsStationProperty);
        }

        public override bool IsDisplayed(BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

			// The mode check comes first, so an enabled mode shows the value even on stations
			// without the indicator id.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayModelAirQStationMode.ModeId))
				return true;

            return ribItem.HasIndicator(IdValue);
        }

        public override object Value(BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            // Only the magnitude is shown, so a rib Q of -12.5 displays as 12.5.
            return Math.Abs(ribItem.Rib.Q);
        }
    }
}
