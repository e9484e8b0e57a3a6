using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Модель формы выделения подобных объектов: способы выделения, применимые к объекту.
    /// </summary>
    internal class SimilarObjectsSelectorFormVM : ViewModelBase
    {
        private ISimilarObjectsSelector _selectedSelector;

        public SimilarObjectsSelectorFormVM(IVisualObject currentObject)
        {
            Selectors = IoC.Default.GetAll<ISimilarObjectsSelector>()
                .Where(s => s.IsApplicable(currentObject))
                .OrderByDescending(s => s.Priority)
                .ToList();
            _selectedSelector = Selectors.FirstOrDefault();
        }

        public IList<ISimilarObjectsSelector> Selectors { get; }

        public ISimilarObjectsSelector SelectedSelector
        {
            get => _selectedSelector;
            set
            {
                _selectedSelector = value;
                RaisePropertyChanged(nameof(SelectedSelector));
            }
        }
    }
}
