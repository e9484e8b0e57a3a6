/*
 * Starts interactive setting of the scale from geolocation data. It turns on the display mode
 * identified by DisplayRibEndNodesModesId, makes a new SetGeolocationScaleAlgorithm the current
 * algorithm, then refreshes the scene before the base Execute.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Привязка масштаба по данным о геопривязке
    /// </summary>
    internal class SetGeolocationScaleShellCommand : ShellCommandBase
    {
        /// <summary>
        /// Holds the same GUID value as SetNorthShellCommand.DisplayRibEndNodesModesId.
        /// </summary>
        public static readonly Guid DisplayRibEndNodesModesId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public static readonly Guid IdValue = new Guid("8fd70d46-da0b-4c9c-a497-f8e7758cb4a3");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Bind to the actual scale"
            : "Задание масштаба физических координат";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(object args)
        {
            IoC.Scene.EnableDisplayMode(DisplayRibEndNodesModesId);
            var algorithm = new SetGeolocationScaleAlgorithm();
            IoC.Algorithm.Current = algorithm;

            IoC.Scene.Refresh();

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
