/*
 * Supplies four indicators: explosion pressure at rib end nodes, and carbon monoxide, hydrogen and
 * methane concentrations on rib items whose template is GasEmission. Each one shows when its
 * scene-wide display mode is on or when the node or item carries that indicator's own id. The
 * pressure indicator converts its raw value to display units, rounds it and formats it itself. The
 * gas indicators return the concentration from RibItemProperties and name their quantity through
 * QuantityId. The three gas classes differ only in id, quantity, names and gas type.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan {
    internal class RibEndNodeExplosionPressureIndicator : IRibEndNodeIndicator {
        /// <summary>
        /// Public instance field that Id returns; IsDisplayed checks nodes for this same id.
        /// </summary>
        public readonly Guid IdValue = new Guid("d30807ee-ed87-4047-a810-138cccde8d09");
        public Guid Id => this.IdValue;
        public string DisplayName => IoC.LanguageIsEnglish ? "Explosion pressure" : "Давление взрыва";
        public string GroupName => IoC.Language.Text(CommonUITextModule.EmergenciesId);
        public double GroupIndex => 5;
        public double OrderIndex => 13;
        public string ShortDisplayName => "P";
        public string UnitOfMeasure => IoC.UnitStr(ExplosionPressureQuantity.IdValue);
        public bool IsDisplayed(IRibEndNode ribEndNode) {
            if (ribEndNode is null) { throw new ArgumentNullException(nameof(ribEndNode)); }
            // The scene-wide mode is checked first; when it is off, only nodes that carry this
            // indicator show it.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayExplosionPressureMode.ModeId)) { return true; }
            if (ribEndNode.HasIndicator(this.IdValue)) { return true; }
            return false;
        }
        public bool IsSearchVisible => false;
        public object Value(IRibEndNode ribEndNode) {
            if (ribEndNode is null) { throw new ArgumentNullException(nameof(ribEndNode)); }
            // The raw pressure is converted to the display unit and then rounded to the configured
            // number of digits.
            Double value = RibEndNodeProperties.AccidentExplosionPressure(ribEndNode);
            Double displayValue = IoC.UnitDisplayValue(ExplosionPressureQuantity.IdValue, value, true).Value;
            // Math.Round throws ArgumentOutOfRangeException if this count is below 0 or above 15.
            int digitsAfterComma = IoC.DigitsAfterComma(ExplosionPressureQuantity.IdValue);
            // Math.Round defaults to round-half-to-even, so 0.125 with 2 digits gives "0.12". The
            // invariant culture always writes a dot as the decimal separator. The result is a
            // string even though the return type is object.
            return Math.Round(displayValue, digitsAfterComma).ToString(CultureInfo.InvariantCulture);
        }
        public string ValueStr(IObjectWithCustomFields ribEndNode) {
            if (ribEndNode is null) { throw new ArgumentNullException(nameof(ribEndNode)); }
            // Same computation as Value. The cast throws InvalidCastException when the object is
            // not an IRibEndNode.
            Double value = RibEndNodeProperties.AccidentExplosionPressure((IRibEndNode)ribEndNode);
            Double displayValue = IoC.UnitDisplayValue(ExplosionPressureQuantity.IdValue, value, true).Value;
            int digitsAfterComma = IoC.DigitsAfterComma(ExplosionPressureQuantity.IdValue);
            return Math.Round(displayValue, digitsAfterComma).ToString(CultureInfo.InvariantCulture);
        }
    }

    internal class CarbonMonoxideConcentrationIndicator : RibItemQuantityIndicator {
        public readonly Guid IdValue = new Guid("53238e8e-1418-4648-ab49-59b54cbfa345");
        public override Guid Id => this.IdValue;
        public override Guid QuantityId => CarbonMonoxideConcentrationQuantity.IdValue;
        public override String DisplayName => IoC.LanguageIsEnglish ? "Carbon monoxide concentration" : "Концентрация угарного газа";
        public override String GroupName => IoC.Language.Text(CommonUITextModule.AccidentOutputDataId);
        public override Double GroupIndex => 1;
        /// <summary>
        /// All three gas indicators share group 1 and order 2, so this value alone does not order
        /// them among themselves.
        /// </summary>
        public override Double OrderIndex => 2;
        public override String ShortDisplayName => "CO";
        public override Boolean IsApplicable(IRibItem ribItem) {
            if (ribItem is null) { throw new ArgumentNullException(nameof(ribItem)); }
            // The is test also matches subclasses of GasEmission, and every other template makes
            // the indicator not applicable.
            return ribItem.Template is GasEmission;
        }
        public override Boolean IsDisplayed(IRibItem ribItem) {
            if (ribItem is null) { throw new ArgumentNullException(nameof(ribItem)); }
            // Shown on every item while the gas-concentration mode is on, and otherwise only on
            // items that carry this id.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayGasEmissionConcentrationsMode.ModeId)) { return true; }
            if (ribItem.HasIndicator(this.IdValue)) { return true; }
            return false;
        }
        public override Object Value(IRibItem ribItem) {
            if (ribItem is null) { throw new ArgumentNullException(nameof(ribItem)); }
            // GasEmissionTypes picks the gas whose concentration is computed; the other two
            // classes pass Hydrogen and Methane.
            return RibItemProperties.CalculateGasConcentration(ribItem, GasEmissionTypes.CarbonMonoxide, true);
        }
    }
    /// <summary>
    /// Same shape as the carbon monoxide indicator, with its own id and quantity and the Hydrogen
    /// gas type.
    /// </summary>
    internal class HydrogenConcentrationIndicator : RibItemQuantityIndicator {
        public readonly Guid IdValue = new Guid("f3afaad0-d50c-42e1-a6d6-4cb02a8a7a73");
        public override Guid Id => this.IdValue;
        public override Guid QuantityId => HydrogenConcentrationQuantity.IdValue;
        public override String DisplayName => IoC.LanguageIsEnglish ? "Hydrogen concentration" : "Концентрация водорода";
        public override String GroupName => IoC.Language.Text(CommonUITextModule.AccidentOutputDataId);
        public override Double GroupIndex => 1;
        public override Double OrderIndex => 2;
        public override String ShortDisplayName => "H2";
        public override Boolean IsApplicable(IRibItem ribItem) {
            if (ribItem is null) { throw new ArgumentNullException(nameof(ribItem)); }
            return ribItem.Template is GasEmission;
        }
        public override Boolean IsDisplayed(IRibItem ribItem) {
            if (ribItem is null) { throw new ArgumentNullException(nameof(ribItem)); }
            if (IoC.Scene.HasDisplayModeEnabled(DisplayGasEmissionConcentrationsMode.ModeId)) { return true; }
            if (ribItem.HasIndicator(this.IdValue)) { return true; }
            return false;
        }
        public override Object Value(IRibItem ribItem) {
            if (ribItem is null) { throw new ArgumentNullException(nameof(ribItem)); }
            return RibItemProperties.CalculateGasConcentration(ribItem, GasEmissionTypes.Hydrogen, true);
        }
    }
    /// <summary>
    /// Same shape again, with its own id and quantity and the Methane gas type.
    /// </summary>
    internal class MethaneConcentrationIndicator : RibItemQuantityIndicator {
        public readonly Guid IdValue = new Guid("eb7484a1-88ef-41ad-b6ea-36fb798a50e8");
        public override Guid Id => this.IdValue;
        public override Guid QuantityId => MethaneConcentrationQuantity.IdValue;
        public override String DisplayName => IoC.LanguageIsEnglish ? "Methane concentration" : "Концентрация метана";
        public override String GroupName => IoC.Language.Text(CommonUITextModule.AccidentOutputDataId);
        public override Double GroupIndex => 1;
        public override Double OrderIndex => 2;
        public override String ShortDisplayName => "CH4";
        public override Boolean IsApplicable(IRibItem ribItem) {
            if (ribItem is null) { throw new ArgumentNullException(nameof(ribItem)); }
            return ribItem.Template is GasEmission;
        }
        public override Boolean IsDisplayed(IRibItem ribItem) {
            if (ribItem is null) { throw new ArgumentNullException(nameof(ribItem)); }
            if (IoC.Scene.HasDisplayModeEnabled(DisplayGasEmissionConcentrationsMode.ModeId)) { return true; }
            if (ribItem.HasIndicator(this.IdValue)) { return true; }
            return false;
        }
        public override Object Value(IRibItem ribItem) {
            if (ribItem is null) { throw new ArgumentNullException(nameof(ribItem)); }
            return RibItemProperties.CalculateGasConcentration(ribItem, GasEmissionTypes.Methane, true);
        }
    }
}
