/*
 * Supplies a fixed catalogue of standard engines, each with an id, display name, rotation speed,
 * power, cylinder volume and fuel consumption. One lazily created shared instance exposes the
 * catalogue as an iterator. Each enumeration builds new engine objects, so changes made to a
 * returned object are not seen by later enumerations. There is no lookup by id, so a caller finds
 * an engine by scanning the sequence. Unlike the conveyor catalogue, these display names are not
 * localized and there is no placeholder entry.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
    class EngineService
    {
        /// <summary>
        /// Stays null until Default is first read.
        /// </summary>
        private static EngineService _default = null;
        /// <summary>
        /// The first read creates the instance and stores it; later reads return that same
        /// instance.
        /// </summary>
        public static EngineService Default => _default ?? (_default=new EngineService());

        /// <summary>
        /// Private and empty, so instances come only through Default and hold no state.
        /// </summary>
        EngineService()
        {

        }

        /// <summary>
        /// Yields thirteen entries in the order written below, starting over with new objects on
        /// every enumeration. Since the entries are rebuilt each time, comparing two enumerations
        /// by reference never matches; compare by Id instead.
        /// </summary>
        public IEnumerable<StandardEngine> Engines
        {
            get
            {

                // Each Id is a fixed literal, so the same engine keeps its Id across enumerations
                // and runs; callers that store a chosen engine can rely on it.
                yield return new StandardEngine
                {
                    Id=new Guid("FC48A723-6FE3-4B73-BFFE-3A3A35B15340"),
                    DisplayName = "Atlas Copco Scooptram ST 1030",
                    RotationSpeed = 2000,
                    Power = 186,
                    VolumeOfCylinders = 0.0089,
                    FuelConsumption = 0.198
                };
                yield return new StandardEngine
                {
                    Id=new Guid("307A375B-44BB-47E5-9D71-021B5A5FF250"),
                    DisplayName = "Atlas Copco Scooptram ST-14",
                    RotationSpeed = 2100,
                    Power = 250,
                    VolumeOfCylinders = 0.0108,
                    FuelConsumption = 0.238
                };
                yield return new StandardEngine
                {
                    Id=new Guid("DA170A9F-01B4-4100-A97E-8D9B6E69AD3C"),
                    DisplayName = "Sandvik LH-410",
                    RotationSpeed = 2100,
                    Power = 220,
                    VolumeOfCylinders = 0.0072,
                    FuelConsumption = 0.22
                };
                yield return new StandardEngine
                {
                    Id=new Guid("49F6516A-E140-45B0-A79E-73A3C40C84E5"),
                    DisplayName = "Caterpillar R1700G",
                    RotationSpeed = 2100,
                    Power = 242,
                    VolumeOfCylinders = 0.0111,
                    FuelConsumption = 0.238
                };
                yield return new StandardEngine
                {
                    Id=new Guid("E514B65B-2B7F-418B-AD68-9E303D06D0A3"),
                    DisplayName = "Caterpillar R1600G",
                    RotationSpeed = 2100,
                    Power = 215,
                    VolumeOfCylinders = 0.0103,
                    FuelConsumption = 0.206
                };
                yield return new StandardEngine
                {
                    Id=new Guid("D7E861A1-67CF-4ADF-ABB0-F1613526DE09"),
                    DisplayName = "Normet HIMEC",
                    RotationSpeed = 2300,
                    Power = 64,
                    VolumeOfCylinders = 0.0065,
                    FuelConsumption = 0.22
                };
                yield return new StandardEngine
                {
                    Id=new Guid("780D8422-4B7B-41B4-AF63-D9EE10E4E743"),
                    DisplayName = "Sandvik TH540",
                    RotationSpeed = 1900,
                    Power = 375,
                    VolumeOfCylinders = 0.0161,
                    FuelConsumption = 0.206
                };
                yield return new StandardEngine
                {
                    Id=new Guid("DAF7D8FC-38B1-4440-926C-DCCB9FB94C6C"),
                    DisplayName = "Normet Utilift-807",
                    RotationSpeed = 2500,
                    Power = 64,
                    VolumeOfCylinders = 0.00431,
                    FuelConsumption = 0.225
                };
                yield return new StandardEngine
                {
                    Id=new Guid("9BA93852-A923-4B3C-97DC-6AE1DEBF0B40"),
                    DisplayName = "Atlas Copco MT42",
                    RotationSpeed = 1800,
                    Power = 391,
                    VolumeOfCylinders = 0.015,
                    FuelConsumption = 0.264
                };
                // This display name is stored in Cyrillic script and is shown the same in either
                // language.
                yield return new StandardEngine
                {
                    Id=new Guid("1BCAAE79-45C3-4049-A1F8-45A610C1B691"),
                    DisplayName = "МоАЗ 7405",
                    RotationSpeed = 2100,
                    Power = 140,
                    VolumeOfCylinders = 0.01486,
                    FuelConsumption = 0.238
                };
                yield return new StandardEngine
                {
                    Id=new Guid("97DDFE82-B462-460D-AC18-CF19D6738744"),
                    DisplayName = "Wagner MT 433R",
                    RotationSpeed = 2300,
                    Power = 201,
                    VolumeOfCylinders = 0.0191,
                    FuelConsumption = 0.276
                };
                yield return new StandardEngine
                {
                    Id=new Guid("A2D5E911-7B81-49FA-9E92-F36D2824009D"),
                    DisplayName = "Sandvik TORO 400D",
                    RotationSpeed = 2300,
                    Power = 167,
                    VolumeOfCylinders = 0.01595,
                    FuelConsumption = 0.276
                };
                // Last entry; a new engine appended after it appears at the end of the list.
                yield return new StandardEngine
                {
                    Id=new Guid("9F9C7E1A-CE6D-406F-9D07-5AC60D7FE1C9"),
                    DisplayName = "Sandvik TORO 151D",
                    RotationSpeed = 2500,
                    Power = 54,
                    VolumeOfCylinders = 0.00377,
                    FuelConsumption = 0.225
                };
            }
        }
    }

    /// <summary>
    /// Plain data holder with no checks; every value comes straight from the catalogue initializers
    /// above.
    /// </summary>
    class StandardEngine
    {
        public Guid Id { get; set; }

        public string DisplayName { get; set; }

        public double RotationSpeed { get; set; }

        public double Power { get; set; }

        public double VolumeOfCylinders { get; set; }

        public double FuelConsumption { get; set; }
    }
}
