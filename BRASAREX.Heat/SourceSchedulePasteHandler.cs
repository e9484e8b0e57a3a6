using System;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// обработка вставки в схему расписания источников тепла
    /// </summary>
    class SourceSchedulePasteHandler : IVisualObjectPasteHandler
    {
        /// <summary>Можно ли к обработке <paramref name="visualObject"/>? </summary>
        /// <param name="visualObject">Объект компоновки МГВК, к которому проверяется возможность применения данного обработчика</param>
        public bool IsApplicable(IVisualObject visualObject)
        {
            // Applies only to rib items whose template has the "HasSchedule" property enabled. A
            // null template makes the comparison false rather than throwing.
            return visualObject is IRibItem ribItem && ribItem.Template?.HasPropertyEnabled("HasSchedule") == true;
        }

        /// <summary>Обработка копирования свойств схемы</summary>
        /// <param name="visualObject">Объект компоновки МГВК, к которому применяется данный обработчик</param>
        /// <param name="copiedObject">Объект, который был скопирован ранее</param>
        /// <param name="motionVector">Вектор перемещения исходного объекта <paramref name="copiedObject" /> в новое положение в окне.</param>
        public bool Paste(IVisualObject visualObject, IVisualObject copiedObject, Vector motionVector)
        {
            // A null target is a caller error. A non-rib target or source is not an error and
            // returns false so other handlers can take it.
            if (visualObject == null) throw new ArgumentNullException("visualObject");
            if (!(visualObject is IRibItem) || !(copiedObject is IRibItem))
                return false;

            // Heat-source schedules are keyed by object Id, so a pasted copy has none until they
            // are duplicated here under the new Id.
            CopySourceSchedules(visualObject as IRibItem, copiedObject as IRibItem);
            return true;
        }

        /// <summary>
        /// Copies schedules in every heat model, not just the current one, so each model stays in
        /// step with the scheme.
        /// </summary>
        private void CopySourceSchedules(IRibItem newRibItem, IRibItem copiedRibItem)
        {
            foreach (var model in HeatModelService.Default.HeatModels)
            {
                foreach (var schedule in model.SourceSchedules.Where(s => s.TargetObjectId == copiedRibItem.Id))
                {
                    // At most one schedule per model is copied. Once the new item has any
                    // schedule, the remaining schedules of the source are skipped. If the new item
                    // already had a schedule in a model, nothing is copied into that model.
                    if (!model.SourceSchedules.Any(s => s.TargetObjectId == newRibItem.Id))
                    {
                        // Builds a new schedule object with only the target Id and the start and
                        // end times. The copy shares no instance with the source schedule.
                        model.AddSourceSchedule(new HeatSourceSchedule { TargetObjectId = newRibItem.Id, StartTime = schedule.StartTime, EndTime = schedule.EndTime });
                    }
                }
            }
        }
    }
}
