/*
 * Adds a modelled-flow measurement to every rib item whose template enables the station property,
 * grouping the commands in one undoable container. It then reports through the optional callback
 * whether any station existed.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class SaveModelQsInStationsTask
    {
        /// <summary>
        /// Запуск задачи.
        /// <param name="afterAction">После сохранения результата.</param>
        /// </summary>
        public void Run(Action<bool> afterAction = null)
        {
            var success = false;
            var stations = IoC.Scene.RibItems().Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty)).ToList();
            // With no stations, nothing is executed or registered and the callback receives false.
            if (stations.Count > 0)
            {
                var container = new ContainerCommand((string)null);
                foreach (var station in stations)
                {
                    container.Add(new SaveModelQInStationCommand(station));
                }
                container.Execute();
                container.Register();
                success = true;
            }
            if (afterAction != null)
            {
                afterAction(success);
            }
        }
    }
}
