/*
 * Indicator that labels an end node with its Number under the short name "#" or "№", in the common
 * group. It is shown on all end nodes when the numbers display mode is on, and otherwise only
 * where the node carries this indicator's Id. It is hidden from search.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{

    internal class RibEndNodeNumberIndicator : IRibEndNodeIndicator
    {
        public readonly Guid IdValue = new Guid("5CD0D9F0-10B6-44E7-8183-DBB70D545FDF");

        public Guid Id
        {
            get { return IdValue; }
        }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Number" : @"Номер"; }
        }

        public string GroupName
        {
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        public double GroupIndex
        {
            get { return 0; }
        }

        public double OrderIndex
        {
            // -1 is below the OrderIndex of the X,Y indicator (1) and the elevation indicator (3)
            // in the same group.
            get { return -1; }
        }

        public string UnitOfMeasure
        {
            // A number has no unit, so the unit text is empty.
            get { return ""; }
        }

        public string ShortDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "#" : "№"; }
        }

        public bool IsDisplayed(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null) throw new ArgumentNullException("ribEndNode");

            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodeNumbersMode.ModeId))
                return true;
            return ribEndNode.HasIndicator(IdValue);
        }

        public bool IsSearchVisible
        {
            get { return false; }
        }

        public object Value(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null) throw new ArgumentNullException("ribEndNode");

            return ribEndNode.Number;
        }

        public string ValueStr(IObjectWithCustomFields ribEndNode)
        {
            if (ribEndNode == null) throw new ArgumentNullException("ribEndNode");

            // The cast is unchecked, so an object that is not an IRibEndNode throws
            // InvalidCastException here, while null throws ArgumentNullException above.
            return ((IRibEndNode) ribEndNode).Number;
        }
    }

}
