/*
 * Loads pipe template data from the project's data provider into the shared default pipe template
 * service and passes the merge flag through unchanged.
 */
using BRASAREX.PipeProperties;
using BRASAREX.WelmeRen.Common;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
	internal class PipeTemplateServiceLoadHandler : ILoadHandler
    {
		/// <summary>
		/// The cast throws InvalidCastException if the default service is not a
		/// DataDocumentService.
		/// </summary>
		public void Load(IDataProvider dataProvider, bool mergeOption)
		{
			((DataDocumentService)PipeTemplateService.Default).Load(dataProvider, mergeOption);
		}
	}
}
