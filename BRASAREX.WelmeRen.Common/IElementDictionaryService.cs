/*
 * Fetches element dictionaries through request and response DTOs or as a string by REST key and
 * language, and converts values.
 */
using BRASAREX;

namespace BRASAREX.WelmeRen.Common
{
    public interface IElementDictionaryService
    {
        DictionaryResponseBodyDto RequestDictionary(DictionaryRequestBodyDto request);

        string RequestDictionaryFromRestApi(string restApiDictKey, string language);

        string ConvertToLocalJObject(string value);
    }
}
