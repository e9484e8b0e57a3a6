using System;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    /// <summary>
    /// Логика взаимодействия для NOxMeasurementProps.xaml
    /// </summary>
    internal partial class NOxMeasurementProps : UserControl, IMeasurementPropsPanel
    {
        /// <summary>
        /// Identifies this editor type. It is a different value from NOxMeasurementType.IdValue,
        /// which IsApplicable checks against.
        /// </summary>
        public static readonly Guid IdValue = new Guid("3210D86A-2202-4331-AB70-FC91191A6EAF");

        public NOxMeasurementProps()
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
            // Only NOx measurements qualify. A null argument throws NullReferenceException here,
            // because TypeId is read without a check.
            return measurement.TypeId == NOxMeasurementType.IdValue;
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
            UIControlHelpers.Configure(_tbConcentration, GasConcentrationQuantity.IdValue, MeasurementProps.NOx(measurement));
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
                MeasurementProps.SetNOx(Measurement, q.Value);
            });
        }

        /// <summary>
        /// Создать новый такой же редактор
        /// </summary>
        /// <returns>Новый редактор</returns>
        public IMeasurementPropsPanel CreateNew()
        {
            // The new panel has no measurement yet; call Initialize on it before Save.
            return new NOxMeasurementProps();
        }
    }
}
