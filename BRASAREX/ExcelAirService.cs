/*
 * Holds the air-requirement catalogue as a single lazily created instance. On construction it
 * fills lookup tables of calculation factors, methods, component types, component calculations and
 * duct methods from every implementation registered in IoC.Default, and it keeps a separate,
 * editable set of vent modes. The registries stay fixed after construction. Only the vent modes
 * are cleared by ClearAll and round-tripped through the ReadXml and WriteXml overrides of
 * DataDocumentService. Lookups by Guid return null for unknown ids, while Method() and
 * DuctMethod() choose a method when the caller names none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.Enums;
using BRASAREX.WelmeRen.Common;
using Ninject;
using System.Xml.Serialization;
using System.Xml;

namespace BRASAREX
{
    class ExcelAirService : DataDocumentService, IExcelAirCalculationService
    {
        public const string XmlNode = "airRequirements";
        public const string VentModesList = "ventModes";
        
        /// <summary>
        /// Id of the air calculation method that Method() resolves. PopulateMethods sets it to the
        /// registered method with the lowest OrderIndex, and it stays Guid.Empty when no method is
        /// registered.
        /// </summary>
        private Guid _methodId;
        public Guid MethodId
        {
            get { return _methodId; }
            set
            {
                if (_methodId == value) return;
                _methodId = value;
            }
        }

        /// <summary>
        /// Created on first access to Default and reused afterwards; the constructor is private, so
        /// this is the only way to obtain an instance.
        /// </summary>
        private static ExcelAirService _default;
        public static ExcelAirService Default
        {
            get
            {
                return _default ?? (_default = new ExcelAirService());
            }
        }

        /// <summary>
        /// Each registry is keyed by the implementation's Id, so two registered implementations
        /// sharing an Id make Dictionary.Add throw during construction.
        /// </summary>
        private readonly Dictionary<Guid, IExcelAirCalculationFactor> _factors = new Dictionary<Guid, IExcelAirCalculationFactor>();
        private readonly Dictionary<Guid, IExcelAirCalculationMethod> _methods = new Dictionary<Guid, IExcelAirCalculationMethod>();
        private readonly Dictionary<Guid, IExcelDuctCalculationMethod> _ductMethods = new Dictionary<Guid, IExcelDuctCalculationMethod>();
        private readonly List<IExcelAirComponentCalculation> _componentCalculations = new List<IExcelAirComponentCalculation>();
        private readonly Dictionary<Guid, ExcelVentMode> _ventModes = new Dictionary<Guid, ExcelVentMode>();        
        private readonly Dictionary<Guid, IExcelAirComponentType> _componentTypes = new Dictionary<Guid, IExcelAirComponentType>();

        /// <summary>
        /// Fills every registry once; PopulateMethods also chooses the initial MethodId.
        /// </summary>
        private ExcelAirService()
        {
            PopulateFactors();
            PopulateMethods();
            PopulateComponentTypes();
            PopulateComponentCalculations();
            PopulateDuctMethods();
        }

        public IEnumerable<IExcelAirCalculationMethod> Methods => _methods.Values;
        public IEnumerable<IExcelDuctCalculationMethod> DuctMethods => _ductMethods.Values;

        public IExcelDuctCalculationMethod DuctMethod(Guid methodId)
        {
            if (_ductMethods.ContainsKey(methodId)) return _ductMethods[methodId];
            return null;
        }

        /// <summary>
        /// Picks, among the applicable duct methods, the one with the highest Priority; applicable
        /// methods with priorities 1 and 5 yield the one with 5. Returns null when nothing is
        /// registered or nothing is applicable.
        /// </summary>
        public IExcelDuctCalculationMethod DuctMethod()
        {
            return DuctMethods
                .Where(m => m.IsApplicable)
                .OrderByDescending(m => m.Priority)
                .FirstOrDefault();
        }

        private void PopulateDuctMethods()
        {
            _ductMethods.Clear();
            var methods = IoC.Default.GetAll<IExcelDuctCalculationMethod>();

            foreach(var calc in methods)
            {
                _ductMethods.Add(calc.Id, calc);
            }
        }

        public IEnumerable<IExcelAirCalculationFactor> Factors => _factors.Values;

        public IExcelAirCalculationFactor Factor(Guid factorId)
        {
            if (_factors.ContainsKey(factorId)) return _factors[factorId];
            return null;
        }

        public IExcelAirCalculationMethod Method(Guid methodId)
        {
            if (_methods.ContainsKey(methodId)) return _methods[methodId];
            return null; 
        }

        /// <summary>
        /// Resolves the current MethodId; when it names no registered method, a new
        /// ExcelStandardMethod is returned instead of null, so callers always receive a method.
        /// </summary>
        public IExcelAirCalculationMethod Method()
        {
            IExcelAirCalculationMethod method = Method(MethodId);
            return (method == null) ? new ExcelStandardMethod() : method;
        }

        private void PopulateFactors()
        {
            _factors.Clear();
            var factors = IoC.Default.GetAll<IExcelAirCalculationFactor>();
            foreach (var factor in factors)
            {
                _factors.Add(factor.Id, factor);
            }
        }

        private void PopulateMethods()
        {
            _methods.Clear();
            var methods = IoC.Default.GetAll<IExcelAirCalculationMethod>().ToList();

            for (int i = 0; i < methods.Count(); i++)
                _methods.Add(methods[i].Id, methods[i]);

            
            // The lowest OrderIndex becomes the default, so indices 2, 0 and 1 select the method
            // with 0; with no methods registered, MethodId is left unchanged.
            var defaultMethod = _methods.Values.OrderBy(m => m.OrderIndex).FirstOrDefault();
            if (defaultMethod != null)
                MethodId = defaultMethod.Id;
        }

        public IEnumerable<ExcelVentMode> VentModes
        {
            get { return _ventModes.Values; }
        }

        /// <summary>
        /// A mode whose Id is already present is ignored, so the first instance added for an Id is
        /// the one kept.
        /// </summary>
        public void AddVentMode(ExcelVentMode mode)
        {
            if (mode == null) throw new ArgumentNullException("mode");

            if (!_ventModes.ContainsKey(mode.Id))
                _ventModes.Add(mode.Id, mode);
        }

        public void RemoveVentMode(Guid modeId)
        {
            if (_ventModes.ContainsKey(modeId))
                _ventModes.Remove(modeId);
        }

        public ExcelVentMode VentMode(Guid ventModeId)
        {
            if (_ventModes.ContainsKey(ventModeId))
                return _ventModes[ventModeId];
            return null;
        }

        public IEnumerable<IExcelAirComponentType> ComponentTypes => _componentTypes.Values;

        public IExcelAirComponentType ComponentType(Guid typeId)
        {
            if (_componentTypes.ContainsKey(typeId)) return _componentTypes[typeId];
            return null;
        }

        private void PopulateComponentTypes()
        {
            _componentTypes.Clear();
            var types = IoC.Default.GetAll<IExcelAirComponentType>();
            foreach(var type in types)
            {
                _componentTypes.Add(type.Id, type);
            }
        }

        public IEnumerable<IExcelAirComponentCalculation> ComponentCalculations => _componentCalculations.AsReadOnly();

        private void PopulateComponentCalculations()
        {
            _componentCalculations.Clear();
            _componentCalculations.AddRange(IoC.Default.GetAll<IExcelAirComponentCalculation>());
        }

        /// <summary>
        /// Held only in memory: WriteXml does not write it and ReadXml does not restore it.
        /// </summary>
        public ExcelFanCalcMethods FanCalcMethod { get; set; }

        /// <summary>
        /// Tells the DataDocumentService base not to compress this document.
        /// </summary>
        protected override bool UseCompression
        {
            get { return false; }
        }

        /// <summary>
        /// Only the vent modes are cleared; the registries filled from the container survive.
        /// </summary>
        public override void ClearAll()
        {
            _ventModes.Clear();
        }

        public override string DocumentName
        {
            get { return "AirRequirements.DataDocument"; }
        }

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            // Clearing first makes a load replace the current vent modes instead of merging with
            // them.
            ClearAll();

            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                if (reader.LocalName == VentModesList)
                {
                    XmlHelper.ReadXmlTag(reader, null, () =>
                    {
                        // Relies on ExcelVentMode.ReadXml advancing the reader past its element;
                        // otherwise LocalName would stay "ventMode" and the loop would not end.
                        // Modes with a repeated Id are dropped by AddVentMode.
                        while (reader.LocalName == "ventMode")
                        {
                            ExcelVentMode mode = new ExcelVentMode();
                            mode.ReadXml(reader);
                            AddVentMode(mode);
                        }
                    });
                }
            });
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException("writer");

            XmlHelper.WriteXmlTag(writer, XmlNode, () =>
            {
                // The ventModes wrapper is written only when modes exist; ReadXml then simply
                // finds no list and, having cleared first, ends with no modes.
                if (_ventModes.Any())
                {
                    XmlHelper.WriteXmlTag(writer, VentModesList, () =>
                    {
                        foreach (ExcelVentMode mode in _ventModes.Values)
                        {
                            mode.WriteXml(writer);
                        }
                    });
                }
            });
        }
    }    
}
