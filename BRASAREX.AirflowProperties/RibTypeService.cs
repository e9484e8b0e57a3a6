using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Сервис данных типов горных выработок.
    /// </summary>
    public class RibTypeService : DataDocumentService
    {
        #region Public Constants

        /// <summary>
        /// Тэг XML каталога типов горных выработок.
        /// </summary>
        public const string XmlTag = "ribTypesCatalog";

        /// <summary>
        /// Тэг XML типов горных выработок.
        /// </summary>
        public const string RibTypesTag = "ribTypes";

        /// <summary>
        /// Тэг XML типов поперечного сечения выработки.
        /// </summary>
        public const string CrossSectionTypesTag = "crossSectionTypes";

        /// <summary>
        /// Тэг XML типов поверхностей горных выработках.
        /// </summary>
        public const string SurfaceTypesTag = "surfaceTypes";

        #endregion Public Constants

        #region Private Fields

        /// <summary>
        /// Each catalogue is keyed by the item's Id. Enumeration and save order follow the
        /// dictionary, whose order is not guaranteed to be insertion order.
        /// </summary>
        private readonly Dictionary<Guid, CrossSectionType> _crossSectionTypes = new Dictionary<Guid, CrossSectionType>();
        private readonly Dictionary<Guid, SurfaceType> _surfaceTypes = new Dictionary<Guid, SurfaceType>();
        private readonly Dictionary<Guid, RibType> _ribTypes = new Dictionary<Guid, RibType>();

        #endregion Private Fields

        /// <summary>
        /// Возвращает наименование документа.
        /// </summary>
        public override string DocumentName
        {
            get { return "RibTypeService.DataDocument"; }
        }

        /// <summary>
        /// Возвращает признак использования сжатия для записи и чтения данных документа. 
        /// </summary>
        /// <returns>
        /// Возвращает признак использования сжатия. Всегда ложь.
        /// </returns>
        protected override bool UseCompression
        {
            // Catalogue documents are always read and written as plain, uncompressed XML.
            get { return false; }
        }

        /// <summary>
        /// Возвращает перечень типов поперечного сечения выработок.
        /// </summary>
        public IEnumerable<CrossSectionType> CrossSectionTypes
        {
            // These are live views of the dictionaries: adding or removing types while enumerating
            // them throws InvalidOperationException.
            get { return _crossSectionTypes.Values; }
        }

        /// <summary>
        /// Возвращает перечень типов поверхностей горных выработок.
        /// </summary>
        public IEnumerable<SurfaceType> SurfaceTypes
        {
            get { return _surfaceTypes.Values; }
        }

        /// <summary>
        /// Возвращает перечень типов горных выработок.
        /// </summary>
        public IEnumerable<RibType> RibTypes
        {
            get { return _ribTypes.Values; }
        }

        /// <summary>
        /// Добавляет новый тип поперечного сечения выработки.
        /// </summary>
        /// <param name="crossSectionType">Добавляемый тип.</param>
        public void AddCrossSectionType(CrossSectionType crossSectionType)
        {
            if (crossSectionType == null)
            {
                throw new ArgumentNullException("crossSectionType");
            }

            // A type whose Id is already present is silently ignored, so the first instance
            // registered wins.
            if (!_crossSectionTypes.ContainsKey(crossSectionType.Id))
            {
                _crossSectionTypes.Add(crossSectionType.Id, crossSectionType);
            }
        }

        /// <summary>
        /// Находит тип поперечного сечения горной выработки по идентификатору.
        /// </summary>
        /// <param name="crossSectionTypeId">Идентификатор типа поперечного сечения выработки.</param>
        public CrossSectionType FindCrossSectionType(Guid crossSectionTypeId)
        {
            // Returns null for an unknown id instead of throwing.
            return _crossSectionTypes.ContainsKey(crossSectionTypeId) ? _crossSectionTypes[crossSectionTypeId] : null;
        }

        /// <summary>
        /// Удаляет тип поперечного сечения горной выработки по идентификатору из списка типов.
        /// </summary>
        /// <param name="crossSectionTypeId">Идентификатор типа поперечного сечения.</param>
        public void RemoveCrossSectionType(Guid crossSectionTypeId)
        {
            if (_crossSectionTypes.ContainsKey(crossSectionTypeId))
            {
                _crossSectionTypes.Remove(crossSectionTypeId);
            }

            // Rib types referring to the removed type are detached by setting their id to null, so
            // none keeps a reference to a missing type. This runs even when the id was not
            // registered.
            foreach (var ribType in _ribTypes.Values)
            {
                if (ribType.CrossSectionTypeId == crossSectionTypeId)
                {
                    ribType.CrossSectionTypeId = null;
                }
            }
        }

        /// <summary>
        /// Добавляет новый тип поверхности горных выработок.
        /// </summary>
        /// <param name="surfaceType">Добавляемый тип.</param>
        public void AddSurfaceType(SurfaceType surfaceType)
        {
            if (surfaceType == null)
            {
                throw new ArgumentNullException("surfaceType");
            }

            if (!_surfaceTypes.ContainsKey(surfaceType.Id))
            {
                _surfaceTypes.Add(surfaceType.Id, surfaceType);
            }
        }

        /// <summary>
        /// Находит типы поверхности горных выработок по идентификатору.
        /// </summary>
        /// <param name="surfaceTypeId">Идентификатор типа поверхности.</param>
        public SurfaceType FindSurfaceType(Guid surfaceTypeId)
        {
            return _surfaceTypes.ContainsKey(surfaceTypeId) ? _surfaceTypes[surfaceTypeId] : null;
        }

        /// <summary>
        /// Удаляет тип поверхности горной выработки по идентификатору из списка типов.
        /// </summary>
        /// <param name="surfaceTypeId">Идентификатор типа поверхности.</param>
        public void RemoveSurfaceType(Guid surfaceTypeId)
        {
            if (_surfaceTypes.ContainsKey(surfaceTypeId))
            {
                _surfaceTypes.Remove(surfaceTypeId);
            }

            // Same detaching rule as for cross-section types.
            foreach (var ribType in _ribTypes.Values)
            {
                if (ribType.SurfaceTypeId == surfaceTypeId)
                {
                    ribType.SurfaceTypeId = null;
                }
            }
        }

        /// <summary>
        /// Добавляет новый тип горной выработки.
        /// </summary>
        /// <param name="ribType">Добавляемый тип.</param>
        /// <exception cref="ArgumentNullException">Параметр ribType is null.</exception>
        /// <remarks>
        /// Тип не добавляется, если заданный в нём тип поперечного сечения или тип поверхности не найден.
        /// </remarks>
        public void AddRibType(RibType ribType)
        {
            if (ribType == null)
            {
                throw new ArgumentNullException("ribType");
            }

            // A rib type is silently rejected when it refers to a cross-section or surface type
            // that is not registered. Because && binds tighter than ||, each id is checked only
            // when it is set. Referenced types must therefore be added first.
            if (ribType.CrossSectionTypeId != null && null == FindCrossSectionType(ribType.CrossSectionTypeId.Value) ||
                ribType.SurfaceTypeId != null && null == FindSurfaceType(ribType.SurfaceTypeId.Value))
            {
                return;
            }

            // Duplicate ids are ignored, as in the other catalogues.
            if (!_ribTypes.ContainsKey(ribType.Id))
            {
                _ribTypes.Add(ribType.Id, ribType);
            }
        }

        /// <summary>
        /// Находит тип горной выработки по идентификатору.
        /// </summary>
        /// <param name="ribTypeId">Идентификатор типа горной выработки.</param>
        public RibType FindRibType(Guid ribTypeId)
        {
            return _ribTypes.ContainsKey(ribTypeId) ? _ribTypes[ribTypeId] : null;
        }

        /// <summary>
        /// Удаляет тип горной выработки по идентификатору из списка типов.
        /// </summary>
        /// <param name="ribTypeId">Идентификатор типа горной выработки.</param>
        public void RemoveRibType(Guid ribTypeId)
        {

            if (_ribTypes.ContainsKey(ribTypeId))
            {
                _ribTypes.Remove(ribTypeId);
            }
        }

        /// <summary>
        /// Очищает список всех типов горных выработок.
        /// </summary>
        public void ClearRibTypes()
        {
            _ribTypes.Clear();
        }

        /// <summary>
        /// Очищает репозиторий всех типов объектов передачи данных.
        /// </summary>
        public override void ClearAll()
        {
            // Referenced catalogues and rib types are cleared together, so no rib type is left
            // pointing at a removed type.
            _crossSectionTypes.Clear();
            _surfaceTypes.Clear();
            ClearRibTypes();
        }

        /// <summary>
        /// Читает данные из потока.
        /// </summary>
        /// <param name="reader">Объект для чтения данных из XML-документа.</param>
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Sections are optional but are checked once each, in the order cross-section types,
            // surface types, rib types; a section out of this order is not picked up by these
            // checks. The order also lets AddRibType find the types it refers to.
            reader.ReadXmlTag(null, () =>
            {
                // Считываем типы поперечного сечения выработок
                if (reader.LocalName == CrossSectionTypesTag)
                {
                    reader.ReadXmlTag(null, () =>
                    {
                        // Each item's ReadXml must leave the reader past its element, or this loop
                        // would not advance.
                        while (reader.LocalName == CrossSectionType.XmlTag)
                        {
                            var crossSectionType = new CrossSectionType();
                            crossSectionType.ReadXml(reader);
                            // Items with a duplicate Id are dropped by AddCrossSectionType.
                            AddCrossSectionType(crossSectionType);
                        }
                    });
                }

                // Skips whitespace and comments so that LocalName names the next element.
                reader.MoveToContent();
                // Считываем типы поверхностей
                if (reader.LocalName == SurfaceTypesTag)
                {
                    reader.ReadXmlTag(null, () =>
                    {
                        while (reader.LocalName == SurfaceType.XmlTag)
                        {
                            var surfaceType = new SurfaceType();
                            surfaceType.ReadXml(reader);
                            AddSurfaceType(surfaceType);
                        }
                    });
                }
                reader.MoveToContent();
                // Считываем типы горных выработок
                if (reader.LocalName == RibTypesTag)
                {
                    reader.ReadXmlTag(null, () =>
                    {
                        while (reader.LocalName == RibType.XmlTag)
                        {
                            var ribType = new RibType();
                            ribType.ReadXml(reader);
                            // Rib types referring to types absent from the earlier sections are
                            // dropped here.
                            AddRibType(ribType);
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Записывает данные в поток.
        /// </summary>
        /// <param name="writer">Объект для записи данных в XML-документ.</param>
        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            // Sections are written in the order ReadXml expects: referenced types before the rib
            // types that use them.
            writer.WriteXmlTag(XmlTag, () =>
            {
                // An empty catalogue produces no section; ReadXml treats an absent section as
                // empty.
                if (_crossSectionTypes.Count > 0)
                {
                    writer.WriteXmlTag(CrossSectionTypesTag, () =>
                    {
                        foreach (var crossSectionType in _crossSectionTypes.Values)
                        {
                            crossSectionType.WriteXml(writer);
                        }
                    });
                }
                if (_surfaceTypes.Count > 0)
                {
                    writer.WriteXmlTag(SurfaceTypesTag, () =>
                    {
                        foreach (var surfaceType in _surfaceTypes.Values)
                        {
                            surfaceType.WriteXml(writer);
                        }
                    });
                }
                if (_ribTypes.Count > 0)
                {
                    writer.WriteXmlTag(RibTypesTag, () =>
                    {
                        foreach (var ribType in _ribTypes.Values)
                        {
                            ribType.WriteXml(writer);
                        }
                    });
                }
            });

        }

        /// <summary>
        /// Настоящий экземпляр сервиса сохранения типов горных выработок.
        /// </summary>
        public static RibTypeService Default = new RibTypeService();
    }
}
