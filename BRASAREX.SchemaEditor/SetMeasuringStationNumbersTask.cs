/*
 * Numbers measuring stations, meaning rib items whose template has the station property enabled,
 * by writing the VentJournal.StationNumber custom field. Run first collects the stations allowed
 * by Category, layer by layer. It then picks a start value, either StartNumber or one above the
 * largest existing number, and queues one SetMeasuringStationNumberCommand per station into a
 * ContainerCommand. That container is executed and registered as one unit, a shell event is
 * raised, and the count of numbered stations is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Автоматическая нумерация измерительных станций.
    /// </summary>
    internal class SetMeasuringStationNumbersTask
    {
        private const string StationNumberField = "VentJournal.StationNumber";

        private static readonly Guid UpdateStationsEventId = new Guid("7e4bb342-f487-4417-b391-00611bdea6f9");
        /// <summary>
        /// Filled by StationsOrderedByLayer and cleared at its start, so Run can be repeated on the
        /// same instance.
        /// </summary>
        private readonly List<IRibItem> _stations = new List<IRibItem>();
        private readonly HashSet<string> _numbers = new HashSet<string>();

        public SetMeasuringStationNumbersTask()
        {
            Category = ObjectCategories.All;
            StartNumber = 1;
            ContinueNumbering = true;
        }

        /// <summary>
        /// Holds the container built by the latest Run, and is null before the first run.
        /// </summary>
        public ContainerCommand ContainerCommand { get; private set; }

        public ObjectCategories Category { get; set; }

        public int StartNumber { get; set; }

        /// <summary>
        /// Продолжить нумерацию
        /// </summary>
        public bool ContinueNumbering { get; set; }

        /// <summary>
        /// Layers are visited from the highest OrderIndex down, and ribs in the order Ribs()
        /// returns. Within a rib, stations are sorted by X + Y, so one at (2, 5), with a sum of 7,
        /// comes before one at (10, 0), with a sum of 10.
        /// </summary>
        private void StationsOrderedByLayer()
        {
            _stations.Clear();
            _numbers.Clear();

            foreach (var layer in IoC.Scene.Layers.OrderByDescending(l => l.OrderIndex))
            {
                var itemsInRibs = new List<IRibItem>();

                foreach (var rib in layer.Ribs())
                {
                    // An item with a null template is treated as not being a station.
                    var items = rib.Items.Where(rI => rI.Template?.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty) ?? false)
                                         .OrderBy(rI => rI.Location.X + rI.Location.Y)
                                         .ToList();

                    itemsInRibs.AddRange(items);
                }

                foreach (var rI in itemsInRibs)
                {
                    // The category filters apply after ordering; ObjectCategories.All keeps every
                    // station.
                    if (Category == ObjectCategories.VisibleOnly && !rI.IsVisible)
                    {
                        continue;
                    }

                    if (Category == ObjectCategories.SelectedOnly && !rI.IsSelected)
                    {
                        continue;
                    }

                    _stations.Add(rI);
                    if (!_numbers.Contains(rI.CustomFields[StationNumberField]))
                    {
                        _numbers.Add(rI.CustomFields[StationNumberField]);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the largest number among all stations of the scheme, whatever the category, so no
        /// new number repeats one already used; empty or non-numeric values are skipped, and 0 is
        /// returned when none parse, so numbering then starts at 1.
        /// </summary>
        private int MaxNumber()
        {
            var result = 0;
            foreach (var objWithCf in IoC.Scene.Layers.SelectMany(l => l.Ribs()).SelectMany(r => r.Items)
                         .Where(rI => rI.Template?.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty) ?? false))
            {
                var numberString = objWithCf.CustomFields[StationNumberField];
                if (string.IsNullOrEmpty(numberString))
                {
                    continue;
                }

                var number = 1;
                if (!int.TryParse(numberString, out number))
                {
                    continue;
                }

                if (result < number)
                {
                    result = number;
                }
            }

            return result;
        }

        public int Run()
        {
            var containerCommand = ContainerCommand = new ContainerCommand();
            var numberOfNumberedObjects = 0;

            StationsOrderedByLayer();

            // Example: existing numbers 3, 7, "abc" and empty give MaxNumber 7, so new numbers
            // start at 8. Without ContinueNumbering they start at StartNumber.
            var temporaryNumber = ContinueNumbering ? MaxNumber() + 1 : StartNumber;

            foreach (var station in _stations)
            {
                // When continuing, stations that already have a number keep it. Otherwise every
                // collected station is renumbered, including those already numbered.
                if (ContinueNumbering && !string.IsNullOrEmpty(station.CustomFields[StationNumberField]))
                {
                    continue;
                }

                var command = new SetMeasuringStationNumberCommand(station, temporaryNumber.ToString());
                containerCommand.Add(command);
                temporaryNumber++;
                numberOfNumberedObjects++;
            }

            // The queued commands run together only after the loop has built all of them. The
            // update event is raised after they have been registered.
            ContainerCommand.Execute();
            ContainerCommand.Register();
            IoC.Shell.RaiseShellEvent(UpdateStationsEventId);

            return numberOfNumberedObjects;
        }
    }
}
