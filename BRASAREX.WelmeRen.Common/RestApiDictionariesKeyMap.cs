/*
 * Maps fixed Guid keys of dictionaries to string keys for a REST API and to the names of classes
 * that parse those dictionaries. A caller either looks up the REST key alone or gets a new parser,
 * built by reflection from the stored class name, the JSON text and an optional category id. Both
 * lookups return null for an unknown Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.WelmeRen.Common
{
    public static class RestApiDictionariesKeyMap
    {
        /// <summary>
        /// Each entry ties one Guid to its REST key and to the class name that GetDictionaryModel
        /// resolves. Only the first match is ever used, so each Guid should appear once.
        /// </summary>
        private static readonly List<(Guid garsaVoKey, string restApiKey, string serviceClassName)> KeyMapping = new List<(Guid garsaVoKey, string restApiKey, string serviceClassName)>
        {
            (new Guid("bf0ff5e0-57b3-4b05-a25f-804954cab88b"), "fans", FansDictionaryService.ClassName),
            (new Guid("d2cbe59c-c7ca-4c46-9cb8-10e5935cf15b"), "gas_capacity_explosive_substance", GasContentSubstancesService.ClassName),
            (new Guid("7e5d0c6f-058a-438c-acfd-59f48e7e067c"), "pipes_diameters", PipeDiametersService.ClassName),
            (new Guid("472687aa-b8ba-454d-81f8-d16fa1463791"), "pipe_wall_thickness", PipeWallThicknessService.ClassName),
            (new Guid("7f66a564-48f1-4408-9c0f-0106a38f658f"), "k_factor", SurfaceRoughnessService.ClassName),
            (new Guid("65c1e41d-29c3-45f6-b0d0-0031b663cc05"), "maximum_speeds", MaximumSpeedOfAirService.ClassName),
            (new Guid("07a4d239-3b16-4e67-9583-339f48661f01"), "maximum_dust_levels", MaximumDustLevelsService.ClassName),
            (new Guid("a996e44c-acd7-4c83-863f-4d981321b680"), "engines_power", EnginesPowerService.ClassName),
            (new Guid("507e2baa-0a9a-4fde-9897-cf74c01fc22b"), "engines_volume", EngineVolumeService.ClassName),
            (new Guid("faf5ebe8-87c5-4ba4-b6ac-2f7e6a5fd66c"), "density", MaterialDensityService.ClassName),
            (new Guid("e3e71bdb-41ba-4d77-b435-64278de8d543"), "specific_heat_of_materials", SpecificHeatOfMaterialsService.ClassName),
            (new Guid("804da3d0-120f-49ed-8551-2815b30320a7"), "thermal_conductivity_of_materials", ThermalConductivityOfMaterialsService.ClassName),
            (new Guid("aaa7e077-3da1-4ced-9419-5fc410208d2d"), "permeability_brattice_wall", PermeabilityOfJumperService.ClassName),
            (new Guid("6c0cb4a9-0367-4f73-b956-1b6fc0f4ae34"), "destructibility_of_jumpers", DestructibilityOfJumperService.ClassName),
            (new Guid("2887f26d-d520-4972-b56e-27b02881af2e"), "specific_calorific_value_of_fuel", SpecificHeatCombustionFuelService.ClassName),
            (new Guid("02e667ab-f4cf-4703-b745-c0203ab29261"), "the_specific_amount_of_co_in_the_engine", SpecificAmountOfGasCOService.ClassName),
            (new Guid("b8ca4e75-576d-4edf-b7b8-b5af8fede56e"), "the_specific_amount_of_no_in_the_engine", SpecificAmountOfGasNOService.ClassName),
            (new Guid("59010a11-15c7-4d0d-a219-3cb510aa342d"), "rotation_frequency_engines", RotationFrequencyEnginesService.ClassName),
            (new Guid("92ea7a4c-16ac-4954-9132-2b47e6d5d458"), "cross_sectional_shape", CrossSectionalAreaService.ClassName),
            (new Guid("ba9707bd-f9c2-473e-ba43-9cf284e1bb29"), "pumps", PumpsService.ClassName),
        };

        public static string GetDictionaryKeyForRestApi(Guid oldDictKey)
        {
            // Comparing the Guids' string forms gives the same result as comparing the Guids. When
            // nothing matches, FirstOrDefault yields a default tuple whose Item2 is null.
            return KeyMapping.FirstOrDefault(item => item.Item1.ToString().Equals(oldDictKey.ToString())).Item2;
        }

        /// <summary>
        /// The one matching entry supplies both the REST key that is passed to the constructor and
        /// the class to instantiate.
        /// </summary>
        public static IJsonDictionaryService GetDictionaryModel(Guid oldDictKey, string jsonString, Guid? selectedCategoryId)
        {
            var serviceKey = KeyMapping.FirstOrDefault(item => item.garsaVoKey.ToString().Equals(oldDictKey.ToString()));
            var serviceName = serviceKey.restApiKey;
            // GetType is asked not to throw and to ignore case, so an unresolvable name gives
            // null. An unknown Guid already leaves the class name null here.
            var serviceClass = serviceKey.serviceClassName != null ? Type.GetType(serviceKey.serviceClassName, false, true) : null;
            // The class needs a constructor taking the JSON string, the REST key and the nullable
            // category id in that order, or Activator.CreateInstance throws. It must also
            // implement IJsonDictionaryService, or the cast fails.
            return serviceClass != null ? (IJsonDictionaryService)Activator.CreateInstance(serviceClass, jsonString, serviceName, selectedCategoryId) : null;
        }
    }
}
