using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precaution_Sensors
{
    /// <summary>
    /// Объект отображения датчиков в схеме опасности
    /// </summary>
    public class SensorsModel : IXmlSerializable, IPositionPrecautionsBase
    {
        /// <summary>
        /// Имя тэга, которым помечается значение датчиков
        /// </summary>
        public const string XmlTag = "Sensor";

        /// <summary>
        /// Имя атрибута, содержащего идентификатор элемента <see cref="Sensors"/>
        /// </summary>
        private const string IdSensor = "id";

        /// <summary>
        /// Имя атрибута, содержащего значение ключа элемента <see cref="Sensors"/>
        /// </summary>
        private const string DisplayNameAttribute = "name";

        /// <summary>
        /// Тег шаблона (тип) датчика
        /// </summary>
        private const string SensorTagAttribute = "sensorTag";

        /// <summary>
        /// Имя атрибута, содержащего значение флага типа группы датчиков <see cref="Sensors"/>
        /// </summary>
        public const string SensorOperatorAttribute = "sensorOperator";

        /// <summary>
        /// Имя атрибута, содержащего значение датчика <see cref="Sensors"/>
        /// </summary>
        private const string SensorValueAttribute = "sensorValue";

        /// <summary>
        /// Имя атрибута, содержащего значение ручного исполнения пожара
        /// </summary>
        private const string SensorHandValueAttribute = "sensorHand";

        /// <summary>
        /// Имя тэга, которым помечаются шаблоны значений датчиков
        /// </summary>
        public const string SensorValuesTag = "sensorValues";

        /// <summary>
        /// Имя тэга, которым помечаются шаблоны значений датчиков
        /// </summary>
        public const string SensorValueTag = "sensorValue";

        /// <summary>
        /// Имя атрибута, содержащего идентификатор шаблона значений
        /// </summary>
        public const string SensorValueIdAttribute = "id";

        /// <summary>
        /// Имя атрибута, содержащего значение тега шаблона значений
        /// </summary>
        public const string SensorValueTagNameAttribute = "tagName";

        /// <summary>
        /// Имя атрибута, содержащего значение шаблона значений
        /// </summary>
        public const string SensorValueSensorValueAttribute = "sensorValue";

        /// <summary>
        /// Имя атрибута, содержащего описание датчика
        /// </summary>
        public const string SensorValueDescriptionAttribute = "description";

        /// <summary>
        /// Модель данных
        /// </summary>
        public Sensors _data = new Sensors();

        /// <summary>
        /// Идентификатор
        /// </summary>
        public Guid Id
        {
            // All properties delegate to the public _data object, so changes made through Data or
            // _data are visible here.
            get => _data.Id;
            set => _data.Id = value;
        }

        /// <summary>
        /// Название группы датчиков
        /// </summary>
        public string DisplayName
        {
            get => _data.DisplayName;
            set => _data.DisplayName = value;
        }

        /// <summary>
        /// Тип Сенсора
        /// </summary>
        public int SensorsOperator
        {
            get => _data.SensorsOperator;
            set => _data.SensorsOperator = value;
        }

        /// <summary>
        /// Тэг датчика
        /// </summary>
        public string SensorTag
        {
            get => _data.SensorTag;
            set => _data.SensorTag = value;
        }

        /// <summary>
        /// Значение датчика
        /// </summary>
        public string SensorValue
        {
            get => _data.SensorValue;
            set => _data.SensorValue = value;
        }

        /// <summary>
        /// Тэг Ручного исполнения для элемента датчика
        /// </summary>
        public bool? SensorHandValue
        {
            get => _data.SensorHandValue;
            set => _data.SensorHandValue = value;
        }

        /// <summary>
        /// Шаблоны значений датчиков
        /// </summary>
        public List<SensorValues> SensorsValueTemplates
        {
            get => _data.SensorValues;
            set => _data.SensorValues = value;
        }

        /// <summary>
        /// Визуальное отображение объекта в модели
        /// </summary>
        public string VisualName => DisplayName;

        public Sensors Data => _data;

        /// <summary>
        /// Добавить шаблон управления датчиком, если он не существует
        /// </summary>
        /// <param name="sensorValue">Шаблон</param>
        public void AddSensorValue(SensorValues sensorValue)
        {
            if (sensorValue == null)
                throw new ArgumentNullException(nameof(sensorValue));

            // A duplicate Id is ignored, so the first template with a given Id wins.
            if (_data.SensorValues.All(c => c.Id != sensorValue.Id))
                _data.SensorValues.Add(sensorValue);
        }

        /// <summary>
        /// Удаление шаблонов значений в датчике
        /// </summary>
        /// <param name="templateId">Идентификатор шаблона значений многопользовательского датчика</param>
        public void RemoveSensorValue(Guid templateId)
        {
            // If the id is missing, nothing is removed and no exception is thrown.
            if (_data.SensorValues.All(c => c.Id != templateId)) return;

            var sensorValue = _data.SensorValues.FirstOrDefault(c => c.Id == templateId);
            _data.SensorValues.Remove(sensorValue);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Чтение шаблонов значений датчиков
        /// </summary>
        /// <param name="reader">Объект считывания элемента <see cref="XmlReader"/> в схему опасности</param>
        private void ReadSensorValues(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            // Reading replaces the whole template list, so templates loaded earlier from the
            // inline attribute are dropped once the child element is read.
            _data.SensorValues = new List<SensorValues>();

            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                while (reader.IsStartElement())
                {
                    // Child elements with no attributes are skipped; missing attributes become
                    // Guid.Empty or an empty string.
                    if (!reader.HasAttributes)
                    {
                        reader.Skip();
                        continue;
                    }

                    var sensorValue = new SensorValues();
                    XmlHelper.ReadXmlTag(reader, () =>
                    {
                        sensorValue.Id = XmlHelper.ReadGuidAttribute(reader, SensorValueIdAttribute) ?? Guid.Empty;
                        sensorValue.TagName = XmlHelper.ReadStringAttribute(reader, SensorValueTagNameAttribute, false) ?? string.Empty;
                        sensorValue.SensorValue = XmlHelper.ReadStringAttribute(reader, SensorValueSensorValueAttribute, false) ?? string.Empty;
                        sensorValue.Description = XmlHelper.ReadStringAttribute(reader, SensorValueDescriptionAttribute, false) ?? string.Empty;
                    });
                    _data.SensorValues.Add(sensorValue);
                    reader.MoveToContent();
                }
            });
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            XmlHelper.ReadXmlTag(reader, () =>
            {
                Id = XmlHelper.ReadGuidAttribute(reader, IdSensor) ?? Guid.Empty;

                if (!string.IsNullOrEmpty(reader.GetAttribute(DisplayNameAttribute)))
                    DisplayName = XmlHelper.ReadStringAttribute(reader, DisplayNameAttribute) ?? string.Empty;

                SensorTag = XmlHelper.ReadStringAttribute(reader, SensorTagAttribute, false);
                SensorHandValue = XmlHelper.ReadBoolAttribute(reader, SensorHandValueAttribute, false);

                // The operator is reset to 0 first, so it never keeps an old value when the
                // attribute is absent.
                SensorsOperator = 0;
                if (!string.IsNullOrEmpty(reader.GetAttribute(SensorOperatorAttribute)))
                    SensorsOperator = XmlHelper.ReadIntAttribute(reader, SensorOperatorAttribute, false) ?? 0;

                // Older inline format: templates are packed in a single attribute. It is parsed
                // before the child elements are read.
                if (!string.IsNullOrEmpty(reader.GetAttribute(SensorValueAttribute)))
                {
                    var attributeValue = XmlHelper.ReadStringAttribute(reader, SensorValueAttribute);
                    LoadSensorValues(attributeValue);
                }
            }, () =>
            {
                ReadSensorValues(reader);
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                writer.WriteAttributeString(IdSensor, Id.ToString());

                writer.WriteAttributeString(DisplayNameAttribute, DisplayName);
                writer.WriteAttributeString(SensorOperatorAttribute, SensorsOperator.ToString());
                if (SensorTag != null)
                    writer.WriteAttributeString(SensorTagAttribute, SensorTag);
                if (SensorHandValue != null)
                    writer.WriteAttributeString(SensorHandValueAttribute, SensorHandValue.ToString());
                XmlHelper.WriteXmlTag(writer, SensorValuesTag, () =>
                {
                    foreach (var sensorValue in _data.SensorValues)
                    {
                        XmlHelper.WriteXmlTag(writer, SensorValueTag, () =>
                        {
                            writer.WriteAttributeString(SensorValueIdAttribute, sensorValue.Id.ToString());
                            writer.WriteAttributeString(SensorValueTagNameAttribute, sensorValue.TagName);
                            writer.WriteAttributeString(SensorValueSensorValueAttribute, sensorValue.SensorValue);
                            writer.WriteAttributeString(SensorValueDescriptionAttribute, sensorValue.Description);
                        });
                    }
                });
            });
        }

        private void LoadSensorValues(string data)
        {
            // The id must already be read; a Guid.Empty id throws.
            if (Id == Guid.Empty)
                throw new ArgumentException("Id");

            // Templates are separated by "?!?" and fields by "|!|": id, tag, operator, value,
            // optional description. For example, "g|!|T1|!|2|!|5" gives operator 2, tag T1 and
            // value 5. A template with fewer than four non-empty fields throws an
            // IndexOutOfRangeException.
            var sensorTemplates = data.Split(new[] { "?!?" }, StringSplitOptions.RemoveEmptyEntries);

            if (sensorTemplates.Length != 0)
            {
                var templateValues = ((string)sensorTemplates.GetValue(0)).Split(new[] { "|!|" }, StringSplitOptions.RemoveEmptyEntries);
                // The operator is taken only from the first template; the same field in other
                // templates is ignored.
                SensorsOperator = int.TryParse(templateValues[2], out var sensorOperator) ? sensorOperator : 0;
            }

            foreach (var template in sensorTemplates)
            {
                var templateValues = template.Split(new[] { "|!|" }, StringSplitOptions.RemoveEmptyEntries);
                var sensorTemplate = new SensorValues
                {
                    Id = Guid.TryParse(templateValues[0], out var teplateGuid) ? teplateGuid : Guid.NewGuid(),
                    TagName = templateValues[1],
                    SensorValue = templateValues[3],
                    Description = templateValues.Length >= 5 ? templateValues[4] : string.Empty
                };

                _data.SensorValues.Add(sensorTemplate);
            }
        }
    }
}
