using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Обработчик сохранения воздухопроницаемости глухих перемычек.
    /// </summary>
    internal class BulkheadServiceSaveHandler : ISaveHandler
    {
        /// <summary>
        /// Сохранение. 
        /// </summary>
        /// <param name="dataProvider">Провайдер для сохранения данных.</param>
        public void Save(IDataProvider dataProvider)
        {
            // Stores the shared default permeability list with the project through the supplied
            // provider.
            BulkheadPermeabilityService.Default.Save(dataProvider);
        }
    }
}
