/*
 * Wraps one FanTemplate as a list row. Name edits the template's name directly, and RemoveCommand
 * asks the owning FanTemplateFormVM to remove this row.
 */
using System;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Шаблон вентилятора в списке редактора шаблонов.
  /// </summary>
  internal class FanTemplateVM : ViewModelBase
  {
    private readonly FanTemplateFormVM _form;
    private RelayCommand _removeCommand;

    public FanTemplateVM(FanTemplate fan, FanTemplateFormVM form)
    {
      Fan = fan ?? throw new ArgumentNullException(nameof(fan));
      _form = form ?? throw new ArgumentNullException(nameof(form));
    }

    public FanTemplate Fan { get; }

    public string Name
    {
      get { return Fan.Name; }
      set
      {
        Fan.Name = value;
        RaisePropertyChanged(nameof(Name));
      }
    }

    public ICommand RemoveCommand
    {
      // Created on first access and reused after that; the command argument is ignored.
      get { return _removeCommand ?? (_removeCommand = new RelayCommand(args => _form.RemoveFan(this))); }
    }
  }
}
