/*
 * Supplies a fixed catalogue of engine data that the export writes to its engine sheet.
 * ExcelEngineService is reached through Default. Its Engines property builds the records anew on
 * each enumeration, and ExcelStandardEngine only carries the values. FillTechSheet turns the
 * sequence into a list and writes each record as one row, in the order given here.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX
{
    internal class ExcelEngineService
    {
        /// <summary>
        /// Created on the first read of Default and then kept for the life of the process.
        /// </summary>
        private static ExcelEngineService _default;

        /// <summary>
        /// The private constructor leaves Default as the only way to obtain an instance.
        /// </summary>
        private ExcelEngineService()
        {

        }

        /// <summary>
        /// The null-coalescing assignment creates the instance on the first read; later reads
        /// return that same object.
        /// </summary>
        public static ExcelEngineService Default => _default ?? (_default = new ExcelEngineService());

        /// <summary>
        /// This is an iterator. Every enumeration runs the body again and yields 13 new
        /// ExcelStandardEngine objects, so changing a returned record does not affect what the next
        /// caller gets. The yield order sets the row order on the engine sheet, rows 2 to 14.
        /// </summary>
        public IEnumerable<ExcelStandardEngine> Engines
        {
            get
            {
                // Each record carries a fixed Guid Id, which FillTechSheet does not write; only
                // the other five values reach the sheet.
                yield return new ExcelStandardEngine
                {
                    Id = new Guid("fc48a723-6fe3-4b73-bffe-3a3a35b15340"),
                    DisplayName = "Atlas Copco Scooptram ST 1030",
                    RotationSpeed = 2000,
                    Power = 186,
                    VolumeOfCylinders = 0.0089,
                    FuelConsumption = 0.198
                };

                yield return new ExcelStandardEngine
                {
                    Id = new Guid("307a375b-44bb-47e5-9d71-021b5a5ff250"),
                    DisplayName = "Atlas Copco Scooptram ST-14",
                    RotationSpeed = 2100,
                    Power = 250,
                    VolumeOfCylinders = 0.0108,
                    FuelConsumption = 0.238
                };

                yield return new ExcelStandardEngine
                {
                    Id = new Guid("da170a9f-01b4-4100-a97e-8d9b6e69ad3c"),
                    DisplayName = "Sandvik LH-410",
                    RotationSpeed = 2100,
                    Power = 220,
                    VolumeOfCylinders = 0.0072,
                    FuelConsumption = 0.22
                };

                yield return new ExcelStandardEngine
                {
                    Id = new Guid("49f6516a-e140-45b0-a79e-73a3c40c84e5"),
                    DisplayName = "Caterpillar R1700G",
                    RotationSpeed = 2100,
                    Power = 242,
                    VolumeOfCylinders = 0.0111,
                    FuelConsumption = 0.238
                };

                yield return new ExcelStandardEngine
                {
                    Id = new Guid("e514b65b-2b7f-418b-ad68-9e303d06d0a3"),
                    DisplayName = "Caterpillar R1600G",
                    RotationSpeed = 2100,
                    Power = 215,
                    VolumeOfCylinders = 0.0103,
                    FuelConsumption = 0.206
                };

                yield return new ExcelStandardEngine
                {
                    Id = new Guid("d7e861a1-67cf-4adf-abb0-f1613526de09"),
                    DisplayName = "Normet HIMEC",
                    RotationSpeed = 2300,
                    Power = 64,
                    VolumeOfCylinders = 0.0065,
                    FuelConsumption = 0.22
                };

                yield return new ExcelStandardEngine
                {
                    Id = new Guid("780d8422-4b7b-41b4-af63-d9ee10e4e743"),
                    DisplayName = "Sandvik TH540",
                    RotationSpeed = 1900,
                    Power = 375,
                    VolumeOfCylinders = 0.0161,
                    FuelConsumption = 0.206
                };

                yield return new ExcelStandardEngine
                {
                    Id = new Guid("daf7d8fc-38b1-4440-926c-dccb9fb94c6c"),
                    DisplayName = "Normet Utilift-807",
                    RotationSpeed = 2500,
                    Power = 64,
                    VolumeOfCylinders = 0.00431,
                    FuelConsumption = 0.225
                };

                yield return new ExcelStandardEngine
                {
                    Id = new Guid("9ba93852-a923-4b3c-97dc-6ae1debf0b40"),
                    DisplayName = "Atlas Copco MT42",
                    RotationSpeed = 1800,
                    Power = 391,
                    VolumeOfCylinders = 0.015,
                    FuelConsumption = 0.264
                };

                yield return new ExcelStandardEngine
                {
                    Id = new Guid("1bcaae79-45c3-4049-a1f8-45a610c1b691"),
                    DisplayName = "МоАЗ 7405",
                    RotationSpeed = 2100,
                    Power = 140,
                    VolumeOfCylinders = 0.01486,
                    FuelConsumption = 0.238
                };

                yield return new ExcelStandardEngine
                {
                    Id = new Guid("97ddfe82-b462-460d-ac18-cf19d6738744"),
                    DisplayName = "Wagner MT 433R",
                    RotationSpeed = 2300,
                    Power = 201,
                    VolumeOfCylinders = 0.0191,
                    FuelConsumption = 0.276
                };

                yield return new ExcelStandardEngine
                {
                    Id = new Guid("a2d5e911-7b81-49fa-9e92-f36d2824009d"),
                    DisplayName = "Sandvik TORO 400D",
                    RotationSpeed = 2300,
                    Power = 167,
                    VolumeOfCylinders = 0.01595,
                    FuelConsumption = 0.276
                };

                yield return new ExcelStandardEngine
                {
                    Id = new Guid("9f9c7e1a-ce6d-406f-9d07-5ac60d7fe1c9"),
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
    /// Plain data holder. FillTechSheet writes Power scaled by 1.3596 and VolumeOfCylinders scaled
    /// by 1000, and writes the name, rotation speed and fuel consumption as stored.
    /// </summary>
    internal class ExcelStandardEngine
    {
        public Guid Id { get; set; }
        public string DisplayName { get; set; }
        public double RotationSpeed { get; set; }
        public double Power { get; set; }
        public double VolumeOfCylinders { get; set; }
        public double FuelConsumption { get; set; }
    }
}
