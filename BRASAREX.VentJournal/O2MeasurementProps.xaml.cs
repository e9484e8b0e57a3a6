using System;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    /// <summary>
    /// Логика взаимодействия для O2MeasurementProps.xaml
    /// </summary>
    internal partial class O2MeasurementProps : UserControl, IMeasurementPropsPanel
    {
        /// <summary>
        /// Identifies this editor type. It is a different value from O2MeasurementType.IdValue,
        /// which IsApplicable checks against.
        /// </summary>
        public static readonly Guid IdValue = new Guid("49358F9D-4B2C-4CB7-AACB-1541668127E2");

        public O2MeasurementProps()
        {
            InitializeComponent();
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Гуид (идентификатор типа) данного объекта редактирования
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Порядок сортировки (у данного объекта не имеет смысла, т.к. в контекстном меню присутствует только 1 элемент этого типа)
        /// </summary>
        public double OrderIndex => 1.0;

        /// <summary>
        /// Можно ли использовать данный объект редактирования для указанного замера?
        /// </summary>
        /// <param name="measurement">Замер</param>
        /// <returns><value>true</value>, если можно</returns>
        public bool IsApplicable(Measurement measurement)
        {
            // Only O2 measurements qualify. A null argument throws NullReferenceException here,
            // because TypeId is read without a check.
            return measurement.TypeId == O2MeasurementType.IdValue;
        }

        /// <summary>
        /// Замер, свойства которого редактируются
        /// </summary>
        public Measurement Measurement { get; private set; }

        /// <summary>
        /// Инициализирует редактор данными для переданного замера
        /// </summary>
        /// <param name="measurement">Замер, для которого выполняется инициализация</param>
        public void Initialize(Measurement measurement)
        {
            // Null is rejected before assignment, so Measurement is never null once Initialize
            // returns. Save depends on that.
            if (measurement == null)
                throw new ArgumentNullException(nameof(measurement));

            Measurement = measurement;

            // Save reads with the same quantity id, so keep the two in step for the value to
            // round-trip.
            UIControlHelpers.Configure(_tbConcentration, GasConcentrationQuantity.IdValue, MeasurementProps.O2(measurement));
        }

        /// <summary>
        /// Сохраняет введенные в редактор данные в указанный для редактора замер
        /// </summary>
        public void Save()
        {
            // The measurement is changed only inside the callback, using the value ReadValue
            // passes in.
            UIControlHelpers.ReadValue(_tbConcentration, GasConcentrationQuantity.IdValue, false, q =>
            {
                MeasurementProps.SetO2(Measurement, q.Value);
            });
        }

        /// <summary>
        /// Создать новый такой же редактор
        /// </summary>
        /// <returns>Новый редактор</returns>
        public IMeasurementPropsPanel CreateNew()
        {
            // The new panel has no measurement yet; call Initialize on it before Save.
            return new O2MeasurementProps();
        }
    }
}
