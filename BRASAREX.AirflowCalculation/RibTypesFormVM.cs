/*
 * Keeps an observable copy of the rib type catalogue from RibTypeService.Default, sorted by name,
 * for binding, plus two commands created on first use. Each command changes the catalogue and the
 * copy together. The copy is filled once when the view model is built, so changes made to the
 * catalogue elsewhere do not show up in it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Справочник типов выработок схемы: список типов каталога, добавление и удаление.
    /// </summary>
    internal class RibTypesFormVM : ViewModelBase
    {
        private readonly ObservableCollection<RibType> _ribTypes =
            new ObservableCollection<RibType>(RibTypeService.Default.RibTypes.OrderBy(t => t.Name));
        private RelayCommand _addRibTypeCommand;
        private RelayCommand _removeRibTypeCommand;

        public ObservableCollection<RibType> RibTypes => _ribTypes;

        public ICommand AddRibTypeCommand
        {
            get
            {
                return _addRibTypeCommand ?? (_addRibTypeCommand = new RelayCommand(args =>
                {
                    var ribType = new RibType { Name = IoC.LanguageIsEnglish ? "New airway type" : "Новый тип выработки" };
                    RibTypeService.Default.AddRibType(ribType);
                    // New types are inserted at index 0 rather than in name order, so the list
                    // stays sorted only until the first add.
                    _ribTypes.Insert(0, ribType);
                }));
            }
        }

        public ICommand RemoveRibTypeCommand
        {
            get
            {
                return _removeRibTypeCommand ?? (_removeRibTypeCommand = new RelayCommand(args =>
                {
                    // Any argument that is not a RibType, including null, is ignored and changes
                    // nothing.
                    if (args is RibType ribType)
                    {
                        RibTypeService.Default.RemoveRibType(ribType.Id);
                        _ribTypes.Remove(ribType);
                    }
                }));
            }
        }
    }
}
