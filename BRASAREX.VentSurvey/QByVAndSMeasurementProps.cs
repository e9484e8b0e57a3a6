/*
 * Panel that edits an airflow measurement taken by velocity and station cross-section. The combo
 * box lists cross-section types by position, so its selected index is cast straight to
 * StationCrossSectionTypes. Initialize stores the measurement, fills the velocity and type, and
 * ShowCrossSection shows and fills only the size boxes the chosen type uses. Save writes the
 * velocity, the type and only the sizes of the selected type. Boxes A, B and C are shared between
 * rectangle, trapezium and arc, each type reading and writing its own stored sizes through them.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Interaction logic for QByVAndSMeasurementProps.xaml: the air velocity and the station's
    /// cross-section (its type and the sizes that type uses).
    /// </summary>
    partial class QByVAndSMeasurementProps : UserControl, IMeasurementPropsPanel
    {
        /// <summary>
        /// The GUID the host uses to identify this panel.
        /// </summary>
        public static readonly Guid IdValue = new Guid("77e823b3-59c8-41c6-bf41-ab35271a0e5a");

        public QByVAndSMeasurementProps()
        {
            InitializeComponent();
            // Items follow the order of StationCrossSectionTypes, so the index is the type.
            _cbCrossSectionType.ItemsSource = QByVAndSMeasurementPropsText.CrossSectionTypeIds.Select(id => IoC.Language.Text(id)).ToList();
        }

        #region IMeasurementPropsPanel

        public Guid Id => IdValue;

        public double OrderIndex => 1;

        /// <summary>
        /// The panel is offered only for measurements of the velocity and cross-section type.
        /// </summary>
        public bool IsApplicable(Measurement measurement)
        {
            return measurement.TypeId == QByVAndSMeasurementType.IdValue;
        }

        public Measurement Measurement { get; private set; }

        public void Initialize(Measurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            // The measurement is stored before SelectedIndex is set, so a selection change raised
            // by that assignment already finds it and can fill the size boxes.
            Measurement = measurement;
            UIControlHelpers.Configure(_tbVelocity, AirVelocityQuantity.IdValue, measurement.AirVelocity());
            // The stored type enum becomes the combo index, which works only while the list and
            // the enum keep the same order.
            _cbCrossSectionType.SelectedIndex = (int)measurement.CrossSectionType();
            // Called explicitly as well, because no SelectionChanged fires when the index already
            // equals the stored type.
            ShowCrossSection();
        }

        public void Save()
        {
            // The velocity is set only inside the callback that ReadValue invokes with the parsed
            // value.
            UIControlHelpers.ReadValue(_tbVelocity, AirVelocityQuantity.IdValue, false, value => Measurement.SetAirVelocity(value.Value));
            // The type is saved first and the sizes of other types are not touched, so switching
            // type keeps their stored sizes.
            Measurement.SetCrossSectionType(CrossSectionType);
            // A type with no case, such as an index of -1 from an empty selection, saves the type
            // but writes no sizes.
            switch (CrossSectionType)
            {
                case StationCrossSectionTypes.UserDefined:
                    UIControlHelpers.ReadValue(_tbArea, RibCrossAreaQuantity.IdValue, false, value => Measurement.SetCrossSectionArea(value.Value));
                    break;
                case StationCrossSectionTypes.Circle:
                    UIControlHelpers.ReadValue(_tbDiameter, RibLengthQuantity.IdValue, false, value => Measurement.SetCircleDiameter(value.Value));
                    break;
                case StationCrossSectionTypes.Rectangle:
                    UIControlHelpers.ReadValue(_tbSizeA, RibLengthQuantity.IdValue, false, value => Measurement.SetRectangleSizeA(value.Value));
                    UIControlHelpers.ReadValue(_tbSizeB, RibLengthQuantity.IdValue, false, value => Measurement.SetRectangleSizeB(value.Value));
                    break;
                case StationCrossSectionTypes.Trapezium:
                    UIControlHelpers.ReadValue(_tbSizeA, RibLengthQuantity.IdValue, false, value => Measurement.SetTrapeziumSizeA(value.Value));
                    UIControlHelpers.ReadValue(_tbSizeB, RibLengthQuantity.IdValue, false, value => Measurement.SetTrapeziumSizeB(value.Value));
                    break;
                case StationCrossSectionTypes.Arc:
                    // Arc is the only type with a third size, so box C is read only here.
                    UIControlHelpers.ReadValue(_tbSizeA, RibLengthQuantity.IdValue, false, value => Measurement.SetArcSizeA(value.Value));
                    UIControlHelpers.ReadValue(_tbSizeB, RibLengthQuantity.IdValue, false, value => Measurement.SetArcSizeB(value.Value));
                    UIControlHelpers.ReadValue(_tbSizeC, RibLengthQuantity.IdValue, false, value => Measurement.SetArcSizeC(value.Value));
                    break;
            }
        }

        public IMeasurementPropsPanel CreateNew()
        {
            return new QByVAndSMeasurementProps();
        }

        #endregion

        /// <summary>
        /// Casts the raw index, so the list order must match the enum order UserDefined, Circle,
        /// Rectangle, Trapezium, Arc.
        /// </summary>
        private StationCrossSectionTypes CrossSectionType => (StationCrossSectionTypes)_cbCrossSectionType.SelectedIndex;

        /// <summary>
        /// Shows the sizes the selected type uses, filled from the measurement.
        /// </summary>
        private void ShowCrossSection()
        {
            var type = CrossSectionType;
            _dpArea.Visibility = type == StationCrossSectionTypes.UserDefined ? Visibility.Visible : Visibility.Collapsed;
            _dpDiameter.Visibility = type == StationCrossSectionTypes.Circle ? Visibility.Visible : Visibility.Collapsed;
            // Relies on that order: Rectangle, Trapezium and Arc are the last three values, so all
            // three show boxes A and B.
            _dpSizeA.Visibility = _dpSizeB.Visibility = type >= StationCrossSectionTypes.Rectangle ? Visibility.Visible : Visibility.Collapsed;
            _dpSizeC.Visibility = type == StationCrossSectionTypes.Arc ? Visibility.Visible : Visibility.Collapsed;

            // Area and diameter are refilled on every call whatever the type, so any unsaved text
            // in them is replaced by the stored value.
            UIControlHelpers.Configure(_tbArea, RibCrossAreaQuantity.IdValue, Measurement.CrossSectionArea());
            UIControlHelpers.Configure(_tbDiameter, RibLengthQuantity.IdValue, Measurement.CircleDiameter());
            // Boxes A to C are refilled from the newly chosen type's stored sizes, so switching
            // from Rectangle to Arc shows ArcSizeA in box A and drops any unsaved typing.
            if (type == StationCrossSectionTypes.Rectangle)
            {
                UIControlHelpers.Configure(_tbSizeA, RibLengthQuantity.IdValue, Measurement.RectangleSizeA());
                UIControlHelpers.Configure(_tbSizeB, RibLengthQuantity.IdValue, Measurement.RectangleSizeB());
            }
            else if (type == StationCrossSectionTypes.Trapezium)
            {
                UIControlHelpers.Configure(_tbSizeA, RibLengthQuantity.IdValue, Measurement.TrapeziumSizeA());
                UIControlHelpers.Configure(_tbSizeB, RibLengthQuantity.IdValue, Measurement.TrapeziumSizeB());
            }
            else if (type == StationCrossSectionTypes.Arc)
            {
                UIControlHelpers.Configure(_tbSizeA, RibLengthQuantity.IdValue, Measurement.ArcSizeA());
                UIControlHelpers.Configure(_tbSizeB, RibLengthQuantity.IdValue, Measurement.ArcSizeB());
                UIControlHelpers.Configure(_tbSizeC, RibLengthQuantity.IdValue, Measurement.ArcSizeC());
            }
        }

        /// <summary>
        /// Selection changes raised before Initialize, with no measurement to read from, are
        /// ignored.
        /// </summary>
        private void CbCrossSectionTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Measurement != null)
                ShowCrossSection();
        }
    }
}
