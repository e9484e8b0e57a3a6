// Stand-in for the maker's message encoding (its encryption and key are not in the repository): a message
// body goes as its XML, zipped, in Base64; the key is not used.
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;

namespace BRASAREX.MI.ProductLicensingServer
{
    public static class MessageEncoding
    {
        public static string EncodeToString<T>(this T body, string key)
        {
            using (var output = new MemoryStream())
            {
                using (var zip = new GZipStream(output, CompressionLevel.Optimal))
                    new XmlSerializer(typeof(T)).Serialize(zip, body);
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// Fills body from text made by EncodeToString; false when the text is not such a message.
        /// </summary>
        public static bool DecodeFromString<T>(this T body, string text, string key) where T : class
        {
            try
            {
                using (var zip = new GZipStream(new MemoryStream(Convert.FromBase64String(text)), CompressionMode.Decompress))
                {
                    var read = (T)new XmlSerializer(typeof(T)).Deserialize(zip);
                    foreach (var property in typeof(T).GetProperties())
                        if (property.CanRead && property.CanWrite)
                            property.SetValue(body, property.GetValue(read));
                    return true;
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidOperationException || ex is InvalidDataException)
            {
                return false;
            }
        }

        public static bool ReadXmlFromZip(this DictionaryResponseBodyDto body, string text)
        {
            return body.DecodeFromString(text, null);
        }
    }
}
