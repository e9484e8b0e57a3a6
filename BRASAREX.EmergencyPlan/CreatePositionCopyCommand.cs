/*
 * Adds copy nodes to the scheme that point back to existing positions. Execute copies one node
 * passed as the argument, or otherwise each selected position. CopyOnePosition turns on the
 * position-copy display mode and builds the node through the Ninject container with the
 * PositionCopy item code. It then links the copy to its source with SetMainPositionId, places it
 * near the source, adds and renders it, and registers an AddPositionCopyCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using Ninject;
using Ninject.Parameters;

namespace BRASAREX.EmergencyPlan
{
    internal class CreatePositionCopyCommand : ShellCommandBase
    {
        /// <summary>
        /// A single shared instance lets copies made in quick succession draw from one sequence,
        /// instead of from new Random objects that could get the same clock-based seed.
        /// </summary>
        private static readonly Random _random = new Random();
        public static readonly Guid IdValue = new Guid("ba2c0027-6f1d-40b8-a4d2-31af8edd70f2");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Create a hazard's copy" : "Добавление копии позиции";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override bool CanExecute(object args)
        {
            return RibbonPositionTabVM.SelectedPosition() != null;
        }

        public override void Execute(object args)
        {
            // A node argument takes precedence over the selection, and only that one node is
            // copied.
            if (args is INode node)
            {
                CopyOnePosition(node);
                base.Execute(args);
                return;
            }

            var selection = RibbonPositionTabVM.SelectedPositions()?.ToArray();
            if (selection != null && selection.Any())
            {
                foreach (var item in selection)
                {
                    CopyOnePosition(item);
                }

            }

            base.Execute(args);
        }

        private void CopyOnePosition(INode position)
        {
            if (position == null) return;
            IoC.Scene.EnableDisplayMode(DisplayPositionCopyMode.ModeId);
            var copy = IoC.Default.Get<INode>(new ConstructorArgument("itemCode", PositionCopy.CodeValue));
            copy.RefreshTemplate();
            PositionProperties.SetMainPositionId(copy, position.Id);
            // Each axis gets an offset in (-50, 50]; for example, NextDouble returning 0.2 gives
            // 100*(0.5-0.2) = +30, so a copy is unlikely to sit exactly on its source or on
            // another copy.
            copy.Location = new Point(position.Location.X + 100 * (0.5 - _random.NextDouble()),
                position.Location.Y + 100 * (0.5 - _random.NextDouble()));
            copy.Elevation = position.Elevation;
            IoC.Scene.AddVisualObject(copy);
            copy.Render(false);
            new AddPositionCopyCommand(copy).Register();
        }

        public override bool CanBeAutoRepeated => true;

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // Two-key sequence: P, then O.
            yield return new KeyboardShortcut { ShellCommandId = IdValue, FirstKey = System.Windows.Input.Key.P, SecondKey = System.Windows.Input.Key.O };
        }
    }
}
