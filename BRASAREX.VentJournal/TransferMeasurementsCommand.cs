/*
 * An undoable scene command that copies air temperature and relative humidity measurements from
 * each station (item code 20) to one end node of that station's rib. The node is chosen by the
 * sign of the rib's flow. ExecuteInternal walks the stations, TransferMeasurements clones the
 * matching measurements onto the node and records each copy, and UndoInternal removes exactly the
 * recorded copies. Execute reports success only when at least one measurement was copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    class TransferMeasurementsCommand : SceneCommandBase
    {
        public const int StationCode = 20;
        public override string DisplayName => IoC.LanguageIsEnglish ? "Transfering measurements from stations to end nodes" :
            "Перенос замеров из станций в узлы";

        /// <summary>
        /// Holds the copies made by the last execute. UndoInternal removes these copies and then
        /// clears the list.
        /// </summary>
        private List<Measurement> _copiedMeasurements = new List<Measurement>();

        protected override bool ExecuteInternal()
        {
            _copiedMeasurements.Clear();

            var stations = IoC.Scene.RibItems(StationCode).ToList();

            for (int i=0; i<stations.Count; i++)
            {
                var station = stations[i];
                var rib = station.Rib;
                var q = rib.Q;
                IRibEndNode targetNode = null;
                // A positive Q picks FromNode and a negative Q picks ToNode. When Q is exactly 0
                // no node is chosen and the station is skipped.
                if (q > 0)
                    targetNode = rib.FromNode;
                else if (q < 0)
                    targetNode = rib.ToNode;

                if (targetNode != null)
                    TransferMeasurements(station, targetNode);
            }

            IoC.Scene.Refresh();

            return _copiedMeasurements.Any();
        }

        private void TransferMeasurements(IRibItem station, IRibEndNode targetNode)
        {
            var measurements = IoC.Measurements.MeasurementsByObject(station.Id).ToList();
            for (int i=0; i<measurements.Count; i++)
            {
                var measurement = measurements[i];
                var quantityId = measurement.Type().QuantityId;
                if (quantityId == AirTemperatureQuantity.IdValue || quantityId == AirRelativeHumidityQuantity.IdValue)
                {
                    // The copy keeps the date and type but is attached to the node. The source Id
                    // is not carried over.
                    var newMeasurement = new Measurement
                    {
                        Date = measurement.Date,
                        ObjectId = targetNode.Id,
                        TypeId = measurement.TypeId
                    };
                    // The custom fields are copied by writing them to text and parsing that text
                    // into the new measurement's own fields, so the concentration values travel
                    // with the copy.
                    newMeasurement.CustomFields.Parse(measurement.CustomFields.ToString());

                    IoC.Measurements.AddMeasurement(new[] { newMeasurement });

                    _copiedMeasurements.Add(newMeasurement);
                }
            }

            // This is raised once for every transfer, even when no measurement matched.
            IoC.Scene.RaiseVisualObjectChanged(targetNode);
        }

        protected override void UndoInternal()
        {
            for (int i=0; i<_copiedMeasurements.Count; i++)
            {
                var measurement = _copiedMeasurements[i];
                IoC.Measurements.RemoveMeasurement(measurement.Id);
                // ObjectId.Value relies on the copy having an ObjectId, which TransferMeasurements
                // always sets.
                var visualObject = IoC.Scene.RibEndNode(measurement.ObjectId.Value);
                if (visualObject != null)
                    IoC.Scene.RaiseVisualObjectChanged(visualObject);
            }

            _copiedMeasurements.Clear();

            IoC.Scene.Refresh();
        }
    }
}
