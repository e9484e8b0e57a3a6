using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    /// <summary>
    /// Логика взаимодействия для CommonProps.xaml
    /// </summary>
    internal partial class CommonProps : UserControl, IMineSectionPropertiesSection
    {
        /// <summary>
        /// Reports the same TadId as MineSectionInStations and MineSectionOutStations, since Guid
        /// parsing ignores case. OrderIndex 0, 1 and 2 order the three panels.
        /// </summary>
        public CommonProps()
        {
            InitializeComponent();
        }


        #region IMeasurementPropertiesTab
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Идентификатор вкладки диалога свойств замера (в данном случае только 1, поэтому просто создадим константу)
        /// </summary>
        public Guid TadId => new Guid("37515ec8-5008-4ff2-a4e1-446741a623b3");

        /// <summary>
        /// Порядок сортировки вкладки замера
        /// </summary>
        public double TabOrderIndex => 4;

        /// <summary>
        /// Имя вкладки для отображения на UI
        /// </summary>
        public string TabDisplayName => IoC.LanguageIsEnglish ? "Journal" : "Вентжурнал";
        //------------------------------------------------------------------------------------
        #endregion // IMeasurementPropertiesTab


        #region IMineSectionPropertiesSection
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Порядок сортировки
        /// </summary>
        public double OrderIndex => 0;

        /// <summary>
        /// Заголовок секции диалога свойств участка выработок
        /// </summary>
        public string DisplayName => IoC.LanguageIsEnglish ? "Common" : "Общее";

        /// <summary>
        /// Визуальное представление свойств
        /// </summary>
        public FrameworkElement UI => this;

        /// <summary>
        /// Участок выработок, с которым работает UI
        /// </summary>
        public MineSection MineSection { get; private set; }

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="mineSection">Участок выработок</param>
        /// <param name="ownerWindow">Окно, которому этот UI занадлежит</param>
        /// <param name="focus">Следует установить фокус ввода куда-либо</param>
        public void Initialize(MineSection mineSection, Window ownerWindow, bool focus)
        {
            // Stored without a null check. Save writes back to this section, so Initialize must
            // run before Save.
            MineSection = mineSection;

            _tbEmployeeInCharge.Text = MineSectionProps.EmployeeInCharge(mineSection);
            _tbMaxWorkers.Value = MineSectionProps.MaxWorkersPerDay(mineSection);
            // Save reads with the same ore production quantity id; keep the two in step.
            UIControlHelpers.Configure(_tbProduction, OreProductionQuantity.IdValue, MineSectionProps.MaxMiningPerDay(mineSection));
        }

        /// <summary>
        /// Сохранить выбранные значения свойств
        /// </summary>
        public void Save()
        {
            // Trimmed before storing, so input made only of spaces is saved as an empty string.
            MineSectionProps.SetEmployeeInCharge(MineSection, _tbEmployeeInCharge.Text.Trim());
            // IntegerUpDown.Value is a nullable int and is null when the box is empty. In that
            // case the stored worker count is kept, not cleared.
            if (_tbMaxWorkers.Value != null)
                MineSectionProps.SetMaxWorkersPerDay(MineSection, _tbMaxWorkers.Value.Value);
            // The maximum output is written only from the callback, with the value ReadValue
            // passes in.
            UIControlHelpers.ReadValue(_tbProduction, OreProductionQuantity.IdValue, false, production =>
            {
                MineSectionProps.SetMaxMiningPerDay(MineSection, production.Value);
            });
        }
        //------------------------------------------------------------------------------------
        #endregion // IMineSectionPropertiesSection
    }
}
