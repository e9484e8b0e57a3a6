/*
 * Holds a dictionary response model and serializes values to an XML string.
 */
using BRASAREX;

namespace BRASAREX.WelmeRen.Common
{
    public interface IJsonDictionaryService
    {
        DictionaryResponseBodyDto XmlModel { get; set; }

        string SerializeToXmlString<T>(T value);
    }
}
