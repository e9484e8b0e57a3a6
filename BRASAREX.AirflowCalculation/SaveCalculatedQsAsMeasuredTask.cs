using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Задача по переносу текущих модельных расходов воздуха в выработках в качестве фактических.
    /// </summary>
    internal class SaveCalculatedQsAsMeasuredTask
    {
        /// <summary>
        /// Контейнер команд для отмены/повтора (undo-redo) действий.
        /// </summary>
        public ContainerCommand ContainerCommand { get; private set; }

        /// <summary>
        /// Запуск задачи.
        /// </summary>
        public void Run()
        {
            // All per-airway commands go into one container, so the whole bulk change undoes as a
            // single step.
            ContainerCommand = new ContainerCommand((string)null);
            var list = IoC.Scene.Ribs().ToList();
            var count = list.Count;
            for (var i = 0; i < count; i++)
            {
                var rib = list[i];
                ContainerCommand.Add(new SaveCalculatedQAsMeasuredCommand(rib));
            }
            // Executed before registration, so the undo history records an action that has already
            // been applied.
            ContainerCommand.Execute();
            ContainerCommand.Register();
        }
    }
}
