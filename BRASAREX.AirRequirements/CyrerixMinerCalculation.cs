/*
 * Estimates the air needed at a mining machine's face as four factor values: CH4, minimum
 * velocity, dust and heat. Calculate calls one private helper per factor. The helpers combine
 * machine output, usable cross-section and velocity rules from the internal static methods, which
 * CyrerixVMinCalculation also uses. Machine type drives most branches: Flank and Frontal each have
 * their own formulas. Any other type gives 0 output, velocity and area, so its CH4, VMin and dust
 * factors come out 0, while heat still depends on engine power.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirRequirements
{

    class CyrerixMinerCalculation : IAirComponentCalculation
    {

        public const double CH4MaxC = 1.0;

        /// <summary>
        /// Turns flank cutting volume into mass in MinerPerformance and is divided out again in the
        /// layer-based CH4 branch, so for flank machines the two cancel there.
        /// </summary>
        public const double RockDensity = 2.09;

        /// <summary>
        /// Upper limit on Q / S in HeatQ; a larger result is cut back to MaxAirVelocity * S.
        /// </summary>
        public const double MaxAirVelocity = 2.5;

        public const double DegassingK = 0.9;

        public const double AirHeatCapacity = 1.3;

        public const double EngineUsageK = 0.7;

        public bool IsApplicable(IAirComponent component) => component.TypeId == Miner.IdValue && AirService.Default.MethodId == CyrerixMethod.IdValue;

        public double Priority => 2;

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            if (section == null) throw new ArgumentNullException(nameof(section));

            AirConsumption consumption = new AirConsumption();
            consumption.SetFactorQ(CH4Factor.IdValue, CH4Q(component));
            consumption.SetFactorQ(VMinFactor.IdValue, VMinQ(component));
            consumption.SetFactorQ(DustFactor.IdValue, DustQ(component));
            consumption.SetFactorQ(HeatFactor.IdValue, HeatQ(component));
            return consumption;
        }

        /// <summary>
        /// Both branches return 0 once the initial gas concentration reaches CH4MaxC, which also
        /// keeps 1 - Ch positive. With a relative content, Gm = 2, A = 3 and Ch = 0.2 give 100 * 2
        /// * 3 / 0.8 / 60 = 12.5. Without one, the layer content and its coefficient replace Gm,
        /// scaled by DegassingK and divided by RockDensity.
        /// </summary>
        private double CH4Q(IAirComponent component)
        {
            double q = 0;
            double Ch = AirComponentProps.InitialGasC(component);
            double A = MinerPerformance(component);
            if (AirComponentProps.HasRelativeCH4Content(component))
            {
                double Gm = AirComponentProps.RelativeCH4Content(component);
                if (Ch < CH4MaxC)
                {
                    q = 100.0 * Gm * A / (1 - Ch) / 60;
                }
            }
            else
            {
                double Gr = AirComponentProps.CH4Content(component);
                double Kn = AirComponentProps.CH4ContentVariationK(component);
                if (Ch < CH4MaxC)
                {
                    q = 100.0 * Gr * Kn * DegassingK * A / RockDensity / (1 - Ch) / 60;
                }
            }
            return q;
        }

        /// <summary>
        /// Flank machines multiply height, width and speed by RockDensity (2, 1 and 0.5 give 2.09).
        /// Frontal machines take loading performance divided by 60, and other types give 0.
        /// </summary>
        internal static double MinerPerformance(IAirComponent component)
        {
            double A = 0;

            MinerTypes type = AirComponentProps.MinerType(component);
            switch (type)
            {
                case MinerTypes.Flank:
                    {
                        double hM = AirComponentProps.MinerHeight(component);
                        double wM = AirComponentProps.MinerWidth(component);
                        double vM = AirComponentProps.MinerSpeed(component);
                        A = hM * wM * vM * RockDensity;
                    }
                    break;
                case MinerTypes.Frontal:
                    A = AirComponentProps.LoadingPerformance(component) / 60;
                    break;
                default:
                    break;
            }
            return A;
        }

        private double VMinQ(IAirComponent component)
        {
            double S_taken = CrossArea(component);
            double V_taken = VMin(component);
            return S_taken * V_taken;
        }

        /// <summary>
        /// Required velocity by machine type, multiplied by CrossArea in VMinQ.
        /// </summary>
        internal static double VMin(IAirComponent component)
        {
            double V = 0;
            MinerTypes type = AirComponentProps.MinerType(component);
            switch (type)
            {
                case MinerTypes.Flank:
                    V = 0.5;
                    break;
                case MinerTypes.Frontal:
                    V = 0.2;
                    break;
                default:
                    break;
            }
            return V;
        }

        private double DustQ(IAirComponent component)
        {
            double S_taken = CrossArea(component);
            double V_taken = DustVMin(component);
            return S_taken * V_taken;
        }

        /// <summary>
        /// Velocity for the dust factor. Frontal drum cutters need 0.55 when maximum dust content
        /// is under 200. Otherwise, three or more dust collectors lower it to 0.3 and two lower it
        /// to 0.4, while fewer keep 0.55. Frontal machines with another cutter type, and other
        /// machine types, get 0.
        /// </summary>
        internal static double DustVMin(IAirComponent component)
        {
            if (component == null)
            {
                throw new ArgumentNullException(nameof(component));
            }

            double V_taken = 0;
            switch (AirComponentProps.MinerType(component))
            {
                case MinerTypes.Flank:
                    V_taken = 0.5;
                    break;
                case MinerTypes.Frontal:
                    {
                        switch (AirComponentProps.CutterType(component))
                        {
                            case CutterTypes.Disk:
                                V_taken = 0.2;
                                break;
                            case CutterTypes.Drum:
                                if (AirComponentProps.MaxDustContent(component) < 200)
                                {
                                    V_taken = 0.55;
                                }
                                else
                                {
                                    int prep_N = AirComponentProps.DustCollectorCount(component);
                                    if (prep_N >= 3)
                                    {
                                        V_taken = 0.3;
                                    }
                                    else if (prep_N == 2)
                                    {
                                        V_taken = 0.4;
                                    }
                                    else
                                    {
                                        V_taken = 0.55;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }
            return V_taken;
        }

        /// <summary>
        /// Flank machines use machine height times rib width, minus support and conveyor areas
        /// unless useSupportAndConveyor is false, floored at 0. Height 2 and width 4 give 8, and
        /// with support 1.5 and conveyor 1 the result is 5.5. Frontal machines use the rib
        /// cross-section unchanged, whatever the flag.
        /// </summary>
        internal static double CrossArea(IAirComponent component, bool useSupportAndConveyor = true)
        {
            double S_taken = 0;
            MinerTypes type = AirComponentProps.MinerType(component);
            switch (type)
            {
                case MinerTypes.Flank:
                    {
                        double hM = AirComponentProps.MinerHeight(component);
                        double wM = AirComponentProps.RibWidth(component);
                        S_taken = hM * wM;
                        if (useSupportAndConveyor)
                        {
                            double S_tmp = SupportArea(component) + ConveyorArea(component);
                            S_taken = Math.Max(S_taken - S_tmp, 0);
                        }
                    }
                    break;
                case MinerTypes.Frontal:
                    S_taken = AirComponentProps.RibCrossSectionArea(component);
                    break;
                default:
                    break;
            }
            return S_taken;
        }

        /// <summary>
        /// A missing support type counts as 0 area instead of failing.
        /// </summary>
        internal static double SupportArea(IAirComponent component)
        {
            StandardSupport support = AirComponentProps.SupportType(component);
            if (support == null)
            {
                return 0;
            }
            else
            {
                return support.CrossArea;
            }
        }

        /// <summary>
        /// Applies the same null-to-zero rule as SupportArea, for the conveyor.
        /// </summary>
        internal static double ConveyorArea(IAirComponent component)
        {
            StandardConveyor conveyor = AirComponentProps.ConveyorType(component);
            if (conveyor == null)
            {
                return 0;
            }
            else
            {
                return conveyor.CrossArea;
            }
        }

        /// <summary>
        /// Only when inlet air is below 26 is Q = N * (1 - eta) * EngineUsageK * k / (26 - tIn) /
        /// AirHeatCapacity; at 26 or above it stays 0. N = 100, eta = 0.8, k = 1 and tIn = 16 give
        /// 14 / 10 / 1.3, about 1.08.
        /// </summary>
        private double HeatQ(IAirComponent component)
        {
            double Q_taken = 0;
            double N_rated = AirComponentProps.EnginePower(component, 95);
            double eta_taken = AirComponentProps.EngineEfficiency(component);
            double k_taken = HeatK(component);
            double tIn_taken = InputAirT(component);
            if (tIn_taken < 26)
            {
                Q_taken = N_rated * (1.0 - eta_taken) * EngineUsageK * k_taken / (26.0 - tIn_taken) / AirHeatCapacity;
            }

            double S_taken = CrossArea(component);
            double V_taken = 0;
            // With zero area V stays 0, so the velocity cap is skipped. With S = 0.3, the 1.08
            // above gives a velocity of about 3.6, which exceeds 2.5, so Q becomes 0.75.
            if (S_taken > 0)
            {
                V_taken = Q_taken / S_taken;
            }
            if (V_taken > MaxAirVelocity)
            {
                Q_taken = MaxAirVelocity * S_taken;
            }

            return Q_taken;
        }

        /// <summary>
        /// 0.9 applies only to a frontal machine in a blind heading ventilated by exhaust; every
        /// other case uses 1.
        /// </summary>
        internal static double HeatK(IAirComponent component)
        {
            double k_taken = 1;
            if (AirComponentProps.MinerType(component) == MinerTypes.Frontal
                && AirComponentProps.BlindHeading(component)
                && AirComponentProps.StopeVentMethod(component) == StopeVentMethods.Exhaust)
            {
                k_taken = 0.9;
            }
            return k_taken;
        }

        /// <summary>
        /// Uses the user's temperature when one is set, otherwise 5.5 + 0.021 * depth; a depth of
        /// 500 gives 16.
        /// </summary>
        internal static double InputAirT(IAirComponent component)
        {
            double tIn_taken = 0;
            if (AirComponentProps.AirTemperatureIsUserDefined(component))
            {
                tIn_taken = AirComponentProps.AirTemperature(component);
            }
            else
            {
                double H_taken = AirComponentProps.Depth(component);
                tIn_taken = 5.5 + 0.021 * H_taken;
            }
            return tIn_taken;
        }
    }
}
