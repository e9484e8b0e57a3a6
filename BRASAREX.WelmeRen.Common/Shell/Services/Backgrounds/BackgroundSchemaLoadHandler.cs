/*
 * Runs the background-to-visual-image replacement pass as a check during schema loading, logging a
 * line before and after it.
 */
using NLog;

namespace BRASAREX.WelmeRen.Common.Shell.Services.Backgrounds
{
    public class BackgroundSchemaLoadHandler : ICheckHandler
    {
        public void Check(IDataProvider dataProvider)
        {
            LogManager.GetCurrentClassLogger().Info($"Старт проверки на существование фоновых изображений в загружаемой схеме.");
            BackgroundReplaceService.CheckActiveBackgroundImages();
            LogManager.GetCurrentClassLogger().Info($"Проверка существование фоновых изображений закончена.");
        }
    }
}
