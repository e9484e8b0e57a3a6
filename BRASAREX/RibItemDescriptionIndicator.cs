/*
 * Rib-item indicator that supplies each item's description text. It applies to every rib item. It
 * is shown for all items while DisplayRibItemDescriptionMode is enabled, otherwise only on items
 * carrying this indicator's Id. It has order 0 in the common group and an empty short label and
 * unit.
 */
using BRASAREX.WelmeRen.Common;
using System;


namespace BRASAREX
{
    class RibItemDescriptionIndicator : IRibItemIndicator
    {
        public readonly Guid IdValue = new Guid("e37e4162-df32-4046-8a98-8c1b07a2ec91");

        public Guid Id { get { return IdValue; } }

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Description";
                return "Описание объекта";
            }
        }

        public string GroupName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }

        public double GroupIndex
        {
            get { return 0; }
        }

        public double OrderIndex
        {
            get { return 0; }
        }

        public string UnitOfMeasure
        {
            get { return ""; }
        }

        public string ShortDisplayName { get { return ""; } }


        /// <summary>
        /// No rib item is excluded; only null is rejected.
        /// </summary>
        public bool IsApplicable(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            return true;            
        }


        /// <summary>
        /// The display mode overrides each item's own setting; the item's indicator list is checked
        /// only when the mode is off.
        /// </summary>
        public bool IsDisplayed(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibItemDescriptionMode.ModeId))
                return true;

            return ribItem.HasIndicator(IdValue);
        }


        /// <summary>
        /// False, so descriptions are not offered in search.
        /// </summary>
        public bool IsSearchVisible
        {
            get { return false; }
        }


        public object Value(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            return ribItem.Description;
        }


        /// <summary>
        /// The argument is cast to IRibItem, so any other object type throws InvalidCastException;
        /// a null description comes back as null.
        /// </summary>
        public string ValueStr(IObjectWithCustomFields ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            return (string)Value((IRibItem)ribItem);
        }


        public override string ToString()
        {
            return DisplayName;
        }
    }
}
