/*
 * Wraps an optional airflow data export template and gives it a display name; a null template
 * stands for a user-defined set of parameters.
 */
namespace BRASAREX.AirflowCalculation
{
    using BRASAREX.WelmeRen.Common;
    using IoC = BRASAREX.WelmeRen.Common.IoC;

    internal class ExportTemplateVM : ViewModelBase
    {
        public ExportTemplateVM(IAirflowDataExportTemplate template = null)
        {
            this.Template = template;
        }

        public IAirflowDataExportTemplate Template { get; private set; }

        public string DisplayName
        {
            get
            {
                // Without a template the name is a fixed caption, English when the UI language is
                // English and Russian otherwise.
                if (this.Template != null)
                {
                    return this.Template.DisplayName;
                }
                if (!IoC.LanguageIsEnglish)
                {
                    return "Пользовательский набор параметров";
                }
                return "User-defined set of parameters";
            }
        }
    }
}
