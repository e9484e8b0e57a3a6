/*
 * Works out the air needed for an underground service chamber, choosing which checks apply from
 * its service type. Calculate builds one AirConsumption and writes O2 and VMin factors into it.
 * QByOperations and QByPeople only ever raise the O2 factor, so for each type the final O2 value
 * is the largest of the applicable volume, operations and people values. Each operation helper
 * uses the same multi-unit factor: 1 for one unit or fewer, 0.7 for two, and 0.5 for three or
 * more.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    class CyrerixCameraCalculation : IAirComponentCalculation
    {

        public bool IsApplicable(IAirComponent component) => component.TypeId == Camera.IdValue && AirService.Default.MethodId == CyrerixMethod.IdValue;

        public double Priority => 2;

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            AirConsumption consumption = new AirConsumption();
            // Assembly galleries use the largest single operation, and electric machine chambers
            // the sum of all operations. Types not listed get only the people check below.
            switch (AirComponentProps.ServiceCameraType(component))
            {
                case ServiceCameraTypes.AssemblyGallery:
                    consumption.SetFactorQ(O2Factor.IdValue, QByVolume(component));
                    consumption.SetFactorQ(VMinFactor.IdValue, QByVMin(component));
                    QByOperations(component, consumption, false);
                    break;
                case ServiceCameraTypes.ElectricMachinesCamera:
                    QByOperations(component, consumption, true);
                    break;
                case ServiceCameraTypes.ExplosivesDepot:
                case ServiceCameraTypes.Garage:
                    consumption.SetFactorQ(VMinFactor.IdValue, QByVMin(component));
                    break;
                case ServiceCameraTypes.StorageOfFuelsAndLubricants:
                    consumption.SetFactorQ(O2Factor.IdValue, QByVolume(component));
                    break;
                default:
                    break;
            }
            // Runs for every chamber type after the type-specific factors, so it acts as a lower
            // bound on O2.
            QByPeople(component, consumption);
            return consumption;
        }

        private double QByVolume(IAirComponent component)
        {
            // A rib volume of 900 gives 900 / 15 / 60 = 1.0.
            return AirComponentProps.RibVolume(component) / 15 / 60;
        }

        private double QByVMin(IAirComponent component)
        {
            double S = AirComponentProps.RibCrossSectionArea(component);
            // S = 10 gives 2.0.
            return 0.2 * S;
        }

        private void QByPeople(IAirComponent component, AirConsumption consumption)
        {
            // 0.1 per person: 12 people give 1.2, which replaces O2 only if O2 is currently
            // smaller.
            double q = AirComponentProps.NumberOfPeople(component) * 0.1;
            if (consumption.FactorQ(O2Factor.IdValue) < q)
            {
                consumption.SetFactorQ(O2Factor.IdValue, q);
            }
        }

        private void QByOperations(IAirComponent component, AirConsumption consumption, bool useTotalQ)
        {
            // Both accumulators start at 0, so when no operation is flagged nothing positive is
            // written.
            double totalQ = 0;
            double maxQ = 0;
            if (AirComponentProps.HasWelding(component))
            {
                double q = QByElectricWelding(component);
                totalQ += q;
                if (q > maxQ)
                {
                    maxQ = q;
                }
            }

            if (AirComponentProps.HasGasWelding(component))
            {
                double q = QByGasWelding(component);
                totalQ += q;
                if (q > maxQ)
                {
                    maxQ = q;
                }
            }

            if (AirComponentProps.HasBlacksmithWorks(component))
            {
                double q = QByBlacksmithWorks(component);
                totalQ += q;
                if (q > maxQ)
                {
                    maxQ = q;
                }
            }

            if (AirComponentProps.HasAbrasiveTools(component))
            {
                double q = QByAbrasiveTools(component);
                totalQ += q;
                if (q > maxQ)
                {
                    maxQ = q;
                }
            }

            double valueQ = useTotalQ ? totalQ : maxQ;
            if (consumption.FactorQ(O2Factor.IdValue) < valueQ)
            {
                consumption.SetFactorQ(O2Factor.IdValue, valueQ);
            }
        }

        private double QByElectricWelding(IAirComponent component)
        {
            double G = AirComponentProps.ElectrodeConsumption(component);
            int N11 = AirComponentProps.WeldingPostCount(component);
            double Q1 = 0;
            // ElectrodeTypes.Other, like any unlisted type, has no case here. It leaves Q1 at 0,
            // so only the per-post term N11 * 2000 remains.
            switch (AirComponentProps.ElectrodeType(component, ElectrodeTypes.Other))
            {
                case ElectrodeTypes.OMA2:
                    Q1 = 2800;
                    break;
                case ElectrodeTypes.ANO1:
                    Q1 = 1800;
                    break;
                case ElectrodeTypes.ANO3:
                    Q1 = 2833;
                    break;
                case ElectrodeTypes.ANO4:
                    Q1 = 1966;
                    break;
                case ElectrodeTypes.OZS3:
                    Q1 = 2560;
                    break;
                case ElectrodeTypes.OZS6:
                    Q1 = 3450;
                    break;
                case ElectrodeTypes.UONI1345:
                    Q1 = 2800;
                    break;
                case ElectrodeTypes.ZM7:
                    Q1 = 5700;
                    break;
            }
            double k1 = 1;
            if (N11 == 2)
            {
                k1 = 0.7;
            }
            else if (N11 > 2)
            {
                k1 = 0.5;
            }
            // G = 2 with OMA2 and two posts gives 0.7 * (2 * 2800 + 2 * 2000) / 3600 = 0.7 * 9600
            // / 3600, about 1.87.
            return k1 * (G * Q1 + N11 * 2000) / 3600;
        }

        private double QByGasWelding(IAirComponent component)
        {
            int N12 = AirComponentProps.GasWeldingPostCount(component);
            double Q2 = 0;
            double X0 = 0;
            // A gas type other than the two listed leaves X0 and Q2 at 0, so only the
            // 1700-per-post term counts.
            switch (AirComponentProps.GasWeldingType(component))
            {
                case GasWeldingTypes.Acetylene:
                    X0 = AirComponentProps.AcetyleneConsumption(component);
                    Q2 = 2500;
                    break;
                case GasWeldingTypes.Kerosene:
                    X0 = AirComponentProps.KeroseneConsumption(component);
                    Q2 = 2300;
                    break;
            }
            double k2 = 1;
            if (N12 == 2)
            {
                k2 = 0.7;
            }
            else if (N12 > 2)
            {
                k2 = 0.5;
            }
            return k2 * (X0 * Q2 + N12 * 1700) / 3600;
        }

        private double QByBlacksmithWorks(IAirComponent component)
        {
            double F = AirComponentProps.ExhaustHoodArea(component);
            int N13 = AirComponentProps.ExhaustHoodCount(component);
            double k3 = 1;
            if (N13 == 2)
            {
                k3 = 0.7;
            }
            else if (N13 > 2)
            {
                k3 = 0.5;
            }
            // A hood area of 0.5 with three hoods gives 42 * 0.5 * 0.5 * 3 / 60 = 0.525.
            return 42 * F * k3 * N13 / 60;
        }

        private double QByAbrasiveTools(IAirComponent component)
        {
            int N2 = AirComponentProps.MachineCount(component);
            // k stays 1, so the result reduces to D * N2 * k1 / 3600.
            double k = 1;
            double D = AirComponentProps.AbrasiveWheelD(component);
            double k1 = 1;
            if (N2 == 2)
            {
                k1 = 0.7;
            }
            else if (N2 > 2)
            {
                k1 = 0.5;
            }
            return k * D * N2 * k1 / 3600;
        }
    }
}
