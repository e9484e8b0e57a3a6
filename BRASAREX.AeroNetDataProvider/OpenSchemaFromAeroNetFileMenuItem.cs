/*
 * Menu entry named OpenSchemaFromAeroNetFile, placed under the OpenSchema menu. Choosing it builds
 * a new OpenSchemaFromAeroNetFileCommand and runs it with null arguments, so the menu and the
 * command share one opening path.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal class OpenSchemaFromAeroNetFileMenuItem : MenuItemBase
    {
        public override string Name
        {
            get { return "OpenSchemaFromAeroNetFile"; }
        }

        public override string ParentMenuName
        {
            get { return "OpenSchema"; }
        }

        public override string DisplayName
        {
            get
            {
                // The label is chosen on every read, so a language switch takes effect the next
                // time the menu reads it: English when IoC.LanguageIsEnglish is true, Russian
                // otherwise.
                return IoC.LanguageIsEnglish
                           ? "Open Schema From File (aero_net)"
                           : "Открыть схему из файла (aero_net)";
            }
        }

        public override double OrderIndex
        {
            get { return 1.5; }
        }

        public override ImageSource Icon
        {
            get { return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/open_from_file_16.png", UriKind.RelativeOrAbsolute); }
        }

        public override void Execute()
        {
            new OpenSchemaFromAeroNetFileCommand().Execute(null);
            
            base.Execute();
        }
    }
}
