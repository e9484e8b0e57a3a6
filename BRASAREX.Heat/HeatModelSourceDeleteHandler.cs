using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.Heat
{
    /// <summary>
    /// обработка удаления в схеме расписания источников тепла
    /// </summary>
    class HeatModelSourceDeleteHandler : IVisualObjectDeleteHandler
    {
        /// <summary>Находится ли в рамках деятельности обработчика задействованный в выборке <paramref name="visualObject"/>? </summary>
        public bool IsForInnerSelection
        {
            get { return false; }
        }

        /// <summary>Приоритет обработчика. Для элементов со сложной логикой удаления значение следует выбирать выше, чтобы они не были обработанны раньше более приоритетных элементов или групп устройств. 0 - высший приоритет</summary>
        /// <value>Приоритет</value>
        public double Priority
        {
            // 10 is a low priority because 0 is the highest. This handler runs after handlers with
            // smaller values.
            get { return 10; }
        }

        /// <summary>Проверка возможности применить данный обработчик к <paramref name="visualObject"/>?</summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            var ribitem = visualObject as IRibItem;
            if (ribitem == null) return false;

            // The property name here must match the one used by SourceSchedulePasteHandler, so
            // that paste and delete handle the same objects.
            return ribitem.Template.HasPropertyEnabled("HasSchedule");
        }

        /// <summary>Выполнить удаление объектов компоновки МГВК из схемы для <paramref name="visualObject"/> переданных в объект</summary>
        /// <param name="visualObject">Обрабатываемый объект компоновки вентиляционной сети</param>
        public bool Delete(IVisualObject visualObject)
        {
            var ribItem = visualObject as IRibItem;
            if (ribItem == null) return false;

            // Only the schedules removed by the latest Delete call are kept for Restore. The shell
            // gets a separate instance per deletion through CreateNew.
            _deletedSchedules.Clear();

            foreach (var model in HeatModelService.Default.HeatModels)
            {
                // Iterates over a snapshot because RemoveSourceSchedule changes the collection
                // being enumerated. Every schedule targeting the item is removed, in every model.
                foreach (var schedule in model.SourceSchedules.ToList())
                {
                    if (schedule.TargetObjectId == ribItem.Id)
                    {
                        // The model is stored alongside each schedule so that Restore returns the
                        // schedule to its original owner.
                        _deletedSchedules.Add(Tuple.Create(schedule, model));
                        model.RemoveSourceSchedule(schedule);
                    }
                }
            }

            // Returns true even when the object had no schedules.
            return true;
        }

        /// <summary>
        /// Восстановить удаленные объекты
        /// </summary>
        public void Restore()
        {
            foreach (var schedueAndModel in _deletedSchedules)
            {
                var heatModel = schedueAndModel.Item2;
                var schedule = schedueAndModel.Item1;
                // Re-adds the original instances, so undo restores identical schedule objects.
                heatModel.AddSourceSchedule(schedule);
            }
        }

        /// <summary>Создать новый экземпляр обработчика удаления на основе текущего обработчика</summary>
        public IVisualObjectDeleteHandler CreateNew()
        {
            return new HeatModelSourceDeleteHandler();
        }

        private List<Tuple<HeatSourceSchedule, HeatModel>> _deletedSchedules = new List<Tuple<HeatSourceSchedule, HeatModel>>();
    }
}
