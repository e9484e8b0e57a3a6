/*
 * Plain mutable holder for a nullable name and a three-state Disabling flag; the properties only
 * read and write their fields, with no change notification.
 */
namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common.Annotations;

    public class RibItemTemplateSettings
    {
        [CanBeNull]
        private string _name;
        private bool? _disabling;

        [CanBeNull]
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public bool? Disabling
        {
            get => _disabling;
            set => _disabling = value;
        }
    }
}
