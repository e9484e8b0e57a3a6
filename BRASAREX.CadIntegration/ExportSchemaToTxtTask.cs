/*
 * Exports a schema to a Ventsim TXT file. The Ventsim TXT service builds the text, which then
 * replaces the file given at construction.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.CadIntegration.UI.Export.Data.Ventsim;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Задача экспорта схемы в TXT файл Ventsim.
    /// </summary>
    public class ExportSchemaToTxtTask : IExportSchemaToStringTask
    {
        private readonly string _fileName;

        public ExportSchemaToTxtTask(string fileName)
        {
            _fileName = fileName ?? throw new ArgumentNullException(nameof(fileName));
        }

        public async Task ExportAsync(ExportStringDataBase exportData, CancellationToken token = default(CancellationToken))
        {
            // Only Ventsim TXT data is accepted; any other export data fails this cast with
            // InvalidCastException before the file is touched.
            var txt = await new VentsimTxtExportService().GetCsvStringAsync((ExportTxtDataVentsim)exportData, token);
            File.WriteAllText(_fileName, txt, Encoding.UTF8);
        }
    }
}
