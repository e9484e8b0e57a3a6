/*
 * A view model that builds, once at construction, the sections the passport dialog offers. It
 * keeps leaf sections whose "Air.MineSectionType" field parses to 1 and that hold at least one
 * non-Seal component of a type in _componentTypes. Each kept section is wrapped once in a
 * SurfacePassportVM. A change to SelectedSection refreshes CreateReportCommand, which can run only
 * while a section is selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Логика объекта оборудования, для которого будет сделан паспорт
    /// </summary>
    public class SurfacePassportFormVM : ViewModelBase
    {
        private SurfacePassportVM _selectedSection { get; set; }

        public SurfacePassportVM SelectedSection
        {
            get { return _selectedSection; }
            set
            {
                // Assigning the same instance again raises no notification and does no command
                // refresh.
                if (_selectedSection == value)
                {
                    return;
                }
                _selectedSection = value;
                RaisePropertyChanged(nameof(SelectedSection));
                CreateReportCommand.RefreshCanExecute();
            }
        }
        public ReadOnlyObservableCollection<SurfacePassportVM> Sections
        {
            // Each read creates a new read-only wrapper over the same _sections, so the sections
            // added later are visible through it.
            get { return new ReadOnlyObservableCollection<SurfacePassportVM>(_sections); }
        }

        /// <summary>
        ///  Распространяемые участки
        /// </summary>
        private List<string> _componentTypes { get; set; }

        readonly SmartCollection<SurfacePassportVM> _sections = new SmartCollection<SurfacePassportVM>();


        public SurfacePassportFormVM()
        {
            // Распространяемые компоненты компоненты

            _componentTypes = new List<string>()
            {
                "df8f6c33-6ab0-40cd-b760-6e1dca1516cc",
                "69808e3d-00b4-4cb4-986a-6ac8c41f6f01",
                "3695260c-acee-4a8c-acdb-00f8b97f876c",
                "d1441065-dd42-4a15-936a-ec3370966c27",
                "a5627299-1012-465e-946b-e1a5dfbb6741",
                "820a9ec1-74eb-452b-bb0e-13d432f3363e",
                "5b6ce776-7c8c-4636-8afe-b8dbe0ecc281"
            };
            // Runs after _componentTypes is assigned, because the filtering reads that list.
            PrepareSectionList();
        }

        RelayCommand _createReportCommand;
        public RelayCommand CreateReportCommand
        {
            get
            {
                // Created lazily on the first read. That read can come from the SelectedSection
                // setter, not only from a binding.
                if (_createReportCommand == null)
                    _createReportCommand = new RelayCommand(
        (object args) => this.SelectedSection!=null,
                    (object args) => CreateReport());

                return _createReportCommand;
            }
        }
        private void PrepareSectionList()
        {
            // Получаем конечные участки с которыми можно работать
            var allSections = IoC.MineSections.Sections.ToList().Where(w => w.ChildSections.ToList().Count == 0);
            // Collects sections in the order they are found, with each section at most once.
            var availableSections = new List<MineSection>();
            foreach (var section in allSections)
            {
                var typeStr = section.CustomFields["Air.MineSectionType"];

                // A null field or a number other than 1 skips the section; for example, "2" is
                // skipped. Text that is not a number makes int.Parse throw.
                if (typeStr == null || int.Parse(typeStr) != 1)
                {
                    continue;
                }

                var allComponents = MineSectionProps.Components(section).Where(c => c.TypeId != Seal.IdValue).ToList();
                foreach (var component in allComponents)
                {

                    if (component != null)
                    {
                        //сравнение по GUID
                        var componentType = component.TypeId.ToString();
                        if (_componentTypes.Contains(componentType))
                        {
                            // Sections are compared by the text of their Id. A section with three
                            // matching components is still added once.
                            var isExistsSection = availableSections.Any(a => a.Id.ToString().Equals(section.Id.ToString())); // Проверка, что уже записали
                            if (!isExistsSection)
                            {
                                availableSections.Add(section);
                            }
                        }
                    }
                }
            }



            // All sections are added in one call, in the order they were collected.
            _sections.AddRange(availableSections.Select(s => new SurfacePassportVM(s)));
        }

        private string GetComponentType(IRibItem item)
        {
            var templateId = item.Template.Value(RibItemTemplateBase.AirComponentTypeProperty);
            return templateId != null ? templateId.ToString() : null;
        }

        public void CreateReport()
        {
        }
    }
}
