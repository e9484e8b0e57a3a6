/*
 * Save-side counterpart of PumpTemplateServiceLoadHandler. It writes the default pump template
 * service's data to the given provider through the same cast.
 */
using BRASAREX.PipeProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Сохраняет насосы из проекта
	/// </summary>
	internal class PumpTemplateServiceSaveHandler : ISaveHandler
	{
		public void Save(IDataProvider dataProvider)
		{
			((DataDocumentService)PumpTemplateService.Default).Save(dataProvider);
		}
	}
}
