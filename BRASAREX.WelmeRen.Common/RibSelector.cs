using System.Windows.Controls;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Button that shows the chosen airway; its Click starts the choice on the scene.
    /// </summary>
    public class RibSelector : Button
    {
        private IRib _selectedRib;

        public RibSelector()
        {
            Content = "...";
        }

        public IRib SelectedRib
        {
            get => _selectedRib;
            set
            {
                _selectedRib = value;
                Content = value == null ? "..." : value.Name;
            }
        }
    }
}
