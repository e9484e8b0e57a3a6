/*
 * Builds the list of mine sections a surface passport can be made for and tracks the selected one.
 * The constructor sets the component type ids first, then calls PrepareSectionList, which filters
 * with them. Only leaf sections of roadway type that hold at least one non-seal component of a
 * listed type are kept, each wrapped in a SurfacePassportVM. The create-report command can run
 * only while a section is selected.
 */
namespace BRASAREX
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Linq;
  using BRASAREX.WelmeRen.Common;

  public class SurfacePassportFormVM : ViewModelBase
  {
    #region Functions

    // Формируем список выработок
    private void PrepareSectionList()
    {
      // Only sections with no child sections are candidates.
      var sectioins = IoC.MineSections.Sections.ToList().Where(w => w.ChildSections.ToList().Count == 0);
      var sec = new List<MineSection>();
      foreach (var section in sectioins)
      {
        var sectionType = section.CustomFields["Air.MineSectionType"];
        // A section without this custom field is skipped; int.Parse throws FormatException on a
        // non-integer value, so the field must hold an integer.
        if (sectionType != null && int.Parse(sectionType) == (int)MineSectionType.Roadway)
        {
          var components = AirRequirementsMineSectionProps.Components(section).Where(c => c.TypeId != ExcelSeal.IdValue).ToList();
          foreach (var component in components)
          {
            if (component == null)
              continue;
            var type = component.TypeId.ToString();
            if (!_componentTypes.Contains(type))
              continue;
            // A section can hold several matching components, so the id check adds it once: two
            // matching components on section S add S on the first and skip it on the second.
            if (!sec.Any(a => a.Id.ToString().Equals(section.Id.ToString())))
            {
              sec.Add(section);
            }
          }
        }

      }

      _sections.AddRange(sec.Select(s => new SurfacePassportVM(s)));
    }

    /// <summary>
    /// Reads the air component type id from the item's template and returns it as text, or null
    /// when the template has no value.
    /// </summary>
    private string GetComponentType(IRibItem item)
    {
      var typeId = item.Template.Value(RibItemTemplateBase.AirComponentTypeProperty);
      return typeId?.ToString();
    }

    // Создание отчета
    public void CreateReport()
    {
    }
    #endregion

    #region Construciton

    public SurfacePassportFormVM()
    {
      // Must be set before PrepareSectionList runs, since its filter reads this list; it holds the
      // same seven ids as the report class's component list.
      _componentTypes = new List<string>() {  
        "df8f6c33-6ab0-40cd-b760-6e1dca1516cc",
        "69808e3d-00b4-4cb4-986a-6ac8c41f6f01",
        "3695260c-acee-4a8c-acdb-00f8b97f876c",
        "d1441065-dd42-4a15-936a-ec3370966c27",
        "a5627299-1012-465e-946b-e1a5dfbb6741",
        "820a9ec1-74eb-452b-bb0e-13d432f3363e",
        "5b6ce776-7c8c-4636-8afe-b8dbe0ecc281",
      };

      this.PrepareSectionList();
    }

    #endregion

    #region ICommands
    /// <summary>
    /// Gets the create report command.
    /// </summary>
    private RelayCommand _createReportCommand;
    public RelayCommand CreateReportCommand
    {
      get
      {
        // Built on first access; CanExecute is true only while SelectedSection is not null, and
        // executing calls CreateReport.
        return _createReportCommand ?? (_createReportCommand = new RelayCommand(_ => this.SelectedSection != null, args => this.CreateReport()));
      }
    }
    #endregion

    #region ModelProperties
    private readonly SmartCollection<SurfacePassportVM> _sections = new SmartCollection<SurfacePassportVM>();

    SurfacePassportVM _selectedSection { get; set; }

    private List<string> _componentTypes { get; set; }
    #endregion

    #region Properties
    public SurfacePassportVM SelectedSection
    {
      get { return _selectedSection; }
      set
      {
        // Setting the same value returns early, so no change notice or command refresh is raised.
        if (_selectedSection == value)
        {
          return;
        }

        _selectedSection = value;
        this.RaisePropertyChanged("SelectedSection");
        // Lets bound controls re-check whether the command can run after the selection changes.
        this.CreateReportCommand.RefreshCanExecute();
      }
    }

    /// <summary>
    /// Gets the collection of sections available for the report.
    /// </summary>
    public ReadOnlyObservableCollection<SurfacePassportVM> Sections
    {
      // Each read makes a new read-only wrapper over the same backing collection, so changes to
      // _sections still show through it.
      get { return new ReadOnlyObservableCollection<SurfacePassportVM>(_sections); }
    }
    #endregion
  }
}
