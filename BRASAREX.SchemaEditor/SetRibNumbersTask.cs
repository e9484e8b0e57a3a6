/*
 * Assigns sequential numbers to ribs in one undoable batch. RibsOrderedByLayer first fills _ribs
 * with ribs filtered by Category and ordered by layer and position. Run then picks the first
 * number, either StartNumber or one more than the largest existing numeric rib number. It creates
 * a SetRibNumberCommand for each rib that needs a number. Finally it executes the container and
 * registers it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common = BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Задача для установки номеров выработок
    /// </summary>
    internal class SetRibNumbersTask
    {
        #region Fields

        private readonly List<Common.IRib> _ribs = new List<Common.IRib>();
        private readonly HashSet<string> _numbers = new HashSet<string>();

        #endregion

        #region Ctor

        public SetRibNumbersTask()
        {
            // The defaults are all ribs, start at 1 and continue numbering. With ContinueNumbering
            // true, StartNumber has no effect until it is turned off.
            Category = Common.ObjectCategories.All;
            StartNumber = 1;
            ContinueNumbering = true;
        }

        #endregion

        #region Properties

        public Common.ContainerCommand ContainerCommand { get; private set; }
        public Common.ObjectCategories Category { get; set; }
        public int StartNumber { get; set; }
        public bool ContinueNumbering { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Must run before numbering because it rebuilds _ribs from scratch on every call.
        /// </summary>
        private void RibsOrderedByLayer()
        {
            _ribs.Clear();
            _numbers.Clear();

            // Layers with the highest OrderIndex are numbered first. Within a layer, ribs are
            // ordered by the sum of their FromNode coordinates, so a rib starting at (2,5) with
            // sum 7 comes before one starting at (4,4) with sum 8.
            foreach (var layer in Common.IoC.Scene.Layers.OrderByDescending(l => l.OrderIndex))
            {
                foreach (var rib in layer.Ribs().OrderBy(r => r.FromNode.Location.X + r.FromNode.Location.Y)
                    .ToList())
                {
                    // The category filter is applied per rib here, so the layer and position order
                    // is kept for the filtered ribs.
                    if (Category == Common.ObjectCategories.VisibleOnly && !rib.IsVisible)
                        continue;

                    if (Category == Common.ObjectCategories.SelectedOnly && !rib.IsSelected)
                        continue;

                    _ribs.Add(rib);

                    if (!_numbers.Contains(rib.Number))
                    {
                        _numbers.Add(rib.Number);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the largest number among all ribs of the scheme, whatever the category. Returns 0
        /// when no rib has a number that parses as an int, so continued numbering then starts at 1.
        /// Numbers such as "12a" are ignored.
        /// </summary>
        private int MaxRibNumber()
        {
            var result = 0;

            foreach (var rib in Common.IoC.Scene.AllRibs())
            {
                var stringRibNumber = rib.Number;
                if (string.IsNullOrEmpty(stringRibNumber)) continue;
                var intRibNumber = 1;
                if (!int.TryParse(stringRibNumber, out intRibNumber)) continue;
                if (result < intRibNumber)
                {
                    result = intRibNumber;
                }
            }

            return result;
        }

        public int Run()
        {
            var containerCommand = ContainerCommand = new Common.ContainerCommand((string)null);
            var ribNumbersCount = 0;

            RibsOrderedByLayer();

            // With ContinueNumbering, StartNumber is ignored and numbering resumes after the
            // largest numeric number among all ribs; e.g. existing "3" and "7" give 8.
            int ribNumber = ContinueNumbering ? MaxRibNumber() + 1 : StartNumber;

            foreach (var rib in _ribs)
            {
                // When continuing, ribs that already have any number, including non-numeric ones,
                // keep it and use up no number. Without ContinueNumbering, every collected rib is
                // renumbered from StartNumber.
                if (ContinueNumbering && !string.IsNullOrEmpty(rib.Number))
                    continue;

                var command = new SetRibNumberCommand(rib, ribNumber.ToString());
                containerCommand.Add(command);

                // Numbers grow only for ribs that get a command, so the numbers handed out have no
                // gaps. For example, after a maximum of 7, two unnumbered ribs get 8 and 9.
                ribNumber++;
                ribNumbersCount++;
            }

            // The whole batch is executed and then registered as one container, so all new numbers
            // are handled as a single unit.
            ContainerCommand.Execute();
            ContainerCommand.Register();

            // Returns how many ribs received a number, not how many ribs were collected.
            return ribNumbersCount;
        }

        #endregion
    }
}
