using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BRASAREX.AirRequirements;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.AirRequirements.Calculation.Methods.Dalnora;
using BRASAREX.AirRequirements.Common.Messages;

using BRASAREX;

using Ninject;


namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Предоставляет доступ к методам расчета и расчетам воздухопотребности горных выработок.
    /// Так же управляет коллекциями методик расчетов, расчетных факторов и расчетных схем вентиляции. 
    /// </summary>
    internal class AirService : DataDocumentService, IAirCalculationService
    {
        #region Objects

        #region Fields and properties

        /// <summary>
        /// Имя XML-родительского узла компонента AirRequirements.DataDocument.
        /// </summary>
        public const string XmlNode = "airRequirements";

        /// <summary>
        /// Имя XML-узла коллекции расчетных схем вентиляции.
        /// </summary>
        public const string VentModesList = "ventModes";

        /// <summary>
        /// Идентификатор выбранной методики расчета воздухопотребности горных выработок.
        /// </summary>
        private Guid _methodId;

        #region Default

        /// <summary>
        /// Статическое поле для хранения ссылки на объект, 
        /// предоставляющий доступ к методам расчета и расчетам воздухопотребности горных выработок. 
        /// </summary>
        private static AirService _default;

        /// <summary>
        /// Предоставляет единственный экземпляр сервиса, создаваемый при первом обращении.
        /// </summary>
        public static AirService Default
        {
            // Lazy creation without a lock, so the first access is expected from a single thread.
            get
            {
                // The first access runs the constructor, which fills every catalogue from the IoC
                // container and raises the method-change side effects.
                return _default ?? (_default = new AirService());
            }
        }
        #region MethodId

        /// <summary>
        /// Таблица для хранения ссылок на расчетные факторы воздухопотребности горных выработок.
        /// </summary>
        private readonly Dictionary<Guid, IAirCalculationFactor> _factors = new Dictionary<Guid, IAirCalculationFactor>();

        /// <summary>
        /// Таблица для хранения ссылок на методики расчета воздухопотребности горных выработок.
        /// </summary>
        private readonly Dictionary<Guid, IAirCalculationMethod> _methods = new Dictionary<Guid, IAirCalculationMethod>();

        /// <summary>
        /// Таблица для хранения ссылок на объекты методик расчета нагрузок вентиляционной сети.
        /// </summary>
        private readonly Dictionary<Guid, IDuctCalculationMethod> _ductMethods = new Dictionary<Guid, IDuctCalculationMethod>();

        /// <summary>
        /// Список для хранения ссылок на объекты расчетов вентиляционных компонентов.
        /// </summary>
        private readonly List<IAirComponentCalculation> _componentCalculations = new List<IAirComponentCalculation>();

        /// <summary>
        /// Таблица для хранения ссылок на схемы вентиляции.
        /// </summary>
        private readonly Dictionary<Guid, VentMode> _ventModes = new Dictionary<Guid, VentMode>();

        /// <summary>
        /// Таблица для хранения ссылок на виды вентиляционных компонентов.
        /// </summary>
        private readonly Dictionary<Guid, IAirComponentType> _componentTypes = new Dictionary<Guid, IAirComponentType>();

        #endregion
        #endregion

        #endregion
        #endregion
        #region Methods

        #region Constructors

        /// <summary>
        /// Конструктор объекта.
        /// </summary>
        private AirService()
        {
            // Factors are loaded first. PopulateMethods then sets MethodId, whose setter already
            // calls Method(), touches the shell panels and sends a message through the mediator.
            PopulateFactors();
            PopulateMethods();
            PopulateComponentTypes();
            PopulateComponentCalculations();
            PopulateDuctMethods();
        }

        #endregion
        #region Calculation methods and factors

        /// <summary>
        /// Идентификатор выбранной пользователем методики расчета воздухопотребности горных выработок.
        /// </summary>
        public Guid MethodId
        {
            get
            {
                return _methodId;
            }

            // Only a real change triggers the panel update and the change message, so setting the
            // same value again does nothing.
            set
            {
                if (_methodId == value)
                {
                    return;
                }

                _methodId = value;

                // The panel is updated before the message is sent, so the shared method id and
                // site rules in IoC are already set when receivers handle the change.
                UpdateEnginesExhaustPanel();
                OnMethodChanged();
            }
        }

        /// <summary>
        /// Tells listeners which map templates to hide for the newly selected method, then clears
        /// the scene selection.
        /// </summary>
        private void OnMethodChanged()
        {
            var mediator = IoC.MessageMediator;

            List<string> removingTemplates = new List<string>();
            
            // Method() falls back to the standard method, so this never switches on null. Methods
            // not listed send an empty array, which hides no templates.
            switch (Method())
            {
                
                // This method hides people, dust, blasting, gas emission, drilling, diffusion and
                // miner templates. Unlike the list shared by the other methods, it keeps H2S and
                // hides people and drilling.
                case DalnoraMethod method:
                    removingTemplates.Add(nameof(PeopleTemplate));
                    removingTemplates.Add(nameof(DustTemplate));
                    removingTemplates.Add(nameof(MassBlastingTemplate));
                    removingTemplates.Add(nameof(COEmissionTemplate));
                    removingTemplates.Add(nameof(CO2EmissionTemplate));
                    removingTemplates.Add(nameof(NOxEmissionTemplate));
                    removingTemplates.Add(nameof(SO2EmissionTemplate));
                    removingTemplates.Add(nameof(DrillingTemplate));
                    removingTemplates.Add(nameof(DiffusionTemplate));
                    removingTemplates.Add(nameof(MinerTemplate));
                    break;
                case TalnovexMethod method:
                    removingTemplates = GalravexMethodsHideTemplates();
                    break;
                case CydetecMethod method:
                    removingTemplates = GalravexMethodsHideTemplates();
                    break;
                case Galravex1Method method:
                    removingTemplates = GalravexMethodsHideTemplates();
                    break;
                case BranotixMethod method:
                    removingTemplates = GalravexMethodsHideTemplates();
                    break;
                case RenvitroMethod method:
                    removingTemplates = GalravexMethodsHideTemplates();
                    break;
                case ZalrerenMethod method:
                case PrineRiaMethod method1:
                case EVDATOMethod method2:
                case MelnoroMethod melnoroMethod:
                case StandardMethod method3:
                case CyrerixMethod cyrerixMethod:
                default:
                    break;
            }
            
            
            mediator.Send(new CalculationMethodChangedMessage(removingTemplates.ToArray()));
            IoC.Scene.ClearSelection();
        }

        /// <summary>
        /// Returns a new list on every call, so callers may change it freely.
        /// </summary>
        private List<string> GalravexMethodsHideTemplates()
        {
            return new List<string>()
            {
                nameof(DustTemplate),
                nameof(MassBlastingTemplate),
                    nameof(COEmissionTemplate),
                    nameof(CO2EmissionTemplate),
                    nameof(H2SEmissionTemplate),
                    nameof(NOxEmissionTemplate),
                    nameof(SO2EmissionTemplate),
                    nameof(DiffusionTemplate),
                    nameof(MinerTemplate),
            };
        }

        /// <summary>
        /// The method is never null here, because Method() falls back to the standard method. The
        /// null checks still guard any other implementation.
        /// </summary>
        private void UpdateEnginesExhaustPanel()
        {
            var method = Method();

            if (method != null && method.ShowEnginesExhaustPanel)
            {
                // The null-conditional calls allow this to run before the shell exists, for
                // example during the service's first creation.
                IoC.Shell?.PanelContainer.AddPanel(EngineExhaustPanel.Default);
                IoC.Shell?.PanelContainer.Refresh();
            }
            else
            {
                IoC.Shell?.PanelContainer.RemovePanel(EngineExhaustPanel.Default.Id);
                IoC.Shell?.PanelContainer.Refresh();
            }

            if (method != null)
            {
                IoC.MethodCalculatingAmountAir = method.Id;
                // A copy of the site rules is stored, so later changes to the method's sequence
                // are not seen through IoC.
                IoC.HierarchySitesRule = method.HierarchySitesRule?.ToList();
            }
        }

        /// <summary>
        /// Предоставляет перечень методик расчета воздухопотребности горных выработок.
        /// </summary>
        public IEnumerable<IAirCalculationMethod> Methods
        {
            get
            {
                return _methods.Values;
            }
        }

        /// <summary>
        /// Предоставляет перечень методик расчета нагрузок вентиляционной сети.
        /// </summary>
        public IEnumerable<IDuctCalculationMethod> DuctMethods
        {
            get
            {
                return _ductMethods.Values;
            }
        }

        /// <summary>
        /// Предоставляет доступ к методике расчета нагрузок вентиляционной сети по ее идентификатору.
        /// </summary>
        public IDuctCalculationMethod DuctMethod(Guid methodId)
        {
            // Returns null for an unknown id instead of throwing.
            return _ductMethods.ContainsKey(methodId) ? _ductMethods[methodId] : null;
        }

        /// <summary>
        /// Предоставляет доступ к применимой методике расчета нагрузок вентиляционной сети с наибольшим приоритетом.
        /// </summary>
        public IDuctCalculationMethod DuctMethod()
        {
            // Returns null when no method applies. Methods with equal priority keep the
            // container's order, because OrderByDescending is a stable sort.
            return DuctMethods.Where(m => m.IsApplicable).OrderByDescending(m => m.Priority).FirstOrDefault();
        }

        private void PopulateDuctMethods()
        {
            _ductMethods.Clear();

            // Dictionary.Add throws if two bindings share an id, so every id must be unique. The
            // same holds for factors, methods and component types.
            foreach (var method in IoC.Default.GetAll<IDuctCalculationMethod>())
            {
                _ductMethods.Add(method.Id, method);
            }
        }

        /// <summary>
        /// Предоставляет перечень факторов, используемых при расчете воздухопотребности горных выработок.
        /// </summary>
        public IEnumerable<IAirCalculationFactor> Factors
        {
            get
            {
                return _factors.Values;
            }
        }

        /// <summary>
        /// Предоставляет доступ к фактору, используемому при расчете воздухопотребности горных выработок,
        /// по его идентификатору.
        /// </summary>
        public IAirCalculationFactor Factor(Guid factorId)
        {
            return _factors.ContainsKey(factorId) ? _factors[factorId] : null;
        }

        /// <summary> 
        /// Предоставляет доступ к методике расчета воздухопотребности горных выработок 
        /// по ее идентификатору.
        /// </summary>
        public IAirCalculationMethod Method(Guid methodId)
        {
            // Returns null for an unknown id; the parameterless overload covers that with its
            // fallback.
            return _methods.ContainsKey(methodId) ? _methods[methodId] : null;
        }

        /// <summary>
        /// Предоставляет доступ к методике, выбранной пользователем для расчета
        /// воздухопотребности горных выработок, либо к стандартной методике.
        /// </summary>
        public IAirCalculationMethod Method()
        {
            // An unknown or empty MethodId gives a new StandardMethod instance on every call, not
            // one kept in the catalogue.
            var method = Method(MethodId);
            return method ?? (new StandardMethod());
        }

        /// <summary>
        /// Метод заполняет ассоциативный массив расчетных факторов.
        /// </summary>
        private void PopulateFactors()
        {
            _factors.Clear();
            
            var factors = IoC.Default.GetAll<IAirCalculationFactor>();
            foreach (var factor in factors)
            {
                _factors.Add(factor.Id, factor);
            }
        }
        
        /// <summary>
        /// Метод заполняет ассоциативный массив методик расчета воздухопотребности
        /// и выбирает методику с наименьшим порядковым индексом.
        /// </summary>
        private void PopulateMethods()
        {
            _methods.Clear();

            var factors = IoC.Default.GetAll<IAirCalculationMethod>().ToList();
            for (int i = 0; i < factors.Count; i++)
            {
                _methods.Add(factors[i].Id, factors[i]);
            }

            // The method with the lowest OrderIndex becomes the default. If no methods are bound,
            // MethodId stays empty and Method() falls back to the standard method.
            var defaultMethod = _methods.Values.OrderBy(m => m.OrderIndex).FirstOrDefault();
            if (defaultMethod != null)
            {
                // Setting MethodId here runs the setter's side effects while the constructor is
                // still running, before the component types and calculations are filled.
                MethodId = defaultMethod.Id;
            }
        }

        #endregion
        #region VentModes

        /// <summary>
        /// Предоставляет перечень схем вентиляции.
        /// </summary>
        public IEnumerable<VentMode> VentModes
        {
            get
            {
                return _ventModes.Values;
            }
        }

        /// <summary>
        /// Метод добавляет схему вентиляции в перечень доступных пользователю схем вентиляции.
        /// </summary>
        /// <param name="mode">Схема вентиляции.</param>
        public void AddVentMode(VentMode mode)
        {
            // Duplicate ids are ignored, so the first mode added with an id is kept and later ones
            // are dropped without notice.
            if (mode == null)
            {
                throw new ArgumentNullException("mode");
            }

            if (!_ventModes.ContainsKey(mode.Id))
            {
                _ventModes.Add(mode.Id, mode);
            }
        }

        /// <summary>
        /// Метод удаляет схему вентиляции из перечня доступных пользователю схем вентиляции.
        /// </summary>
        /// <param name="modeId">Идентификатор схемы вентиляции, подлежащей удалению.</param>
        public void RemoveVentMode(Guid modeId)
        {
            // Removing an unknown id does nothing.
            if (_ventModes.ContainsKey(modeId))
            {
                _ventModes.Remove(modeId);
            }
        }

        /// <summary>
        /// Метод предоставляет доступ к схеме вентиляции по ее идентификатору.
        /// </summary>
        /// <returns>
        /// Схема вентиляции с переданным идентификатором либо null.
        /// </returns>
        public VentMode VentMode(Guid ventModeId)
        {
            return _ventModes.ContainsKey(ventModeId) ? _ventModes[ventModeId] : null;
        }
        #endregion
        #region AirComponents

        /// <summary>
        /// Предоставляет перечень видов компонентов вентиляционной системы выработки.
        /// </summary>
        public IEnumerable<IAirComponentType> ComponentTypes
        {
            get
            {
                return _componentTypes.Values;
            }
        }

        /// <summary>
        /// Метод предоставляет доступ к виду компонента вентиляционной системы выработки
        /// по его идентификатору.
        /// </summary>
        public IAirComponentType ComponentType(Guid typeId)
        {
            return _componentTypes.ContainsKey(typeId) ? _componentTypes[typeId] : null;
        }

        /// <summary>
        /// Метод заполняет ассоциативный массив видов вентиляционных компонентов.
        /// </summary>
        private void PopulateComponentTypes()
        {
            _componentTypes.Clear();

            var componentTypes = IoC.Default.GetAll<IAirComponentType>();
            foreach (var componentType in componentTypes)
            {
                _componentTypes.Add(componentType.Id, componentType);
            }
        }
        #endregion
        #region AirComponent calculations

        /// <summary>
        /// Предоставляет список объектов, осуществляющих расчеты вентиляционных компонентов горных выработок.
        /// </summary>
        public IEnumerable<IAirComponentCalculation> ComponentCalculations
        {
            get
            {
                return _componentCalculations.AsReadOnly();
            }
        }

        /// <summary>
        /// Метод заполняет перечень объектов, осуществляющих расчеты для вентиляционных компонентов горных выработок.
        /// </summary>
        private void PopulateComponentCalculations()
        {
            _componentCalculations.Clear();

            _componentCalculations.AddRange(IoC.Default.GetAll<IAirComponentCalculation>());
        }

        /// <summary>
        /// Метод расчета вентилятора.
        /// </summary>
        public FanCalcMethods FanCalcMethod { get; set; }


        #endregion
        #region IMineSoftDataSerializable

        /// <summary>
        /// Признак сжатия документа при сохранении.
        /// </summary>
        protected override bool UseCompression
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Очищает коллекцию схем вентиляции.
        /// </summary>
        public override void ClearAll()
        {
            // Only ventilation modes belong to the saved document; the catalogues from the
            // container are kept.
            _ventModes.Clear();
        }
        #endregion
        #region DataDocumentService

        /// <summary>
        /// Предоставляет доступ к имени документа.
        /// </summary>
        public override string DocumentName
        {
            get
            {
                return "AirRequirements.DataDocument";
            }
        }

        /// <summary>
        /// Обеспечивает считывание схем вентиляции.
        /// </summary>
        /// <param name="reader">
        /// Вхождение класса System.Xml.XmlReader.
        /// </param>
        
        public override void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Modes are cleared before reading, so a load replaces the current ones and does not
            // merge with them.
            ClearAll();

            XmlHelper.ReadXmlTag(
                reader,
                null, 
                () =>
                {
                    if (reader.LocalName == VentModesList)
                    {
                        XmlHelper.ReadXmlTag(
                            reader,
                            null,
                            () =>
                            {
                                // VentMode.ReadXml must move the reader past its element;
                                // otherwise this loop never ends.
                                while (reader.LocalName == "ventMode")
                                {
                                    var ventMode = new VentMode();

                                    ventMode.ReadXml(reader);
                                    // Because AddVentMode ignores duplicates, a repeated id in the
                                    // file keeps only its first entry.
                                    AddVentMode(ventMode);
                                }
                            });
                    }
                });
        }

        /// <summary>
        /// Обеспечивает сохранение схем вентиляции.
        /// </summary>
        /// <param name="writer">
        /// Вхождение класса System.Xml.XmlWriter.
        /// </param>
        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            XmlHelper.WriteXmlTag(
                writer,
                XmlNode,
                () =>
                {
                    // The list element is written only when modes exist, and reading accepts a
                    // document without it.
                    if (_ventModes.Any())
                    {
                        XmlHelper.WriteXmlTag(
                            writer,
                            VentModesList,
                            () =>
                            {
                                foreach (var ventMode in _ventModes.Values)
                                {
                                    ventMode.WriteXml(writer);
                                }
                            });
                    }

            
                });
        }
        #endregion
        #endregion
    }
}
