using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    /// <summary>
    /// Логика взаимодействия для MineSectionInStations.xaml
    /// </summary>
    internal partial class MineSectionInStations : UserControl, IMineSectionPropertiesSection
    {
        /// <summary>
        /// Reports the same TadId as CommonProps and MineSectionOutStations, since Guid parsing
        /// ignores case, so the three share one tab. OrderIndex 1 sits between CommonProps' 0 and
        /// the return panel's 2.
        /// </summary>
        public MineSectionInStations()
        {
            InitializeComponent();
        }


        #region IMeasurementPropertiesTab
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Идентификатор вкладки диалога свойств замера (в данном случае только 1, поэтому просто создадим константу)
        /// </summary>
        public Guid TadId => new Guid("37515EC8-5008-4FF2-A4E1-446741A623B3");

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
        public double OrderIndex => 1;

        /// <summary>
        /// Заголовок секции диалога свойств участка выработок
        /// </summary>
        public string DisplayName => IoC.LanguageIsEnglish ? "Intake Airflow" : "Входящий поток";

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
            // Stored without a null check and handed to the view model as given.
            MineSection = mineSection;
            // Each Initialize replaces the DataContext with a new view model. AirflowTypes.Input
            // selects the intake side, where the return panel passes Output. Save is empty, so
            // this panel itself writes nothing to the section.
            DataContext = new MineSectionStationsVM(MineSection, AirflowTypes.Input);
        }

        /// <summary>
        /// Сохранить выбранные значения свойств
        /// </summary>
        public void Save()
        {
        }
        //------------------------------------------------------------------------------------
        #endregion // IMineSectionPropertiesSection
    }
}
