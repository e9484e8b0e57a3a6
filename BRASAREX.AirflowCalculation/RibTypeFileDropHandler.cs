using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Обработчик перетаскивания файла с типами выработок.
    /// </summary>
    internal class RibTypeFileDropHandler : IFileDropHandler
    {
        /// <summary>
        /// Расширение файлов, загрузку которых обрабатывает класс.
        /// </summary>
        public string FileExtension => ".ribtypes";

        /// <summary>
        /// Обработать перетаскивание файла.
        /// </summary>
        /// <param name="fileName">Имя перетаскиваемого файла.</param>
        public void Handle(string fileName)
        {
            // A null name is rejected before the service is touched, so the airway type list is
            // left as it was.
            if (fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            // If loading throws, the success message below is never shown.
            RibTypeService.Default.LoadFromFile(fileName);
            string loadSuccess;
            if (IoC.LanguageIsEnglish)
            {
                loadSuccess = "The dictionary with airflow types was successfully loaded.";
            }
            else
            {
                loadSuccess = "Справочник с типами выработок успешно загружен.";
            }

            IoC.MessageBox.ShowMessage(loadSuccess);
        }
    }
}
