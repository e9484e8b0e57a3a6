/*
 * Declares the enums and interface contracts for the mine air calculation, with no behaviour
 * implemented here. IExcelAirCalculationService is the hub. It exposes the factors, the
 * calculation methods with a settable MethodId, the duct calculation methods, the vent modes that
 * callers add and remove, the component types, the component calculations and the fan calculation
 * method. Components point to their type through TypeId and to a MineSection through
 * ParentSection, and each component type names a calculation method and an order index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using BRASAREX.Enums;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal enum BlastingTypes { HorizontalStope, RaiseStope, FrontOreDischarge, SecondaryBreakage, Camera }
    internal enum DefinitionTypes { Design, Measurement }
    internal enum FanInstallations { Parallel, Sequential }
    /// <summary>
    /// Unknown is declared first, so it is the default value (0) of any MineSectionTypes field or
    /// variable that is never assigned.
    /// </summary>
    internal enum MineSectionTypes { Unknown, WorkArea, Camera, Block, Panel, Wing, Level, Mine, Longwall, Supported }
    public interface IExcelAirComponent : IObjectWithCustomFields
    {
        Guid Id { get; }
        Guid TypeId { get; }
        string DisplayName { get; }
        ImageSource IconSource { get; }
        bool PlacedOnSchema { get; }
        MineSection ParentSection { get; }
    }

    public interface IExcelAirComponentType
    {
        Guid Id { get; }
        string Name { get; }
        ImageSource Icon { get; }
        double CalculationOrderIndex { get; }
        ExcelAirCalculations CalculationMethod { get; }
    }
    /// <summary>
    /// A calculation says through IsApplicable whether it handles a component. Calculate gets the
    /// section as a separate argument beside the component, so the caller chooses which section is
    /// used.
    /// </summary>
    internal interface IExcelAirComponentCalculation
    {
        bool IsApplicable(IExcelAirComponent component);
        double Priority { get; }
        ExcelAirConsumption Calculate(IExcelAirComponent component, MineSection section);
    }
    internal interface IExcelAirCalculationFactor
    {
#pragma warning disable CS1591 // Отсутствует комментарий XML для открытого видимого типа или члена
        Guid Id { get; }
        string Name { get; }
        string ShortName { get; }
        double OrderIndex { get; }
        bool AllowsRecirculation { get; }
#pragma warning restore CS1591 // Отсутствует комментарий XML для открытого видимого типа или члена
    }
    internal interface IExcelAirCalculationMethod
    {
        Guid Id { get; }
        string Name { get; }
        double OrderIndex { get; }
        /// <summary>
        /// Takes the number of levels and the hasVentDoors flag; what the returned factor means is
        /// left to each implementation.
        /// </summary>
        double VariationFactor(int levelCount, bool hasVentDoors);
        IEnumerable<ExcelSealWallTemplate> SealWallTemplates { get; }
        double SealSurfacePermeability(ExcelSealWallTypes wallType, ExcelSealWallSurfaces surface);
        IEnumerable<Guid> SupressedPropsSectionIds { get; }
        IEnumerable<Guid> SupressedConsumerTypeIds { get; }
        bool ShowEnginesExhaustPanel { get; }
        ExcelAirCalculations EngineCalculation { get; }
    }
    internal interface IExcelAirCalculationService
    {
        IEnumerable<IExcelAirCalculationFactor> Factors { get; }
        IExcelAirCalculationFactor Factor(Guid factorId);

        Guid MethodId { get; set; }
        IEnumerable<IExcelAirCalculationMethod> Methods { get; }
        IExcelAirCalculationMethod Method(Guid methodId);
        IExcelAirCalculationMethod Method();

        IEnumerable<IExcelDuctCalculationMethod> DuctMethods { get; }
        IExcelDuctCalculationMethod DuctMethod(Guid methodId);
        IExcelDuctCalculationMethod DuctMethod();

        IEnumerable<ExcelVentMode> VentModes { get; }
        void AddVentMode(ExcelVentMode mode);
        void RemoveVentMode(Guid modeId);

        IEnumerable<IExcelAirComponentType> ComponentTypes { get; }
        IExcelAirComponentType ComponentType(Guid typeId);
        IEnumerable<IExcelAirComponentCalculation> ComponentCalculations { get; }
        ExcelFanCalcMethods FanCalcMethod { get; set; }
    }
    /// <summary>
    /// Unlike IExcelAirComponentCalculation, applicability here is a property with no component
    /// argument, and Priority is an int. Every calculation member takes the isForceFan flag, and
    /// LeakageFactor also takes requiredQ.
    /// </summary>
    internal interface IExcelDuctCalculationMethod
    {
        Guid Id { get; }
        bool IsApplicable { get; }
        int Priority { get; }
        double FanQFactor(IExcelAirComponent component, bool isForceFan);
        double LeakageFactor(IExcelAirComponent component, bool isForceFan, double requiredQ);
        double Resistance(IExcelAirComponent component, bool isForceFan);
        IExcelDuctPropertiesSection CreatePropsUI();
    }
    internal interface IExcelDuctPropertiesSection
    {
        /// <summary>
        /// Receives the components the panel works on together with the isForceFan flag.
        /// </summary>
        void Initialiaze(IEnumerable<IExcelAirComponent> components, bool isForceFan);
        event EventHandler PropsChanged;
        void Save();
    }
}
