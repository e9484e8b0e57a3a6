/*
 * Describes the adjustable-window ventilation door with no material. It draws its material
 * rectangles with the stock white brush and has ordering 1000, the lowest of these doors, and code
 * 30. It also offers one default keyboard shortcut and fixes durability at 10000. Everything else
 * is inherited from the base door.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    class NoMaterialAdjustableWindowVentilationDoor : AdjustableWindowVentilationDoor
    {
        /// <summary>
        /// The stock white brush replaces a coloured material fill, so the rectangles render white.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue = Brushes.White; //-V3050

        protected override Brush MaterialBrush
        {
            get { return MaterialBrushValue; }
        }

        public override double OrderIndex
        {
            get { return 1000; }
        }

        public override int Code
        {
            get { return 30; }
        }

        public override IRibItemTemplate Copy()
        {
            // Returns a fresh instance; there is no instance state to copy.
            return new NoMaterialAdjustableWindowVentilationDoor();
        }

        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish
                    ? "Wall with an adjustable orifice"
                    : "Дверь вентиляционная с регулируемым окном";
            }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource(
                    "pack://application:,,,/BRASAREX;component/Images/vent_window.png",
                    UriKind.RelativeOrAbsolute);
            }
        }

        /// <summary>
        /// Yields one default shortcut: first key A, then R. It is bound to the add-item command
        /// built from this template's Code (30). Each enumeration creates a new KeyboardShortcut
        /// object.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = AddRibItemShellCommand.CommandId(Code),
                FirstKey = Key.A,
                SecondKey = Key.R,
            };
        }

        /// <summary>
        /// Durability is fixed at 10000; every other property name falls through to the base class.
        /// </summary>
        public override object Value(string propertyName)
        {
            if (propertyName == DurabilityProperty)
            {
                return 10000;
            }

            return base.Value(propertyName);
        }
    }
}
