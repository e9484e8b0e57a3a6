/*
 * Starts interactive setting of the north direction. It turns on the display mode identified by
 * DisplayRibEndNodesModesId and makes a new SetNorthDirectionAlgorithm the current algorithm.
 * Unlike the geolocation scale command, it does not refresh the scene.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Задание направления на север
    /// </summary>
    internal class SetNorthShellCommand : ShellCommandBase
    {
        /// <summary>
        /// Holds the same GUID value as SetGeolocationScaleShellCommand.DisplayRibEndNodesModesId.
        /// </summary>
        public static readonly Guid DisplayRibEndNodesModesId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public static readonly Guid IdValue = new Guid("7a219052-ba83-4f55-bd87-60f0b4bff393");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Set the north direction"
            : "Задание направления на север";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(object args)
        {
            IoC.Scene.EnableDisplayMode(DisplayRibEndNodesModesId);
            var algorithm = new SetNorthDirectionAlgorithm();
            IoC.Algorithm.Current = algorithm;

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
