/*
 * Shows a measuring station's number as a rib item indicator. It implements the interface directly
 * rather than the quantity base class, so it has no unit and is hidden from search. It applies
 * only to items whose template enables the station property, and its value comes from
 * RibItemsProps.StationNumber.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    class StationNumberIndicator : IRibItemIndicator
    {
        public readonly Guid IdValue = new Guid("09000fd3-cd8a-4c9d-8d49-2a4756360040");

        public Guid Id
        {
            get { return IdValue; }
        }

        public String DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Station number" : "Номер замерной станции"; }
        }

        public String GroupName
        {
            get { return IoC.Language.Text(CommonUITextModule.VentilationInputDataId); }
        }

        public Double GroupIndex
        {
            get { return 1; }
        }

        public Double OrderIndex
        {
            // Order 10 puts the number ahead of the gas concentration indicators (13 to 16) in the
            // same group.
            get { return 10; }
        }

        public String ShortDisplayName
        {
            get { return "N"; }
        }

        public String UnitOfMeasure
        {
            get { return ""; }
        }

        public Boolean IsSearchVisible
        {
            get { return false; }
        }

        public Boolean IsApplicable(IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }

            return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty);
        }

        public Boolean IsDisplayed(IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }

            // When the scene-wide station numbers display mode is on, this returns true for any
            // item, whatever that item's own indicator setting is.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayStationNumbersMode.ModeId))
            {
                return true;
            }

            return ribItem.HasIndicator(IdValue);
        }

        public object Value(IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }

            return RibItemsProps.StationNumber(ribItem);
        }

        public String ValueStr(IObjectWithCustomFields visualObject)
        {
            // The cast requires the visual object to be an IRibItem; an object of another type
            // causes an InvalidCastException.
            return Value((IRibItem)visualObject).ToString() ?? "";
        }
    }
}
