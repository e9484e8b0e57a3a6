/*
 * Wraps an optional export template for display. A null template stands for a user-defined
 * parameter set, whose display name is chosen in English or Russian by the current language flag
 * each time it is read.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    class ExportTemplateVM : ViewModelBase
    {
        public ExportTemplateVM(IDataExportTemplate template = null)
        {
            Template = template;
        }

        public IDataExportTemplate Template { get; private set; }


        public string DisplayName
        {
            get { return Template != null ? Template.DisplayName : 
                        ( IoC.LanguageIsEnglish == false ? "Пользовательский набор параметров" : "User-defined set of parameters" );
            }
        }
    }
}
