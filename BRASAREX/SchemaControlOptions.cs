using BRASAREX.WelmeRen.Common;
using Ninject;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX
{
    /// <summary>
    /// Настройки выполнения проверок схемы
    /// </summary>
    public class SchemaControlOptions : IOptions
    {
        //Идентификаторы всех правил
        public List<Guid> RulesId { get; set; } = new List<Guid>();

        //Группы всех правил
        public List<VerificationRuleGroups?> RuleGroups { get; set; } = new List<VerificationRuleGroups?>();

        //Модель
        private bool? _isModel;

        //Типы выработок
        private bool? _isTypesWorkings;

        //Моделирование воздуха
        private bool? _isAirModeling;

        //Построение схемы
        private bool? _isSchemaBuilding;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        private SchemaControlOptions()
        {
            // All four groups start enabled, so each flag is non-null when the form first reads
            // it.
            IsSchemaBuilding = true;
            IsAirModeling = true;
            IsTypesWorkings = true;
            IsModel = true;

            // Runs once, when Default is built, so every IVerificationRule must already be bound
            // in IoC.Default by then. Rules with no group are left out.
            var verificationRules = IoC.Default.GetAll<IVerificationRule>().Where(w => w.RuleGroup.HasValue).ToList();

            // Example: rules A and B in AirModeling, C in Model, D with no group give RuleGroups
            // {AirModeling, Model} and RulesId {A, B, C}. Only the groups are de-duplicated.
            RuleGroups.AddRange(verificationRules.Select(s => s.RuleGroup).Distinct());

            RulesId.AddRange(verificationRules.Select(s => s.RuleId));
        }

        /// <summary>
        /// Значение по умолчанию
        /// </summary>
        public static readonly SchemaControlOptions Default = new SchemaControlOptions();

        /// <summary>
        /// Загрузить опцию по наименованию
        /// </summary>
        /// <param name="optionName">Наименование опции</param>
        /// <returns>Значение опции</returns>
        public string LoadOption(string optionName)
        {
            if (optionName == null)
                throw new ArgumentNullException(nameof(optionName));

            // If no IOptions is bound, TryGet gives null and so does this method. The name is
            // still checked first, so a null name always throws.
            var options = IoC.Default.TryGet<IOptions>();

            return options?.LoadOption(optionName);
        }

        /// <summary>
        /// Установить значение опции схемы
        /// </summary>
        /// <param name="optionName">Наименование опции</param>
        /// <param name="optionValue">Значение опции</param>
        public void SetOption(string optionName, string optionValue)
        {
            if (optionName == null)
                throw new ArgumentNullException(nameof(optionName));

            var options = IoC.Default.TryGet<IOptions>();

            options?.SetOption(optionName, optionValue);
        }

        /// <summary>
        /// Сохранить настройки
        /// </summary>
        public void Save()
        {
            // With no bound IOptions, saving does nothing.
            var options = IoC.Default.TryGet<IOptions>();

            options?.Save();
        }

        /// <summary>
        /// Модель
        /// </summary>
        public bool? IsModel
        {
            // Unwraps the field, so after a null is assigned through the setter this getter throws
            // InvalidOperationException.
            get => _isModel.Value;
            set => _isModel = value;
        }

        /// <summary>
        /// Типы выработок
        /// </summary>
        public bool? IsTypesWorkings
        {
            get => _isTypesWorkings.Value;
            set => _isTypesWorkings = value;
        }

        /// <summary>
        /// Моделирование воздуха
        /// </summary>
        public bool? IsAirModeling
        {
            get => _isAirModeling.Value;
            set => _isAirModeling = value;
        }

        /// <summary>
        /// Построение схемы
        /// </summary>
        public bool? IsSchemaBuilding
        {
            get => _isSchemaBuilding.Value;
            set => _isSchemaBuilding = value;
        }
    }
}
