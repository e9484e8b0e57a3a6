/*
 * One row of the routes list, wrapping a RoutesSettingsModel that pairs a rescue party id with
 * route text. A null model marks the trailing blank row, which hides its edit elements and ignores
 * route edits. Choosing a rescue party on that row creates the model and raises NewItemWasCreated,
 * and the parent then appends a new blank row. Every accepted change calls the parent's Refresh.
 * IDataErrorInfo reports empty fields only for rows that have a model. The party choices always
 * start with an entry whose id is DefaultRescuePartyId, meaning no party chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Routes_Settings;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
    public class RouteVM : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Id meaning no rescue party chosen. It heads every party list and is also what the parent
        /// assigns to routes whose stored party no longer exists.
        /// </summary>
        public static readonly string DefaultRescuePartyId = new Guid("da36a6da-2876-46ec-9a3e-a6fb174ff707").ToString();

        private readonly RoutesPositionRedactorSectionVM _parentVm;
        private RelayCommand _deleteCommand;

        private RoutesSettingsModel _routesSettings;

        public RouteVM(RoutesSettingsModel routeSettings, RoutesPositionRedactorSectionVM parentVm)
        {
            _routesSettings = routeSettings;
            _parentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));
            PopulateRescuePartiesList();
            Refresh();
        }

        public ICommand DeleteCommand
        {
            // Created on first use and reused afterwards.
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(e => Delete())); }
        }

        public RoutesSettingsModel RoutesSettings => _routesSettings;

        public string Route
        {
            get => _routesSettings?.Route;
            set
            {
                // A blank row has no model, so typed route text is dropped; only a party choice
                // creates the model.
                if (_routesSettings == null)
                    return;
                // Leading whitespace is dropped before storing.
                _routesSettings.Route = value.TrimStart();
                Refresh();
                _parentVm.Refresh();
            }
        }

        public string RescueParty
        {
            // A blank row reports the no-party id so the selector shows the first list entry.
            get => _routesSettings?.RescueParty ?? DefaultRescuePartyId;
            set
            {
                // On a blank row the model is created first, and the new value is then assigned
                // below.
                if (_routesSettings == null)
                    CreateNewItem();
                if (_routesSettings == null)
                    return;
                // An unchanged value returns early, so there is no refresh and no parent
                // notification.
                if (_routesSettings.RescueParty == value)
                    return;
                _routesSettings.RescueParty = value;
                Refresh();
                _parentVm.Refresh();
            }
        }

        /// <summary>
        /// Null, an empty string or the no-party id all count as no party, both for validation and
        /// for Save.
        /// </summary>
        public bool RescuePartyIsEmpty => string.IsNullOrEmpty(RescueParty) || RescueParty == DefaultRescuePartyId;

        /// <summary>
        /// Hidden rather than Collapsed, so the blank row keeps the same layout space as the other
        /// rows.
        /// </summary>
        public Visibility EditElementsVisibility => _routesSettings != null ? Visibility.Visible : Visibility.Hidden;

        public List<RescueParty> RescueParties { get; private set; } = new List<RescueParty>();

        public event EventHandler NewItemWasCreated;

        private void CreateNewItem()
        {
            _routesSettings = new RoutesSettingsModel();
            RaisePropertyChanged(nameof(EditElementsVisibility));
            Refresh();
            // Raised only after the model exists, so the parent's handler runs against a row that
            // is already real.
            NewItemWasCreated?.Invoke(this, EventArgs.Empty);
        }

        private void PopulateRescuePartiesList()
        {
            // On later calls this keeps element 0, the no-party entry, and drops the rest; for
            // example, 4 entries become 1 before the current parties are appended. The first call
            // finds the list empty and creates it with that entry.
            if (RescueParties.Count > 0)
                RescueParties.RemoveRange(1, RescueParties.Count - 1);
            else
                RescueParties = new List<RescueParty>
                {
                    new RescueParty
                    {
                        Id = DefaultRescuePartyId,
                        DisplayName = IoC.Language.Text(RoutesPositionRedactorSectionText.RescuePartyIsEmptyId),
                    }
                };
            // Service parties are appended sorted by display name after the no-party entry.
            var list = RescuePartyService.Default.RescueParties.OrderBy(p => p.DisplayName).ToList();
            RescueParties.AddRange(list);
        }

        /// <summary>
        /// Each read returns a new copy of the list.
        /// </summary>
        public List<RescueParty> RescuePartiesFiltered => RescueParties.ToList();

        /// <summary>
        /// IDataErrorInfo indexer: an empty string means the named property is valid. The blank row
        /// never reports errors.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var result = string.Empty;
                switch (columnName)
                {
                    case nameof(RescueParty):
                        if (RoutesSettings != null && RescuePartyIsEmpty)
                            result = IoC.Language.Text(RoutesPositionRedactorSectionText.DepartmentNameIsEmptyId);
                        break;
                    case nameof(Route):
                        if (RoutesSettings != null && string.IsNullOrEmpty(Route))
                            result = IoC.Language.Text(RoutesPositionRedactorSectionText.RoutesIsEmptyId);
                        break;
                }

                return result;
            }
        }

        public string Error => null;

        /// <summary>
        /// The blank row cannot be deleted; real rows are handed to the parent, which may ask for
        /// confirmation.
        /// </summary>
        private void Delete()
        {
            if (_routesSettings == null)
                return;
            _parentVm.RemoveRoute(this);
        }

        private void SetRescueParty(string value)
        {
            _routesSettings.RescueParty = value;
            RaisePropertyChanged(nameof(RescueParty));
        }

        /// <summary>
        /// Rebuilds the choices and announces both lists. The party is then set to an empty string
        /// and back, raising two notifications so bindings re-read the selection against the
        /// rebuilt list.
        /// </summary>
        public void RefreshRescuePartiesList()
        {
            PopulateRescuePartiesList();
            RaisePropertyChanged(nameof(RescueParties));
            RaisePropertyChanged(nameof(RescuePartiesFiltered));
            if (_routesSettings == null)
                return;
            var rp = _routesSettings.RescueParty;
            SetRescueParty(string.Empty);
            SetRescueParty(rp);
        }

        /// <summary>
        /// Notifying both properties makes bindings re-read the values and their validation
        /// messages.
        /// </summary>
        private void Refresh()
        {
            RaisePropertyChanged(nameof(Route));
            RaisePropertyChanged(nameof(RescueParty));
        }
    }
}
