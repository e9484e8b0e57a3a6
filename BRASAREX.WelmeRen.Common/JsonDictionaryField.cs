/*
 * Wraps a value of type T together with the JSON field name and the class property name it belongs
 * to. The parameterless constructor lets a serializer create an instance, and the other
 * constructor sets all three properties at once.
 */
namespace BRASAREX.WelmeRen.Common
{
    public class JsonDictionaryField<T>
    {
        public string JsonFieldName { get; set; }

        public string ClassPropertyName { get; set; }

        public T Value { get; set; }

        public JsonDictionaryField()
        {
        }

        public JsonDictionaryField(string jsonFieldName, string classPropertyName, T value)
        {
            JsonFieldName = jsonFieldName;
            ClassPropertyName = classPropertyName;
            Value = value;
        }
    }
}
