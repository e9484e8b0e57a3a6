using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>Класс представляет Тип измерения</summary>
    public abstract class MeasurementTypeBase : IMeasurementType
    {
        /// <summary>Идентификатор типа измерения</summary>
        public abstract Guid Id { get; }

        /// <summary>Отображаемое имя типа измерения</summary>
        public abstract string DisplayName { get; }

        /// <summary>Отображаемое имя результата измерения</summary>
        public abstract string ResultDisplayName { get; }

        /// <summary>Идентификатор физической величины, соответствующей измерению типа измерения</summary>
        public abstract Guid QuantityId { get; }

        /// <summary>Физическая величина, соответствующая измерению типа измерения</summary>
        public IPhysicalQuantity Quantity()
        {
            // The quantity is resolved through IoC on each call from QuantityId, not cached.
            return IoC.QuantityService.Quantity(QuantityId);
        }

        /// <summary>Получить значение измерения</summary>
        /// <param name="measurement">Измерение для получения значения</param>
        public abstract double MeasuredValue(Measurement measurement);

        /// <summary>Возвращает значение, показывающее, применим ли данный тип измерения к указанному объекту <paramref name="visualObject"/>.</summary>
        public abstract bool IsApplicable(IVisualObject visualObject);
    }
}
