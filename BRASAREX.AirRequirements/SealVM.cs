/*
 * One seal row in the leakage panel. Its leakage flow is read from the parent's shared
 * Calculation, its name comes from the seal's walls and type, and its delete and edit commands
 * send changes back through the parent view model. The parent refreshes the row's flow column by
 * calling UpdateQ after each recalculation.
 */
using System;
using System.Windows.Media;
using System.Windows;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using System.Windows.Input;

namespace BRASAREX.AirRequirements
{
    internal class SealVM : ViewModelBase
    {
        private RelayCommand _deleteCommand;
        private RelayCommand _editCommand;

        public SealVM(IAirComponent seal, MineSectionLeakagePropsVM parentVM)
        {
            if (seal == null)
                throw new ArgumentNullException("seal");
            if (parentVM == null)
                throw new ArgumentNullException("parentVM");

            Seal = seal;
            ParentVM = parentVM;
        }

        /// <summary>
        /// Both commands are created lazily on first access and then reused.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(args =>
                {
                    Delete();
                }));
            }
        }

        public ICommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(args =>
                {
                    Edit();
                }));
            }
        }

        public MineSectionLeakagePropsVM ParentVM { get; private set; }

        public IAirComponent Seal { get; private set; }

        /// <summary>
        /// With no walls it returns a fixed label, with one wall that wall's name, and with more it
        /// names the seal type; any other type gives an empty string.
        /// </summary>
        public string DisplayName
        {
            get
            {
                var walls = AirComponentProps.SealWalls(Seal).ToList();
                if (walls.Count == 0)
                    return IoC.LanguageIsEnglish ? "Empty bulkhead" : "Пустая перемычка";
                if (walls.Count == 1)
                    return walls.First().DisplayName;
                switch (AirComponentProps.SealType(Seal))
                {
                    case SealTypes.Airlock:
                        return IoC.LanguageIsEnglish ? "Airlock" : "Шлюз";
                    case SealTypes.Crossing:
                        return IoC.LanguageIsEnglish ? "Crossing" : "Кроссинг";
                }
                return "";
            }
        }

        public ImageSource Icon
        {
            get { return Seal.IconSource; }
        }

        /// <summary>
        /// Blank in user-defined mode, or when the calculation has no value for this seal;
        /// otherwise it is formatted in the current air-flow unit.
        /// </summary>
        public string Q
        {
            get
            {
                if (ParentVM.LeakageIsUserDefined)
                    return "";
                var value = ParentVM.Calculation.SealLeakage(Seal.Id);
                return value == null ? "" : IoC.UnitDisplayValueStr(AirQQuantity.IdValue, value, true, false);
            }
        }

        internal void UpdateQ()
        {
            RaisePropertyChanged("Q");
        }

        /// <summary>
        /// The delete button is hidden for seals that are placed on the schema.
        /// </summary>
        public Visibility DeleteButtonVisibility
        {
            get
            {
                return Seal.PlacedOnSchema ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// The parent asks for confirmation and removes the row.
        /// </summary>
        private void Delete()
        {
            ParentVM.RemoveSeal(this);
        }

        /// <summary>
        /// After the modal editor closes, the leakage is recalculated and the name is refreshed,
        /// since the seal's walls or type may have changed.
        /// </summary>
        private void Edit()
        {
            var form = new AirComponentPropsForm(Seal, ParentVM.OwnerWindow);
            form.ShowDialog();
            ParentVM.RecalculateLeaks();
            UpdateQ();
            RaisePropertyChanged("DisplayName");
        }

    }
}
