/*
 * Copies every measurement recorded for one visual object onto another. It applies to rib end
 * nodes and to rib items whose template has the station property enabled. Each copy keeps the
 * date, type and custom fields of its source, is attached to the target object's id, and is added
 * to the measurement store.
 */
namespace BRASAREX.SchemaEditor
{
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// ?????????? ?????????? ??? ??????????? ?????? ???????? ??? ??????????? ???????? ?? ?????? ? ?????????? ??????? ? ??????? ?????????.
    /// ??? ???????? ? ??????? ????? ?????? ????? ? ???????? ??????? ????????? (???? <see cref="RibItemTemplateBase.IsStationProperty"/>).
    /// </summary>
    internal class MeasurementCopyHandler :
        IVisualObjectCopyHandler
    {
        /// <inheritdoc />
        public bool IsApplicable(IVisualObject visualObject)
        {
            if (visualObject is IRibEndNode)
            {
                return true;
            }

            // A missing template makes the comparison null, which does not equal true, so such
            // items are excluded.
            return visualObject is IRibItem ribItem && ribItem.Template?.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty) == true;
        }

        /// <inheritdoc />
        public void Copy(IVisualObject fromObject, IVisualObject toObject)
        {
            if (fromObject == null)
            {
                throw new System.ArgumentNullException(nameof(fromObject));
            }

            if (toObject == null)
            {
                throw new System.ArgumentNullException(nameof(toObject));
            }

            // The measurements are materialised into a list first, so the loop works on a fixed
            // set while new ones are added to the same store.
            var measurements = IoC.Measurements.MeasurementsByObject(fromObject.Id).ToList();
            for (var i = 0; i < measurements.Count; i++)
            {
                var m = measurements[i];
                var copyM = new Measurement
                {
                    Date = m.Date,
                    ObjectId = toObject.Id,
                    TypeId = m.TypeId
                };
                // Custom fields are carried over by a text round-trip, filling the copy's own
                // field set rather than pointing it at the source's.
                copyM.CustomFields.Parse(m.CustomFields.ToString());

                IoC.Measurements.AddMeasurement(copyM);
            }
        }
    }
}
