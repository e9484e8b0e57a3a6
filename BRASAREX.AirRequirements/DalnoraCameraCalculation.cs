/*
 * Works out the oxygen air-flow requirement for a service camera when the Dalnora method is the
 * selected global method. Calculate first picks a flow by camera type. For electric-machine
 * cameras it sums the flows of the enabled operations. For depots, fuel stores and garages it
 * scales the rib volume. All other camera types get no type-based flow. QByPeople then runs for
 * every camera and only raises the O2 flow to the headcount minimum, so the result is the larger
 * of the type-based flow and the people-based flow.
 */
using BRASAREX;
using BRASAREX.AirRequirements;
using BRASAREX.AirRequirements.Calculation.Methods.Dalnora;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal sealed class DalnoraCameraCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component)
        {
            return component.TypeId == Camera.IdValue && AirService.Default.MethodId == DalnoraMethod.IdValue;
        }

        public double Priority => 2.0;

        /// <summary>
        /// Builds a fresh AirConsumption for each call; section is not read. The O2 factor is the
        /// only one written, and the order matters: the type-based value is set first, then
        /// QByPeople compares against it.
        /// </summary>
        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            var consumption = new AirConsumption();
            var cameraType = AirComponentProps.ServiceCameraType(component);
            switch (cameraType)
            {
                case ServiceCameraTypes.ElectricMachinesCamera:
                    QByOperations(component, consumption);
                    break;
                case ServiceCameraTypes.ExplosivesDepot:
                case ServiceCameraTypes.StorageOfFuelsAndLubricants:
                case ServiceCameraTypes.Garage:
                    // The rib volume is divided by 15, then by 60. For example, a volume of 900
                    // gives 900 / 15 = 60, and 60 / 60 = 1.0.
                    consumption.SetFactorQ(O2Factor.IdValue, QByVolume(component) / 60.0);
                    break;
            }

            // Runs after the switch for every camera type, so an unlisted camera type ends up with
            // only the people-based flow.
            QByPeople(component, consumption);
            return consumption;
        }

        private double QByVolume(IAirComponent component)
        {
            return AirComponentProps.RibVolume(component) / 15.0;
        }

        /// <summary>
        /// Applies 0.1 per person as a floor. If 12 people are present, q = 1.2, which replaces a
        /// type-based 1.0 but leaves a type-based 1.5 untouched.
        /// </summary>
        private void QByPeople(IAirComponent component, AirConsumption consumption)
        {
            var q = AirComponentProps.NumberOfPeople(component) * 0.1;
            if (consumption.FactorQ(O2Factor.IdValue) < q)
            {
                consumption.SetFactorQ(O2Factor.IdValue, q);
            }
        }

        /// <summary>
        /// Each operation flag adds its own flow independently, so enabling several operations
        /// stacks their flows. A camera with none enabled gives 0, and that 0 never lowers an
        /// existing value.
        /// </summary>
        private void QByOperations(IAirComponent component, AirConsumption consumption)
        {
            double qByOperations = 0;
            if (AirComponentProps.HasWelding(component))
            {
                double weldingQ = QByElectricWelding(component);
                qByOperations += weldingQ;
            }

            if (AirComponentProps.HasGasWelding(component))
            {
                double gasWeldingQ = QByGasWelding(component);
                qByOperations += gasWeldingQ;
            }

            if (AirComponentProps.HasBlacksmithWorks(component))
            {
                double blacksmithWorksQ = QByBlacksmithWorks(component);
                qByOperations += blacksmithWorksQ;
            }

            if (AirComponentProps.HasAbrasiveTools(component))
            {
                double abrasiveToolQ = QByAbrasiveTools(component);
                qByOperations += abrasiveToolQ;
            }

            if (AirComponentProps.HasKeroseneCutter(component))
            {
                double kerosineCutterQ = QByKeroseneCutter(component);
                qByOperations += kerosineCutterQ;
            }

            // Writes the sum only if it is larger than what the consumption already holds.
            if (consumption.FactorQ(O2Factor.IdValue) < qByOperations)
            {
                consumption.SetFactorQ(O2Factor.IdValue, qByOperations);
            }
        }

        private double QByKeroseneCutter(IAirComponent component)
        {
            var postCount = AirComponentProps.KeroseneCutterPostCount(component);
            var consumption = AirComponentProps.KeroseneCutterConsumption(component);
            const double heatByKerosene = 1260.0;
            // Adds the heat from kerosene use to a fixed heat per cutting post, all over 3600. For
            // example, 2 units of consumption at 1 post gives (2 × 1260 + 1700) / 3600 ≈ 1.17.
            double totalQ = (consumption * heatByKerosene + postCount * 1700.0) / 3600.0;
            return totalQ;
        }

        private double QByElectricWelding(IAirComponent component)
        {
            double electrodeConsumption = AirComponentProps.ElectrodeConsumption(component);
            int postCount = AirComponentProps.WeldingPostCount(component);
            double heatByElectrode = 0;
            // ElectrodeTypes.Other is passed as the fallback type. It and any electrode type not
            // listed leave heatByElectrode at 0, so only the per-post term contributes.
            switch (AirComponentProps.ElectrodeType(component, ElectrodeTypes.Other))
            {
                case ElectrodeTypes.OMA2:
                    heatByElectrode = 2.8e3;
                    break;
                case ElectrodeTypes.ANO1:
                    heatByElectrode = 1.8e3;
                    break;
                case ElectrodeTypes.ANO3:
                    heatByElectrode = 2833;
                    break;
                case ElectrodeTypes.ANO4:
                    heatByElectrode = 1966;
                    break;
                case ElectrodeTypes.OZS3:
                    heatByElectrode = 2560;
                    break;
                case ElectrodeTypes.OZS6:
                    heatByElectrode = 3450;
                    break;
                case ElectrodeTypes.UONI1345:
                    heatByElectrode = 2800;
                    break;
                case ElectrodeTypes.ZM7:
                    heatByElectrode = 5700;
                    break;
            }

            // For example, ANO1 with consumption 2 at 1 post gives (2 × 1800 + 2000) / 3600 ≈
            // 1.56.
            double totalQ = (electrodeConsumption * heatByElectrode + postCount * 2e3) / 3600.0;
            return totalQ;
        }

        private double QByGasWelding(IAirComponent component)
        {
            var postCount = AirComponentProps.GasWeldingPostCount(component);
            double heatByAcetylene = 0;
            var acetyleneConsumption = AirComponentProps.AcetyleneConsumption(component);
            heatByAcetylene = 2.5e3;
            double totalQ = (acetyleneConsumption * heatByAcetylene + postCount * 1700.0) / 3600.0;
            return totalQ;
        }

        private double QByBlacksmithWorks(IAirComponent component)
        {
            double exhaustHoodArea = AirComponentProps.ExhaustHoodArea(component);
            int exhaustHoodCount = AirComponentProps.ExhaustHoodCount(component);
            // For example, a hood area of 0.5 with 2 hoods gives 42 × 0.5 × 2 / 60 = 0.7.
            double totalQ = 42 /*4200*0.01*/ * exhaustHoodArea * exhaustHoodCount / 60.0;
            return totalQ;
        }

        private double QByAbrasiveTools(IAirComponent component)
        {
            var machineCount = AirComponentProps.MachineCount(component);
            const double m = 2.0;
            var wheelDiameter = AirComponentProps.AbrasiveWheelD(component);
            // Scales linearly with wheel diameter and machine count. For example, a diameter of
            // 400 on 3 machines gives 2 × 400 × 3 / 3600 ≈ 0.67.
            var totalQ = m * wheelDiameter * machineCount / 3600.0;
            return totalQ;
        }
    }
}
