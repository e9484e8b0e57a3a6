/*
 * Path-selection algorithm that shows the current path's length in rib length units and, on
 * finish, replaces the scene selection with the path's ribs. Clearing and adding run inside one
 * container command, so they execute and register together. A missing or empty path leaves the
 * selection untouched before the base finish runs.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class SelectPathOnSchemaAlgorithm : SelectPathAlgorithm
    {
        public static readonly Guid IdValue = new Guid("129331f2-2f74-4640-8b2b-1698b66064e7");
        public override Guid Id => IdValue;
        
        public override string Name => IoC.LanguageIsEnglish ? "Selecting Path" : "Выделение пути";

        protected override string CurrentPathValue =>
            $"{IoC.UnitDisplayValueStr(RibLengthQuantity.IdValue, PathLength())} {IoC.UnitStr(RibLengthQuantity.IdValue)}";

        /// <summary>
        /// Sums RealLength over the ribs; for example, ribs of 10 and 15 give 25. No path, an empty
        /// path or a path of exactly one rib all give 0.
        /// </summary>
        private double PathLength()
        {
            if (SelectedPath == null || SelectedPath.Ribs.Count == 1)
                return 0;
            return SelectedPath.Ribs.Sum(r => r.RealLength());
        }

        public override void Finish()
        {
            if (SelectedPath != null && SelectedPath.Ribs.Any())
            {
                var selectContainerCommand = new ContainerCommand(IoC.LanguageIsEnglish 
                    ? "Selecting a path on the schema" 
                    : "Выделение пути на схеме");
                selectContainerCommand.Add(new ClearSelectionCommand());
                var ribs = SelectedPath.Ribs.ToArray<IVisualObject>();
                selectContainerCommand.Add(new AddSelectedObjectsCommand(ribs));
                selectContainerCommand.Execute().Register();
            }
            base.Finish();
        }
    }
}
