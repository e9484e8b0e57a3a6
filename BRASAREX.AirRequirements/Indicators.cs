/*
 * Provides two air-quantity indicators for rib items, split by component type: the seal guid goes
 * to SealLeakageIndicator and every other component type to ComponentMinQIndicator. Both read the
 * type from the item template's AirComponentTypeProperty. Each indicator is shown on every item
 * while its display mode is on, and otherwise only on items that carry it. Values are recomputed
 * from the rib's painting section on every call, and null is returned when no section or
 * calculation applies.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	class ComponentMinQIndicator : RibItemQuantityIndicator
	{
		public override Guid Id
		{
			get { return IdValue; }
		}

		public override Guid QuantityId
		{
			get { return AirQQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Component air quantity" : "Расход на компоненте"; }
		}

		public override string GroupName
		{
			get { return IoC.LanguageIsEnglish ? "Air Requirements" : "Расчет количества воздуха"; }
		}

		public override double GroupIndex
		{
			get { return 3; }
		}

		public override double OrderIndex
		{
			get { return 1; }
		}

		public override string ShortDisplayName
		{
			get { return "Qmin"; }
		}

		/// <summary>
		/// An instance field rather than a static one, so the id is read through an indicator
		/// object.
		/// </summary>
		public readonly Guid IdValue = new Guid("0fb7cfa8-cc09-4337-b7bf-56ff5ed4526b");

		public override bool IsApplicable(IRibItem ribItem)
		{
			if (ribItem == null) throw new ArgumentNullException("ribItem");
			// Unboxing a boxed Guid or null into Guid? works, so items without a component type
			// give no value here.
			var componentType = (Guid?)ribItem.Template.Value(RibItemTemplateBase.AirComponentTypeProperty);
			// Any component type except seals qualifies, since seals get SealLeakageIndicator
			// instead.
			return componentType.HasValue && componentType != Seal.IdValue;
		}

		public override bool IsDisplayed(IRibItem ribItem)
		{
			if (ribItem == null) throw new ArgumentNullException("ribItem");
			// The display mode forces the indicator onto every applicable item; otherwise the
			// item's own indicator list decides.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayComponentMinQsMode.ModeId)) return true;
			return ribItem.HasIndicator(IdValue);
		}

		public override object Value(IRibItem ribItem)
		{
			if (ribItem == null) throw new ArgumentNullException("ribItem");
			var adrComponent = new RibItemComponent(ribItem);
			// A null calculation means this component has no air requirement to compute, so
			// nothing is shown.
			var adrCalculation = new MineSectionCalculation().ComponentCalculation(adrComponent);
			if (adrCalculation == null) return null;
			var section = IoC.MineSections.PaintingSection(ribItem.Rib.Id);
			if (section == null) return null;
			var adrCalcResult = adrCalculation.Calculate(adrComponent, section);
			// Only the MaxQ of the result is displayed.
			return adrCalcResult.MaxQ;
		}
	}

	class SealLeakageIndicator : RibItemQuantityIndicator
	{
		public override Guid Id
		{
			get { return IdValue; }
		}

		public override Guid QuantityId
		{
			get { return AirQQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Seal leakage" : "Утечки на перемычке"; }
		}

		public override string GroupName
		{
			get { return IoC.LanguageIsEnglish ? "Air Requirements" : "Расчет количества воздуха"; }
		}

		public override double GroupIndex
		{
			get { return 3; }
		}

		public override double OrderIndex
		{
			get { return 2; }
		}

		public override string ShortDisplayName
		{
			get { return "Leaks"; }
		}

		public readonly Guid IdValue = new Guid("e95f2304-b1ba-4c6c-a988-d4c29d2bee80");

		public override bool IsApplicable(IRibItem ribItem)
		{
			if (ribItem == null) throw new ArgumentNullException("ribItem");
			var componentType = (Guid?)ribItem.Template.Value(RibItemTemplateBase.AirComponentTypeProperty);
			// Exactly the complement of ComponentMinQIndicator.IsApplicable among typed items.
			return componentType.HasValue && componentType == Seal.IdValue;
		}

		public override bool IsDisplayed(IRibItem ribItem)
		{
			if (ribItem == null) throw new ArgumentNullException("ribItem");
			if (IoC.Scene.HasDisplayModeEnabled(DisplaySealLeakageMode.ModeId)) return true;
			return ribItem.HasIndicator(IdValue);
		}

		public override object Value(IRibItem ribItem)
		{
			if (ribItem == null) throw new ArgumentNullException("ribItem");
			var component = new RibItemComponent(ribItem);
			var section = IoC.MineSections.PaintingSection(ribItem.Rib.Id);
			if (section == null) return null;
			var calculation = new MineSectionCalculation();
			// Runs a calculation over the whole section on each call, then reads this seal's
			// leakage by component id.
			calculation.Calculate(section, false);
			return calculation.SealLeakage(component.Id);
		}
	}
}
