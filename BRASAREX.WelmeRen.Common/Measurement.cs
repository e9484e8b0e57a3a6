using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>Класс представляет Измерение</summary>
    public class Measurement : IXmlSerializable, IObjectWithCustomFields
    {
        /// <summary>XML-узел для текущего объекта</summary>
        public const string XmlNode = "m";

        /// <summary>Поле, в котором хранится идентификатор измерения</summary>
        public const string IdField = "id";

        /// <summary>Идентификатор измерения</summary>
        public Guid Id { get; set; } = Guid.NewGuid();

        /// <summary>Поле, в котором хранится дата создания измерения</summary>
        public const string DateField = "d";

        /// <summary>Дата создания измерения</summary>
        public DateTime Date { get; set; } = DateTime.Now;

        /// <summary>Поле, в котором хранится идентификатор типа измерения</summary>
        public const string TypeIdField = "t";

        /// <summary>Идентификатор типа измерения</summary>
        public Guid TypeId { get; set; }

        /// <summary>Тип измерения</summary>
        public IMeasurementType Type()
        {
            // The type is looked up through IoC on every call. An id the registry does not know
            // can give no type, which MeasuredValue guards against.
            return IoC.Measurements.MeasurementType(TypeId);
        }

        /// <summary>Поле, в котором хранится идентификатор объекта, с которым связано данное измерение. Если данное поле пустое, то данное измерение находится в списке измерений схемы в целом.</summary>
        public const string ObjectIdField = "o";

        /// <summary>Идентификатор объекта, с которым связано данное измерение. Если данное поле пустое, то данное измерение находится в списке измерений схемы в целом.</summary>
        public Guid? ObjectId { get; set; }

        /// <summary>Пользовательские поля для объекта</summary>
        public FieldCollection CustomFields { get; set; } = new FieldCollection();

        /// <summary>Вычисляет значение измерения из измерения. Если конвертация невозможна, то возвращает число с плавающей запятой с двойной точностью с значением 0.</summary>
        public double MeasuredValue()
        {
            // A missing type yields 0, so a 0 result does not prove a measured zero.
            return Type()?.MeasuredValue(this) ?? 0;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            // Fields left over from an earlier read are cleared first, so reading into a reused
            // instance does not merge old and new custom fields.
            CustomFields.Clear();
            XmlHelper.ReadXmlTag(reader, () =>
            {
                // Id, date and type are read as required. Any null the helper returns is turned
                // into the type's default value instead of being kept as null.
                Id = XmlHelper.ReadGuidAttribute(reader, IdField, true).GetValueOrDefault();
                Date = XmlHelper.ReadDateTimeAttribute(reader, Measurement.DateField, true).GetValueOrDefault();
                TypeId = XmlHelper.ReadGuidAttribute(reader, Measurement.TypeIdField, true).GetValueOrDefault();
                // The object id is optional and stays null when the attribute is absent. That
                // marks the measurement as belonging to the whole schema.
                ObjectId = XmlHelper.ReadGuidAttribute(reader, Measurement.ObjectIdField, false);
            }, () =>
            {
                ((IXmlSerializable)CustomFields).ReadXml(reader);
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException("writer");

            XmlHelper.WriteXmlTag(writer, Measurement.XmlNode, () =>
            {
                writer.WriteAttributeString(Measurement.IdField, Id.ToString());
                // Invariant culture keeps the text independent of the user's locale. Its general
                // format keeps whole seconds only, so fractions of a second do not survive a save
                // and load.
                writer.WriteAttributeString(Measurement.DateField, Date.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(Measurement.TypeIdField, TypeId.ToString());
                // The attribute is written only for a set object id, so a schema-level measurement
                // reads back with a null ObjectId.
                if (ObjectId.HasValue)
                {
                    writer.WriteAttributeString(Measurement.ObjectIdField, ObjectId.ToString());
                }
                ((IXmlSerializable)CustomFields).WriteXml(writer);
            });
        }

        /// <summary>
        /// Returning null is the usual IXmlSerializable answer when no schema is provided.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }
    }
}
