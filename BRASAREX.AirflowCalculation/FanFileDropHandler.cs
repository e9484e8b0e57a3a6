using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Обработчик перетаскивания файла с шаблонами вентиляторов.
    /// </summary>
    internal class FanFileDropHandler : IFileDropHandler
    {
        /// <summary>
        /// Расширение файлов, загрузку которых обрабатывает класс.
        /// </summary>
        public string FileExtension => ".vent";

        /// <summary>
        /// Обработать перетаскивание файла.
        /// </summary>
        /// <param name="fileName">Имя перетаскиваемого файла.</param>
        public void Handle(string fileName)
        {
            // A null name is rejected before the service is touched.
            if (fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            // Unlike the other drop handlers, no message is shown after a fan file loads.
            FanTemplateService.Default.LoadFromFile(fileName);
        }
    }
}
