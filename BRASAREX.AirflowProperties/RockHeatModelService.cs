using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Представляет сервис данных, предоставляющий доступ к моделям горных теплопоступлений
    /// моделируемых подготовительных выработок.
    /// </summary>
    public class RockHeatModelService : DataDocumentService
    {
        #region Build-in XML tags
        public const string XmlTag = "rockHeatModelCatalog";
        public const string HeatModelsTag = "heatModels";
        #endregion

        /// <summary>
        /// Получает синглтон-экземпляр типа <see cref="RockHeatModelService" />.
        /// </summary>
        public static RockHeatModelService Default = new RockHeatModelService();

        #region Constructor
        /// <summary>
        /// Инициализирует новый экземпляр типа <see cref="RockHeatModelService" />.
        /// </summary>
        public RockHeatModelService()
        {
        }
        #endregion

        #region Fields
        private readonly Dictionary<Guid, RockHeatModel> _models = new Dictionary<Guid, RockHeatModel>();
        #endregion

        #region Properties
        /// <summary>
        /// Получает типовое наименование документа.
        /// </summary>
        public override string DocumentName
        {
            get { return "RockHeatModelService.DataDocument"; }
        }

        /// <summary>
        /// Получает признак того, что необходимо использовать файловые потоки записи и чтения со сжатием GZip.
        /// </summary>
        protected override bool UseCompression
        {
            // Catalogue documents are stored as plain XML without GZip.
            get { return false; }
        }

        /// <summary>
        /// Получает коллекцию всех моделей горных теплопоступлений.
        /// </summary>
        public IEnumerable<RockHeatModel> HeatModels
        {
            get { return _models.Values; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Добавляет указанную модель горных теплопоступлений.
        /// </summary>
        /// <param name="heatModel">Добавляемая модель.</param>
        public void AddHeatModel(RockHeatModel heatModel)
        {
            if (heatModel == null)
            {
                throw new ArgumentNullException("heatModel");
            }
            // A model whose Id is already registered is ignored, and the earlier instance stays in
            // the catalogue.
            if (!_models.ContainsKey(heatModel.Id))
            {
                _models.Add(heatModel.Id, heatModel);
            }
        }

        /// <summary>
        /// Удаляет указанную модель горных теплопоступлений из коллекции.
        /// </summary>
        /// <param name="heatModelId">Уникальный идентификатор удаляемой модели.</param>
        public void RemoveHeatModel(Guid heatModelId)
        {
            // Removing an id that is not present does nothing.
            if (_models.ContainsKey(heatModelId))
            {
                _models.Remove(heatModelId);
            }
        }

        /// <summary>
        /// Ищет и получает модель горных теплопоступлений по уникальному идентификатору.
        /// </summary>
        /// <param name="heatModelId">Уникальный идентификатор искомой модели.</param>
        /// <returns>Найденный экземпляр <see cref="RockHeatModel" />.</returns>
        public RockHeatModel FindHeatModel(Guid heatModelId)
        {
            if (_models.ContainsKey(heatModelId))
            {
                return _models[heatModelId];
            }
            return null;
        }

        /// <summary>
        /// Удаляет все модели горных теплопоступлений без сохранения в документ.
        /// </summary>
        public override void ClearAll()
        {
            _models.Clear();
        }

        /// <summary>
        /// Переопределяется в производном классе и считывает данные о сервисе из документа формата XML.
        /// </summary>
        /// <param name="reader">Источник входных данных, представленных в формате XML</param>
        public override void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            // Reading replaces the catalogue instead of merging into it. Any models held before
            // the read are discarded, even if the document turns out to have no heatModels
            // element.
            ClearAll();
            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                if (reader.LocalName == HeatModelsTag)
                {
                    XmlHelper.ReadXmlTag(reader, null, () =>
                    {
                        // Each RockHeatModel.ReadXml is expected to consume its whole element. The
                        // loop stops at the first sibling that is not a rockHeatModel.
                        while (reader.LocalName == RockHeatModel.XmlTag)
                        {
                            var heatModel = new RockHeatModel();
                            heatModel.ReadXml(reader);
                            // Models with an id already seen in the document are dropped, so only
                            // the first occurrence is loaded.
                            AddHeatModel(heatModel);
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Переопределяется в различных производных классах и сохраняет данные сервиса
        /// в документ формата XML.
        /// </summary>
        /// <param name="writer">Получатель выходных данных, представленных в формате XML</param>
        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                // An empty catalogue writes just the root element. ReadXml treats that as a valid
                // empty document.
                if (_models.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, HeatModelsTag, () =>
                    {
                        foreach (RockHeatModel model in _models.Values)
                        {
                            model.WriteXml(writer);
                        }
                    });
                }
            });
        }
        #endregion
    }
}
