/*
 * Declares a cancellable asynchronous export of schema data described by an ExportStringDataBase.
 */
using System.Threading.Tasks;
using System.Threading;
using BRASAREX.CadIntegration.Utilities;

namespace BRASAREX.CadIntegration
{
    public interface IExportSchemaToStringTask
    {
        /// <summary>
        /// Callers may omit the token.
        /// </summary>
        Task ExportAsync(ExportStringDataBase exportData, CancellationToken token = default(CancellationToken));
    }
}
