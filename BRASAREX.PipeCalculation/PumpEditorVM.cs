/*
 * View model of the pump type editor. It builds one PumpTypeVM per template held by
 * PumpTemplateService, sorted by display name, plus a trailing blank row. Typing into that row
 * creates a template and, through its Created event, appends a new blank row. Deletion clears
 * references from scene rib items before removing the template, and import adds templates read
 * from a pump dictionary to the top of the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
    class PumpEditorVM : ViewModelBase
    {
        public PumpEditorVM()
        {
            PopulatePumps();
        }

        /// <summary>
        /// Each read wraps the same _pumps in a new read-only view, so changes to _pumps reach the
        /// binding while callers cannot change the list.
        /// </summary>
        public ReadOnlyObservableCollection<PumpTypeVM> Pumps
        {
            get { return new ReadOnlyObservableCollection<PumpTypeVM>(_pumps); }
        }

        void PopulatePumps()
        {
            // Clearing first makes a repeated call rebuild the list rather than append to it.
            _pumps.Clear();
            _pumps.AddRange(PumpTemplateService.Default.Templates.OrderBy(t=> t.DisplayName).Select(t => new PumpTypeVM(this, t)));
            AddEmptyTemplate();
        }

        void AddEmptyTemplate()
        {
            // A PumpTypeVM without a template is the blank row.
            PumpTypeVM emptyTemplateVM = new PumpTypeVM(this);
            // When this row gets a template, another blank row is added, so there is always one at
            // the end.
            emptyTemplateVM.Created += (o, e) =>
            {
                AddEmptyTemplate();
            };
            _pumps.Add(emptyTemplateVM);
        }

        SmartCollection<PumpTypeVM> _pumps = new SmartCollection<PumpTypeVM>();

        public static readonly Guid PumpDictionaryId = new Guid("ba9707bd-f9c2-473e-ba43-9cf284e1bb29");

        #region Bindable Properties And Commands

        private RelayCommand _importPumpCommand;
        public ICommand ImportPumpCommand
        {
            get
            {
                return _importPumpCommand ?? (_importPumpCommand = new RelayCommand(args =>
                {
                    ImportPump();
                }));
            }
        }

        internal void DeletePump(PumpTypeVM pumpTypeVM)
        {
            if (pumpTypeVM == null) throw new ArgumentNullException(nameof(pumpTypeVM));
            // The blank row has nothing to delete.
            if (pumpTypeVM.Template == null) return;

            var deleteWord = IoC.LanguageIsEnglish ? "Delete" : "Удалить";
            var message = deleteWord + " " + (IoC.LanguageIsEnglish ? "the pump type called '{0}'?" : "тип насоса '{0}'?");
            message = String.Format(message, pumpTypeVM.DisplayName);

            if (IoC.MessageBox.ShowAskMessage(message) != System.Windows.MessageBoxResult.Yes) return;

            // Every rib item pointing at this template is reset to no template first, so none of
            // them refers to a removed id.
            var ribItems = IoC.Scene.RibItems().ToList();
            for (int i = 0; i < ribItems.Count; i++)
            {
                var ribItem = ribItems[i];
                if (ribItem.PumpTemplateId() == pumpTypeVM.Template.Id)
                {
                    ribItem.SetPumpTemplateId(null);
                }
            }

            
            PumpTemplateService.Default.RemoveTemplate(pumpTypeVM.Template.Id);
            if (_pumps.Contains(pumpTypeVM)) _pumps.Remove(pumpTypeVM);

        }
        void ImportPump()
        {
            var dictValues = ElementDictionaryForm.Elements(IoC.Language.Text(CommonUITextModule.FansId), PumpDictionaryId, ModuleInfoBase.ModuleLicenseKey(PipeCalculationModule.IdValue), true).ToList();
            // Walking backwards while inserting at index 0 keeps the dictionary order: entries A,
            // B, C are inserted as C, then B, then A, leaving A, B, C at the top.
            for (int i = dictValues.Count - 1; i >= 0; i--)
            {
                var dictValue = dictValues[i];
                if (dictValue == null) continue;
                PumpTemplate template = new PumpTemplate();
                // Null entries and values that fail to parse into a PumpTemplate are skipped
                // silently.
                if (!XmlHelper.TryToReadFromString(template, dictValue.Value)) continue;
                // A fresh id keeps an imported template from clashing with one already in the
                // service.
                template.Id = Guid.NewGuid();
                _pumps.Insert(0, new PumpTypeVM(this, template));
                PumpTemplateService.Default.AddTemplate(template);
            }
        }
        #endregion
    }
}
