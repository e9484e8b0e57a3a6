using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptimalControl
{
    /// <summary>
    /// The indicator that displays minimum air quantities on bulkheads.
    /// </summary>
    internal class BulkheadMinQIndicator : RibItemQuantityIndicator
    {
        /// <summary>
        /// Gets the unique identifier of the indicator.
        /// </summary>
        public readonly Guid IdValue = new Guid("e4746f70-971b-45f7-a2df-a529d9c06bd3");
        /// <summary>
        /// This is an instance field, yet it holds the same GUID for every instance;
        /// ObjectWithIndicators.HasIndicator matches items against it.
        /// </summary>
        public override Guid Id
        {
            get { return IdValue; }
        }

        /// <summary>
        /// Gets the quantity bound to the indicator.
        /// </summary>
        public override Guid QuantityId
        {
            // The value is expressed in air quantity units, so it is formatted like other airflow
            // values.
            get { return AirQQuantity.IdValue; }
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public override string DisplayName
        {
            get { return !IoC.LanguageIsEnglish ? "Мин. расход на перемычке" : "Min permissible air quantity"; }
        }

        /// <summary>
        /// Gets the name of the indicator's group.
        /// </summary>
        public override string GroupName
        {
            get { return !IoC.LanguageIsEnglish ? "Оптимальное управление" : "Optimal Control"; }
        }

        /// <summary>
        /// Gets the user-defined order of the group.
        /// </summary>
        public override double GroupIndex
        {
            // Both indicators share group index 5 and order index 10, so their order within the
            // group is not set by these values.
            get { return 5; }
        }

        /// <summary>
        /// Gets the user-defined group order.
        /// </summary>
        public override double OrderIndex
        {
            get { return 10; }
        }

        /// <summary>
        /// Gets the short display name.
        /// </summary>
        public override string ShortDisplayName
        {
            get { return "Qmin"; }
        }

        /// <summary>
        /// Checks whether the indicator is applicable to the item or not.
        /// </summary>
        /// <param name="ribItem">The item to check.</param>
        public override bool IsApplicable(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            // Applicability only asks whether the bulkhead can be used for control; whether it is
            // actually under control is checked in Value.
            return AirControlTask.BulkheadCanBeUsedForControl(ribItem);
        }

        /// <summary>
        /// Checks whether the indicator is displayed.
        /// </summary>
        /// <param name="ribItem">The item to check.</param>
        public override bool IsDisplayed(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            // The indicator appears either for all items when the mode is on, or for a single item
            // the user attached it to.
            return IoC.Scene.HasDisplayModeEnabled(DisplayBulkheadMinQsMode.ModeId) || ObjectWithIndicators.HasIndicator(ribItem, IdValue);
        }

        /// <summary>
        /// Calculates the value of the indicator.
        /// </summary>
        /// <param name="ribItem">The ribbon item to evaluate the indicator for.</param>
        public override object Value(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            // Items not under control return null, so no value is shown even where the indicator
            // applies.
            if (!RibItemProps.IsUnderControl(ribItem))
                return null;
            return RibItemProps.BulkheadMinQ(ribItem);
        }
    }

    /// <summary>
    /// The indicator displaying max pressures for fans.
    /// </summary>
    internal class FanMaxPressureIndicator : RibItemQuantityIndicator
    {
        /// <summary>
        /// Gets the unique identifier of the indicator.
        /// </summary>
        public readonly Guid IdValue = new Guid("5fbb5770-465c-4be7-a218-09a1afc50709");
        public override Guid Id
        {
            get { return IdValue; }
        }

        /// <summary>
        /// Gets the quantity bound to the indicator.
        /// </summary>
        public override Guid QuantityId
        {
            get { return FanPressureQuantity.IdValue; }
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public override string DisplayName
        {
            get { return !IoC.LanguageIsEnglish ? "Макс. напор вентилятора" : "Max fan pressure"; }
        }

        /// <summary>
        /// Gets the name of the indicator's group.
        /// </summary>
        public override string GroupName
        {
            get { return !IoC.LanguageIsEnglish ? "Оптимальное управление" : "Optimal Control"; }
        }

        /// <summary>
        /// Gets the user-defined order of the group.
        /// </summary>
        public override double GroupIndex
        {
            get { return 5; }
        }

        /// <summary>
        /// Gets the user-defined group order.
        /// </summary>
        public override double OrderIndex
        {
            get { return 10; }
        }

        /// <summary>
        /// Gets the short display name.
        /// </summary>
        public override string ShortDisplayName
        {
            get { return "Hmax"; }
        }

        /// <summary>
        /// Checks whether the indicator is applicable to the item or not.
        /// </summary>
        /// <param name="ribItem">The item to check.</param>
        public override bool IsApplicable(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            // Every fan qualifies here, while Value returns null for fans that are not under
            // control.
            return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty);
        }

        /// <summary>
        /// Checks whether the indicator is displayed.
        /// </summary>
        /// <param name="ribItem">The item to check.</param>
        public override bool IsDisplayed(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            // Same display rule as the bulkhead indicator: global mode or a per-item indicator.
            return IoC.Scene.HasDisplayModeEnabled(DisplayFanMaxPressureMode.ModeId) || ObjectWithIndicators.HasIndicator(ribItem, IdValue);
        }

        /// <summary>
        /// Calculates the value of the indicator.
        /// </summary>
        /// <param name="ribItem">The ribbon item to evaluate the indicator for.</param>
        public override object Value(IRibItem ribItem)
        {
            if (ribItem == null) throw new ArgumentNullException("ribItem");
            if (!RibItemProps.IsUnderControl(ribItem))
                return null;
            return RibItemProps.FanMaxPressure(ribItem);
        }

        /// <summary>
        /// Gets a value indicating whether the indicator is visible in FindWindow
        /// </summary>
        public override bool IsSearchVisible
        {
            // Hidden from the search window, while the bulkhead Qmin indicator keeps the default.
            get { return false; }
        }
    }
}
