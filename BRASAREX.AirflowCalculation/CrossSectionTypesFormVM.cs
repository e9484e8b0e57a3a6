/*
 * Drives the cross-section types form. It fills a list of row view models from
 * RibTypeService.Default, sorted by name, and appends one placeholder row for typing a new type.
 * Rows call back here to be deleted after a confirmation prompt. The import command pulls the
 * selected entries from an element dictionary, parses their XML and inserts them at the top. Each
 * addition or deletion is applied to the service as well as to the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    // Класс ViewModel формы классификатора типов поперечных сечений
    internal class CrossSectionTypesFormVM : ViewModelBase
    {
        /// <summary>
        /// Identifies the element dictionary that imports read from.
        /// </summary>
        public static readonly Guid CrossSectionTypeDictionaryId = new Guid("92ea7a4c-16ac-4954-9132-2b47e6d5d458");

        private RelayCommand _addCrossSectionTypeCommand;
        private readonly SmartCollection<CrossSectionTypeVM> _crossSectionTypes = new SmartCollection<CrossSectionTypeVM>();


        public CrossSectionTypesFormVM()
        {
            PopulateCrossSectionTypes();
        }


        // Вызов механизма добавления типов из словаря
        public ICommand AddCrossSectionTypeCommand
        {
            get
            {
                return _addCrossSectionTypeCommand ?? (_addCrossSectionTypeCommand =
                           new RelayCommand(args =>
                           {
                               AddCrossSectionType();
                           }));
            }
        }

        // Коллекция имеющихся типов поперечных сечений
        public ReadOnlyObservableCollection<CrossSectionTypeVM> CrossSectionTypes
        {
            get
            {
                // A new read-only wrapper is built on each get, but every wrapper watches the same
                // inner collection.
                return new ReadOnlyObservableCollection<CrossSectionTypeVM>(_crossSectionTypes);
            }
        }


        // Создание ViewModel для каждого из заранее определенных типов сечений и вывод их в список
        private void PopulateCrossSectionTypes()
        {
            _crossSectionTypes.Clear();
            // Existing types are listed alphabetically, and the placeholder is appended after
            // them.
            _crossSectionTypes.AddRange(
                RibTypeService.Default.CrossSectionTypes.OrderBy(t => t.Name).Select(t => new CrossSectionTypeVM(this, t)));

            AddSpecialNewItem();
        }

        // Добавление в список специального элемента, представляющего фиктивный тип сечения, при задании имени которого
        // создается новый тип
        private void AddSpecialNewItem()
        {
            CrossSectionTypeVM crossSectionTypeVM = new CrossSectionTypeVM(this);
            // When the placeholder turns into a real type, another placeholder is appended, so a
            // fresh empty row follows each created type.
            crossSectionTypeVM.NewTypeWasCreated +=
                (o, e) =>
                {
                    AddSpecialNewItem();
                };
            _crossSectionTypes.Add(crossSectionTypeVM);
        }

        // Получение набора объектов типов поперечных сечений на основании данных словаря
        public static IEnumerable<CrossSectionType> CrossSectionTypesFromDictionary(bool multipleSelection = true)
        {
            // Opens the dictionary picker with a title in the current UI language, the module's
            // license key and the row formatter for previews.
            var dictionaryElements = ElementDictionaryForm.Elements(IoC.LanguageIsEnglish ? "Cross-Section Types" : "Сечения выработок",
                CrossSectionTypeDictionaryId, ModuleInfoBase.ModuleLicenseKey(AirflowViewerModule.IdValue), multipleSelection,
                true, new CrossSectionElementFormatter());

            List<CrossSectionType> crossSectionTypes = new List<CrossSectionType>();
            foreach (var dictionaryElementDto in dictionaryElements)
            {
                if (dictionaryElementDto == null) continue;

                CrossSectionType crossSectionType = new CrossSectionType();
                // Entries whose XML cannot be read are skipped silently.
                if (XmlHelper.TryToReadFromString(crossSectionType, dictionaryElementDto.Value))
                {
                    // The dictionary's display name replaces any name stored in the XML.
                    crossSectionType.Name = dictionaryElementDto.DisplayName;
                    crossSectionTypes.Add(crossSectionType);
                }
            }

            return crossSectionTypes;
        }

        // Добавление новых типов сечений, выбранных пользователем из словаря
        private void AddCrossSectionType()
        {
            List<CrossSectionType> newCrossSectionTypes = CrossSectionTypesFromDictionary().ToList();
            // Walking backwards while inserting at index 0 keeps the chosen order. Picks A, B, C
            // are inserted as C, then B, then A, so they end up as A, B, C at the top.
            for (int i = newCrossSectionTypes.Count - 1; i >= 0; i--)
            {
                var newCrossSectionType = newCrossSectionTypes[i];
                // Each import gets a fresh Id, so importing the same entry twice gives two
                // separate types.
                newCrossSectionType.Id = Guid.NewGuid();

                CrossSectionTypeVM crossSectionTypeVM = new CrossSectionTypeVM(this, newCrossSectionType);
                RibTypeService.Default.AddCrossSectionType(newCrossSectionType);
                _crossSectionTypes.Insert(0, crossSectionTypeVM);
            }
        }

        // Удаление заранее созданного типа поперечного сечения
        public void DeleteCrossSectionType(CrossSectionTypeVM crossSectionType)
        {
            if (crossSectionType == null) throw new ArgumentNullException("crossSectionType");
            // A row that is not in this list is ignored without a prompt.
            if (!_crossSectionTypes.Contains(crossSectionType)) return;

            string message = string.Format(IoC.LanguageIsEnglish ? "Delete the cross-section type called '{0}'?" : "Удалить тип поперечного сечения '{0}'?",
                crossSectionType.Name);
            // Any answer other than an explicit Yes cancels.
            if (IoC.MessageBox.ShowAskMessage(message, false) != MessageBoxResult.Yes) return;

            // A placeholder row has no type, so it is only removed from the list.
            if (crossSectionType.CrossSectionType != null)
            {
                RibTypeService.Default.RemoveCrossSectionType(crossSectionType.CrossSectionType.Id);
            }
            _crossSectionTypes.Remove(crossSectionType);
        }
    }
}
