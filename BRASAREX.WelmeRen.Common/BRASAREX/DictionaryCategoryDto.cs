using System;

namespace BRASAREX
{
    /// <summary>
    /// A category of handbook elements; categories without a parent are the top level.
    /// </summary>
    public class DictionaryCategoryDto
    {
        public Guid Id { get; set; }

        public Guid? ParentId { get; set; }

        public string DisplayName { get; set; }
    }
}
