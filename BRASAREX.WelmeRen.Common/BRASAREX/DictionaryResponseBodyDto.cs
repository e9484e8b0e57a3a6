using System.Collections.Generic;

namespace BRASAREX
{
    /// <summary>
    /// A handbook's elements and categories; a non-zero ErrorCode comes with ErrorMessage instead.
    /// </summary>
    public class DictionaryResponseBodyDto
    {
        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// True when not every element matching the request was sent.
        /// </summary>
        public bool IsTruncated { get; set; }

        public List<DictionaryElementDto> Elements { get; set; } = new List<DictionaryElementDto>();

        public List<DictionaryCategoryDto> Categories { get; set; } = new List<DictionaryCategoryDto>();

        public void AddElement(DictionaryElementDto element)
        {
            Elements.Add(element);
        }
    }
}
