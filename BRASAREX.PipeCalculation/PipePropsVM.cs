/*
 * Edits the pipe properties of several ribs at once. Each getter returns the value all ribs share,
 * or null when they differ, and each setter writes one value to every rib and raises
 * PropertyChanged. Numeric values pass through unit conversion, so the UI sees display units while
 * the ribs keep internal ones. Length and specific resistance also switch each rib between a
 * calculated and a user-defined value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
    /// <summary>
    /// Свойства водопровода выбранных выработок: значения в единицах отображения, общее значение
    /// или null, если у выработок они разные.
    /// </summary>
    class PipePropsVM : ViewModelBase
    {
        private readonly List<IRib> _ribs = new List<IRib>();

        /// <summary>
        /// The ribs are copied into a private list. A null array throws, and an empty one makes
        /// ForAllRibs give the default and every setter write nothing.
        /// </summary>
        public PipePropsVM(params IRib[] ribs)
        {
            if (ribs == null)
            {
                throw new ArgumentNullException("ribs");
            }
            _ribs.AddRange(ribs);
        }

        public bool? HasWaterPipe
        {
            get { return ForAllRibs<bool?>(r => RibProperties.HasWaterPipe(r), (v1, v2) => v1 == v2); }
            set
            {
                // Null, the mixed state, is ignored, so each rib keeps its own value.
                if (!value.HasValue) return;
                UpdateAllRibs(r => RibProperties.SetHasWaterPipe(r, value.Value));
                RaisePropertyChanged("HasWaterPipe");
            }
        }

        public bool? HasAirDuct
        {
            get { return ForAllRibs<bool?>(r => RibProperties.HasAirDuct(r), (v1, v2) => v1 == v2); }
            set
            {
                if (!value.HasValue) return;
                UpdateAllRibs(r => RibProperties.SetHasAirDuct(r, value.Value));
                RaisePropertyChanged("HasAirDuct");
            }
        }

        public double? PipeDiameter
        {
            get { return Display(PipeDiameterQuantity.IdValue, r => RibProperties.PipeDiameter(r)); }
            set { Update(PipeDiameterQuantity.IdValue, value, RibProperties.SetPipeDiameter, "PipeDiameter"); }
        }

        public double? WallThickness
        {
            // Wall thickness is converted with the same quantity as the diameter.
            get { return Display(PipeDiameterQuantity.IdValue, r => RibProperties.PipeWallThickness(r)); }
            set { Update(PipeDiameterQuantity.IdValue, value, RibProperties.SetPipeWallThickness, "WallThickness"); }
        }

        public double? MaxWaterVelocity
        {
            get { return Display(WaterVelocityQuantity.IdValue, r => RibProperties.MaxWaterVelocity(r)); }
            set { Update(WaterVelocityQuantity.IdValue, value, (r, v) => RibProperties.SetMaxWaterVelocity(r, v), "MaxWaterVelocity"); }
        }

        public double? PipeLength
        {
            get { return Display(PipeLengthQuantity.IdValue, r => RibProperties.CalculatePipeLength(r)); }
            set
            {
                // The flag is set first: a value marks every rib's length as user-defined and null
                // marks it as calculated. With null, Update then writes nothing, so the stored
                // user length stays and the getter shows the calculated one.
                UpdateAllRibs(r => RibProperties.SetPipeLengthIsUserDefined(r, value.HasValue));
                Update(PipeLengthQuantity.IdValue, value, RibProperties.SetUserDefinedPipeLength, "PipeLength");
            }
        }

        public double? SpecificR
        {
            get { return Display(PipeSpecificRQuantity.IdValue, r => RibProperties.CalculatePipeSpecificR(r)); }
            set
            {
                // Likewise, a value switches every rib to a user-defined specific resistance, and
                // null switches it back to CalculatedByD.
                UpdateAllRibs(r => RibProperties.SetPipeRType(r, value.HasValue ? PipeRTypes.UserDefined : PipeRTypes.CalculatedByD));
                Update(PipeSpecificRQuantity.IdValue, value, RibProperties.SetUserDefinedPipeSpecificR, "SpecificR");
            }
        }

        public double? MinorLosses
        {
            // MinorLosses is compared and written without unit conversion.
            get { return ForAllRibs<double?>(r => RibProperties.MinorLossesK(r), (v1, v2) => v1 == v2); }
            set
            {
                if (!value.HasValue) return;
                UpdateAllRibs(r => RibProperties.SetMinorLossesK(r, value.Value));
                RaisePropertyChanged("MinorLosses");
            }
        }

        private double? Display(Guid quantityId, Func<IRib, double?> value)
        {
            // The common internal value is converted to display units; a mixed value reaches the
            // conversion as null.
            return IoC.UnitDisplayValue(quantityId, ForAllRibs(value, (v1, v2) => v1 == v2));
        }

        private void Update(Guid quantityId, double? displayValue, Action<IRib, double> setValue, string propertyName)
        {
            // The display value is converted back to internal units first; a null result writes
            // nothing and raises no notification.
            var value = IoC.UnitInternalValue(quantityId, displayValue);
            if (!value.HasValue) return;
            UpdateAllRibs(r => setValue(r, value.Value));
            RaisePropertyChanged(propertyName);
        }

        protected T ForAllRibs<T>(Func<IRib, T> propertyValue, Func<T, T, bool> equality)
        {
            // An empty list gives default(T); otherwise every rib is compared with the first. For
            // example, diameters 0.1 and 0.1 give 0.1, while 0.1 and 0.2 give null; with a
            // non-nullable T a mix would give 0 or false instead.
            if (_ribs.Count == 0) return default(T);
            var firstValue = propertyValue(_ribs[0]);
            return _ribs.All(r => equality(propertyValue(r), firstValue)) ? firstValue : default(T);
        }

        protected void UpdateAllRibs(Action<IRib> updateAction)
        {
            foreach (var rib in _ribs)
            {
                updateAction(rib);
            }
        }
    }
}
