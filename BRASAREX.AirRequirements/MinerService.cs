/*
 * Keeps a fixed table of standard cutting machines and serves it by Guid. The constructor fills a
 * dictionary from an inline list, and Default holds the one instance that does so. Callers can
 * enumerate every entry through Miners or look one up with Miner. Each entry is a StandardMiner.
 * Frontal entries give a Performance figure, and flank entries give a working width and speed
 * instead. All entries share Power and Efficiency.
 */
using System;
using System.Collections.Generic;
using BRASAREX.AirRequirements;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Catalogue of standard cutting machines keyed by Id. It is built once in the private
    /// constructor and shared through Default.
    /// </summary>
    internal class MinerService
    {
        /// <summary>
        /// Keyed by each entry's Id. No shown member changes it after the constructor, so Miners
        /// and Miner always see the same set of entries.
        /// </summary>
        private Dictionary<Guid, StandardMiner> _miners = new Dictionary<Guid, StandardMiner>();

        /// <summary>
        /// Returns the dictionary's own value collection, and Dictionary does not promise any
        /// enumeration order. The items are the stored instances, and StandardMiner has public
        /// setters, so a caller that changes a property changes it for every later reader.
        /// </summary>
        public IEnumerable<StandardMiner> Miners => _miners.Values;

        /// <summary>
        /// The constructor is private, so only code in this class can run it, and Default is the
        /// only place that does.
        /// </summary>
        private MinerService()
        {
            // The list is a temporary collection built only to feed the loop below. Each element
            // is a new StandardMiner, and the dictionary then holds that object by reference.
            foreach (StandardMiner miner in new List<StandardMiner>
            {
                new StandardMiner
                {
                    // These Ids identify catalogue entries. Changing one would break lookups
                    // through Miner for any saved reference to it. Display names depend on the UI
                    // language at the time the catalogue is built.
                    Id = new Guid("c5f41fd8-55f8-4658-a461-a7494294d607"),
                    DisplayName = IoC.LanguageIsEnglish ? "PKS-8" : "ПКС-8",
                    MinerType = MinerTypes.Frontal,
                    Performance = 4.5,
                    Power = 380,
                    Efficiency = 0.92,
                },
                new StandardMiner
                {
                    Id = new Guid("369eccb8-5256-4922-97b1-74830b4d5d2b"),
                    DisplayName = IoC.LanguageIsEnglish ? "PK-8 MA" : "ПК-8 МА",
                    MinerType = MinerTypes.Frontal,
                    Performance = 4.5,
                    Power = 380,
                    Efficiency = 0.92,
                },
                new StandardMiner
                {
                    Id = new Guid("c1e1f4fe-6581-414b-a23d-75e06ace11bc"),
                    DisplayName = IoC.LanguageIsEnglish ? "Ural-10 A" : "Урал-10 А",
                    MinerType = MinerTypes.Frontal,
                    Performance = 5.0,
                    Power = 440,
                    Efficiency = 0.91,
                },
                new StandardMiner
                {
                    Id = new Guid("fef8637f-327d-4013-80e0-6c842da1aaae"),
                    DisplayName = IoC.LanguageIsEnglish ? "Ural-10 KSA" : "Урал-10 КСА",
                    MinerType = MinerTypes.Frontal,
                    Performance = 5.0,
                    Power = 460,
                    Efficiency = 0.91,
                },
                new StandardMiner
                {
                    Id = new Guid("583db51a-6682-470c-8a22-1f333a8a9a9a"),
                    DisplayName = IoC.LanguageIsEnglish ? "Ural-50" : "Урал-50",
                    MinerType = MinerTypes.Frontal,
                    Performance = 0,
                    Power = 85,
                    Efficiency = 0.91,
                },
                new StandardMiner
                {
                    Id = new Guid("09125dbc-c114-4cf2-b849-2b86f4d92eeb"),
                    DisplayName = IoC.LanguageIsEnglish ? "Ural-61" : "Урал-61",
                    MinerType = MinerTypes.Frontal,
                    Performance = 4.5,
                    Power = 430,
                    Efficiency = 0.91,
                },
                new StandardMiner
                {
                    Id = new Guid("478bb623-d08f-4fb5-bc34-d3daa4479cec"),
                    DisplayName = "CM-2B",
                    MinerType = MinerTypes.Frontal,
                    Performance = 0,
                    Power = 586,
                    CutterType = CutterTypes.Drum,
                },
                new StandardMiner
                {
                    Id = new Guid("14283cca-19df-4985-a515-ba1056d7ea7d"),
                    DisplayName = IoC.LanguageIsEnglish ? "KS-3M" : "КШ-3М",
                    MinerType = MinerTypes.Flank,
                    MinerWidth = 0.63,
                    MinerSpeed = 2.5,
                    Power = 200,
                    Efficiency = 0.91,
                },
                new StandardMiner
                {
                    Id = new Guid("680095ab-0977-40e1-b1a2-03e4b5ba3a7b"),
                    DisplayName = IoC.LanguageIsEnglish ? "EDV-300/760" : "ЕДВ-300/760",
                    MinerType = MinerTypes.Flank,
                    MinerWidth = 0.8,
                    MinerSpeed = 2.5,
                    Power = 770,
                    Efficiency = 0.92,
                },
                new StandardMiner
                {
                    Id = new Guid("1c8f203b-9b3b-4a32-bf75-267c6ebea736"),
                    DisplayName = IoC.LanguageIsEnglish ? "EV-200/300" : "ЕВ-200/300",
                    MinerType = MinerTypes.Flank,
                    MinerWidth = 0.8,
                    MinerSpeed = 2.5,
                    Power = 230,
                    Efficiency = 0.89,
                },
                new StandardMiner
                {
                    Id = new Guid("bf1d6e37-7c2b-42f0-8923-11a604342568"),
                    DisplayName = IoC.LanguageIsEnglish ? "SL-300 NE" : "СЛ-300 НЕ",
                    MinerType = MinerTypes.Flank,
                    MinerWidth = 0.8,
                    MinerSpeed = 2.4,
                    Power = 445,
                    Efficiency = 0.93,
                },
                new StandardMiner
                {
                    Id = new Guid("488cd0b8-d8d6-41f6-866e-cd5f639a0238"),
                    DisplayName = IoC.LanguageIsEnglish ? "SL-300" : "СЛ-300",
                    MinerType = MinerTypes.Flank,
                    MinerWidth = 0.8,
                    MinerSpeed = 2.4,
                    Power = 693,
                    Efficiency = 0.92,
                },
                new StandardMiner
                {
                    Id = new Guid("db248a9e-d5a9-47c4-aff8-fdca323b881c"),
                    DisplayName = IoC.LanguageIsEnglish ? "SL-300/400" : "СЛ-300/400",
                    MinerType = MinerTypes.Flank,
                    MinerWidth = 0.8,
                    MinerSpeed = 2.5,
                    Power = 892,
                    Efficiency = 0.92,
                },
                new StandardMiner
                {
                    Id = new Guid("bf4b2320-2a48-41bc-84d3-b77e7b4119f4"),
                    DisplayName = IoC.LanguageIsEnglish ? "SL-500S" : "СЛ-500С",
                    MinerType = MinerTypes.Flank,
                    MinerWidth = 0.8,
                    MinerSpeed = 2.5,
                    Power = 740,
                    Efficiency = 0.91,
                },
                new StandardMiner
                {
                    Id = new Guid("3da9c6da-3485-4207-847f-0dbaee71d51d"),
                    DisplayName = IoC.LanguageIsEnglish ? "ESA-150" : "ЕСА-150",
                    MinerType = MinerTypes.Flank,
                    MinerWidth = 0.8,
                    MinerSpeed = 2.5,
                    Power = 151,
                    Efficiency = 0.93,
                },
                new StandardMiner
                {
                    Id = new Guid("9a522450-0de0-4d9b-8123-f6293eb2e1f5"),
                    DisplayName = IoC.LanguageIsEnglish ? "Elektra-340" : "Электра-340",
                    MinerType = MinerTypes.Flank,
                    MinerWidth = 0.8,
                    MinerSpeed = 2.5,
                    Power = 340,
                    Efficiency = 0.89,
                },
                new StandardMiner
                {
                    Id = new Guid("5e7853bb-6f0f-4331-865b-f462a7f5a8d7"),
                    DisplayName = IoC.LanguageIsEnglish ? "Elektra-700" : "Электра-700",
                    MinerType = MinerTypes.Flank,
                    MinerWidth = 0.8,
                    MinerSpeed = 2.5,
                    Power = 700,
                    Efficiency = 0.88,
                },
                new StandardMiner
                {
                    Id = new Guid("0db8f6a9-1cfd-4791-99c1-93b44e2c2a9c"),
                    DisplayName = IoC.LanguageIsEnglish ? "Elektra-700 (sel)" : "Электра-700 (сел)",
                    MinerType = MinerTypes.Flank,
                    MinerWidth = 0.8,
                    MinerSpeed = 2.5,
                    Power = 725,
                    Efficiency = 0.88,
                },
                new StandardMiner
                {
                    Id = new Guid("1b25dff8-6a0d-402e-a049-d039ccca231a"),
                    DisplayName = IoC.LanguageIsEnglish ? "KGS-570" : "КГС-570",
                    MinerType = MinerTypes.Flank,
                    MinerWidth = 0.8,
                    MinerSpeed = 2.5,
                    Power = 760,
                    Efficiency = 0.91,
                },
            })
            {
                // Dictionary.Add throws on a duplicate Id, so every Id in the list must be unique
                // or the type fails to initialise.
                _miners.Add(miner.Id, miner);
            }
        }

        /// <summary>
        /// The instance is created during type initialisation, before Default is first read. That
        /// is when the catalogue is built and when the language flag is read for the display names.
        /// </summary>
        public static MinerService Default { get; } = new MinerService();

        /// <summary>
        /// Returns null for an unknown Id instead of throwing.
        /// </summary>
        public StandardMiner Miner(Guid minerId)
        {
            // The indexer would throw KeyNotFoundException for a missing key, so this check comes
            // first and turns that case into a null result.
            if (_miners.ContainsKey(minerId))
            {
                return _miners[minerId];
            }

            // Callers must handle null, because any Guid that is not among the entries above ends
            // here.
            return null;
        }
    }

    /// <summary>
    /// Plain settable data for one machine. MinerType decides which fields carry real values.
    /// Frontal entries keep the default MinerWidth of 0.8 and leave MinerSpeed at 0. Flank entries
    /// set width and speed and leave Performance at 0.
    /// </summary>
    internal class StandardMiner
    {
        /// <summary>
        /// This is also the dictionary key. Changing it on a stored instance does not re-key the
        /// dictionary, so Miner would still find the object under its old Id.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// CM-2B is the only entry that uses the same name in both languages.
        /// </summary>
        public string DisplayName { get; set; }
        public MinerTypes MinerType { get; set; }
        /// <summary>
        /// Ural-50 and CM-2B set 0 explicitly, so they match the flank entries, which leave it at
        /// its default.
        /// </summary>
        public double Performance { get; set; }
        /// <summary>
        /// Defaults of width 0.8 and efficiency 0.91 apply to any entry that does not set them,
        /// such as the frontal machines and CM-2B. Performance defaults to 0.
        /// </summary>
        public double MinerWidth { get; set; } = 0.8;
        /// <summary>
        /// Only flank entries set this, to 2.4 or 2.5. Frontal entries leave it at 0.
        /// </summary>
        public double MinerSpeed { get; set; }
        /// <summary>
        /// Every entry sets this. The values run from 85 for Ural-50 to 892 for SL-300/400.
        /// </summary>
        public double Power { get; set; }
        /// <summary>
        /// Every entry except CM-2B sets this explicitly, to a value between 0.88 and 0.93. CM-2B
        /// is the only entry that takes the 0.91 default.
        /// </summary>
        public double Efficiency { get; set; } = 0.91;
        /// <summary>
        /// Only CM-2B sets this, to Drum. Every other entry holds the enum's default value.
        /// </summary>
        public CutterTypes CutterType { get; set; }
    }
}
