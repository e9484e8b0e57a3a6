/*
 * Loads pump template data from the project's data provider into the shared default pump template
 * service and passes the merge flag through unchanged. The cast throws if the default service is
 * not a DataDocumentService.
 */
using BRASAREX.PipeProperties;
using BRASAREX.WelmeRen.Common;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Загружает насосы из проекта
	/// </summary>
	internal class PumpTemplateServiceLoadHandler : ILoadHandler
    {
		public void Load(IDataProvider dataProvider, bool mergeOption)
		{
			((DataDocumentService)PumpTemplateService.Default).Load(dataProvider, mergeOption);
		}
	}
}
