/*
 * Converts precaution data between XML text and lists, and between plain records and their display
 * models. The two string methods run XmlSerializer over List<PrecautionsData> in both directions
 * and turn null input into a null result. The mapping methods build a new object and copy the
 * fields over one by one; a contact list is copied with ToList rather than shared.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Phone_Book;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precaution_Sensors;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Responsible_Persons;

namespace BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precautions_List
{
    /// <summary>
    /// Сериализация пользовательского класса
    /// </summary>
    public class CustomPrecautionsXmlConvertor
    {
        public static List<PrecautionsData> GetPrecautionsListFromString(string res)
        {
            // Null and empty strings both give null, so callers must treat null apart from an
            // empty list; XML describing an empty list still yields an empty list.
            if (string.IsNullOrEmpty(res)) { return null; }

            using (var reader = new StringReader(res))
            {
                var serializer = new XmlSerializer(typeof(List<PrecautionsData>));
                // The as cast gives null rather than throwing if the result is not the list type;
                // malformed XML makes Deserialize throw InvalidOperationException.
                return serializer.Deserialize(reader) as List<PrecautionsData>;
            }
        }

        public static string GetXmlStringFromDataList(List<PrecautionsData> data)
        {
            if (data == null) { return null; }

            using (var writer = new StringWriter())
            {
                var serializer = new XmlSerializer(typeof(List<PrecautionsData>));
                // StringWriter reports UTF-16, so the XML declaration in the returned text names
                // utf-16.
                serializer.Serialize(writer, data);
                return writer.ToString();
            }
        }

        public static ResponsiblePersonModel GetResponsiblePersonModel(ResponsiblePerson item)
        {
            // ToList makes a new list holding the same contact references, so adding or removing
            // contacts on the model leaves item's list alone, while edits to a shared contact show
            // in both.
            return new ResponsiblePersonModel()
            {
                Id = item.Id,
                PersonPosition = item.PersonPosition,
                PersonRole = item.PersonRole,
                PersonGroup = item.PersonGroup,
                PersonContacts = item.PersonContacts.ToList()
            };
        }

        public static ResponsiblePerson GetResponsiblePersonFromModel(ResponsiblePersonModel item)
        {
            // Mirrors GetResponsiblePersonModel: the new record gets its own copy of the list, not
            // the model's.
            return new ResponsiblePerson()
            {
                Id = item.Id,
                PersonPosition = item.PersonPosition,
                PersonRole = item.PersonRole,
                PersonGroup = item.PersonGroup,
                PersonContacts = item.PersonContacts.ToList()
            };
        }

        public static ResponsibleContactModel GetResponsibleContactModel(ResponsibleContact item)
        {
            // The properties store into the model's own fresh ResponsibleContact, so the result
            // never shares an instance with item.
            return new ResponsibleContactModel()
            {
                Id = item.Id,
                Organization = item.Organization,
                Phone = item.Phone
            };
        }

        public static ResponsibleContact GetResponsibleContactFromModel(ResponsibleContactModel item)
        {
            return new ResponsibleContact()
            {
                Id = item.Id,
                Organization = item.Organization,
                Phone = item.Phone
            };
        }

        private static SensorsModel GetSensorsModel(Sensors item)
        {
            // Only Id, DisplayName and SensorValue are carried over; the operator, tag, hand flag
            // and value templates stay as a new SensorsModel sets them.
            return new SensorsModel()
            {
               Id = item.Id,
               DisplayName = item.DisplayName,
               SensorValue = item.SensorValue
            };
        }
    }
}
