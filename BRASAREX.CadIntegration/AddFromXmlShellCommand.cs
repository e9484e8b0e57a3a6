/*
 * Imports a schema from an XML file, in the same order as the DXF import. The user picks a file
 * with an open dialog, the path is wrapped in an XmlSchemaProvider, and ImportForm is shown over
 * it with the shell's dialog owner. Both dialogs must return true before base.Execute runs;
 * closing or cancelling either one ends the command with no further effect.
 */
using Microsoft.Win32;

using BRASAREX.WelmeRen.Common;

using System;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Команда загрузки КСС из XML-файла.
    /// </summary>
    internal class AddFromXmlShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("571e7303-14c1-48f5-8019-45a33c8ea10a");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Add a schema from an XML file" : "Добавить схему из XML файла";
            }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        public override void Execute(object args)
        {
            // Подготовка фильтров для отображения в основном диалоговом окне
            var filter = IoC.LanguageIsEnglish ? "XML files|*.xml|All files|*.*" : "XML файлы|*.xml|Все файлы|*.*";
            var dialog = new OpenFileDialog
            {
                Filter = filter,
                FilterIndex = 0
            };

            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // The same provider type is used by the XML export, so import and export share one
            // file handler.
            var schemaProvider = new XmlSchemaProvider(dialog.FileName);
            var window = new ImportForm(schemaProvider)
            {
                Owner = IoC.Shell.OwnerForDialogs
            };

            if (window.ShowDialog() != true)
            {
                return;
            }

            base.Execute(args);
        }
    }
}
