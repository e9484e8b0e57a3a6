using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Обработчик сохранения типов выработок.
    /// </summary>
    internal class RibTypeServiceSaveHandler : ISaveHandler
    {
        /// <summary>
        /// Сохранение. 
        /// </summary>
        /// <param name="dataProvider">Провайдер для сохранения данных.</param>
        public void Save(IDataProvider dataProvider)
        {
            // Stores the shared default airway type list with the project through the supplied
            // provider.
            RibTypeService.Default.Save(dataProvider);
        }
    }
}
