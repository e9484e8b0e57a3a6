/*
 * Builds Json.NET property contracts in which members typed as JsonDictionaryField, with any type
 * argument, are found by comparing type-name strings. Those members get a
 * CustomJsonDictionaryValueProvider and a CustomJsonDictionaryConverter, and the other members
 * keep the default contract. CreateProperties lists the ordinary members first and the
 * JsonDictionaryField members after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace BRASAREX.WelmeRen.Common
{
    public class CustomJsonDictionaryContractResolver : DefaultContractResolver
    {
        private string _typeFullName;

        private string TypeFullName
        {
            get
            {
                if (string.IsNullOrEmpty(_typeFullName))
                {
                    // FullName of a closed generic is the definition name, then a backtick and the
                    // arity, so keeping the text before the first backtick matches
                    // JsonDictionaryField for any type argument.
                    var typeFullName = typeof(JsonDictionaryField<int>).FullName?.Split('`')?[0] ?? "";
                    _typeFullName = typeFullName;
                }

                return _typeFullName;
            }

        }

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            IList<JsonProperty> props = new List<JsonProperty>();

            // CompareType returning false means the type itself is a JsonDictionaryField, and then
            // no property list is built.
            if (!CompareType(type.ToString()))
            {
                return null;
            }

            List<MemberInfo> members = GetSerializableMembers(type);
            if (members == null)
            {
                throw new JsonSerializationException("Null collection of serializable members returned.");
            }


            //add to json not typed fields
            foreach (MemberInfo member in members.Where(item => CompareType(item.ToString())))
            {
                JsonProperty property = CreateProperty(member, memberSerialization);
                props.Add(property);
            }


            //add to json typed fields with custom serialization
            foreach (MemberInfo member in members.Where(item => !CompareType(item.ToString())))
            {
                JsonProperty property = CreateProperty(member, memberSerialization);
                property.ValueProvider = new CustomJsonDictionaryValueProvider(member, property.UnderlyingName);
                property.Converter = new CustomJsonDictionaryConverter(property.PropertyName, property.UnderlyingName);
                props.Add(property);
            }


            return props;


        }

        private bool CompareType(string propertyType)
        {
            // Returns true when the names differ. A member string such as that of a String-typed
            // Name property has no backtick, so the whole string is compared.
            var compareValue = propertyType.Split('`')?[0];
            return TypeFullName != compareValue;
        }
    }
}
