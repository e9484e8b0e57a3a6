/*
 * Holds sensor templates, each a SensorsModel keyed by its Id, and saves and loads them as an XML
 * data document through the DataDocumentService base. Callers add or remove templates and their
 * values through the shared Default instance. RemoveEmpty drops templates that have neither a
 * usable name nor any value data. ReadXml replaces the whole set with what it reads, while
 * WriteXml emits a SensorWrapper element holding a sensorModels list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precaution_Sensors;

namespace BRASAREX.EmergencyPlan.UI.Accidents.Services.Precaution_Sensors
{
    public class SensorsService : DataDocumentService
    {
        #region Static area

        /// <summary>
        /// Shared instance for callers; the public constructor still lets separate instances be
        /// made.
        /// </summary>
        public static readonly SensorsService Default = new SensorsService();
        
        #endregion

        #region Private members

        /// <summary>
        /// Templates by Id; Dictionary enumeration order is not guaranteed, so SensorsTemplates and
        /// WriteXml may list templates in any order.
        /// </summary>
        private readonly Dictionary<Guid, SensorsModel> _sensor = new Dictionary<Guid, SensorsModel>();
      
        /// <summary>
        /// Root element written by WriteXml; sensorModels is the child element that wraps the
        /// Sensor elements.
        /// </summary>
        private const string XmlTag = "SensorWrapper";
        private const string SensorsModelsTag = "sensorModels";

        #endregion

        #region Public properties
        public override string DocumentName { get { return "SensorsService.DataDocument"; } }
     
        /// <summary>
        /// Builds a new list on every read, so a caller can change the service while walking it, as
        /// RemoveEmpty does.
        /// </summary>
        public List<SensorsModel> SensorsTemplates => _sensor.Values.ToList();

        #endregion // Public properties

        #region Public members

        public void AddSensor(SensorsModel sensor)
        {
            if (sensor == null) throw new ArgumentNullException("sensor");

            // A model whose Id is already present is ignored, so the first one added is kept.
            if (!_sensor.ContainsKey(sensor.Id)) _sensor.Add(sensor.Id, sensor);
        }

        public void RemoveSensorTemplate(Guid templateId)
        {
            // An unknown id is ignored.
            if (_sensor.ContainsKey(templateId)) _sensor.Remove(templateId);
        }

        public void AddSensorValue(Guid sensorId, SensorValues sensorValue)
        {
            if (sensorValue == null) throw new ArgumentNullException("sensorValue");
            // An empty id is rejected before the lookup, while an id not in the set is silently
            // ignored.
            if (sensorId == Guid.Empty) throw new ArgumentNullException("sensorId");

            if (_sensor.ContainsKey(sensorId))
                _sensor[sensorId].AddSensorValue(sensorValue);
        }

        public void RemoveSensorValueTemplate(Guid sensorId, Guid templateId)
        {
            // Does nothing when the sensor is unknown; an unknown value id is left to
            // SensorsModel.RemoveSensorValue.
            if (_sensor.ContainsKey(sensorId))
                _sensor[sensorId].RemoveSensorValue(templateId);
        }

        public override void ClearAll()
        {
            _sensor.Clear();
        }

        public void RemoveEmpty()
        {
            foreach (var item in SensorsTemplates)
            {
                // A template counts as named unless its DisplayName is blank or the "-"
                // placeholder.
                var displayNameExists = !string.IsNullOrWhiteSpace(item.DisplayName) && item.DisplayName != "-";
                // Data exists when at least one value has a non-blank TagName or SensorValue.
                var dataExists = item.SensorsValueTemplates.Count > 0 && item.SensorsValueTemplates.Any(sv => (!string.IsNullOrWhiteSpace(sv.TagName) && sv.TagName != "") || (!string.IsNullOrWhiteSpace(sv.SensorValue) && sv.SensorValue != ""));

                // Removed only when both tests fail: DisplayName "-" with every value blank is
                // removed, but the same template with one value tagged "T1" is kept.
                if (!displayNameExists && ! dataExists) RemoveSensorTemplate(item.Id);
            }
        }

        protected override bool UseCompression => false;

        #endregion // Public members

        #region IXmlSerialization impl.
        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            // Reading replaces rather than merges, so a document without sensorModels leaves the
            // service empty.
            ClearAll();
            
            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                if (reader.LocalName == SensorsModelsTag)
                {
                    XmlHelper.ReadXmlTag(reader, null, () =>
                    {
                        // Loops while the reader sits on a Sensor element, so each
                        // SensorsModel.ReadXml must move the reader past its own element or the
                        // loop never ends.
                        while (reader.LocalName == "Sensor")
                        {
                            var sensor = new SensorsModel();
                            sensor.ReadXml(reader);
                            // Going through AddSensor means that two Sensor elements with the same
                            // Id leave only the first one read.
                            AddSensor(sensor);
                        }
                    });
                }
            });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                // The sensorModels element is left out when there are no templates, so an empty
                // service writes an empty SensorWrapper.
                if (_sensor.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, SensorsModelsTag, () =>
                    {
                        foreach (var item in _sensor.Values)
                        {
                            item.WriteXml(writer);
                        }
                    });
                }
            });
        }
        #endregion // IXmlSerialization impl.
                
        #region Service building
        public SensorsService()
        {
        }
        #endregion // Service building
    }

    /// <summary>
    /// Plain pair of an integer value and its name.
    /// </summary>
    public class SensorOperator
    {
        public int Value { get; set; }
        public string Name { get; set; }
    }
}
