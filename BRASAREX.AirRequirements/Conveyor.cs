/*
 * Holds a fixed catalogue of standard conveyors, each with an id, a localized name and a
 * cross-sectional area. A single shared instance built at type initialisation exposes the
 * catalogue for listing and for lookup by id. Listing puts a synthetic "missing" entry first, but
 * lookup does not know that entry.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class ConveyorService
    {
        /// <summary>
        /// Keyed by conveyor Id; every catalogue entry is added here in the constructor.
        /// </summary>
        Dictionary<Guid, StandardConveyor> _conveyors = new Dictionary<Guid, StandardConveyor>();

        /// <summary>
        /// Private, so the only instance is the one in Default; the catalogue is built once.
        /// </summary>
        private ConveyorService()
        {
            var conveyors = new List<StandardConveyor>()
            {
                new StandardConveyor()
                {
                    // Display names are fixed when the constructor runs, so a later language
                    // switch does not rename these entries.
                    Id = new Guid("87194700-3E44-4154-899F-2DDBD695605C"),
                    DisplayName = IoC.LanguageIsEnglish ? "Longwall" : "Лонгвол",
                    CrossArea = 0.5, 
                },
                new StandardConveyor()
                {
                    Id = new Guid("C2009215-0D04-420F-9BDB-B754FC3F10F7"),
                    DisplayName = IoC.LanguageIsEnglish ? "Long Airdox" : "Лонг-Аэрдокс",
                    CrossArea = 0.4,
                },
                new StandardConveyor()
                {
                    Id = new Guid("A2BD4B9A-6F01-47E5-98DD-DC40FF24FDD7"),
                    DisplayName = IoC.LanguageIsEnglish ? "KS-300" : "КС-300",
                    CrossArea = 0.4,
                },
                new StandardConveyor()
                {
                    Id = new Guid("43E95863-23DA-47F2-ACB0-BD3EA0EA5481"),
                    DisplayName = IoC.LanguageIsEnglish ? "EKF-3" : "ЕКФ-3",
                    CrossArea = 0.6,
                },
            };

            foreach (var conveyor in conveyors)
            {
                // Dictionary.Add throws on a repeated key, so every Id in the list above must be
                // unique.
                _conveyors.Add(conveyor.Id, conveyor);
            }
        }

        public IEnumerable<StandardConveyor> Conveyors
        {
            get
            {
                // A "missing" placeholder with Guid.Empty and zero area always comes first. It is
                // created afresh on each enumeration and is never stored in the dictionary.
                yield return new StandardConveyor
                {
                    Id = Guid.Empty,
                    DisplayName = IoC.LanguageIsEnglish ? "Missing" : "Отсутствует",
                    CrossArea = 0
                };
                // Stored conveyors follow the dictionary's own enumeration order.
                foreach (var conveyor in _conveyors.Values)
                {
                    yield return conveyor;
                }
            }
        }


        /// <summary>
        /// Returns null for any id not in the catalogue, including Guid.Empty, which the Conveyors
        /// list offers as "missing".
        /// </summary>
        public StandardConveyor Conveyor(Guid conveyorId)
        {
            if (_conveyors.ContainsKey(conveyorId))
            {
                return _conveyors[conveyorId];
            }
            return null;
        }

        /// <summary>
        /// Built by the static initializer, which runs the private constructor once.
        /// </summary>
        public static ConveyorService Default { get; } = new ConveyorService();
    }

    class StandardConveyor
    {
        public Guid Id { get; set; }

        public string DisplayName { get; set; }

        public double CrossArea { get; set; }
    }
}
