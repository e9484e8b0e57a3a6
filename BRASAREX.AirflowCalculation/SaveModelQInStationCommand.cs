/*
 * Undoable scene command that stores the rib's modelled air velocity and cross-section area as a
 * new velocity-and-area measurement on one station. Execute adds the measurement and keeps its id;
 * Undo removes that measurement by id and redraws the station. Undo depends on Execute having run
 * first, because the id is set only there.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Перенос модельного расхода воздуха в станцию.
    /// </summary>
    internal class SaveModelQInStationCommand: SceneCommandBase
    {
        /// <summary>
        /// Поле, хранящее замерную станцию.
        /// </summary>
        ///
        /// <value>
        /// Замерная станция.
        /// </value>
        private readonly IRibItem _station;

        /// <summary>
        /// Id of the measurement added by the last ExecuteInternal; UndoInternal removes exactly
        /// this one.
        /// </summary>
        private Guid _measurementId;

        /// <summary>
        /// Конструктор из параметров.
        /// </summary>
        ///
        /// <param name="station">  Замерная станция. </param>
        public SaveModelQInStationCommand(IRibItem station)
        {
            _station = station ?? throw new ArgumentNullException("station");
        }

        /// <summary>
        /// Отображаемое имя команды.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Saving the calculated air quantity in the station" : "Сохранение модельного расхода в замерную станцию";
            }
        }

        protected override bool ExecuteInternal()
        {
            var rib = _station.Rib;
            // A station with no rib stops execution with an exception before any measurement is
            // added.
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            var measurement = new Measurement
            {
                ObjectId = _station.Id,
                TypeId = QByVAndSMeasurementType.IdValue
            };
            // The id is read right after construction so that undo can find this measurement once
            // it has been handed to the measurement store.
            _measurementId = measurement.Id;

            measurement.SetAirVelocity(rib.TgdAirVelocity());
            measurement.SetCrossSectionType(StationCrossSectionTypes.UserDefined);
            measurement.SetCrossSectionArea(rib.CrossSectionArea());
            IoC.Measurements.AddMeasurement(measurement);

            _station.Render();

            return true;
        }

        protected override void UndoInternal()
        {
            IoC.Measurements.RemoveMeasurement(_measurementId);
            _station.Render();
        }
    }
}
