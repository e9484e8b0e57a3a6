/*
 * Turns a visual object of type T into display text for one physical quantity. ValueStr checks the
 * object's type, takes a number from the subclass's Value, converts it with the quantity's unit
 * and formats it with the quantity's formatting. Unit and formatting come from IoC.QuantityService
 * on first use and are cached. A shell event carrying UnitChangedEventId drops both caches, so the
 * next call fetches the current settings.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class ObjectQuantityIndicatorBase<T> : IObjectQuantityIndicator where T : class, IVisualObject
    {
        private PhysicalQuantityUnitFormatting _formatting;
        private IPhysicalQuantityUnit _unit;

        public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");

        /// <summary>
        /// The subscription is made only if IoC.Shell exists at construction; an indicator built
        /// without a shell keeps its cached unit and formatting.
        /// </summary>
        public ObjectQuantityIndicatorBase()
        {
            var shell = IoC.Shell;
            if (shell != null)
                shell.OnShellEvent += (o, e) =>
                {
                    if (e.EventId == UnitChangedEventId)
                    {
                        _formatting = null;
                        _unit = null;
                    }
                };
        }

        public abstract Guid Id { get; }

        public abstract Guid QuantityId { get; }

        public abstract string DisplayName { get; }

        public abstract string GroupName { get; }

        public abstract double GroupIndex { get; }

        public abstract double OrderIndex { get; }

        public virtual bool IsSearchVisible => true;

        /// <summary>
        /// If QuantityService is missing or returns null, nothing is cached and the lookup is tried
        /// again on the next access.
        /// </summary>
        public PhysicalQuantityUnitFormatting Formatting => _formatting ?? (_formatting = IoC.QuantityService?.QuantityFormatting(QuantityId));

        public IPhysicalQuantityUnit Unit => _unit ?? (_unit = IoC.QuantityService?.QuantityUnit(QuantityId));

        public string UnitOfMeasure => Unit == null ? "" : Unit.UnitStr;

        public abstract string ShortDisplayName { get; }

        public string ValueStr(IObjectWithCustomFields visualObject)
        {
            if (visualObject == null) throw new ArgumentNullException(nameof(visualObject));

            // Objects that are not of type T give an empty string.
            if (!(visualObject is T obj)) return "";

            double? value = null;

            try
            {
                // Value must return a boxed double; any other type becomes null through the as
                // cast. An exception thrown by Value is swallowed, and both cases give an empty
                // string.
                value = Value(obj) as double?;
            }
            catch (Exception)
            {
            }

            if (!value.HasValue) return "";

            var formatting = Formatting;

            var unit = Unit;

            // Without formatting or a unit, the raw number is returned through its own ToString.
            if (formatting == null || unit == null) return value.ToString();

            var displayValue = unit.DisplayValue(value.Value);

            var result = formatting.FormattedValueStr(displayValue);
            // Only the exact text 0 is hidden; a result such as 0.0 is still shown.
            if (result == "0" && IndicatorOptions.Default.HideZeroValues) return "";

            return result;
        }

        public override string ToString()
        {
            return DisplayName;
        }

        public abstract object Value(T visualObject);
    }
}
