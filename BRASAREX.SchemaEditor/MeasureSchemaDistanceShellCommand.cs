/*
 * Switches the editor's current interaction algorithm to ViewPathLengthAlgorithm, so later schema
 * input goes to that algorithm; base.Execute runs afterwards.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class MeasureSchemaDistanceShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("ec6540bb-75a3-46cb-92ec-7d20477a4667");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Measure schema distance"
            : "Измерение расстояния на схеме";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(object args)
        {
            // Replaces whatever algorithm was current before.
            IoC.Algorithm.Current = new ViewPathLengthAlgorithm();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => true;
    }
}
