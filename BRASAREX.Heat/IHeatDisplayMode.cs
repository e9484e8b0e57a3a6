using System;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Contract for a heat display mode that can be switched on and off, with separate events for
    /// its own activation and for heat view mode.
    /// </summary>
    internal interface IHeatDisplayMode
    {
        /// <summary>
        /// Уникальный Guid экземпляра
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Guid реализуемого типа способа отображения
        /// </summary>
        Guid ExclusiveModeId { get; }
        
        /// <summary>
        /// Отображаемое имя способа визуализации
        /// </summary>
        string DiplayName { get; }

        /// <summary>
        /// Описание способа визуализации
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Нужно ли включить при первой визуализации в новой сессии
        /// по умолчанию для тестов новых функций
        /// </summary>
        bool IsEnabledByDefault { get; }

        /// <summary>
        /// Raised through RaiseOnActivation; implementations expose both members as a pair.
        /// </summary>
        event EventHandler OnActivation;

        /// <summary>
        /// Активация данного отображателя
        /// </summary>
        void RaiseOnActivation();

        /// <summary>
        /// Paired with OnActivation; subscribers should handle both.
        /// </summary>
        event EventHandler OnDeactivation;

        /// <summary>
        /// Деактивация данного отображателя
        /// </summary>
        void RaiseOnDeactivation();

        /// <summary>
        /// Tied to heat view mode activation, not to this mode's own activation.
        /// </summary>
        event EventHandler OnHeatViewModeActivation;

        /// <summary>
        /// Активация расчёта HeatVisualization
        /// </summary>
        void RaiseOnHeatViewModeActivation();

        /// <summary>
        /// Counterpart of OnHeatViewModeActivation, raised through RaiseOnHeatViewModeDeactivation.
        /// </summary>
        event EventHandler OnHeatViewModeDeactivation;

        /// <summary>
        /// Деактивация расчёта HeatVisualization
        /// </summary>
        void RaiseOnHeatViewModeDeactivation();
    }
}
