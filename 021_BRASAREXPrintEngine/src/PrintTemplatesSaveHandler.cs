namespace BRASAREX.PrintEngine
{
    /// <summary>
    /// Saves the shared service instance, so every save writes the same template set.
    /// </summary>
    public class PrintTemplatesSaveHandler : GarsaVoShell.Common.ISaveHandler
    {

        public void Save(GarsaVoShell.Common.IDataProvider dataProvider)
        {
            PrintTemplatesService.Default.Save(dataProvider);
        }
    }
}
