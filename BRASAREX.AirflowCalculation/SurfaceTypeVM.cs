using System;
using System.Windows;
using System.Windows.Input;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Предоставляет представление <see cref="SurfaceTypesControl"/> с
  /// функциональностью для поддержки отдельных типов поверхностей.
  /// </summary>
  internal class SurfaceTypeVM : ViewModelBase
  {
    private SurfaceType _surfaceType;
    private readonly SurfaceTypesFormVM _parentVM;

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="SurfaceTypeVM"/> с
    /// начальными значениями.
    /// </summary>
    /// <param name="parentVM">
    /// <see cref="SurfaceTypesFormVM"/>, которой принадлежит создаваемый
    /// <see cref="SurfaceTypeVM"/>.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="parentVM"/> is 
    /// <see langword="null"/>.</exception>
    public SurfaceTypeVM(SurfaceTypesFormVM parentVM, SurfaceType surfaceType = null)
      : base()
    {
      // Every row needs its parent, because deletion goes through the parent's confirmation and
      // removal.
      if (parentVM is null)
        throw new ArgumentNullException(nameof(parentVM));

      _parentVM = parentVM;
      _surfaceType = surfaceType;
    }

    private RelayCommand _deleteCommand;
    /// <summary>
    /// Получить команду, которую можно выполнить, чтобы удалить
    /// представление настроек типа поверхности.
    /// </summary>
    public ICommand DeleteCommand => _deleteCommand ??=
      new RelayCommand(args => Delete());

    /// <summary>
    /// Получить тип поверхности.
    /// </summary>
    public SurfaceType SurfaceType => _surfaceType;

    /// <summary>
    /// Получить или задать название типа поверхности.
    /// </summary>
    /// <returns>
    /// Название типа поверхности. 
    /// </returns>
    public string Name
    {
      get
      {
        return _surfaceType is null
          ? string.Empty
          : _surfaceType.Name;
      }
      set
      { 
        // Blank or whitespace-only input is ignored, so a name can never be cleared to empty.
        if (string.IsNullOrWhiteSpace(value))
          return;

        // Typing a name into the placeholder row is the only way a new type is created, and it
        // happens before the name is applied.
        if (_surfaceType is null)
        {
          CreateNewSurfaceType();
        }

        if (_surfaceType is not null)
        {
          // Only leading whitespace is removed; trailing spaces are kept in the name.
          _surfaceType.Name = value.TrimStart();
        }
      }
    }

    /// <summary>
    /// Получить или задать источник сведений о типе поверхности.
    /// </summary>
    /// <returns>
    /// Источник сведений о типе поверхности. 
    /// </returns>
    public string Source
    {
      get
      {
        return _surfaceType is null
          ? string.Empty
          : _surfaceType.Source;
      }
      set
      {
        // Source and application area are not saved on the placeholder row, because a type only
        // exists once a name is given.
        if (string.IsNullOrWhiteSpace(value))
          return;

        if (_surfaceType is not null)
        {
          _surfaceType.Source = value.TrimStart();
        }
      }
    }

    /// <summary>
    /// Получить строку с информацией о рекомендуемых сферах применения типа поверхности.
    /// </summary>
    /// <returns>
    /// Сфера применения типа поверхности. 
    /// </returns>
    public string ApplicationArea
    {
      get
      {
        string applicationArea = string.Empty;

        if (_surfaceType != null)
        {
          applicationArea = _surfaceType.ApplicationArea;
        }
        return applicationArea;
      }
      set
      {
        if (string.IsNullOrWhiteSpace(value))
          return;

        if (_surfaceType is not null)
        {
          _surfaceType.ApplicationArea = value.TrimStart();
        }
      }
    }

    /// <summary>
    /// Получить актуальное значение Alpha.
    /// </summary>
    /// <returns>
    /// Значение Alpha.
    /// </returns>
    public double Alpha
    {
      get
      {
        if (_surfaceType is null)
          return 0;

        // The stored value is in internal units and the displayed value in user units; the setter
        // converts back, so the stored value always stays internal.
        return IoC.UnitDisplayValue(RibFrictionFactorQuantity.IdValue, _surfaceType.Alpha, true).Value;
      }
      set
      {
        if (_surfaceType is null)
          return;

        // Edits to Alpha on the placeholder row are dropped.
        _surfaceType.Alpha = IoC.UnitInternalValue(RibFrictionFactorQuantity.IdValue, value, true).Value;
      }
    }

    /// <summary>
    /// Получить актуальную единицу измерения Alpha.
    /// </summary>
    /// <returns>
    /// Строка с единицей измерения.
    /// </returns>
    public string AlphaUnit
    {
      get
      {
        return IoC.UnitStr(RibFrictionFactorQuantity.IdValue);
      }
    }

    /// <summary>
    /// Получить актуальное количество цифр после запятой для отображения
    /// значения Alpha.
    /// </summary>
    /// <returns>
    /// Количество цифр после запятой.
    /// </returns>
    public int AlphaDigitsAfterComma
    {
      get
      {
        var formatting = IoC.QuantityService.QuantityFormatting(RibFrictionFactorQuantity.IdValue);

        // If no formatting is configured for the quantity, Alpha is shown with zero decimals.
        return formatting is null
          ? 0
          : formatting.DigitsAfterCommaForDisplay;
      }
    }

    /// <summary>
    /// Получить актуальную видимость для отображения редактируемых полей
    /// типов поверхности.
    /// </summary>
    /// <returns>
    /// Видимость.
    /// </returns>
    public Visibility EditElementsVisibility
    {
      get
      {
        // Hidden is used rather than Collapsed, so the placeholder row keeps the same layout
        // height as the other rows.
        if (_surfaceType is null)
          return Visibility.Hidden;

        return Visibility.Visible;
      }
    }

    /// <summary>
    /// Создает и добавляет в модуль созданный тип поверхности.
    /// </summary>
    private void CreateNewSurfaceType()
    {
      // The new type is added to the service as soon as it is created, even though its name is set
      // only after this method returns.
      _surfaceType = new SurfaceType();
      RibTypeService.Default.AddSurfaceType(_surfaceType);
      
      // чтобы не искать ячейку текста задним числом, в которой произошло изменение
      RaisePropertyChanged(nameof(EditElementsVisibility));
      // Alpha is raised so the editor shows the converted value of the new type instead of the
      // placeholder's 0.
      RaisePropertyChanged(nameof(Alpha));

      // This is raised last, and the parent appends a new placeholder when it receives it.
      NewTypeWasCreated?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Срабатывает после создания нового типа.
    /// </summary>
    public event EventHandler NewTypeWasCreated;

    /// <summary>
    /// Удалить представление типа поверхности из представления.
    /// </summary>
    private void Delete()
    {
      // Confirmation and the actual removal are handled by the parent.
      _parentVM.DeleteSurfaceType(this);
    }

    /// <summary>
    /// Получить актуальные настройки представления.
    /// </summary>
    public void Refresh()
    {
      RaisePropertyChanged(nameof(Name));
      RaisePropertyChanged(nameof(Alpha));
    }

  }
}
