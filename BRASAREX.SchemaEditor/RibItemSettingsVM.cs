using BRASAREX.WelmeRen.Common;
using Ninject;
using System;
using System.Windows.Media;

namespace BRASAREX.SchemaEditor;

/// <summary>
/// Запись о типе объектов на выработках с возможностью переименования.
/// </summary>
internal class RibItemSettingsVM : ViewModelBase
{
    private readonly IRibItemTemplate _template;
    private string _currentName;
    private bool _gost;
    private bool _isEnabled;
    /// <summary>
    /// Holds editable copies of the name and enabled flag; nothing reaches the service until the
    /// Save methods run.
    /// </summary>
    public RibItemSettingsVM(IRibItemTemplate template)
    {
        if (template == null)
        {
            throw new ArgumentNullException(nameof(template));
        }
        _template = template;
        _currentName = _template.DisplayName;
        _gost = _template.GOST;
        // The view exposes "enabled", the template and service store "disabled", so the flag is
        // inverted here and when saving.
        _isEnabled = !template.IsDisabled;
    }
    public string OriginalName
    {
        get
        {
            return _template.OriginalDisplayName;
        }
    }
    public string CurrentName
    {
        get
        {
            return _currentName;
        }
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }
            _currentName = value;
        }
    }

    /// <summary>
    /// Иконка.
    /// </summary>
    public ImageSource IconSource
    {
        get
        {
            return _template.IconSource;
        }
    }

    /// <summary>
    /// ГОСТ.
    /// </summary>
    public bool GOST
    {
        get
        {
            return _template.GOST;
        }
    }

    /// <summary>
    /// Доступен для вставки.
    /// </summary>
    public bool Enabled
    {
        get
        {
            return _isEnabled;
        }
        set
        {
            _isEnabled = value;
        }
    }

    /// <summary>
    /// Сохранить текущее имя типа объекта, если оно изменилось.
    /// </summary>
    /// <returns>true - было сохранение; false - сохранения не было (текущее имя не изменилось).</returns>
    public bool SaveCurrentName()
    {
        // A blank or whitespace-only name is ignored and the stored name is left unchanged.
        if (string.IsNullOrEmpty(_currentName.Trim()))
        {
            return false;
        }

        _currentName = _currentName.Trim();

        // Skips the write when the trimmed name equals the original name or the one already
        // stored, e.g. "Pump " becomes "Pump" and, if that matches, returns false.
        if (_currentName == OriginalName || IoC.Default.Get<IRibItemDisplayNameService>().DisplayName(_template.Code) == _currentName)
        {
            return false;
        }

        IoC.Default.Get<IRibItemDisplayNameService>().SetRibItemDisplayName(_template.Code, _currentName);
        return true;
    }

    /// <summary>
    /// Сохранить активность в меню выпадающего списка, если изменилась.
    /// </summary>
    /// <returns>true - было сохранение; false - сохранения не было (статус элемента списка не изменился).</returns>
    public bool SaveDisabling()
    {
        var ribItemDisplayNameService = IoC.Default.Get<IRibItemDisplayNameService>();

        // Writes when no disabled flag has been stored yet for the code, even if the value is the
        // default, so the state becomes explicit.
        if (ribItemDisplayNameService.IsExistsDisabled(_template.Code) && ribItemDisplayNameService.IsDisabled(_template.Code) == !_isEnabled)
        {
            return false;
        }

        ribItemDisplayNameService.SetRibItemIsDisabled(_template.Code, !_isEnabled);

        return true;
    }

}
