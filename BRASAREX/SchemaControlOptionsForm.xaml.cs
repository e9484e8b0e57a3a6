/*
 * Shows the four verification-group flags of the shared SchemaControlOptions.Default as
 * checkboxes, and on OK writes the choices back to them. OK also keeps the RuleGroups and RulesId
 * lists in step: a checked group is added together with the ids of every registered rule in it,
 * and an unchecked group is removed along with those ids. Escape closes the dialog with
 * DialogResult false and leaves the settings as they were. All changes go straight into the shared
 * Default instance, so other readers see them at once, and Save is not called here.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using System.Linq;

namespace BRASAREX
{
    /// <summary>
    /// Форма выбора параметров проверки
    /// </summary>
    internal partial class SchemaControlOptionsForm : Window
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public SchemaControlOptionsForm()
        {
            // The generated checkbox fields are only assigned by InitializeComponent, so it has to
            // run before they are read.
            InitializeComponent();

            var settings = SchemaControlOptions.Default;

            // The constructor of Default sets all four flags to true, so the boxes start checked
            // until OK stores other values.
            _cbSchemaBuilding.IsChecked = settings.IsSchemaBuilding;
            _cbAirModeling.IsChecked = settings.IsAirModeling;
            _cbTypesWorkings.IsChecked = settings.IsTypesWorkings;
            _cbModel.IsChecked = settings.IsModel;
        }

        /// <summary>
        /// Обработчик события: события нажатия клавиш
        /// </summary>
        /// <param name="sender">Объект, вызвавший событие</param>
        /// <param name="e">Аргументы события нажатия клавиши</param>
        private void WindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // PreviewKeyDown tunnels from the window down, so Escape is caught before the focused
            // control can react to it.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                DialogResult = false;
            }
        }

        /// <summary>
        /// Обработчик события: нажат ко кнопки "ОК"
        /// </summary>
        /// <param name="sender">Кнопка, на которой было совершено нажатие</param>
        /// <param name="e">Аргументы события нажатия кнопки</param>
        private void BtOKClick(object sender, RoutedEventArgs e)
        {
            var settings = SchemaControlOptions.Default;

            // Comparing with true turns an unchecked or indeterminate (null) box into false.
            settings.IsModel = _cbModel.IsChecked == true;

            if (settings.IsModel == true)
                AddRuleGroup(VerificationRuleGroups.Model);
            else
                RemoveRuleGroup(VerificationRuleGroups.Model);

            settings.IsSchemaBuilding = _cbSchemaBuilding.IsChecked == true;

            if (settings.IsSchemaBuilding == true)
                AddRuleGroup(VerificationRuleGroups.SchemaBuilding);
            else
                RemoveRuleGroup(VerificationRuleGroups.SchemaBuilding);

            settings.IsAirModeling = _cbAirModeling.IsChecked == true;

            if (settings.IsAirModeling == true)
                AddRuleGroup(VerificationRuleGroups.AirModeling);
            else
                RemoveRuleGroup(VerificationRuleGroups.AirModeling);

            settings.IsTypesWorkings = _cbTypesWorkings.IsChecked == true;

            if (settings.IsTypesWorkings == true)
                AddRuleGroup(VerificationRuleGroups.TypesWorkings);
            else
                RemoveRuleGroup(VerificationRuleGroups.TypesWorkings);

            // This is set only after all four groups are updated, which closes the dialog and
            // tells the caller to use the new settings.
            DialogResult = true;
        }

        /// <summary>
        /// Удалить группу из проверки
        /// </summary>
        /// <param name="group">Группа для удаления</param>
        private void RemoveRuleGroup(VerificationRuleGroups group)
        {
            var settings = SchemaControlOptions.Default;

            // List.Remove drops only the first match, which is enough because the group is kept in
            // the list at most once.
            settings.RuleGroups.Remove(group);

            // The query is deferred, so RemoveAll runs it again for each id it tests.
            var guidForRemove = IoC.Default.GetAll<IVerificationRule>()
                .Where(w => w.RuleGroup == group)
                .Select(s => s.RuleId);

            settings.RulesId.RemoveAll(r => guidForRemove.Contains(r));
        }

        /// <summary>
        /// Добавить группу в проверку
        /// </summary>
        /// <param name="group">Группа для добавления</param>
        private void AddRuleGroup(VerificationRuleGroups group)
        {
            var settings = SchemaControlOptions.Default;

            // The Contains check keeps each group in the list only once.
            if (!settings.RuleGroups.Contains(group))
                settings.RuleGroups.Add(group);

            var libs = IoC.Default.GetAll<IVerificationRule>()
                .Where(w => w.RuleGroup == group)
                .Select(s => s.RuleId);

            // ToList materializes the ids before AddRange, because the Except query reads RulesId
            // while it is being changed. Example: the group has rules A and B and RulesId already
            // holds A, so only B is added.
            settings.RulesId.AddRange(libs.Except(settings.RulesId).ToList());
        }
    }
}
