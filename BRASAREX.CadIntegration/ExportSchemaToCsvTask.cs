/*
 * Exports a schema to a CSV file. The runtime type of the export data picks one of four CSV
 * services, and the string it builds is awaited and then written in one piece to the file given at
 * construction.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Задача экспорта схемы в CSV файл в раскладке, которую задают данные экспорта.
    /// </summary>
    public class ExportSchemaToCsvTask : IExportSchemaToStringTask
    {
        private readonly string _fileName;

        public ExportSchemaToCsvTask(string fileName)
        {
            // The path is fixed at construction, so a null path fails here rather than at export
            // time.
            _fileName = fileName ?? throw new ArgumentNullException(nameof(fileName));
        }

        /// <summary>
        /// Число с десятичным разделителем текущей культуры (разделитель полей выбран отличным от него).
        /// </summary>
        public static string GetWritableDouble(double value)
        {
            // Uses the current culture, so 1.5 becomes "1,5" where the decimal separator is a
            // comma.
            return value.ToString(CultureInfo.CurrentCulture);
        }

        public async Task ExportAsync(ExportStringDataBase exportData, CancellationToken token = default(CancellationToken))
        {
            string csv;
            switch (exportData)
            {
                case ExportStringDataDefault data:
                    csv = await new DefaultCsvExportService().GetCsvStringAsync(data, token);
                    break;
                case ExportStringDataMicromine data:
                    csv = await new MicromineCsvExportService().GetCsvStringAsync(data, token);
                    break;
                case ExportCsvDataVentsim data:
                    csv = await new VentsimCsvExportService().GetCsvStringAsync(data, token);
                    break;
                case ExportStringDataGGIS data:
                    csv = await new GGISCsvExportService().GetCsvStringAsync(data, token);
                    break;
                default:
                    // Export data of any other type throws InvalidEnumArgumentException before
                    // anything is written.
                    throw new InvalidEnumArgumentException();
            }

            // Runs only after the whole string is built, so a failed or cancelled service leaves
            // an existing file untouched. Otherwise the file is replaced and written as UTF-8 with
            // a byte order mark.
            File.WriteAllText(_fileName, csv, Encoding.UTF8);
        }
    }
}
