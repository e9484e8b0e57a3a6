using System;

namespace BRASAREX
{
    /// <summary>
    /// Request for the elements (and categories) of one handbook.
    /// </summary>
    public class DictionaryRequestBodyDto
    {
        public Guid DictionaryId { get; set; }

        public Guid? CategoryId { get; set; }

        public string SearchFilter { get; set; }

        public string LicenseKeyStr { get; set; }

        public bool ReadElements { get; set; }

        public bool ReadCategories { get; set; }

        public string Language { get; set; }
    }
}
