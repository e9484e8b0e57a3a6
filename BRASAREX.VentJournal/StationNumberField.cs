/*
 * Makes the stored station number searchable for rib items with item code 20; FieldValue returns
 * an empty string for any other object or for a missing number.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    class StationNumberField : ISearchableField
    {
        public const int StationCode = 20;
        public bool IsApplicable(IVisualObject visualObject)
        {
            var ribItem = visualObject as IRibItem;
            var itemCode = ribItem?.ItemCode;
            return itemCode == StationCode;
        }

        public string FieldValue(IVisualObject visualObject)
        {
            return (visualObject as IRibItem)?.StationNumber() ?? "";
        }
    }
}
