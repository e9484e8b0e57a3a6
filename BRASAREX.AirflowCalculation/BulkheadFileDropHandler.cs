using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Обработчик перетаскивания файла с воздухопроницаемостью глухих перемычек.
    /// </summary>
    internal class BulkheadFileDropHandler : IFileDropHandler
    {
        /// <summary>
        /// Расширение файлов, загрузку которых обрабатывает класс.
        /// </summary>
        public string FileExtension => ".bulk";

        /// <summary>
        /// Обработать перетаскивание файла.
        /// </summary>
        /// <param name="fileName">Имя перетаскиваемого файла.</param>
        public void Handle(string fileName)
        {
            // A null name is rejected before the service is touched, so the reference list is left
            // as it was.
            if (fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            // If loading throws, the success message below is never shown.
            BulkheadPermeabilityService.Default.LoadFromFile(fileName);

            string loadSuccess;
            if (IoC.LanguageIsEnglish)
            {
                loadSuccess = "The dictionary with the values of air permeability was successfully loaded.";
            }
            else
            {
                loadSuccess = "Справочник с воздухопроницаемостью глухих перемычек успешно загружен.";
            }

            // The message only appears after LoadFromFile returns without an exception.
            IoC.MessageBox.ShowMessage(loadSuccess);
        }
    }
}
