/*
 * Keeps measurements in memory, indexed by id, by the object they belong to and by type, and
 * stores them as an uncompressed XML data document. Within this class, AddMeasurement is the only
 * method that fills the indexes, and ReadXml uses it too, so loaded and added measurements are
 * indexed the same way. RemoveMeasurement, RemoveAllMeasurements and ClearAll update all three
 * dictionaries together. Measurement types and property panels are fetched from the IoC container
 * on first access and cached for the singleton's lifetime.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
	public class MeasurementService : DataDocumentService, IMeasurementService
    {
		public const string XmlNode = "measurements";

		/// <summary>
		/// Null until EnsureMeasurementTypes first runs. After that it is keyed by type id.
		/// </summary>
		private Dictionary<Guid, IMeasurementType> _measurementTypes = null;
		private List<IMeasurementPropsPanel> _propsPanels;

		private static MeasurementService _default;
		public static MeasurementService Default => _default ?? (_default = new MeasurementService());
		private MeasurementService()
		{}

		/// <summary>
		/// The three dictionaries must stay in step. Each stored measurement appears once in its
		/// type list, and once in its object list if it has an ObjectId. A list stays in its
		/// dictionary even after it becomes empty.
		/// </summary>
		Dictionary<Guid, Measurement> _measurements = new Dictionary<Guid, Measurement>();
		Dictionary<Guid, List<Measurement>> _measurementsByObject = new Dictionary<Guid, List<Measurement>>();
		Dictionary<Guid, List<Measurement>> _measurementsByType = new Dictionary<Guid, List<Measurement>>();        

        public override string DocumentName => "Measurements.DataDocument";

		protected override bool UseCompression => false;

		public IEnumerable<IMeasurementPropsPanel> PropsPanels
        {
			get
			{
                if (_propsPanels == null)
                {
                    // Resolved once. Panels registered in the container later are not picked up.
                    _propsPanels = new List<IMeasurementPropsPanel>(IoC.Default.GetAll<IMeasurementPropsPanel>());
                }
				return _propsPanels; 
			}
		}
		
		#region Measurements

		public IEnumerable<Measurement> Measurements => _measurements.Values;
       
        /// <summary>
        /// Returns the stored list itself rather than a copy. An unknown object id gets a new empty
        /// list.
        /// </summary>
        public IEnumerable<Measurement> MeasurementsByObject(Guid objectId)
		{
            if (_measurementsByObject.ContainsKey(objectId))
                return _measurementsByObject[objectId];
            return new List<Measurement>();
        }

        public IEnumerable<Measurement> MeasurementsByType(Guid typeId)
        {
            if (_measurementsByType.ContainsKey(typeId))
                return _measurementsByType[typeId];
            return new List<Measurement>();
        }

        public Measurement LastMeasurement(Guid objectId, Guid quantityId)
        {
            // Measurements whose Type() is null never match. Example: two measurements of the
            // quantity, dated earlier and later, return the later one. No match returns null.
            return MeasurementsByObject(objectId).Where(m => m.Type()?.QuantityId == quantityId).OrderByDescending(m => m.Date).FirstOrDefault();
        }

        public void AddMeasurement(params Measurement[] measurements)
        {
            // An Id that is already stored is skipped silently, whether it came from an earlier
            // call or earlier in the same array.
            if (measurements == null)
				throw new ArgumentNullException("measurements");

            for (int i=0; i< measurements.Length; i++)
            {
				Measurement m = measurements[i];
                if (!_measurements.ContainsKey(m.Id))
                {
                    _measurements.Add(m.Id, m);

                    if (!_measurementsByType.ContainsKey(m.TypeId))
                        _measurementsByType.Add(m.TypeId, new List<Measurement>());
                    _measurementsByType[m.TypeId].Add(m);

                    if (m.ObjectId != null)
                    {
                        if (!_measurementsByObject.ContainsKey(m.ObjectId.Value))
                            _measurementsByObject.Add(m.ObjectId.Value, new List<Measurement>());
                        _measurementsByObject[m.ObjectId.Value].Add(m);
                    }
                }
            }
        }

        public void RemoveMeasurement(Guid measurementId)
        {
            // Unknown ids are ignored. A known measurement is removed from the id map and from its
            // type list, and from its object list when it has an ObjectId.
            if (!_measurements.ContainsKey(measurementId))
                return;

            Measurement m = _measurements[measurementId];
            _measurements.Remove(measurementId);
            _measurementsByType[m.TypeId].Remove(m);
            if (m.ObjectId != null)
                _measurementsByObject[m.ObjectId.Value].Remove(m);            
        }

        /// <summary>
        /// Cached measurement types and property panels are not reset.
        /// </summary>
        public void RemoveAllMeasurements()
        {
            _measurements.Clear();
            _measurementsByObject.Clear();
            _measurementsByType.Clear();
        }
        #endregion

        #region Measurement Types

        public IEnumerable<IMeasurementType> MeasurementTypes
        {
            get
            {
                EnsureMeasurementTypes();
                return _measurementTypes.Values;
            }
        }

        private void EnsureMeasurementTypes()
        {
            if (_measurementTypes == null)
            {
                _measurementTypes = new Dictionary<Guid, IMeasurementType>();
                List<IMeasurementType> measurementTypes = IoC.Default.GetAll<IMeasurementType>().ToList();
                for (int i=0; i< measurementTypes.Count; i++)
                {
					IMeasurementType mType = measurementTypes[i];
                    // When two registered types share an id, the first one returned by the
                    // container is kept.
                    if (!_measurementTypes.ContainsKey(mType.Id)) {
                        _measurementTypes.Add(mType.Id, mType);
                    }
                }
            }
        }

        public IMeasurementType MeasurementType(Guid typeId)
        {
            EnsureMeasurementTypes();
            // Returns null for an id that no registered type has.
            if (!_measurementTypes.ContainsKey(typeId))
                return null;

            return _measurementTypes[typeId];
        }
        #endregion
		
		#region Implementation of DataDocumentService, IXmlSerializable
		
		public override void ClearAll()
		{
			_measurements.Clear();
			_measurementsByObject.Clear();
			_measurementsByType.Clear();
		}

		public override void ReadXml(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			XmlHelper.ReadXmlTag(reader, null, () =>
			{
				// Keeps reading while the reader is on an element named m. Each measurement is
				// added to whatever is already stored, and a repeated id keeps the first one read.
				while (reader.LocalName == "m")
				{
					Measurement m = new Measurement();
					m.ReadXml(reader);

					AddMeasurement(m);
				}
			});
		}

		public override void WriteXml(XmlWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			XmlHelper.WriteXmlTag(writer, XmlNode, () =>
			{
				// The values are copied into a list before writing. They come out in the
				// dictionary's enumeration order.
				List<Measurement> measurements = _measurements.Values.ToList();
				for (int i = 0; i < measurements.Count; i++)
				{
					measurements[i].WriteXml(writer);
				}
			});
		}
		#endregion

	}
}
