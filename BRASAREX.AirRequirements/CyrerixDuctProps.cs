/*
 * Edits the duct and hole settings of one or more air components at once, for either the force-fan
 * or the exhaust-fan side, and supplies the captions this editor shows in English or Russian.
 * Initialiaze stores the components, fixes which fan side every accessor uses, and fills each
 * control from the first component when all components agree, or leaves it blank when they differ.
 * Save then writes each non-blank control value back to every stored component and persists it.
 * Control changes raise PropsChanged, except while Initialiaze is filling the controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
   partial class CyrerixDuctProps : IDuctPropertiesSection
   {
      /// <summary>
      /// Set only by Initialiaze. Every accessor below branches on it, so the same controls edit
      /// either the force-fan or the exhaust-fan properties of a component.
      /// </summary>
      public bool IsForceFan{get; private set;}
      #region AirComponet accessor methods

      /// <summary>
      /// Each getter and setter pair in this region reads or writes one property on the fan side
      /// chosen by IsForceFan, so Initialiaze and Save never branch on the fan side themselves.
      /// </summary>
      bool HasDuct(IAirComponent component)
      {
         return IsForceFan
            ? AirComponentProps.ForceFanHasDuct(component)
            : AirComponentProps.ExhaustFanHasDuct(component);
      }
      void SetHasDuct(IAirComponent component, bool hasDuct)
      {
         if(IsForceFan)
            AirComponentProps.SetForceFanHasDuct(component, hasDuct);
         else
            AirComponentProps.SetExhaustFanHasDuct(component, hasDuct);
      }
      bool HasHole(IAirComponent component)
      {
         return IsForceFan
            ? AirComponentProps.ForceFanDuctHasHole(component)
            : AirComponentProps.ExhaustFanDuctHasHole(component);
      }
      void SetHasHole(IAirComponent component, bool hasHole)
      {
         if(IsForceFan)
            AirComponentProps.SetForceFanDuctHasHole(component, hasHole);
         else
            AirComponentProps.SetExhaustFanDuctHasHole(component, hasHole);
      }
      double DuctLength(IAirComponent component)
      {
         return IsForceFan
            ? AirComponentProps.ForceFanDuctLength(component)
            : AirComponentProps.ExhaustFanDuctLength(component);
      }
      void SetDuctLength(IAirComponent component, double length)
      {
         if(IsForceFan)
            AirComponentProps.SetForceFanDuctLength(component, length);
         else
            AirComponentProps.SetExhaustFanDuctLength(component, length);
      }
      double DuctDiameter(IAirComponent component)
      {
         return IsForceFan
            ? AirComponentProps.ForceFanDuctDiameter(component)
            : AirComponentProps.ExhaustFanDuctDiameter(component);
      }
      void SetDuctDiameter(IAirComponent component, double diameter)
      {
         if(IsForceFan)
            AirComponentProps.SetForceFanDuctDiameter(component, diameter);
         else
            AirComponentProps.SetExhaustFanDuctDiameter(component, diameter);
      }
      /// <summary>
      /// The enum is exposed as an int because Initialiaze uses it directly as the stretching combo
      /// box index. The combo's item order must therefore match the Stretchings integer values; for
      /// example, index 1 stands for (Stretchings)1.
      /// </summary>
      int DuctStretching(IAirComponent component)
      {
         return IsForceFan
            ? (int)AirComponentProps.ForceFanDuctStretching(component)
            : (int)AirComponentProps.ExhaustFanDuctStretching(component);
      }
      /// <summary>
      /// Casts the combo index back to the enum. Save never passes -1 here, because it checks
      /// SelectedIndex &gt;= 0 first.
      /// </summary>
      void SetDuctStretching(IAirComponent component, int stretching)
      {
         if(IsForceFan)
            AirComponentProps.SetForceFanDuctStretching(component, (Stretchings)stretching);
         else
            AirComponentProps.SetExhaustFanDuctStretching(component, (Stretchings)stretching);
      }
      int Duct90Turns(IAirComponent component)
      {
         return IsForceFan
            ? AirComponentProps.ForceFanDuct90Turns(component)
            : AirComponentProps.ExhaustFanDuct90Turns(component);
      }
      void SetDuct90Turns(IAirComponent component, int turns)
      {
         if(IsForceFan)
            AirComponentProps.SetForceFanDuct90Turns(component, turns);
         else
            AirComponentProps.SetExhaustFanDuct90Turns(component, turns);
      }
      int Duct45Turns(IAirComponent component)
      {
         return IsForceFan
            ? AirComponentProps.ForceFanDuct45Turns(component)
            : AirComponentProps.ExhaustFanDuct45Turns(component);
      }
      void SetDuct45Turns(IAirComponent component, int turns)
      {
         if(IsForceFan)
            AirComponentProps.SetForceFanDuct45Turns(component, turns);
         else
            AirComponentProps.SetExhaustFanDuct45Turns(component, turns);
      }
      int Duct45Taps(IAirComponent component)
      {
         return IsForceFan
            ? AirComponentProps.ForceFanDuct45Taps(component)
            : AirComponentProps.ExhaustFanDuct45Taps(component);
      }
      void SetDuct45Taps(IAirComponent component, int taps)
      {
         if(IsForceFan)
            AirComponentProps.SetForceFanDuct45Taps(component, taps);
         else
            AirComponentProps.SetExhaustFanDuct45Taps(component, taps);
      }
      int Duct60Tees(IAirComponent component)
      {
         return IsForceFan
            ? AirComponentProps.ForceFanDuct60Tees(component)
            : AirComponentProps.ExhaustFanDuct60Tees(component);
      }
      void SetDuct60Tees(IAirComponent component, int tees)
      {
         if(IsForceFan)
            AirComponentProps.SetForceFanDuct60Tees(component, tees);
         else
            AirComponentProps.SetExhaustFanDuct60Tees(component, tees);
      }
      double HoleLength(IAirComponent component)
      {
         return IsForceFan
            ? AirComponentProps.ForceFanHoleLength(component)
            : AirComponentProps.ExhaustFanHoleLength(component);
      }
      void SetHoleLength(IAirComponent component, double length)
      {
         if(IsForceFan)
            AirComponentProps.SetForceFanHoleLength(component, length);
         else
            AirComponentProps.SetExhaustFanHoleLength(component, length);
      }
      double HoleDiameter(IAirComponent component)
      {
         return IsForceFan
            ? AirComponentProps.ForceFanHoleDiameter(component)
            : AirComponentProps.ExhaustFanHoleDiameter(component);
      }
      void SetHoleDiameter(IAirComponent component, double diameter)
      {
         if(IsForceFan)
            AirComponentProps.SetForceFanHoleDiameter(component, diameter);
         else
            AirComponentProps.SetExhaustFanHoleDiameter(component, diameter);
      }
      #endregion

      /// <summary>
      /// The components edited together. Initialiaze replaces the list and Save walks it.
      /// </summary>
      private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();
      /// <summary>
      /// True while Initialiaze sets the controls, so the change handlers it triggers do not raise
      /// PropsChanged.
      /// </summary>
      bool _suspendPropsChanged;

      public CyrerixDuctProps()
      {
         InitializeComponent();
      }
      /// <summary>
      /// Must run before Save, since Save writes only to the components stored here. The list is
      /// cleared first, so a repeated call replaces the components rather than adding to them.
      /// </summary>
      public void Initialiaze(IEnumerable<IAirComponent> components, bool isForceFan)
      {
         // Set before any control is touched, so every handler fired by the assignments below
         // stays silent.
         _suspendPropsChanged = true;
         IsForceFan = isForceFan;
         _editedItems.Clear();
         _editedItems.AddRange(components);
         // With no components, the method returns here and leaves the controls as they were.
         if(!_editedItems.Any())
            return;
         var firstItem = _editedItems.First();

         // Differing values leave the check box indeterminate (null). For example, three
         // components where two have a duct give null, and Save then keeps each component's own
         // setting.
         if(_editedItems.All(i => HasDuct(i) == HasDuct(firstItem)))
            _cbHasDuct.IsChecked = HasDuct(firstItem);
         else
            _cbHasDuct.IsChecked = null;
         // Called so the duct group's visibility matches the state just set. The PropsChanged it
         // would raise is suppressed by the flag.
         OnHasDuctChanged(this, null);

         if(_editedItems.All(i => HasHole(i) == HasHole(firstItem)))
            _cbHasHole.IsChecked = HasHole(firstItem);
         else
            _cbHasHole.IsChecked = null;
         OnHasHoleChanged(this, null);


         // The length and diameter boxes receive the whole component list and a selector bound to
         // the current fan side, rather than a single value chosen here.
         _tbDuctLength.Configure(RibLengthQuantity.IdValue, _editedItems, i => DuctLength(i), 0.01);
         _tbDuctDiameter.Configure(DuctDiameterQuantity.IdValue, _editedItems, i => DuctDiameter(i), 0.01);
         // An index of -1 clears the selection, which Save treats as leaving stretching unchanged.
         if(_editedItems.All(i => DuctStretching(i) == DuctStretching(firstItem)))
            _cbStretching.SelectedIndex = DuctStretching(firstItem);
         else
            _cbStretching.SelectedIndex = -1;

         // A null SelectedValue marks differing turn counts, and Save skips the setter while it
         // stays null. The three count boxes below follow the same rule.
         if(_editedItems.All(i => Duct90Turns(i) == Duct90Turns(firstItem)))
            _tb90Turns.SelectedValue = Duct90Turns(firstItem);
         else
            _tb90Turns.SelectedValue = null;

         if(_editedItems.All(i => Duct45Turns(i) == Duct45Turns(firstItem)))
            _tb45Turns.SelectedValue = Duct45Turns(firstItem);
         else
            _tb45Turns.SelectedValue = null;

         if(_editedItems.All(i => Duct45Taps(i) == Duct45Taps(firstItem)))
            _tb45Taps.SelectedValue = Duct45Taps(firstItem);
         else
            _tb45Taps.SelectedValue = null;

         if(_editedItems.All(i => Duct60Tees(i) == Duct60Tees(firstItem)))
            _tb60Tees.SelectedValue = Duct60Tees(firstItem);
         else
            _tb60Tees.SelectedValue = null;


         _tbHoleLength.Configure(RibLengthQuantity.IdValue, _editedItems, i => HoleLength(i), 0.01);
         _tbHoleDiameter.Configure(DuctDiameterQuantity.IdValue, _editedItems, i => HoleDiameter(i), 0.01);

         // From here on, edits made in the controls raise PropsChanged.
         _suspendPropsChanged = false;
      }
      public event EventHandler PropsChanged;
      /// <summary>
      /// The single exit for the change notification, so the suppression check lives in one place.
      /// </summary>
      void RaisePropsChanged()
      {
         if(_suspendPropsChanged)
            return;
         PropsChanged?.Invoke(this, EventArgs.Empty);
      }
      /// <summary>
      /// Applies the controls to each stored component in turn. A blank control (null check state,
      /// index -1 or null value) skips its setter, so values that differed between components are
      /// kept.
      /// </summary>
      public void Save()
      {
         foreach(var component in _editedItems)
         {
            if(_cbHasDuct.IsChecked != null)
               SetHasDuct(component, _cbHasDuct.IsChecked == true);
            if(_cbHasHole.IsChecked != null)
               SetHasHole(component, _cbHasHole.IsChecked == true);
            // Duct and hole values are read even when their check box is off and their group is
            // collapsed.
            _tbDuctLength.ReadValue(RibLengthQuantity.IdValue, false, length => SetDuctLength(component, length.Value));
            _tbDuctDiameter.ReadValue(DuctDiameterQuantity.IdValue, false, diameter => SetDuctDiameter(component, diameter.Value));
            if(_cbStretching.SelectedIndex >= 0)
               SetDuctStretching(component, _cbStretching.SelectedIndex);
            // The text typed in each count box is parsed into SelectedValue before the check, and
            // this parsing repeats for every component in the loop.
            _tb90Turns.ReadSelectedValueFromText();
            // A blank or invalid count is skipped rather than written.
            if(_tb90Turns.SelectedValue != null && _tb90Turns.SelectedValueIsValid())
               SetDuct90Turns(component, (int)_tb90Turns.SelectedValue.Value);
            _tb45Turns.ReadSelectedValueFromText();
            if(_tb45Turns.SelectedValue != null && _tb45Turns.SelectedValueIsValid())
               SetDuct45Turns(component, (int)_tb45Turns.SelectedValue.Value);
            _tb45Taps.ReadSelectedValueFromText();
            if(_tb45Taps.SelectedValue != null && _tb45Taps.SelectedValueIsValid())
               SetDuct45Taps(component, (int)_tb45Taps.SelectedValue.Value);
            _tb60Tees.ReadSelectedValueFromText();
            if(_tb60Tees.SelectedValue != null && _tb60Tees.SelectedValueIsValid())
               SetDuct60Tees(component, (int)_tb60Tees.SelectedValue.Value);
            _tbHoleLength.ReadValue(RibLengthQuantity.IdValue, false, length => SetHoleLength(component, length.Value));
            _tbHoleDiameter.ReadValue(DuctDiameterQuantity.IdValue, false, diameter => SetHoleDiameter(component, diameter.Value));

            // Runs after all the setters, so each component is persisted once with its full set of
            // changes.
            AirComponentProps.SaveProperties(component);
         }
      }
      /// <summary>
      /// Only an explicit true shows the duct group; false and the mixed null state both collapse
      /// it. Every call also notifies PropsChanged.
      /// </summary>
      void OnHasDuctChanged(object sender, EventArgs e)
      {
         if(_cbHasDuct.IsChecked == true)
            _gDuct.Visibility = System.Windows.Visibility.Visible;
         else
            _gDuct.Visibility = System.Windows.Visibility.Collapsed;
         OnPropsChanged(sender, e);
      }
      /// <summary>
      /// Same visibility rule as the duct group, applied to the hole group.
      /// </summary>
      void OnHasHoleChanged(object sender, EventArgs e)
      {
         if(_cbHasHole.IsChecked == true)
            _gHole.Visibility = System.Windows.Visibility.Visible;
         else
            _gHole.Visibility = System.Windows.Visibility.Collapsed;
         OnPropsChanged(sender, e);
      }
      /// <summary>
      /// Shared by both check box handlers so that every control change goes through the
      /// suppression check.
      /// </summary>
      void OnPropsChanged(object sender, EventArgs e)
      {
         RaisePropsChanged();
      }
   }
   /// <summary>
   /// Supplies the captions for this editor. Each public id below is listed by TextIds and resolved
   /// by Text.
   /// </summary>
   class CyrerixDuctPropsText : IUITextModule
   {
      public static readonly Guid HasDuctId = new Guid("{F12E68C2-4360-4CD4-95B6-7D81119A6E3A}");
      public static readonly Guid HasHoleId = new Guid("{DE3B1A87-2F89-4459-84B6-1A41B3F954F3}");
      public static readonly Guid StretchingId = new Guid("{B7C7537E-960F-4977-B685-C571B99EA2C7}");
      public static readonly Guid StrongId = new Guid("{2FA6BC9B-F328-4E4F-9768-DEA04CAAB25C}");
      public static readonly Guid WeakId = new Guid("{56E68BC4-36E3-4A10-A80E-9F9A98C6EA19}");
      public static readonly Guid DuctResistanceId = new Guid("{E4D5BE1E-DDD8-4254-831A-331C71D3A178}");

      /// <summary>
      /// Yields the six ids in a fixed order. An id added above must also be yielded here and
      /// handled in Text.
      /// </summary>
      public IEnumerable<Guid> TextIds
      {
         get
         {
            yield return HasDuctId;
            yield return HasHoleId;
            yield return StretchingId;
            yield return StrongId;
            yield return WeakId;
            yield return DuctResistanceId;
         }
      }
      /// <summary>
      /// Returns the English string only for the English language id; every other language id gets
      /// the Russian string, and an id not listed here falls through to a blank result.
      /// </summary>
      public string Text(Guid textId, Guid languageId)
      {
         var isEnglish = (languageId == EnglishUILanguage.IdValue);

         if(textId == HasDuctId)
            return isEnglish ? "Air duct" : "Трубопровод";
         if(textId == HasHoleId)
            return isEnglish ? "Hole" : "Скважина";
         if(textId == StretchingId)
            return isEnglish ? "Stretching:" : "Натяжение:";
         if(textId == StrongId)
            return isEnglish ? "Strong" : "Сильное";
         if(textId == WeakId)
            return isEnglish ? "Weak" : "Слабое";
         if(textId == DuctResistanceId)
            return isEnglish ? "Duct resistance" : "Сопротивление трубопровода";
         return "";
      }
   }
}
