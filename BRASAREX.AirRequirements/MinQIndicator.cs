/*
 * Shows the required (minimum) air quantity of each mine section and colours it by whether the
 * model's input quantity meets it. Value reads the stored minimum from MineSectionProps, while
 * RecalculateInternal computes a fresh value as MaxQ from MineSectionCalculation. The scene
 * handlers set up by AddHandlers raise the air-consumer relocation event whenever rib items with
 * an air-component type are added, changed or removed. That event is one of the three that trigger
 * recalculation here and in RecirculationIndicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class MinQIndicator : MineSectionQuantityIndicator
	{
        public static readonly Guid IdValue =
			new Guid("0877566D-1D14-45ED-99EE-19669533F18B");

        public static readonly Guid ModelQCalculationCompletedEventId =
            new Guid("E7D8CBA6-0C08-46BD-9DF1-22C23B891D35");

        public static readonly Guid MineSectionPropsChangedEventId =
            new Guid("E1D953B7-F939-42DD-B951-438EFA665157");

        public static readonly Guid AirConsumerRelocationEventId =
            new Guid("F50C4A43-6617-405C-AEB1-9A9FC23D351E");

        public override Guid Id
		{
			get
			{
				return IdValue;
			}
		}

		/// <summary>
		/// The same three event ids that RecirculationIndicator lists, in a different order.
		/// </summary>
		public override IEnumerable<Guid> RecalculationEventIds
		{
			get
			{
				yield return ModelQCalculationCompletedEventId;
				yield return MineSectionPropsChangedEventId;
				yield return AirConsumerRelocationEventId;
			}
		}

		public override string DisplayName
		{
			get
			{
                if (IoC.LanguageIsEnglish == false)
                {
                    return "Требуемые расходы";
                }
                return "Required air quantities";
            }
		}

		public override string ColumnHeader
		{
			get
			{
				if (IoC.LanguageIsEnglish == false)
				{
					return "Q мин";
				}
				return "Q min";
			}
		}

		public override double OrderIndex => 1.05;

        protected override Guid Quantityid => AirQQuantity.IdValue;

        public override bool IsApplicable
            => IoC.MineSections.HasDisplayModeEnabled(DisplayMinQMode.IdValue);

        protected override double? Value(MineSection mineSection)
		{
			if (mineSection == null)
			{
				throw new ArgumentNullException("mineSection");
			}

			return MineSectionProps.MinQ(mineSection);
        }

        /// <summary>
        /// Runs the full section calculation and returns its MaxQ as the section's required
        /// quantity.
        /// </summary>
        protected override double RecalculateInternal(MineSection mineSection, Guid tokenId)
        {
            MineSectionCalculation calc = new MineSectionCalculation();
            var consumption = calc.Calculate(mineSection, false);

            return consumption.MaxQ;
        }
        #region Indicator               
		
		public override Color Foreground(MineSection mineSection)
		{
			if (mineSection == null)
				throw new ArgumentNullException("mineSection");

            
			double modelQ = AirflowProperties.MineSectionProps.ModelInputQ(mineSection);
			double minQ = MineSectionProps.MinQ(mineSection);

			// Equality counts as enough: a modelQ of 100 against a minQ of 100 is dark green,
			// while 95 against 100 is dark red.
			if (modelQ >= minQ)
			{
				return Colors.DarkGreen;
			}
			
			return Colors.DarkRed;
        }
        
		#endregion

        #region Event handlers

		/// <summary>
		/// True only for IRibItem objects whose template has a non-null air component type. Any
		/// other object, including null, gives false.
		/// </summary>
		private static bool IsAirConsumer(object visualObject)
		{
			IRibItem ribItem = visualObject as IRibItem;

			if (ribItem == null)
				return false;

			if (ribItem.Template.Value(RibItemTemplateBase.AirComponentTypeProperty) != null)
				return true;

			else
				return false;
		}

		/// <summary>
		/// Each call subscribes a new set of handlers, so calling it twice raises the relocation
		/// event twice per scene change.
		/// </summary>
		public static void AddHandlers()
		{
			IoC.Scene.VisualObjectAdded += (o, e) =>
			{
				// The event is raised at most once per added batch, however many air consumers the
				// batch contains.
				bool airConsumersHasBeenAdded = false;

				foreach (var visualObject in e.TargetObjects)
					if (IsAirConsumer(visualObject)) 
						airConsumersHasBeenAdded = true;

				if (airConsumersHasBeenAdded)
					IoC.Shell.RaiseShellEvent(AirConsumerRelocationEventId);
			};

			IoC.Scene.VisualObjectChanged += (o, e) =>
			{
				// Any stops at the first air consumer it finds, so each change batch raises one
				// event.
				if (e.TargetObjects.Any(obj => IsAirConsumer(obj)))
                    IoC.Shell.RaiseShellEvent(AirConsumerRelocationEventId);
			};

			IoC.Scene.VisualObjectRemoved += (o, e) =>
			{
				bool airConsumersHasBeenRemoved = false;

				// Same pattern as for additions: one event per removed batch that contains any air
				// consumer.
				foreach (var visualObject in e.TargetObjects)
					if (IsAirConsumer(visualObject)) 
						airConsumersHasBeenRemoved = true;

				if (airConsumersHasBeenRemoved)
                    IoC.Shell.RaiseShellEvent(AirConsumerRelocationEventId);
			};
		}

		#endregion
	}
}
