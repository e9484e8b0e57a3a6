/*
 * Registers the table feature with the Ninject kernel: the table node template, its display mode,
 * the contextual ribbon tab, the import menu item, the frame and stamp templates, and the hotkey
 * shell commands. Several classes are bound to the same interface. Consumers that ask for all
 * bindings, such as the ribbon tab model with GetAll<ITableTemplate>, therefore receive every one
 * of them.
 */
namespace BRASAREX.Table
{
    using BRASAREX.WelmeRen.Common;
    using Ninject.Modules;

    /// <summary>
    /// Таблицы на схеме: шаблон узла таблицы, режим отображения, вкладка таблицы, шаблоны
    /// рамок и штампов, команды правки таблиц и импорт таблицы из Excel.
    /// </summary>
    public class TableModule : NinjectModule
    {
        public override void Load()
        {
            // SceneTable is added as one more node template beside any others bound to
            // INodeTemplate.
            Kernel.Bind<INodeTemplate>().To<SceneTable>();
            Kernel.Bind<ISceneDisplayMode>().To<SceneTableDisplayMode>();
            // Bound as a contextual tab; its IsApplicable accepts only a node whose item code is
            // SceneTable.CodeValue.
            Kernel.Bind<IContextualRibbonTab>().To<TableRibbonTab>();
            Kernel.Bind<IMenuItem>().To<ImportTableMenuItem>();

            // Шаблоны таблиц
            Kernel.Bind<ITableTemplate>().To<A0PortraitFrameTemplate>().InSingletonScope();
            // Each template is bound in singleton scope, so every request returns the same
            // instance. The ribbon's template buttons, which pass the template itself as command
            // parameter, therefore all refer to that one object.
            Kernel.Bind<ITableTemplate>().To<A1AlbumFrameTemplate>().InSingletonScope();
            Kernel.Bind<ITableTemplate>().To<A1PortraitFrameTemplate>().InSingletonScope();
            Kernel.Bind<ITableTemplate>().To<A2AlbumFrameTemplate>().InSingletonScope();
            Kernel.Bind<ITableTemplate>().To<A2PortraitFrameTemplate>().InSingletonScope();
            Kernel.Bind<ITableTemplate>().To<A3AlbumFrameTemplate>().InSingletonScope();
            Kernel.Bind<ITableTemplate>().To<A3PortraitFrameTemplate>().InSingletonScope();
            Kernel.Bind<ITableTemplate>().To<A4AlbumFrameTemplate>().InSingletonScope();
            Kernel.Bind<ITableTemplate>().To<A4PortraitFrameTemplate>().InSingletonScope();
            Kernel.Bind<ITableTemplate>().To<DrawingStandardTitleTemplate>().InSingletonScope();
            Kernel.Bind<ITableTemplate>().To<VisaTemplate>().InSingletonScope();
            Kernel.Bind<ITableTemplate>().To<SchemaChangeLog1Template>().InSingletonScope();
            Kernel.Bind<ITableTemplate>().To<SchemaChangeLog2Template>().InSingletonScope();

            // Команды оболочки (для горячих клавиш)
            Kernel.Bind<IShellCommand>().To<ImportTableShellCommand>();
            // These bindings create instances separate from the ones TableRibbonTabVM builds with
            // new for its buttons, although both sets use the same command classes.
            Kernel.Bind<IShellCommand>().To<AddRowToTableFromAboveShellCommand>();
            Kernel.Bind<IShellCommand>().To<AddRowToTableFromBelowShellCommand>();
            Kernel.Bind<IShellCommand>().To<AddColumnToTableOnTheLeftShellCommand>();
            Kernel.Bind<IShellCommand>().To<AddColumnToTableOnTheRightShellCommand>();
            Kernel.Bind<IShellCommand>().To<RemoveRowFromTableShellCommand>();
            Kernel.Bind<IShellCommand>().To<RemoveColumnFromTableShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetCellTextTopLeftShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetCellTextTopCenterShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetCellTextTopRightShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetCellTextCenterLeftShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetCellTextCenterCenterShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetCellTextCenterRightShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetCellTextBottomLeftShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetCellTextBottomCenterShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetCellTextBottomRightShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetCellHasAllBordersShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetCellHasNoBorderShellCommand>();
            Kernel.Bind<IShellCommand>().To<ChangeCellHasLeftBorderShellCommand>();
            Kernel.Bind<IShellCommand>().To<ChangeCellHasTopBorderShellCommand>();
            Kernel.Bind<IShellCommand>().To<ChangeCellHasRightBorderShellCommand>();
            // Adding a border command here does not add it to the ribbon menu. The menu lists
            // TableRibbonTabVM.BorderCommands, and the checkmark paths in TableRibbonTab follow
            // that array's order.
            Kernel.Bind<IShellCommand>().To<ChangeCellHasBottomBorderShellCommand>();
        }
    }
}
