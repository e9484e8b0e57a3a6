/*
 * A view model for a fan template list that mirrors the templates held by
 * FanTemplateService.Default. The constructor loads the templates sorted by name. After that, each
 * create, import or removal updates both the service and the local collection, so the two stay in
 * step without a reload. New and imported templates go to the top of the list rather than into
 * sorted order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX;

namespace BRASAREX.AirflowCalculation
{
  internal class FanTemplateFormVM : ViewModelBase
  {
    private RelayCommand _createNewFanCommand;
    private RelayCommand _addNewFanCommand;

    // dictionary [Fans]
    public readonly Guid FanDictionaryId = new Guid("bf0ff5e0-57b3-4b05-a25f-804954cab88b");

    private readonly SmartCollection<FanTemplateVM> _fans = new SmartCollection<FanTemplateVM>();

    public FanTemplateFormVM()
    {
      PopulateFans();
    }

    public System.Windows.Input.ICommand CreateNewFanCommand
    {
      get
      {
        return _createNewFanCommand ?? (_createNewFanCommand = new RelayCommand(args =>
        {
          CreateNewFan();
        }));
      }
    }

    public System.Windows.Input.ICommand AddNewFanCommand
    {
      get
      {
        return _addNewFanCommand ?? (_addNewFanCommand = new RelayCommand(args =>
        {
          AddNewFan();
        }));
      }
    }

    public ReadOnlyObservableCollection<FanTemplateVM> Fans
    {
      // Each get wraps the same backing collection, so changes to _fans show through every wrapper
      // handed out.
      get { return new ReadOnlyObservableCollection<FanTemplateVM>(_fans); }
    }

    private void PopulateFans()
    {
      _fans.Clear();
      _fans.AddRange(FanTemplateService.Default.FanTemplates.OrderBy(v => v.Name).Select(v => new FanTemplateVM(v, this)));
    }

    private void CreateNewFan(FanTemplate ventTemplate = null)
    {
      // With no argument, an empty template is created and registered.
      var v = ventTemplate ?? new FanTemplate();
      FanTemplateService.Default.AddFanTemplate(v);
      _fans.Insert(0, new FanTemplateVM(v, this));
    }

    private void AddNewFan()
    {
      var elements = ElementDictionaryForm.Elements(
        IoC.Language.Text(CommonUITextModule.FansId), 
        FanDictionaryId,
        ModuleInfoBase.ModuleLicenseKey(AirflowViewerModule.IdValue)).ToList();

      // Walking backwards while CreateNewFan inserts at index 0 keeps the picked order: picked A,
      // B, C insert as C, then B, then A, ending as A, B, C at the top.
      for (var i = elements.Count - 1; i >= 0; i--)
      {
        var element = elements[i];
        if (element == null)
        {
          continue;
        }

        var template = new FanTemplate();
        // Elements whose value fails to parse are skipped silently.
        if (XmlHelper.TryToReadFromString(template, element.Value))
        {
          // A fresh id replaces any id read from the element's XML.
          template.Id = Guid.NewGuid();
          CreateNewFan(template);
        }
      }
    }

    public void RemoveFan(FanTemplateVM fan)
    {
      if (fan == null)
      {
        throw new ArgumentNullException("fan");
      }

      var msgText = string.Format(
        IoC.LanguageIsEnglish ? "Delete the fan template called '{0}'?" : "Удалить шаблон вентилятора '{0}'?", 
        fan.Name);

      if (IoC.MessageBox.ShowAskMessage(msgText) != MessageBoxResult.Yes)
      {
        return;
      }

      // Removal from the service happens before the local collection update; a fan already gone
      // from _fans is only removed from the service.
      FanTemplateService.Default.RemoveFanTemplate(fan.Fan.Id);

      if (_fans.Contains(fan))
      {
        _fans.Remove(fan);
      }
    }
  }
}
