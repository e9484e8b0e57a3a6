/*
 * Exposes the cross-section area, support type and conveyor type of one or more air components as
 * bindable values for an edit panel that may cover a multi-selection. Each getter passes the base
 * ForAllComponents a per-component reader and an equality test. Each setter applies the new value
 * to every component through SaveAllComponents and then raises PropertyChanged for that property.
 * The area is converted between internal and display units through IoC in both directions.
 * SupportTypes and ConveyorTypes supply the choice lists the ids are picked from.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
    internal class CyrerixVMinPropsVM : AirComponentPropsVM
    {
        public CyrerixVMinPropsVM(IList<IAirComponent> components) : base(components)
        {
        }

        public double? CrossArea
        {
            get
            {
                // Two areas count as equal only when both are set and differ by less than 0.01 in
                // internal units. For example, 12.004 and 12.010 match (difference 0.006), but
                // 12.00 and 12.02 do not. A missing area never matches anything, not even another
                // missing area.
                double? crossArea = ForAllComponents(component => (double?)AirComponentProps.RibCrossSectionArea(component), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.01);
                return IoC.UnitDisplayValue(RibCrossAreaQuantity.IdValue, crossArea, true);
            }
            set
            {
                // Clearing the field writes nothing, so every component keeps its stored area.
                if (!value.HasValue)
                    return;
                // The display value is converted back to internal units here, before it is written
                // to the components.
                double crossArea = IoC.UnitInternalValue(RibCrossAreaQuantity.IdValue, value, true).Value;
                SaveAllComponents(component => AirComponentProps.SetRibCrossSectionArea(component, crossArea));
                RaisePropertyChanged("CrossArea");
            }
        }

        public string CrossAreaUnit => IoC.UnitStr(RibCrossAreaQuantity.IdValue);

        public int CrossAreaDigits => IoC.DigitsAfterComma(RibCrossAreaQuantity.IdValue);

        public Guid? SupportTypeId
        {
            get
            {
                // Unlike the area test, two absent ids count as equal here, while two present ids
                // must match exactly.
                return ForAllComponents(component => AirComponentProps.SupportTypeId(component), (v1, v2) =>
                {
                    Guid? id1 = v1;
                    Guid? id2 = v2;
                    if (id1.HasValue != id2.HasValue)
                        return false;
                    if (!id1.HasValue)
                        return true;
                    return id1.GetValueOrDefault() == id2.GetValueOrDefault();
                });
            }
            set
            {
                // A null selection is ignored, so no component loses its support type this way.
                if (!value.HasValue)
                    return;
                SaveAllComponents(component => AirComponentProps.SetSupportTypeId(component, value.Value));
                RaisePropertyChanged("SupportTypeId");
            }
        }
        /// <summary>
        /// Read from the shared SupportService on each access, not cached here.
        /// </summary>
        public IEnumerable<StandardSupport> SupportTypes => SupportService.Default.Supports;

        public Guid? ConveyorTypeId
        {
            get
            {
                return ForAllComponents(component => AirComponentProps.ConveyorTypeId(component), (v1, v2) =>
                {
                    Guid? id1 = v1;
                    Guid? id2 = v2;
                    if (id1.HasValue != id2.HasValue)
                        return false;
                    if (!id1.HasValue)
                        return true;
                    return id1.GetValueOrDefault() == id2.GetValueOrDefault();
                });
            }
            set
            {
                if (!value.HasValue)
                    return;
                SaveAllComponents(component => AirComponentProps.SetConveyorTypeId(component, value.Value));
                RaisePropertyChanged("ConveyorTypeId");
            }
        }
        public IEnumerable<StandardConveyor> ConveyorTypes => ConveyorService.Default.Conveyors;
    }
}
