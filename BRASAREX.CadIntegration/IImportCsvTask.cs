/*
 * Declares a processing step run asynchronously under a caller-supplied cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRASAREX.CadIntegration
{
    public interface IImportCsvTask
    {
        Task ProcessAsync(CancellationToken token);
    }
}
