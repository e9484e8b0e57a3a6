/*
 * Imports the operating part of emergency positions from a JSON file the user picks and applies it
 * to matching positions on the current scheme. After the file dialog, the command indexes the
 * scene nodes that are emergency positions by Id. It then deserializes the file into
 * ImportFromJsonPosition objects, whose helper classes below mirror the JSON shape. Each file
 * entry whose Id matches a scheme position goes to PositionProperties.ImportOperatingPart. The
 * read-and-apply block runs inside ErrorHandler.TryExecuteFileAction, and the outcome is reported
 * through a notification or an error box, each followed by a scene refresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Newtonsoft.Json;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

// ReSharper disable LocalizableElement

namespace BRASAREX.EmergencyPlan
{
    internal class AddOperatingPartInPositionsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("028e1b61-f9b5-41c9-99e1-9a9ba0e9131d");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Import an operating part BRASAREX" : "Импорт оперативной части ПЛА";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        public override void Execute(object args)
        {
            var filter = IoC.LanguageIsEnglish ? "JSON files|*.json|All files|*.*" : "JSON файлы|*.json|Все файлы|*.*";
            var dlg = new OpenFileDialog
            {
                Filter = filter,
                FilterIndex = 0,
                Multiselect = false,
                CheckFileExists = true,
                CheckPathExists = true,
                ReadOnlyChecked = true
            };

            var result = dlg.ShowDialog();
            // ShowDialog returns a nullable bool, so both Cancel (false) and a dialog closed
            // without a result (null) end the command here before the scene is touched.
            if (result != true) return;

            //Словарь существующих на схеме позиций.
            var schemaPositions = IoC.Scene.AllNodes().Where(n => n.IsEmergencyPosition()).ToDictionary(n =>  n.Id);
            // With no positions on the scheme, nothing in the file could match, so the file is
            // never read; this return also skips base.Execute.
            if (schemaPositions.Count == 0)
            {
                IoC.Notification.Notify("Импорт оперативной части ПЛА", "На выбранной схеме отсутствуют позиции. Импорт ПЛА невозможен.");
                return;
            }

            IoC.Scene.ClearSelection();

            // Both values are declared outside the lambda so the catch block and the final
            // notification can read how many entries the file held and how many were applied.
            var positions = new List<ImportFromJsonPosition>();
            var importedPostions = 0;
            // Проба выполнения действий
            var isExceptionThrowing = ErrorHandler.TryExecuteFileAction(() =>
            {
                try
                {
                    var jsonContent = File.ReadAllText(dlg.FileName);
                    // Only a zero-length file is stopped here; a file holding only whitespace goes
                    // on to the deserializer.
                    if (string.IsNullOrEmpty(jsonContent))
                    {
                        IoC.Notification.Notify("Импорт оперативной части ПЛА", "JSON-файл пуст. Импорт ПЛА невозможен.");
                        return;
                    }
                    positions = JsonConvert.DeserializeObject<List<ImportFromJsonPosition>>(jsonContent) ?? new List<ImportFromJsonPosition>();
                    // A repeated Id in the file makes ToDictionary throw, which is caught below; a
                    // JSON null gives an empty list here.
                    var jsonDir = positions.ToDictionary(n => n.Id);
                    foreach (var pair in jsonDir)
                    {
                        // File entries with no matching scheme position are skipped and not
                        // counted, so 5 entries with 3 matching Ids end as "3 of 5".
                        if (!schemaPositions.ContainsKey(pair.Key)) continue;
                        PositionProperties.ImportOperatingPart(schemaPositions[pair.Key], pair.Value);
                        importedPostions++;
                    }
                }
                // Перехват исключений
                catch (Exception ex)
                {
                    // The partial count is appended only when at least one position was already
                    // changed. For example, a failure after three of five entries were imported
                    // reads "imported 3 of 5", while a failure before any import shows just the
                    // exception message.
                    var error = "Произошла ошибка при импорте: «" + ex.Message + "»" + (importedPostions > 0 ? $", импортировано {importedPostions} из {positions.Count} позиций." : "");
                    IoC.MessageBox.ShowError(error);
                    // The scene is refreshed even on failure, because positions handled before the
                    // exception keep their imported data.
                    IoC.Scene.Refresh();
                }
            });

            // Если попытка выполнения действий успешна
            if (isExceptionThrowing)
            {
                // Reached when TryExecuteFileAction returns true; the message reuses the same
                // counts, e.g. "3 of 5" when two file entries had no counterpart on the scheme.
                IoC.Notification.Notify("Импорт оперативной части ПЛА", $"Импортировано {importedPostions} из {positions.Count} позиций.");
                IoC.Scene.Refresh();
            }
            
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }

    #region Вспомогательные классы для импорта

    /// <summary>
    /// Вспомогательный класс подразделения из json.
    /// </summary>
    public class ImportFromJsonDepartment
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Вспомогательный класс регламентирующих документов из json.
    /// </summary>
    public class ImportFromJsonGuide
    {
        public Guid Id { get; set; }

        public string Label { get; set; }

        public ImportFromJsonResponsible Responsible { get; set; }

        public bool WaitForResponsibleNotified { get; set; }
    }

    /// <summary>
    /// Вспомогательный класс позиций из json.
    /// </summary>
    public class ImportFromJsonPosition
    {
        /// <summary>
        /// Matched against the scene node Id, and must be unique within the file for ToDictionary
        /// to succeed.
        /// </summary>
        public Guid Id { get; set; }

        [CanBeNull] public string Name { get; set; }

        [CanBeNull] public string Title { get; set; }

        [CanBeNull] public string AdditionalInfo { get; set; }

        [CanBeNull] public string Type { get; set; }

        [CanBeNull] public string Color { get; set; }

        [CanBeNull] public string BorderColor { get; set; }

        [CanBeNull] public string WaysOut { get; set; }

        public int AccidentType { get; set; }

        /// <summary>
        /// Keyed by Guid, so Newtonsoft must be able to convert each JSON property name of this
        /// object into a Guid.
        /// </summary>
        [CanBeNull] public Dictionary<Guid, ImportFromJsonMissionsMineRescue> MissionsMineRescuers { get; set; }

        [CanBeNull] public Dictionary<Guid, ImportFromJsonGuide> Guide { get; set; }

        [CanBeNull] public List<Guid> GuideOrderBy { get; set; }
    }

    /// <summary>
    /// Вспомогательный класс Задание на горноспасательное подразделение из json.
    /// </summary>
    public class ImportFromJsonMissionsMineRescue
    {
        public Guid Id { get; set; }

        public ImportFromJsonDepartment Department { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// Вспомогательный класс ответственного лица из json.
    /// </summary>
    public class ImportFromJsonResponsible
    {
        public Guid Id { get; set; }

        [CanBeNull] public string Employee { get; set; }

        [CanBeNull] public string Phone { get; set; }

        [CanBeNull] public string Position { get; set; }

        [CanBeNull] public string PersonalPhone { get; set; }
    }

    #endregion
}
