using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution
{
    /// <summary>
    /// Per-seal data for one tunnel segment: size of the seal and overpressure before and after it.
    /// </summary>
    public sealed class BulkheadInfo
    {
        /// <summary>
        /// Id объекта
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Код группового объекта выработки
        /// </summary>
        public int RibItemCode { get; set; }

        /// <summary>
        /// Является ли данная перемычка уплотнённой полностью?
        /// </summary>
        public bool IsSeal { get; set; }

        /// <summary>
        /// Длина горной выработки
        /// </summary>
        public double Length { get; set; }

        /// <summary>
        /// Длина перемычки в пределах горной выработки 
        /// </summary>
        public double SegmentLength { get; set; }

        /// <summary>
        /// Площадь поперечного сечения перемычки в пределахгорной выработки 
        /// </summary>
        public double Square { get; set; }

        /// <summary>
        /// Избыточное давление взрыва в начале «участка» выработки
        /// </summary>
        public double PressureBefore { get; set; }

        /// <summary>
        /// Избыточное давление взрыва в конце «участка» выработки
        /// </summary>
        public double PressureAfter { get; set; }

        /// <summary>
        /// No comment states its meaning and the code shown never reads or writes it.
        /// </summary>
        public double NextPressure { get; set; }

        /// <summary>
        /// Free-form text with no fixed format; the code shown never reads it.
        /// </summary>
        public string Debug { get; set; }
    }
}
