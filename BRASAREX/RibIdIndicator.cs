/*
 * Rib indicator that supplies the airway number. It is shown for every rib while DisplayRibIdMode
 * is enabled; otherwise only on ribs that carry this indicator's Id. It sits in the common group
 * at order 1.5, next to RibNameIndicator at 1. It is hidden from search and uses "Id" as its short
 * label.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Globalization;


namespace BRASAREX
{
    class RibIdIndicator : IRibIndicator
    {
        public readonly Guid IdValue = new Guid("1918f196-53b6-4397-b557-5f619f4799fc");

        public Guid Id { get { return IdValue; } }

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Number";
                return "Номер";
            }
        }

        public string GroupName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }

        public double GroupIndex
        {
            get { return 0; }
        }

        public double OrderIndex
        {
            get { return 1.5; }
        }

        public string UnitOfMeasure
        {
            get { return ""; }
        }

        public string ShortDisplayName { get { return "Id"; } }


        /// <summary>
        /// The display mode overrides each rib's own setting; a rib is checked only when the mode
        /// is off.
        /// </summary>
        public bool IsDisplayed(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibIdMode.ModeId))
                return true;

            return rib.HasIndicator(IdValue);
        }


        /// <summary>
        /// False, so this indicator is not offered in search.
        /// </summary>
        public bool IsSearchVisible
        {
            get { return false; }
        }


        public object Value(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            return rib.Number;
        }


        /// <summary>
        /// The argument is cast to IRib, so any other IObjectWithCustomFields throws
        /// InvalidCastException; null throws ArgumentNullException first.
        /// </summary>
        public string ValueStr(IObjectWithCustomFields rib)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            return ((string)Value((IRib)rib)).ToString(CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Lists that call ToString show the localized display name.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
