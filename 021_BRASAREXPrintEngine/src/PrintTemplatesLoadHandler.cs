namespace BRASAREX.PrintEngine
{
    /// <summary>
    /// Loads the shared service instance; mergeOption is passed through unchanged.
    /// </summary>
    public class PrintTemplatesLoadHandler : GarsaVoShell.Common.ILoadHandler
    {
        public void Load(GarsaVoShell.Common.IDataProvider dataProvider, bool mergeOption)
        {
            PrintTemplatesService.Default.Load(dataProvider, mergeOption);
        }
    }
}
