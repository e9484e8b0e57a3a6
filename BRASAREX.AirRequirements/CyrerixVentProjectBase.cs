using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Базовый класс для отчетов о вентиляции лавы и о вентиляционном оборудовании
    /// </summary>
    internal abstract class CyrerixVentProjectBase : ReportGenerator
    {
        /// <summary>
        /// Участок
        /// </summary>
        public MineSection Section { get; set; }

        /// <summary>
        /// Комбайн
        /// </summary>
        public IAirComponent Miner => Section.Components().Where(c => c.TypeId == BRASAREX.AirRequirements.Miner.IdValue).FirstOrDefault() is var a && a != null && Section.VentMode() is var b
            ? (b == null || b.TypeIsEnabled(BRASAREX.AirRequirements.Miner.IdValue) ? a : null)
            : (IAirComponent)null;
        /// <summary>
        /// Буровзрывные работы
        /// </summary>
        public IAirComponent Blasting => Section.Components().Where(c => c.TypeId == BRASAREX.AirRequirements.Blasting.IdValue).FirstOrDefault() is var a && a != null && Section.VentMode() is var b
            ? (b == null || b.TypeIsEnabled(BRASAREX.AirRequirements.Blasting.IdValue) ? a : null)
            : (IAirComponent)null;
        /// <summary>
        /// Минимальная скорость воздуха
        /// </summary>
        public IAirComponent VMin => Section.Components().Where(c => c.TypeId == BRASAREX.AirRequirements.VMin.IdValue).FirstOrDefault() is var a && a != null && Section.VentMode() is var b
            ? (b == null || b.TypeIsEnabled(BRASAREX.AirRequirements.VMin.IdValue) ? a : null)
            : (IAirComponent)null;
        /// <summary>
        /// Люди в смене
        /// </summary>
        public IAirComponent People => Section.Components().Where(c => c.TypeId == BRASAREX.AirRequirements.People.IdValue).FirstOrDefault() is var a && a != null && Section.VentMode() is var b
            ? (b == null || b.TypeIsEnabled(BRASAREX.AirRequirements.People.IdValue) ? a : null)
            : (IAirComponent)null;
        /// <summary>
        /// Вентилятор
        /// </summary>
        public IAirComponent Fan => Section.Components().Where(c => c.TypeId == AuxiliaryFan.IdValue).FirstOrDefault() is var a && a != null && Section.VentMode() is var b
            ? (b == null || b.TypeIsEnabled(AuxiliaryFan.IdValue) ? a : null)
            : (IAirComponent)null;
        /// <summary>
        /// Сведение по потребности участка
        /// </summary>
        public MineSectionCalculation Calculation { get; protected set; }
        /// <summary>
        /// Потребность участка в воздухе
        /// </summary>
        public AirConsumption Consumption { get; protected set; }
    }
}
