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
  /// <summary>
  /// Предоставляет представление <see cref="SurfaceTypesControl"/> с
  /// функциональностью для поддержки настройки типов поверхностей.
  /// </summary>
  internal class SurfaceTypesFormVM : ViewModelBase
  {

    /// <summary>
    /// The list always ends with one placeholder row that has no surface type, and that row is
    /// where a new type is typed in.
    /// </summary>
    private readonly SmartCollection<SurfaceTypeVM> _surfaceTypes = new SmartCollection<SurfaceTypeVM>();

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="SurfaceTypesFormVM"/> с
    /// начальными значениями.
    /// </summary>
    public SurfaceTypesFormVM()
      : base()
    {
      // The list is built once here; later changes are made to this collection directly rather
      // than by reloading it.
      PopulateSurfaceTypes();
    }

    /// <summary>
    /// Позволяет оповестить представление о нажатии на кнопку Добавить.
    /// </summary>
    private RelayCommand _addSurfaceTypeCommand;

    /// <summary>
    /// Получить список представлений типов поверхностей.
    /// </summary>
    public ReadOnlyObservableCollection<SurfaceTypeVM> SurfaceTypes => 
      new ReadOnlyObservableCollection<SurfaceTypeVM>(_surfaceTypes);

    /// <summary>
    /// Clearing first means a repeated call does not duplicate rows; saved types are shown sorted
    /// by name, then the placeholder row is added.
    /// </summary>
    private void PopulateSurfaceTypes()
    {
      _surfaceTypes.Clear();

      // заполняется список уже сохраненных типов поверхностей
      _surfaceTypes.AddRange(RibTypeService.Default.SurfaceTypes
        .OrderBy(t => t.Name)
        .Select(t => new SurfaceTypeVM(this, t)));
      
      AddSpecialNewItem();
    }

    /// <summary>
    /// When the placeholder gets a name it becomes a real type, and its event then appends a fresh
    /// placeholder, so exactly one empty row stays at the end.
    /// </summary>
    private void AddSpecialNewItem()
    {
      var newItem = new SurfaceTypeVM(this);
      newItem.NewTypeWasCreated += (o, e) => AddSpecialNewItem();
      _surfaceTypes.Add(newItem);
    }

    // вызывается при выборе команды AddSurfaceTypeCommand
    private void AddSurfaceType()
    {
      // The two true flags and the module license key are passed through as they are to the
      // dictionary form; the result is materialized so it can be walked by index.
      var surfaceTypeElements = ElementDictionaryForm.Elements(
        IoC.LanguageIsEnglish 
          ? "Surface Types"
          : "Типы поверхности выработок",
        SurfaceTypeDictionaryId,
        ModuleInfoBase.ModuleLicenseKey(AirflowViewerModule.IdValue),
        true, 
        true, 
        new SurfaceTypeElementFormatter())
        .ToList();

      // элементы вставляются в начало списка, поэтому перебираются
      // в обратном порядке, чтобы сохранить исходный порядок
      for (int i = surfaceTypeElements.Count - 1; i >= 0; i--)
      {
        var newItem = surfaceTypeElements[i];

        // добавление настроек из избранного в таблицу
        SurfaceType surfaceType = new SurfaceType();

        // Entries whose value cannot be read into a surface type are skipped without any message.
        if (XmlHelper.TryToReadFromString(surfaceType, newItem.Value))
        {
          // The dictionary's display name replaces whatever name was read from the stored value.
          surfaceType.Name = newItem.DisplayName;

          var newSurfaceTypeVM = new SurfaceTypeVM(parentVM: this, surfaceType: surfaceType);

          // The type is registered with the service before its row is shown, so the list never
          // shows a type the service does not have.
          RibTypeService.Default.AddSurfaceType(surfaceType);

          _surfaceTypes.Insert(0, newSurfaceTypeVM);
        }
      }
    }

    /// <summary>
    /// Позволяет удалить представление типа поверхности из
    /// представления.
    /// </summary>
    /// <param name="surfaceType">
    /// Представление типа поверхности, которое требуется удалить.
    /// </param>
    public void DeleteSurfaceType(SurfaceTypeVM surfaceType)
    {
      // A row that is not in this list is ignored, and nothing is asked or removed.
      if (surfaceType is null)
        throw new ArgumentNullException(nameof(surfaceType));

      if (!_surfaceTypes.Contains(surfaceType))
        return;

      var message = string.Format(
        IoC.LanguageIsEnglish
          ? "Delete the surface type called '{0}'?"
          : "Удалить тип поверхности '{0}'?",
        surfaceType.Name);

      // Any answer other than Yes, including closing the dialog, cancels the deletion.
      if (IoC.MessageBox.ShowAskMessage(message, false) != MessageBoxResult.Yes)
        return;

      // The placeholder row has no surface type, so only its row is removed and the service is not
      // called.
      if (surfaceType.SurfaceType is not null)
        RibTypeService.Default.RemoveSurfaceType(surfaceType.SurfaceType.Id);

      _surfaceTypes.Remove(surfaceType);
    }

    /// <summary>
    /// Получить команду, которую можно выполнить, чтобы
    /// импортировать типы поверхностей из словаря.
    /// </summary>
    public ICommand AddSurfaceTypeCommand => _addSurfaceTypeCommand ??=
    new RelayCommand(args => AddSurfaceType());

    /// <summary>
    /// This identifies the shared dictionary that the import reads surface types from.
    /// </summary>
    public static readonly Guid SurfaceTypeDictionaryId = new Guid("7F66A564-48F1-4408-9C0F-0106A38F658F");
  }
}
