using System;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    /// <summary>
    /// Логика взаимодействия для NOMeasurementProps.xaml
    /// </summary>
    internal partial class NOMeasurementProps : UserControl, IMeasurementPropsPanel
    {
        /// <summary>
        /// Identifies this editor type. It is a different value from NOMeasurementType.IdValue,
        /// which IsApplicable checks against.
        /// </summary>
        public static readonly Guid IdValue = new Guid("DE0823E7-8838-46CD-8385-E9F4F9469555");

        public NOMeasurementProps()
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
            // Only NO measurements qualify. A null argument throws NullReferenceException here,
            // because TypeId is read without a check.
            return measurement.TypeId == NOMeasurementType.IdValue;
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
            // The throw expression rejects null before assignment, so Measurement is never null
            // once Initialize returns. Save depends on that.
            Measurement = measurement ?? throw new ArgumentNullException(nameof(measurement));

            // Save reads with the same quantity id; keep the two in step.
            UIControlHelpers.Configure(_tbConcentration, GasConcentrationQuantity.IdValue, MeasurementProps.NO(measurement));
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
                MeasurementProps.SetNO(Measurement, q.Value);
            });
        }

        /// <summary>
        /// Создать новый такой же редактор
        /// </summary>
        /// <returns>Новый редактор</returns>
        public IMeasurementPropsPanel CreateNew()
        {
            // The new panel has no measurement yet; call Initialize on it before Save.
            return new NOMeasurementProps();
        }
    }
}
