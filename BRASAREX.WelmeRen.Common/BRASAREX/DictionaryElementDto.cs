namespace BRASAREX
{
    /// <summary>
    /// A handbook element: the name shown to the user and the value it stands for.
    /// </summary>
    public class DictionaryElementDto
    {
        public string DisplayName { get; set; }

        public string Value { get; set; }
    }
}
