/*
 * Registers the grid feature's types with the dependency container. Initialize binds the grid node
 * template, the grid scene display mode and six properties sections. Load binds five UI text
 * modules. Neither method reads or keeps any state beyond these bindings.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Grid
{
    /// <summary>
    /// Visual grid module.
    /// </summary>
    public class GridModule : ModuleInfoBase
    {
        /// <summary>
        /// Id of the module.
        /// </summary>
        public readonly Guid IdValue = new Guid(@"b3b56fd5-99b5-4806-a8b2-b425ad86677d");

        /// <summary>
        /// Id of the module.
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Initializes module.
        /// </summary>
        public override void Initialize()
        {
            // The node template and the display mode are bound without a singleton scope, unlike
            // the properties sections below.
            Kernel.Bind<INodeTemplate>().To<VisualGrid>();
            Kernel.Bind<ISceneDisplayMode>().To<GridDisplayMode>();

            // All six sections are bound to the same interface, and each one is bound in singleton
            // scope.
            Kernel.Bind<IVisualObjectPropertiesSection>().To<GridVerticalsProps>().InSingletonScope();
            Kernel.Bind<IVisualObjectPropertiesSection>().To<GridHorizontalsProps>().InSingletonScope();
            Kernel.Bind<IVisualObjectPropertiesSection>().To<GridLinesProps>().InSingletonScope();
            Kernel.Bind<IVisualObjectPropertiesSection>().To<GridFontProps>().InSingletonScope();
            Kernel.Bind<IVisualObjectPropertiesSection>().To<GridHiddenCellsProps>().InSingletonScope();
            Kernel.Bind<IVisualObjectPropertiesSection>().To<Grid.UI.Position_Coordinates.GridCoordinatesView>().InSingletonScope();
        }

        /// <summary>
        /// Name of the module.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Grid" : "Сетка";

        /// <summary>
        /// Name of the group.
        /// </summary>
        public override string GroupName => IoC.Language.Text(CommonUITextModule.NodesId);

        /// <summary>
        /// Module activation code.
        /// </summary>
        public override string IsLicensedStr => "EAAAAObe2HXPZYznR5mkzXrktQ16Tt/zMLqz3Uwv3xCbN6e3";

        /// <summary>
        /// Loads module content.
        /// </summary>
        public override void Load()
        {
            // This binds five text modules, whose names match every properties section except
            // GridFontProps.
            Kernel.Bind<IUITextModule>().To<GridVerticalsPropsText>();
            Kernel.Bind<IUITextModule>().To<GridHorizontalsPropsText>();
            Kernel.Bind<IUITextModule>().To<GridLinesPropsText>();
            Kernel.Bind<IUITextModule>().To<GridHiddenCellsPropsText>();
            Kernel.Bind<IUITextModule>().To<Grid.UI.Position_Coordinates.GridCoordinatesText>();
        }
    }
}
