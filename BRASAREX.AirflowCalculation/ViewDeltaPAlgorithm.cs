/*
 * Lets the user select a path and shows the total pressure drop along it, summed rib by rib with
 * each rib's sign set by its direction along the path and formatted in the pressure unit.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class ViewDeltaPAlgorithm : SelectPathAlgorithm
    {
        public static readonly Guid IdValue = new Guid("5792cfdf-d8c0-4138-a03d-731c87928111");
        public override Guid Id { get { return IdValue; } }

        public override string Name { get { return IoC.LanguageIsEnglish ? "Measuring Pressure Drop" : "Измерение перепада давления"; } }

        /// <summary>
        /// Adds each rib's TgdAirPDelta, negated when the rib points against the path. For A(1→2)
        /// followed by B(3→2), A shares node 2 with B's end and counts positive. B's start, node 3,
        /// touches neither end of A, so B counts negative, and the result is dP(A) − dP(B).
        /// </summary>
        internal static double PathPressureDelta(SchemaPath path)
        {
            if (path == null)
                throw new ArgumentNullException("path");

            // An empty path gives 0.
            if ((path == null) || (path.Ribs.Count == 0))
                return 0.0;

            var pathRibs = path.Ribs;
            // A single rib has no neighbour to judge its direction, so its drop is returned with
            // its own sign.
            if (pathRibs.Count == 1)
                return RibProperties.TgdAirPDelta(pathRibs[0]);

            double result = 0d;
            for (int i = 0; i < pathRibs.Count; i++)
            {
                var currentRib = pathRibs[i];
                double dP = RibProperties.TgdAirPDelta(currentRib);
                // The rib counts as forward when its start node is shared with either end of the
                // previous rib.
                if (i > 0) // начало пути может не совпадать с началом первой выработки, поэтому важно начать с нее
                {
                    var previousRib = pathRibs[i - 1];
                    dP *= (previousRib.ToNode == currentRib.FromNode) || (previousRib.FromNode == currentRib.FromNode) ? 1 : (-1);
                }
                else // Начинаем с конца
                {
                    // The first rib counts as forward when its end node is shared with either end
                    // of the next rib.
                    var nextRib = pathRibs[i + 1];
                    dP *= (nextRib.ToNode == currentRib.ToNode) || (nextRib.FromNode == currentRib.ToNode) ? 1 : (-1);
                }
                result += dP;
            }
            return result;
        }

        protected override string CurrentPathValue
        {
            // The value comes from PathPressureDelta for the current selection, followed by the
            // pressure unit symbol.
            get { return IoC.UnitDisplayValueStr(AirPressureQuantity.IdValue, PathPressureDelta(SelectedPath), true, false) + " " + IoC.UnitStr(AirPressureQuantity.IdValue); }
        }
    }
}
