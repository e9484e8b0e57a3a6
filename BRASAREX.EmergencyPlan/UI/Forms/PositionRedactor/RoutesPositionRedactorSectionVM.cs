/*
 * Backs the routes section. Initialize copies the position's routes into RouteVM rows, resets
 * party ids that the rescue party service no longer knows to the no-party id, and then appends one
 * blank row. Choosing a party on a blank row turns it into a real row, and that row's event
 * appends the next blank row. RemoveRoute asks for confirmation when a row has content, and Save
 * writes back only rows that have both a party and a route. Row changes reach the parent form
 * through Refresh. EventConfirmation is a plain data holder pairing an id and a name with a sensor
 * model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Routes_Settings;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precaution_Sensors;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
    public class EventConfirmation
    {
        public Guid Id { get; set; }
        public string DisplayName { get; set; }
        public SensorsModel Sensor { get; set; }
    }

    /// <summary>
    /// Inner VM for Routes Section
    /// </summary>
    public class RoutesPositionRedactorSectionVM : ViewModelBase
    {
        /// <summary>
        /// Rows in display order; the last one is normally the blank row.
        /// </summary>
        private readonly SmartCollection<RouteVM> _routes = new SmartCollection<RouteVM>();
        private INode _currentPosition;
        private PositionRedactorFormVM _parentVM;
        private RelayCommand _createNewRouteCommand;
        private RelayCommand _openRescuePartiesCommand;

        /// <summary>
        /// A read-only wrapper lets the view see the rows and their changes but not add or remove
        /// them; a new wrapper is built on each read.
        /// </summary>
        public IEnumerable<RouteVM> Routes => new ReadOnlyObservableCollection<RouteVM>(_routes);

        public ICommand CreateNewRouteCommand =>
            _createNewRouteCommand ?? (_createNewRouteCommand = new RelayCommand(_ => CreateNewRoute()));

        public ICommand OpenRescuePartiesCommand => _openRescuePartiesCommand ?? (_openRescuePartiesCommand =
            new RelayCommand(_ => OpenRescuePartiesForm()));

        public void Initialize(INode currentPosition, PositionRedactorFormVM parentVM)
        {
            _currentPosition = currentPosition;
            _parentVM = parentVM;
            PopulateRoutes();
        }

        private void PopulateRoutes()
        {
            // Cleared first so that a repeated Initialize does not duplicate rows.
            _routes.Clear();

            var rescueParties = RescuePartyService.Default.RescueParties.OrderBy(p => p.DisplayName).ToList();

            foreach (var settings in _currentPosition.GetRoutes())
            {
                var rescuePartyId = RouteVM.DefaultRescuePartyId;
                // Example: a stored party id that is absent from the service becomes the no-party
                // id, so the row fails validation and is not saved until a party is chosen.
                if (rescueParties.Find(rp => rp.Id == settings.RescueParty) != null)
                {
                    rescuePartyId = settings.RescueParty;
                }

                // Edits go to this copy, and the position changes only when Save assigns the new
                // list.
                var temp = new RoutesSettingsModel
                {
                    RescueParty = rescuePartyId,
                    Route = settings.Route,
                };

                _routes.Add(new RouteVM(temp, this));
            }

            // Each loaded row rebuilds its list and re-announces its selection; the blank row
            // added next builds its own list in the RouteVM constructor.
            RefreshRescuePartiesList();
            CreateNewRoute();
        }

        private void RefreshRescuePartiesList()
        {
            foreach (var route in _routes)
            {
                route.RefreshRescuePartiesList();
            }
        }

        private void CreateNewRoute()
        {
            var item = new RouteVM(null, this);
            // Chains the rows: when this blank row first gets a party, a new blank row is
            // appended, and that one is wired the same way.
            item.NewItemWasCreated += (sender, args) => CreateNewRoute();
            _routes.Add(item);
        }

        public void RemoveRoute(RouteVM route)
        {
            if (route == null)
                throw new ArgumentNullException(nameof(route));
            var rescuePartyId = route.RescueParty;
            // Holds the negation of RescuePartyIsEmpty, so it is true when a party is chosen.
            var rescuePartyIsEmpty = !route.RescuePartyIsEmpty;

            // A row with no party and blank route text is removed without asking.
            if (rescuePartyIsEmpty || !string.IsNullOrWhiteSpace(route.Route))
            {
                var rescueParties = RescuePartyService.Default.RescueParties.ToList();
                var rescueParty = rescueParties.Find(r => r.Id == rescuePartyId);

                // The party name is appended in quotes only when a party is chosen, found in the
                // service and has a non-blank name; otherwise nothing is appended.
                var displayNameAadn = rescuePartyIsEmpty && rescueParty != null &&
                                      !string.IsNullOrWhiteSpace(rescueParty.DisplayName)
                    ? $" '{rescueParty.DisplayName}'"
                    : string.Empty;

                var ask = $"{IoC.Language.Text(RoutesPositionRedactorSectionText.ConfirmationDeleteId)}{displayNameAadn}?";
                // Any answer other than Yes keeps the row.
                if (IoC.MessageBox.ShowAskMessage(ask, false) != MessageBoxResult.Yes)
                    return;
            }

            if (_routes.Contains(route))
                _routes.Remove(route);
            Refresh();
        }

        public void Save()
        {
            var list = new List<RouteSettings>();

            foreach (var route in _routes)
            {
                // Rows missing a route or a party, including the blank row, are skipped without
                // any message.
                if (!string.IsNullOrEmpty(route.Route) && !route.RescuePartyIsEmpty)
                {
                    var setting = new RouteSettings
                    {
                        RescueParty = route.RescueParty,
                        Route = route.Route,
                    };
                    list.Add(setting);
                }
            }

            // Replaces the position's whole route list with the complete rows.
            _currentPosition.Routes = list;
        }

        public bool IsValidate()
        {
            // && binds tighter than ||: the blank row, with null settings, passes, and every other
            // row needs both a party and route text.
            return _routes.All(rs => rs.RoutesSettings == null || !rs.RescuePartyIsEmpty && !string.IsNullOrEmpty(rs.Route));
        }

        public void Refresh()
        {
            // The null check covers calls made before Initialize has set the parent.
            _parentVM?.Refresh();
        }

        private void OpenRescuePartiesForm()
        {
            // The Owner makes the dialog modal over the shell window; its three flags are passed
            // through unchanged.
            var rescuePartyForm =
                new RescuePartyForm(true, true, true)
                    { Owner = IoC.Shell.OwnerForDialogs };
            // Party lists are rebuilt only when the dialog returns true, so new or renamed parties
            // appear in every loaded row.
            if (rescuePartyForm.ShowDialog() == true)
            {
                RefreshRescuePartiesList();
            }
        }
    }
}
