using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Обработчик сохранения шаблонов вентиляторов.
    /// </summary>
    internal class FanTemplateServiceSaveHandler : ISaveHandler
    {
        /// <summary>
        /// Сохранение. 
        /// </summary>
        /// <param name="dataProvider">Провайдер для сохранения данных.</param>
        public void Save(IDataProvider dataProvider)
        {
            FanTemplateService.Default.Save(dataProvider);
        }
    }
}
