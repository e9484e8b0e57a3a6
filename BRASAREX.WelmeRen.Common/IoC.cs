/*
 * Acts as the application's static service locator, built on a lazily created Ninject kernel. On
 * first read, Default loads each top-level DLL from a Modules folder beside the entry assembly,
 * unless SkipAssemblyLoading is set. It then passes all assemblies in the current domain to the
 * kernel so their modules register bindings. Handler lists and service references are resolved
 * from that kernel on first use and cached in static fields: some getters hand out fresh CreateNew
 * copies per call, others return the shared array. Process-wide flags, config-backed names and
 * unit helpers with raw-value fallbacks sit alongside.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using Ninject;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Inversion of Control (dependency injection). 
    /// Dependency injection contracts for MineSoft
    /// </summary>
    public class IoC : StandardKernel
    {
        /// <summary>
        /// Created once when the type initializes and independent of the kernel, so reading it
        /// never triggers module loading.
        /// </summary>
        public static DictionaryCategoriesService DictionaryCategoriesService { get; } = new DictionaryCategoriesService();

        /// <summary>
        /// Имя каталога с загружаемыми модулями сторонних разработчиков.
        /// </summary>
        public const string ExternalModuleDirectoryName = "Modules";

        /// <summary>
        /// When true at the first read of Default, the kernel is created empty: nothing is loaded,
        /// so TryGet-based properties below yield null and GetAll-based lists are empty. Setting it
        /// after Default exists has no effect.
        /// </summary>
        public static bool SkipAssemblyLoading { get; set; }

        public static string SchemeTitle { get; set; }


        #region Системные флаги приложения

        public static bool LoadingSchema = false;

        public static bool IsExplosionWaveActive { get; set; }

        public static SharedMemoryService InstallerSharedMemoryService { get; set; }

        private static string _currentApplicationDirectory;
        /// <summary>
        /// Cached after the first non-empty lookup; a null or empty result is logged as an error
        /// and the lookup runs again on the next read, since the cache check treats empty as
        /// missing.
        /// </summary>
        public static string CurrentApplicationDirectory
        {
            get
            {
                if (string.IsNullOrEmpty(_currentApplicationDirectory))
                {
                    _currentApplicationDirectory = GetCurrentApplicationDirectory();

                    if (string.IsNullOrEmpty(_currentApplicationDirectory))
                    {
                        NLog.LogManager.GetCurrentClassLogger().Error("Не удалось определить текущую директорию приложения.");
                    }
                }


                return _currentApplicationDirectory;
            }
        }

        private static string _installerFileName;
        /// <summary>
        /// A missing InstallerApplicationName setting becomes "", which is logged and re-read on
        /// every access until a non-empty value appears; after that the first value is kept for the
        /// life of the process.
        /// </summary>
        public static string InstallerFileName
        {
            get
            {
                if (string.IsNullOrEmpty(_installerFileName))
                {
                    _installerFileName = ConfigurationManager.AppSettings["InstallerApplicationName"] ?? "";

                    if (string.IsNullOrEmpty(_installerFileName))
                    {
                        NLog.LogManager.GetCurrentClassLogger().Error("Не удалось получить наименование файла установщика обновлений. (Проверьте тэг InstallerApplicationName в app.config)");
                    }
                }

                return _installerFileName;
            }
        }

        private static string _fileInformationToInstaller;
        /// <summary>
        /// Same lazy, log-on-empty pattern as InstallerFileName, backed by the
        /// FileInformationToInstaller setting.
        /// </summary>
        public static string FileInformationToInstaller
        {
            get
            {
                if (string.IsNullOrEmpty(_fileInformationToInstaller))
                {
                    _fileInformationToInstaller = ConfigurationManager.AppSettings["FileInformationToInstaller"] ?? "";

                    if (string.IsNullOrEmpty(_fileInformationToInstaller))
                    {
                        NLog.LogManager.GetCurrentClassLogger().Error("Не удалось получить наименование файла для обмена инф. с инсталлером. (Проверьте тэг FileInformationToInstaller в app.config)");
                    }
                }

                return _fileInformationToInstaller;
            }
        }


        private static bool _needDownloadUpdate = false;
        /// <summary>
        /// Sticky flag: the setter ORs the new value into the field, so it can be raised but never
        /// cleared. Example: assign true, then false; true | false leaves the field true.
        /// </summary>
        public static bool NeedDownloadUpdate
        {
            get => _needDownloadUpdate;
            set => _needDownloadUpdate |= value;
        }

        public static bool AppIsRunFromStarter { get; set; }

        /// <summary>
        /// Forwarded to the mediator singleton on every read, with no local copy.
        /// </summary>
        public static IMessageMediator MessageMediator => MessageService.MessageMediator.Instance;

        public static bool IsSmokeActive { get; set; } = false;

        public static Guid MethodCalculatingAmountAir { get; set; }

        public static bool EnableHierarchySitesRule { get; set; } = true;

        /// <summary>
        /// Null until some caller assigns it; nothing in this class fills it from the kernel.
        /// </summary>
        public static List<HierarchySitesRuleModel> HierarchySitesRule { get; set; }

        #endregion
        /// <summary>
        /// Runs every IDefaultPropsHandler whose IsApplicable accepts the object, in the order the
        /// kernel returned them. A null object throws before any handler is resolved. Handlers are
        /// fetched on the first call and reused afterwards.
        /// </summary>
        public static void SetDefaultProps(IVisualObject visualObject)
        {
            if (visualObject == null) throw new ArgumentNullException(nameof(visualObject));
            if (_defaultPropsHandlers == null)
                _defaultPropsHandlers = Default.GetAll<IDefaultPropsHandler>().ToArray();
            for (int i = 0; i < _defaultPropsHandlers.Length; i++)
            {
                var handler = _defaultPropsHandlers[i];
                if (handler.IsApplicable(visualObject))
                {
                    handler.SetDefaultProps(visualObject);
                }
            }
        }

        #region Field searching support

        /// <summary>
        /// Public as well as being the cache: reading the field directly before SearchableFields
        /// has run gives null.
        /// </summary>
        public static ISearchableField[] _searchableFields;

        /// <summary>
        /// Returns the same array instance on every call, so all callers share it.
        /// </summary>
        public static ISearchableField[] SearchableFields()
        {
            if (_searchableFields == null)
            {
                _searchableFields = Default.GetAll<ISearchableField>().ToArray();
            }

            return _searchableFields;
        }

        #endregion

        #region File attachment support

        private static IFileAttachmentHandler[] _attachmentHandlers;

        /// <summary>
        /// Resolved once; every caller receives the one cached array.
        /// </summary>
        public static IFileAttachmentHandler[] AttachmentHandlers()
        {
            if (_attachmentHandlers == null)
            {
                _attachmentHandlers = Default.GetAll<IFileAttachmentHandler>().ToArray();
            }

            return _attachmentHandlers;
        }

        #endregion

        #region Копирование объектов

        private static IVisualObjectCopyHandler[] _copyHandlers;

        /// <summary>
        /// Хэндлеры копирования объектов
        /// </summary>
        public static IList<IVisualObjectCopyHandler> CopyHandlers()
        {
            // Returned as IList but backed by the cached array, so Add or Remove on the result
            // throws NotSupportedException, while replacing an element changes the shared cache
            // for everyone.
            if (_copyHandlers == null)
            {
                _copyHandlers = Default.GetAll<IVisualObjectCopyHandler>().ToArray();
            }

            return _copyHandlers;
        }

        private static IVisualObjectPostCopyHandler[] _postCopyHandlers;

        /// <summary>
        /// Хэндлеры пост-процессинга копирования объектов
        /// </summary>
        public static IList<IVisualObjectPostCopyHandler> PostCopyHandlers()
        {
            // The same lazy caching as a null-coalescing assignment: the kernel is queried only
            // while the field is still null.
            return _postCopyHandlers ?? (_postCopyHandlers = Default.GetAll<IVisualObjectPostCopyHandler>().ToArray());
        }

        #endregion

        #region Удаление объектов

        private static IMineSectionDeleteHandler[] _sectionDeleteHandlers;

        /// <summary>
        /// The resolved handlers serve as prototypes: they are fetched once, but each call returns
        /// a new list filled with whatever CreateNew gives for each prototype, so the returned list
        /// itself is never shared between callers.
        /// </summary>
        public static IList<IMineSectionDeleteHandler> SectionDeleteHandlers()
        {
            if (_sectionDeleteHandlers == null)
            {
                _sectionDeleteHandlers = Default.GetAll<IMineSectionDeleteHandler>().ToArray();
            }

            // The List constructor enumerates the Select at once, so CreateNew runs once per
            // prototype, in prototype order, on every call.
            return new List<IMineSectionDeleteHandler>(_sectionDeleteHandlers.Select(h => h.CreateNew()));
        }

        private static IVisualObjectDeleteHandler[] _deleteHandlers;

        /// <summary>
        /// Same prototype-and-CreateNew pattern as SectionDeleteHandlers.
        /// </summary>
        public static IList<IVisualObjectDeleteHandler> DeleteHandlers()
        {
            if (_deleteHandlers == null)
            {
                _deleteHandlers = Default.GetAll<IVisualObjectDeleteHandler>().ToArray();
            }

            return new List<IVisualObjectDeleteHandler>(_deleteHandlers.Select(h => h.CreateNew()));
        }

        #endregion

        #region Перемещение объектов

        private static IVisualObjectMovementHandler[] _movementHandlers;

        /// <summary>
        /// Same prototype-and-CreateNew pattern for movement handlers.
        /// </summary>
        public static IList<IVisualObjectMovementHandler> MovementHandlers()
        {
            if (_movementHandlers == null)
            {
                _movementHandlers = Default.GetAll<IVisualObjectMovementHandler>().ToArray();
            }

            return new List<IVisualObjectMovementHandler>(_movementHandlers.Select(h => h.CreateNew()));
        }

        #endregion

        #region Разделение и слияние горных выработок

        private static IRibSplitHandler[] _ribSplitHandlers;

        /// <summary>
        /// Хэндлеры разделения горных выработок
        /// </summary>
        public static IList<IRibSplitHandler> RibSplitHandlers()
        {
            // Split and merge handlers below follow the same pattern: the prototypes are cached
            // once and copied through CreateNew on each call.
            if (_ribSplitHandlers == null)
            {
                _ribSplitHandlers = Default.GetAll<IRibSplitHandler>().ToArray();
            }

            return new List<IRibSplitHandler>(_ribSplitHandlers.Select(h => h.CreateNew()));
        }

        private static IRibMergeHandler[] _ribMergeHandlers;

        /// <summary>
        /// Хэндлеры слияния горных выработок
        /// </summary>
        public static IList<IRibMergeHandler> RibMergeHandles()
        {
            if (_ribMergeHandlers == null)
            {
                _ribMergeHandlers = Default.GetAll<IRibMergeHandler>().ToArray();
            }

            return new List<IRibMergeHandler>(_ribMergeHandlers.Select(h => h.CreateNew()));
        }

        #endregion


        #region Свойства объектов

        private static IVisualObjectPropertiesSection[] _propertySections;

        /// <summary>
        /// Разделы панели Свойства
        /// </summary>
        public static IVisualObjectPropertiesSection[] PropertySections()
        {
            // Sections are resolved and RegisterEventHandlers runs once per section, inside the
            // null check. Later calls return the same sections without registering again. The
            // array is assigned before the loop, so if the loop throws, a later call returns the
            // array without retrying registration.
            if (_propertySections == null)
            {
                _propertySections = Default.GetAll<IVisualObjectPropertiesSection>().ToArray();

                for (int i = 0; i < _propertySections.Length; i++)
                {
                    _propertySections[i].RegisterEventHandlers();
                }
            }


            return _propertySections;
        }

        #endregion

        #region Стабильные ссылки на RallaTec-специфичные контракты

        /// <summary>
        /// Each service property below caches the first non-null result of Default.TryGet. TryGet
        /// yields null for an unbound contract, so a missing service is looked up again on every
        /// read rather than remembered as absent. Where a setter exists, it replaces the cached
        /// instance, and assigning null makes the next read resolve from the kernel again.
        /// </summary>
        private static IScene _scene;

        public static IScene Scene
        {
            // A read with an empty cache touches Default, so the first such read in the process
            // can trigger module loading.
            get => _scene ?? (_scene = Default.TryGet<IScene>());
            set => _scene = value;
        }

        private static INavigator _navigator;

        public static INavigator Navigator
        {
            get => _navigator ?? (_navigator = Default.TryGet<INavigator>());
            set => _navigator = value;
        }

        private static IAlgorithmManager _algorithm;

        public static IAlgorithmManager Algorithm
        {
            get => _algorithm ?? (_algorithm = Default.TryGet<IAlgorithmManager>());
            set => _algorithm = value;
        }

        private static ICommandHistoryService _commandHistory;

        public static ICommandHistoryService CommandHistory
        {
            get => _commandHistory ?? (_commandHistory = Default.TryGet<ICommandHistoryService>());
            set => _commandHistory = value;
        }


        private static IShell _shell;

        /// <summary>
        /// Shell, Language, MessageBox, Notification, ShortcutService and StatusBar have no setter
        /// and can only come from the kernel.
        /// </summary>
        public static IShell Shell
        {
            get => _shell ?? (_shell = Default.TryGet<IShell>());
        }

        private static ISceneClipboard _clipboard;

        public static ISceneClipboard Clipboard
        {
            get => _clipboard ?? (_clipboard = Default.TryGet<ISceneClipboard>());
            set => _clipboard = value;
        }


        private static IRenderCacheService _renderCache;

        public static IRenderCacheService RenderCache
        {
            get => _renderCache ?? (_renderCache = Default.TryGet<IRenderCacheService>());
            set => _renderCache = value;
        }

        private static IPhysicalQuantityService _quantityService;

        public static IPhysicalQuantityService QuantityService
        {
            get => _quantityService ?? (_quantityService = Default.TryGet<IPhysicalQuantityService>());
            set => _quantityService = value;
        }

        private static IUILanguageService _language;

        public static IUILanguageService Language
        {
            get => _language ?? (_language = Default.TryGet<IUILanguageService>());
        }

        private static IGeolocationService _geolocation;

        public static IGeolocationService Geolocation
        {
            get => _geolocation ?? (_geolocation = Default.TryGet<IGeolocationService>());
            set => _geolocation = value;
        }

        private static IMessageBoxService _messageBox;
        public static IMessageBoxService MessageBox
        {
            get => _messageBox ?? (_messageBox = Default.TryGet<IMessageBoxService>());
        }

        private static INotificationService _notification;

        public static INotificationService Notification
        {
            get => _notification ?? (_notification = Default.TryGet<INotificationService>());
        }

        private static IKeyboardShortcutService _shortcutService;
        public static IKeyboardShortcutService ShortcutService
        {
            get => _shortcutService ?? (_shortcutService = Default.TryGet<IKeyboardShortcutService>());
        }

        private static IMineSectionService _mineSectionService;

        public static IMineSectionService MineSections
        {
            get => _mineSectionService ?? (_mineSectionService = Default.TryGet<IMineSectionService>());
            set => _mineSectionService = value;
        }

        private static IMeasurementService _measurements;

        public static IMeasurementService Measurements
        {
            get => _measurements ?? (_measurements = Default.TryGet<IMeasurementService>());
            set => _measurements = value;
        }

        private static IStatusBarService _statusBar;

        public static IStatusBarService StatusBar
        {
            get => _statusBar ?? (_statusBar = Default.TryGet<IStatusBarService>());
        }

        private static IRibItemTemplateService _ribItemTemplates;

        public static IRibItemTemplateService RibItemTemplates
        {
            get => _ribItemTemplates ?? (_ribItemTemplates = Default.TryGet<IRibItemTemplateService>());
            set => _ribItemTemplates = value;
        }

        /// <summary>
        /// Reads as false whenever no language service resolves.
        /// </summary>
        public static bool LanguageIsEnglish => Language != null ? Language.IsEnglish : false;

        #endregion

        private static IMineSectionRenderTemplate[] _sectionTemplates;

        /// <summary>
        /// Render templates, display modes, id-update and after-movement handlers are cached arrays
        /// shared across callers, unlike the CreateNew-based lists above.
        /// </summary>
        public static IList<IMineSectionRenderTemplate> SectionTemplates()
        {
            if (_sectionTemplates == null)
            {
                _sectionTemplates = Default.GetAll<IMineSectionRenderTemplate>().ToArray();
            }

            return _sectionTemplates;
        }

        private static IMineSectionDisplayMode[] _sectionDisplayModes;

        public static IList<IMineSectionDisplayMode> SectionDisplayModes()
        {
            if (_sectionDisplayModes == null)
            {
                _sectionDisplayModes = Default.GetAll<IMineSectionDisplayMode>().ToArray();
            }

            return _sectionDisplayModes;
        }

        private static IVisualObjectIdUpdateHandler[] _idUpdateHandlers;

        public static IList<IVisualObjectIdUpdateHandler> IdUpdateHandlers()
        {
            if (_idUpdateHandlers == null)
            {
                _idUpdateHandlers = Default.GetAll<IVisualObjectIdUpdateHandler>().ToArray();
            }

            return _idUpdateHandlers;
        }

        private static IVisualObjectAfterMovementHandler[] _afterMovementHandlers;

        public static IList<IVisualObjectAfterMovementHandler> AfterMovementHandlers()
        {
            if (_afterMovementHandlers == null)
            {
                _afterMovementHandlers = Default.GetAll<IVisualObjectAfterMovementHandler>().ToArray();
            }

            return _afterMovementHandlers;
        }

        /// <summary>
        /// Filled lazily by SetDefaultProps, the only member that reads it.
        /// </summary>
        private static IDefaultPropsHandler[] _defaultPropsHandlers;

        #region Default Kernel
        private static StandardKernel _default;
        public static StandardKernel Default
        {
            get
            {
                // Only a reader that finds the field null builds the kernel; afterwards every
                // access returns the same instance.
                if (_default == null)
                {
                    // Cached before the modules load, because loading them reads Default again
                    // (ShellModule's services read IoC.Scene). A failed load drops it again.
                    _default = new StandardKernel();

                    // External DLLs have to be loaded before the domain scan, because kernel.Load
                    // only sees assemblies already in the AppDomain. Reversing the two calls would
                    // leave bindings from the Modules folder unregistered.
                    if (!SkipAssemblyLoading)
                    {
                        try
                        {
                            LoadExternalModules();
                            LoadCurrentDomainModules(_default);
                        }
                        catch
                        {
                            // The next read then builds a fresh kernel and repeats both loads,
                            // rather than returning one with only some modules bound; throw;
                            // passes the original exception on with its stack intact.
                            _default = null;
                            throw;
                        }
                    }
                }

                return _default;
            }
        }

        /// <summary>
        /// Points at the Modules folder next to the entry assembly's file. A null result makes
        /// LoadExternalModules load nothing.
        /// </summary>
        private static string ExternalModuleDirectoryPath()
        {
            var ass = Assembly.GetEntryAssembly();
            if (ass == null)
                return null; // Underlying assembly is an unmanaged code
            return Path.Combine(Path.GetDirectoryName(ass.Location), ExternalModuleDirectoryName);
        }

        /// <summary>
        /// Loads each *.dll directly in the Modules folder into the domain; subfolders are ignored.
        /// It only loads the files, and binding registration happens later in
        /// LoadCurrentDomainModules. A file that is not a valid assembly throws, which Default
        /// answers by discarding the kernel.
        /// </summary>
        private static void LoadExternalModules()
        {
            string nmm = ExternalModuleDirectoryPath();
            if (!string.IsNullOrEmpty(nmm) && Directory.Exists(nmm))
            {
                foreach (string file in Directory.GetFiles(nmm, "*.dll", SearchOption.TopDirectoryOnly))
                {
                    Assembly.LoadFile(file);
                }
            }
        }

        private static void LoadCurrentDomainModules(StandardKernel kernel)
        {
            if (kernel == null) throw new ArgumentNullException(nameof(kernel));
            // Hands Ninject every assembly loaded so far, including the external ones, and their
            // module classes supply the bindings. Assemblies loaded after this call are not
            // scanned.
            kernel.Load(AppDomain.CurrentDomain.GetAssemblies());
        }

        #endregion

        #region Единицы НС

        /// <summary>
        /// Converts a stored value to display units. unit.DisplayValue converts first, and then
        /// formatting.ValueForStorage is applied when roundValue is set. If there is no quantity
        /// service, unit or formatting, the input comes back unconverted, and a null input gives
        /// null.
        /// </summary>
        public static double? UnitDisplayValue(Guid quantityId, double? internalValue, bool roundValue = true)
        {
            if (QuantityService == null)
                return internalValue;
            IPhysicalQuantityUnit unit = QuantityService.QuantityUnit(quantityId);
            var formatting = QuantityService.QuantityFormatting(quantityId);
            if (unit == null || formatting == null)
                return internalValue;
            if (internalValue != null)
            {
                var value = unit.DisplayValue((double) internalValue);
                if (roundValue)
                {
                    return formatting.ValueForStorage(value);
                }
                else
                {
                    return value;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Converts through UnitDisplayValue and formats the result with the quantity's formatting.
        /// It returns empty when either is missing. With hideZeroValue, only a formatted result
        /// exactly equal to "0" is blanked; any other rendering of zero is still shown.
        /// </summary>
        public static string UnitDisplayValueStr(Guid quantityId, double? internalValue, bool roundValue = true, bool hideZeroValue = false)
        {
            var displayValue = UnitDisplayValue(quantityId, internalValue, roundValue);
            // When the service is missing, UnitDisplayValue returns the raw value, but format is
            // null here, so the result is still empty.
            PhysicalQuantityUnitFormatting format = IoC.QuantityService?.QuantityFormatting(quantityId);
            if (format != null && displayValue != null)
            {
                var res = format.FormattedValueStr((double)displayValue);
                return !(hideZeroValue && res == "0") ? res : String.Empty;
            }
            else
                return String.Empty;
        }

        /// <summary>
        /// The inverse of UnitDisplayValue, with the steps in reverse order: the display value is
        /// rounded first, then unit.InternalValue converts it, so the returned internal number is
        /// not itself rounded. Fallbacks match: the raw input comes back when the service, unit or
        /// formatting is missing, and null gives null.
        /// </summary>
        public static double? UnitInternalValue(Guid quantityId, double? displayValue, bool roundValue = true)
        {
            if (QuantityService == null)
                return displayValue;
            IPhysicalQuantityUnit unit = QuantityService.QuantityUnit(quantityId);
            var formatting = QuantityService.QuantityFormatting(quantityId);
            if (unit == null || formatting == null)
                return displayValue;
            if (displayValue != null)
            {
                if (roundValue)
                {
                    displayValue = formatting.ValueForStorage((double) displayValue);
                }
                return unit.InternalValue((double) displayValue);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gives the unit label, or empty when there is no service or no unit for the id.
        /// </summary>
        public static string UnitStr(Guid quantityId)
        {
            if (QuantityService == null)
                return String.Empty;
            IPhysicalQuantityUnit unit = QuantityService.QuantityUnit(quantityId);
            if (unit == null)
                return String.Empty;
            return unit.UnitStr;
        }

        /// <summary>
        /// Gives display precision, or 0 when the service or formatting is missing.
        /// </summary>
        public static int DigitsAfterComma(Guid quantityId)
        {
            if (QuantityService == null)
                return 0;
            var formatting = QuantityService.QuantityFormatting(quantityId);
            if (formatting == null)
                return 0;
            return formatting.DigitsAfterCommaForDisplay;
        }

        /// <summary>
        /// Applies the formatting's ValueForStorage directly to the internal value, with no unit
        /// conversion.
        /// </summary>
        public static double RoundInternalValue(Guid quantityId, double internalValue)
        {
            if (QuantityService == null)
                return internalValue;
            var formatting = QuantityService.QuantityFormatting(quantityId);
            if (formatting == null)
                return internalValue;
            return formatting.ValueForStorage(internalValue);
        }
        #endregion
        /// <summary>
        /// Prefers Application.StartupPath. Only when that is null or empty does it split
        /// Application.ExecutablePath on backslashes. If the last segment equals ProductName +
        /// ".exe", it rejoins the remaining segments; otherwise it returns the empty StartupPath.
        /// Example: X\Y\Tool.exe with ProductName Tool yields X\Y.
        /// </summary>
        private static string GetCurrentApplicationDirectory()
        {
            string curentPath = Application.StartupPath;

            if (!string.IsNullOrEmpty(curentPath))
                return curentPath;

            List<string> processModule = Application.ExecutablePath.Split('\\').ToList();

            var nameExe = processModule.LastOrDefault();

            // string.Equals compares ordinally, so a file name that differs only in case takes the
            // fallback return.
            if (nameExe == null || !nameExe.Equals(Application.ProductName + ".exe"))
                return curentPath;

            processModule.RemoveAt(processModule.Count - 1);

            curentPath = string.Join("\\", processModule);

            NLog.LogManager.GetCurrentClassLogger().Info("Директория приложения RallaTec: " + curentPath);
            return curentPath;
        }
    }
}
