/*
 * Estimates the air needed after blasting in one working as three separate factor values, for CO,
 * CH4 and dust. Calculate runs CoQ, Ch4Q and DustQ. Each estimates a concentration and compares it
 * with a limit constant, and only when the limit is exceeded applies the shared formula (V / T) *
 * (K1 * log10(c / limit) + K2) / 60. V comes from VentilatedVolume and T from the vent period. K1
 * and K2 come from length-indexed tables for blind headings, or from fixed values otherwise.
 * Applicability also depends on the method held by the shared AirService.Default.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirRequirements
{

    /// <summary>
    /// Keeps no state between calls apart from twelve coefficient tables, which are built once per
    /// instance by field initializers.
    /// </summary>
    class CyrerixBlastingCalculation : IAirComponentCalculation
    {

        /// <summary>
        /// Limit for the dust concentration in DustQ: at or below it the dust factor is 0, and
        /// above it the excess enters as log10(c / MaxDustC).
        /// </summary>
        public const double MaxDustC = 5.0;

        public const double MaxCh4C = 1.0;

        /// <summary>
        /// Limit for the CO concentration 4 * G / V in CoQ, used the same way as MaxDustC.
        /// </summary>
        public const double MaxCoC = 0.0017;

        /// <summary>
        /// Multiplier in the CH4 concentration of Ch4Q, alongside the layer CH4 content and its
        /// variation coefficient.
        /// </summary>
        public const double DegassingK = 0.6;

        /// <summary>
        /// True only for Blasting components while the shared AirService.Default method is the
        /// Cyrerix one; that global method is read on every call.
        /// </summary>
        public bool IsApplicable(IAirComponent component) => component.TypeId == Blasting.IdValue && AirService.Default.MethodId == CyrerixMethod.IdValue;

        public double Priority => 2;

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            // Null arguments fail before any property lookups are made.
            if (component == null) throw new ArgumentNullException(nameof(component));
            if (section == null) throw new ArgumentNullException(nameof(section));

            // The three factors are computed independently, and each helper reads the component's
            // properties again.
            AirConsumption consumption = new AirConsumption();
            consumption.SetFactorQ(COFactor.IdValue, CoQ(component));
            consumption.SetFactorQ(CH4Factor.IdValue, Ch4Q(component));
            consumption.SetFactorQ(DustFactor.IdValue, DustQ(component));
            return consumption;
        }

        /// <summary>
        /// Serves both as the divisor in the CO concentration and as the V in V / T. Blind headings
        /// use the whole rib volume. Other workings use cross-section times a length that grows
        /// with charge mass: G = 100 gives L = 0.08 * 100 + 20 = 28, and with S = 12 the volume is
        /// 336.
        /// </summary>
        private double VentilatedVolume(IAirComponent component)
        {
            if (AirComponentProps.BlindHeading(component))
            {
                return AirComponentProps.RibVolume(component);
            }
            else
            {
                double S = AirComponentProps.RibCrossSectionArea(component);
                double G = AirComponentProps.ExplosiveMass(component);
                double L = 0.08 * G + 20;
                return S * L;
            }
        }

        /// <summary>
        /// K1 tables for blind headings, indexed by rib length from 50 to 200. K1 picks one by
        /// width (the W34 tables for width below 5, W56 otherwise) and by height (H2 below 3, H3
        /// below 4, H4 otherwise). Within each table the values do not rise as length grows.
        /// </summary>
        private ValueInterpolator _k1W34H2 = new ValueInterpolator(
            Tuple.Create(50.0, 0.89),
            Tuple.Create(100.0, 0.55),
            Tuple.Create(120.0, 0.48),
            Tuple.Create(140.0, 0.42),
            Tuple.Create(160.0, 0.38),
            Tuple.Create(180.0, 0.35),
            Tuple.Create(200.0, 0.31));

        private ValueInterpolator _k1W34H3 = new ValueInterpolator(
            Tuple.Create(50.0, 1.02),
            Tuple.Create(100.0, 0.65),
            Tuple.Create(120.0, 0.58),
            Tuple.Create(140.0, 0.50),
            Tuple.Create(160.0, 0.46),
            Tuple.Create(180.0, 0.46),
            Tuple.Create(200.0, 0.42));

        private ValueInterpolator _k1W34H4 = new ValueInterpolator(
            Tuple.Create(50.00, 1.11),
            Tuple.Create(100.0, 0.73),
            Tuple.Create(120.0, 0.64),
            Tuple.Create(140.0, 0.57),
            Tuple.Create(160.0, 0.51),
            Tuple.Create(180.0, 0.47),
            Tuple.Create(200.0, 0.43));

        private ValueInterpolator _k1W56H2 = new ValueInterpolator(
            Tuple.Create(50.0, 0.97),
            Tuple.Create(100.0, 0.62),
            Tuple.Create(120.0, 0.54),
            Tuple.Create(140.0, 0.48),
            Tuple.Create(160.0, 0.43),
            Tuple.Create(180.0, 0.39),
            Tuple.Create(200.0, 0.35));



        private ValueInterpolator _k1W56H3 = new ValueInterpolator(
            Tuple.Create(50.00, 1.16),
            Tuple.Create(100.0, 0.78),
            Tuple.Create(120.0, 0.69),
            Tuple.Create(140.0, 0.62),
            Tuple.Create(160.0, 0.56),
            Tuple.Create(180.0, 0.51),
            Tuple.Create(200.0, 0.47));

        private ValueInterpolator _k1W56H4 = new ValueInterpolator(
            Tuple.Create(50.00, 1.13),
            Tuple.Create(100.0, 0.82),
            Tuple.Create(120.0, 0.72),
            Tuple.Create(140.0, 0.65),
            Tuple.Create(160.0, 0.59),
            Tuple.Create(180.0, 0.54),
            Tuple.Create(200.0, 0.50));

        /// <summary>
        /// K2 counterparts of the K1 tables, chosen in K2 by the same width and height buckets;
        /// their values rise with rib length.
        /// </summary>
        private ValueInterpolator _k2W34H2 = new ValueInterpolator(
            Tuple.Create(50.0, 0.180),
            Tuple.Create(100.0, 0.222),
            Tuple.Create(120.0, 0.231),
            Tuple.Create(140.0, 0.239),
            Tuple.Create(160.0, 0.244),
            Tuple.Create(180.0, 0.249),
            Tuple.Create(200.0, 0.253));

        private ValueInterpolator _k2W34H3 = new ValueInterpolator(
            Tuple.Create(50.0, 0.163),
            Tuple.Create(100.0, 0.209),
            Tuple.Create(120.0, 0.220),
            Tuple.Create(140.0, 0.228),
            Tuple.Create(160.0, 0.234),
            Tuple.Create(180.0, 0.239),
            Tuple.Create(200.0, 0.244));

        private ValueInterpolator _k2W34H4 = new ValueInterpolator(
            Tuple.Create(50.00, 0.152),
            Tuple.Create(100.0, 0.2),
            Tuple.Create(120.0, 0.211),
            Tuple.Create(140.0, 0.220),
            Tuple.Create(160.0, 0.227),
            Tuple.Create(180.0, 0.233),
            Tuple.Create(200.0, 0.238));

        private ValueInterpolator _k2W56H2 = new ValueInterpolator(
            Tuple.Create(50.0, 0.169),
            Tuple.Create(100.0, 0.214),
            Tuple.Create(120.0, 0.224),
            Tuple.Create(140.0, 0.232),
            Tuple.Create(160.0, 0.238),
            Tuple.Create(180.0, 0.243),
            Tuple.Create(200.0, 0.247));



        private ValueInterpolator _k2W56H3 = new ValueInterpolator(
            Tuple.Create(50.0, 0.145),
            Tuple.Create(100.0, 0.194),
            Tuple.Create(120.0, 0.205),
            Tuple.Create(140.0, 0.214),
            Tuple.Create(160.0, 0.221),
            Tuple.Create(180.0, 0.228),
            Tuple.Create(200.0, 0.233));

        private ValueInterpolator _k2W56H4 = new ValueInterpolator(
            Tuple.Create(50.0, 0.140),
            Tuple.Create(100.0, 0.189),
            Tuple.Create(120.0, 0.200),
            Tuple.Create(140.0, 0.211),
            Tuple.Create(160.0, 0.218),
            Tuple.Create(180.0, 0.224),
            Tuple.Create(200.0, 0.230));

        /// <summary>
        /// Scales the log term in all three factor formulas. For a blind heading, width 4.5, height
        /// 3.5 and length 100 select _k1W34H3 and give 0.65. For other workings the ore breaking
        /// method gives a fixed 3.3 or 2.8, and any other method gives 0, which leaves only K2 in
        /// the formula.
        /// </summary>
        private double K1(IAirComponent component)
        {
            if (AirComponentProps.BlindHeading(component))
            {
                double L = AirComponentProps.RibLength(component);
                double W = AirComponentProps.RibWidth(component);
                double H = AirComponentProps.RibHeight(component);
                // The boundaries are strict: a width of exactly 5 goes to the W56 tables, and a
                // height of exactly 3 or 4 goes to the next height bucket.
                if (W < 5)
                {
                    if (H < 3)
                    {
                        return _k1W34H2.Value(L);
                    }
                    if (H < 4)
                    {
                        return _k1W34H3.Value(L);
                    }
                    return _k1W34H4.Value(L);
                }
                if (H < 3)
                {
                    return _k1W56H2.Value(L);
                }
                if (H < 4)
                {
                    return _k1W56H3.Value(L);
                }
                return _k1W56H4.Value(L);
            }

            switch (AirComponentProps.OreBreaking(component))
            {
                case OreBreakings.FanShaped:
                    return 3.3;
                case OreBreakings.SmallBlastholes:
                    return 2.8;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Additive coefficient in the same formulas, looked up exactly as in K1 but from the K2
        /// tables.
        /// </summary>
        private double K2(IAirComponent component)
        {
            if (AirComponentProps.BlindHeading(component))
            {
                double L = AirComponentProps.RibLength(component);
                double W = AirComponentProps.RibWidth(component);
                double H = AirComponentProps.RibHeight(component);
                if (W < 5)
                {
                    if (H < 3)
                    {
                        return _k2W34H2.Value(L);
                    }
                    if (H < 4)
                    {
                        return _k2W34H3.Value(L);
                    }
                    return _k2W34H4.Value(L);
                }
                if (H < 3)
                {
                    return _k2W56H2.Value(L);
                }
                if (H < 4)
                {
                    return _k2W56H3.Value(L);
                }
                return _k2W56H4.Value(L);
            }

            // Non-blind workings get 0 here. With an ore breaking method other than FanShaped or
            // SmallBlastholes, every factor of such a working therefore comes out 0, even when its
            // limit is exceeded.
            return 0;
        }

        private double CoQ(IAirComponent component)
        {
            double T = AirComponentProps.VentPeriod(component);
            double G = AirComponentProps.ExplosiveMass(component);
            double V = VentilatedVolume(component);
            // G = 10 and V = 336 give about 0.119, roughly 70 times MaxCoC, so the log term adds
            // about 1.85 * K1 before K2 is added.
            double c = 4.0 * G / V;
            if (c > MaxCoC)
            {
                return (V / T) * (K1(component) * Math.Log10(c / MaxCoC) + K2(component)) / 60;
            }
            else
            {
                return 0;
            }
        }

        private double Ch4Q(IAirComponent component)
        {
            double T = AirComponentProps.VentPeriod(component);
            double G = AirComponentProps.ExplosiveMass(component);
            double V = VentilatedVolume(component);
            double V1 = AirComponentProps.TotalVolume(component, 10000);
            double C1 = AirComponentProps.CH4Content(component);
            double K = AirComponentProps.CH4ContentVariationK(component);
            // Multiplies the layer CH4 content by its variation coefficient, by DegassingK and by
            // the ratio of TotalVolume to the ventilated volume, then by 100.
            double c = 100.0 * C1 * K * DegassingK * V1 / V;
            // At or below the limit no air is required, and this also keeps the log term positive
            // whenever it is used.
            if (c > MaxCh4C)
            {
                return (V / T) * (K1(component) * Math.Log10(c / MaxCh4C) + K2(component)) / 60.0;
            }
            else
            {
                return 0;
            }
        }

        private double DustQ(IAirComponent component)
        {
            double T = AirComponentProps.VentPeriod(component);
            double G = AirComponentProps.ExplosiveMass(component);
            double V = VentilatedVolume(component);
            // Dust concentration divides by cross-section rather than volume, with a higher
            // coefficient for blind headings. There, G = 10 and S = 12 give 78 * 10 / 12 = 65,
            // which is 13 times MaxDustC.
            double K0 = AirComponentProps.BlindHeading(component) ? 78 : 36.6;
            double S = AirComponentProps.RibCrossSectionArea(component);
            double c = K0 * G / S;
            if (c > MaxDustC)
            {
                return (V / T) * (K1(component) * Math.Log10(c / MaxDustC) + K2(component)) / 60;
            }
            else
            {
                return 0;
            }
        }

    }
}
