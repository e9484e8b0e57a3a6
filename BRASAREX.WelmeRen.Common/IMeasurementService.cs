/*
 * XML-serializable store of measurements, queried by object or type Guid, with the latest one per
 * object and quantity, add and remove operations, and the registered measurement types and
 * property panels.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BRASAREX.WelmeRen.Common
{
    public interface IMeasurementService : IXmlSerializable
    {
        IEnumerable<Measurement> Measurements { get; }

        IEnumerable<IMeasurementPropsPanel> PropsPanels { get; }

        IEnumerable<Measurement> MeasurementsByObject(Guid objectId);

        IEnumerable<Measurement> MeasurementsByType(Guid typeId);

        Measurement LastMeasurement(Guid objectId, Guid quantityId);

        /// <summary>
        /// params lets callers pass one measurement, several, or an array.
        /// </summary>
        void AddMeasurement(params Measurement[] measurements);

        void RemoveMeasurement(Guid measurementId);

        void RemoveAllMeasurements();

        IMeasurementType MeasurementType(Guid typeId);

        IEnumerable<IMeasurementType> MeasurementTypes { get; }
    }
}
