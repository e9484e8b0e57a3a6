/*
 * Json.NET converter that wraps a single JSON token in a JsonDictionaryField whose type argument
 * is the type of the target's Value property. The field also carries the JSON and class property
 * names the converter was built with. ReadJson picks the type, ConvertToType coerces the raw token
 * value to it through its string form, and Activator builds the generic field with the three
 * values as constructor arguments. An existing value is returned untouched, so a value already
 * present is never replaced.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace BRASAREX.WelmeRen.Common
{
    public class CustomJsonDictionaryConverter : JsonConverter
    {
        public string JsonPropertyName { get; set; }
        public string ClassPropertyName { get; set; }

        public CustomJsonDictionaryConverter(string jsonPropertyName, string classPropertyName)
        {
            JsonPropertyName = jsonPropertyName;
            ClassPropertyName = classPropertyName;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, 
            JsonSerializer serializer)
        {
            if (existingValue == null)
            {
                // The Value property is looked up by exact name on objectType itself; a target
                // without one is treated as a string field.
                var type = objectType.GetProperties().FirstOrDefault(i => i.Name.Equals("Value"))?.PropertyType 
                           ?? typeof(string);
                // Example: for a field whose Value is double, Json.NET reports an integer token 5
                // as a long, so ConvertToType falls through to double.TryParse("5") and the field
                // is built with 5.0.
                var args = new[] { JsonPropertyName, ClassPropertyName, ConvertToType(type, reader.Value)};
                // The generic field type needs a constructor that accepts these three arguments in
                // this order; otherwise Activator throws.
                return Activator.CreateInstance(typeof(JsonDictionaryField<>).MakeGenericType(type), args);
            }
        
            return existingValue;
        }

        /// <summary>
        /// Converts the raw token value to the requested type through its string form. Returns null
        /// when the type has no FullName, when parsing fails, or when the type is not listed. A
        /// null token value returns null.
        /// </summary>
        private object ConvertToType(Type type, object value)
        {
            if (type.FullName == null || value == null)
                return null;
        
            // A token whose runtime type already matches, such as a string token for a string
            // target, is returned as is with no text round trip.
            if (type.FullName.Equals(value.GetType().FullName))
            {
                return value;
            }

            // DateTime targets are parsed from the text.
            if (type.FullName.Equals(typeof(string).FullName))
            {
                // Any other non-null value becomes its ToString text; for example, the long 5
                // becomes "5".
                return value.ToString();
            }

            // These TryParse calls use the current culture, so a text such as "1.5" can read
            // differently on machines with other number or date formats.
            if (type.FullName.Equals(typeof(DateTime).FullName) && DateTime.TryParse(value.ToString(), out var dateRes))
            {
                return dateRes;
            }
        
            if (type.FullName.Equals(typeof(bool).FullName) && bool.TryParse(value.ToString(), out var boolRes))
            {
                return boolRes;
            }
        
            if (type.FullName.Equals(typeof(int).FullName) && int.TryParse(value.ToString(), out var intRes))
            {
                return intRes;
            }
        
            if (type.FullName.Equals(typeof(double).FullName) && double.TryParse(value.ToString(), out var doubleRes))
            {
                return doubleRes;
            }
        
            // The decimal and float branches parse and return the requested type.
            if (type.FullName.Equals(typeof(decimal).FullName) && decimal.TryParse(value.ToString(), out var decimalRes))
            {
                return decimalRes;
            }
        
            if (type.FullName.Equals(typeof(float).FullName) && float.TryParse(value.ToString(), out var floatRes))
            {
                return floatRes;
            }
        
            if (type.FullName.Equals(typeof(uint).FullName) && uint.TryParse(value.ToString(), out var uintRes))
            {
                return uintRes;
            }
        
            if (type.FullName.Equals(typeof(short).FullName) && short.TryParse(value.ToString(), out var shortRes))
            {
                return shortRes;
            }
        
            // char.TryParse succeeds only for text of exactly one character.
            if (type.FullName.Equals(typeof(char).FullName) && char.TryParse(value.ToString(), out var charRes))
            {
                return charRes;
            }
        
            if (type.FullName.Equals(typeof(long).FullName) && long.TryParse(value.ToString(), out var resLong))
            {
                return resLong;
            }
        
            if (type.FullName.Equals(typeof(ulong).FullName) && ulong.TryParse(value.ToString(), out var resULong))
            {
                return resULong;
            }
        
            if (type.FullName.Equals(typeof(ushort).FullName) && ushort.TryParse(value.ToString(), out var resUShort))
            {
                return resUShort;
            }

            return null;
        }

        public override bool CanWrite => true;
        public override bool CanRead => true;

        /// <summary>
        /// Returns true for every type, so which members use this converter is decided by where it
        /// is attached, not here.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return true;
        }
    }
}
