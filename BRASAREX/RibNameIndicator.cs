/*
 * Rib indicator that supplies the airway name. It is shown for every rib while DisplayRibNameMode
 * is enabled, otherwise only on ribs that carry this indicator's Id. It has order 1 in the common
 * group, with an empty short label and unit, and it is hidden from search.
 */
using BRASAREX.WelmeRen.Common;
using System;


namespace BRASAREX
{
    class RibNameIndicator : IRibIndicator
    {
        public readonly Guid IdValue = new Guid("7458fe55-f9aa-4c84-8b17-748929ee7aa6");

        public Guid Id { get { return IdValue; } }

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Name";
                return "Название";
            }
        }

        public string GroupName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }

        public double GroupIndex
        {
            get { return 0; }
        }

        public double OrderIndex
        {
            get { return 1; }
        }

        public string UnitOfMeasure
        {
            get { return ""; }
        }

        public string ShortDisplayName { get { return ""; } }


        /// <summary>
        /// The display mode overrides per-rib settings; HasIndicator is consulted only while the
        /// mode is off.
        /// </summary>
        public bool IsDisplayed(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibNameMode.ModeId))
                return true;

            return rib.HasIndicator(IdValue);
        }


        public bool IsSearchVisible
        {
            get { return false; }
        }


        public object Value(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            return rib.Name;
        }


        /// <summary>
        /// The argument is cast to IRib, so other object types throw InvalidCastException; a null
        /// name is returned as null.
        /// </summary>
        public string ValueStr(IObjectWithCustomFields rib)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            return (string)Value((IRib)rib);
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
