/*
 * Save-side counterpart of PipeTemplateServiceLoadHandler. It writes the default pipe template
 * service's data to the given provider through the same cast.
 */
using BRASAREX.PipeProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
	internal class PipeTemplateServiceSaveHandler : ISaveHandler
	{
		public void Save(IDataProvider dataProvider)
		{
			((DataDocumentService)PipeTemplateService.Default).Save(dataProvider);
		}
	}
}
