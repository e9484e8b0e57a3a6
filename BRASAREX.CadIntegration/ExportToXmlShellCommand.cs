/*
 * Saves the current schema as XML. A save dialog supplies the path, which is wrapped in an
 * XmlSchemaProvider, the same provider type used by the XML import. The provider is handed to
 * ExportSchemaToXmlTask, and a success notification and base.Execute follow.
 */
using Microsoft.Win32;

using BRASAREX.WelmeRen.Common;

using System;

namespace BRASAREX.CadIntegration
{
    using BRASAREX.CadIntegration.Shell_Commands;

    /// <summary>
    /// Команда экспорта модели-схемы в XML.
    /// </summary>
    internal class ExportToXmlShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("799bc758-8ebb-4fc8-a4dd-fbe1a9ba2b33");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Export the schema to an XML file" : "Экспортировать схему в XML файл";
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
            var dialog = new SaveFileDialog
            {
                Filter = filter,
                FilterIndex = 0
            };
            // Cancelling returns before the export, the notification and base.Execute.
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            var provider = new XmlSchemaProvider(dialog.FileName);
            var exportToXmlTask = new ExportSchemaToXmlTask();
            // Export runs synchronously; if it throws, the notification and base.Execute are
            // skipped.
            exportToXmlTask.Export(provider);

            var notifyTitle = IoC.LanguageIsEnglish ? "Export to XML" : "Экспорт в XML";
            var notifyMessage = IoC.LanguageIsEnglish ? "Export to XML has been completed." : "Экспорт в XML успешно завершен.";
            IoC.Notification.Notify(notifyTitle, notifyMessage);

            base.Execute(args);
        }
    }
}
