using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.Heat
{
    /// <summary>
    /// обработка удаления в схеме вентиляторного расписания вентиляционной модели тепла
    /// </summary>
    class HeatModelFanDeleteHandler : IVisualObjectDeleteHandler
    {
        /// <summary>Находится ли в рамках деятельности обработчика задействованный в выборке <paramref name="visualObject"/>? </summary>
        public bool IsForInnerSelection
        {
            // The handler works on each selected object alone, not on objects inside a selected
            // group.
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

            // Only fans have fan schedules. The template is dereferenced without a null check, so
            // a rib item with no template throws here.
            return ribitem.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty);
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

            // Searches every heat model, because the same fan can be scheduled in several of them.
            foreach (var model in HeatModelService.Default.HeatModels)
            {
                // Iterates over a snapshot because RemoveFanSchedule changes the collection being
                // enumerated.
                foreach (var schedule in model.FanSchedules.ToList())
                {
                    if (schedule.FanId == ribItem.Id)
                    {
                        // Records the owning model with each schedule, so Restore can put the
                        // schedule back into the same model.
                        _deletedSchedules.Add(Tuple.Create(schedule, model));
                        model.RemoveFanSchedule(schedule);
                    }
                }
            }

            // Returns true even when no schedule matched. A fan without schedules still counts as
            // handled.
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
                // Re-adds the same schedule instances that were removed, so any references to them
                // remain valid after undo.
                heatModel.AddFanSchedule(schedule);
            }
        }

        /// <summary>Создать новый экземпляр обработчика удаления на основе текущего обработчика</summary>
        public IVisualObjectDeleteHandler CreateNew()
        {
            // Each delete operation needs its own record of removed schedules for undo, so a
            // fresh, empty handler is returned.
            return new HeatModelFanDeleteHandler();
        }

        private List<Tuple<FanSchedule, HeatModel>> _deletedSchedules = new List<Tuple<FanSchedule, HeatModel>>();
    }
}
