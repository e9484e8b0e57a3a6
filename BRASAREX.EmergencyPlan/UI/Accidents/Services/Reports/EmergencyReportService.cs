/*
 * Entry point for building an emergency report file. CreateReport checks the file name, then hands
 * the name and the optional node to ReportOldFormat or ReportNewFormat depending on isOldFormat.
 * It shows a warning instead when the name is missing.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Accidents.Services.Reports
{
    public class EmergencyReportService
    {
        #region Static members

        public static void CreateReport(string fileName, INode position = null, bool isOldFormat = false)
        {
            // A null or empty name shows a warning in English or Russian, chosen by
            // IoC.LanguageIsEnglish, and no report is written.
            if (!CheckInputData(fileName)) return;

            if (isOldFormat)
            {
                // position reaches either builder unchanged, null included.
                ReportOldFormat.PopulateReport(fileName, position);
                return;
            }

            ReportNewFormat.PopulateReport(fileName, position);
        }

        private static bool CheckInputData(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                IoC.MessageBox.ShowWarning(IoC.LanguageIsEnglish ? "Failed to create an emergency report." : "Не удалось создать аварийный отчёт.");
                return false;
            }
            return true;
        }

        #endregion // Static members
    }
}
