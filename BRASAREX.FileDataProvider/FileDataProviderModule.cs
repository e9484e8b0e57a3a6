/*
 * Registers the file data provider with Ninject. One DataProvider type serves both the general and
 * the file data provider interfaces, and the open, add, save and register-extension menu items and
 * commands are added as several bindings of the same interfaces.
 */
using BRASAREX.WelmeRen.Common;
using Ninject.Modules;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Модуль провайдера данных для файлов программы (*.brasarex): провайдер по умолчанию,
    /// его пункты меню, команды и обработчик перетаскивания файлов.
    /// </summary>
    public class FileDataProviderModule : NinjectModule
    {
        public override void Load()
        {
            Kernel.Bind<IDataProvider>().To<DataProvider>();
            Kernel.Bind<IFileDataProvider>().To<DataProvider>();
            // A single shared drop handler; the other bindings use Ninject's default scope and
            // create a new object per request.
            Kernel.Bind<IFileDropHandler>().To<FileDropHandler>().InSingletonScope();

            Kernel.Bind<IMenuItem>().To<OpenSchemaFromBrasarexFileMenuItem>();
            Kernel.Bind<IMenuItem>().To<AddSchemaFromBrasarexFileMenuItem>();
            Kernel.Bind<IMenuItem>().To<SaveSchemaAsBrasarexFileMenuItem>();
            Kernel.Bind<IMenuItem>().To<RegisterFileExtensionMenuItem>();

            Kernel.Bind<IShellCommand>().To<OpenSchemaFromBrasarexFileCommand>();
            Kernel.Bind<IShellCommand>().To<AddSchemaFromBrasarexFileCommand>();
            Kernel.Bind<IShellCommand>().To<SaveSchemaAsBrasarexFileCommand>();
            Kernel.Bind<IShellCommand>().To<RegisterFileExtensionCommand>();
        }
    }
}
