/*
 * Supplies labels and a view model for editing the output pressure of a set of water reducers and
 * showing their computed pressure drop and resistance. Each value is read from every reducer
 * through ForAllReducers, shown only when all the reducers agree, and converted to display units
 * through IoC. The pressure setter converts the value back to internal units, writes it to every
 * reducer and re-renders each one. The constructor copies the list and raises change notifications
 * for all three values.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.PipeCalculation {
  public class WaterReducerPropsText : IUITextModule {
    public static readonly Guid OutputPressureId = new Guid("e18b6425-f8b6-4aed-b9f2-04a4f0ad9eb2");
    public static readonly Guid DeltaPressureId = new Guid("57a43404-24e2-4024-8447-5f9812056418");
    public static readonly Guid ResistanceId = new Guid("0b83c53a-0106-4fc0-a4ae-78b57b964481");

    public IEnumerable<Guid> TextIds { get {
        yield return OutputPressureId;
        yield return DeltaPressureId;
        yield return ResistanceId;
    } }

    /// <summary>
    /// Any language other than English gets the Russian text, and an unknown id gives an empty
    /// string.
    /// </summary>
    public string Text(Guid textId, Guid languageId) {
      var isEnglish = languageId == EnglishUILanguage.IdValue;
      if(textId == OutputPressureId) return isEnglish ? "Output pressure:" : "Выходное давление:";
      if(textId == DeltaPressureId) return isEnglish ? "Pressure drop:" : "ΔP:";
      if(textId == ResistanceId) return isEnglish ? "Resistance:" : "Сопротивление:";
      return "";
    }
  }

  /// <summary>
  /// ViewModel свойств редукторов давления.
  /// </summary>
  public class WaterReducerPropsVM : ViewModelBase {
     /// <summary>
     /// Holds the output pressure in display units. Once it has a value, the getter no longer
     /// rereads the reducers.
     /// </summary>
     private double? _outputPressure;
     private readonly List<IRibItem> _waterReducers = new List<IRibItem>();

     public WaterReducerPropsVM(IList<IRibItem> waterReducers) {
      if(waterReducers == null) throw new ArgumentNullException("waterReducers");
      _waterReducers.Clear();
      _waterReducers.AddRange(waterReducers);
      RefreshAll();
    }

    public double? OutputPressure {
      get {
        if(_outputPressure.HasValue) {
          return _outputPressure;
        }
        // Agreement is checked in internal units before conversion, with a tolerance of 0.001. For
        // example, 300.0004 and 300.0 match, so the first reducer's value is shown. If the values
        // differ, the result is null, nothing is cached, and the next read compares again.
        _outputPressure = ForAllReducers<double?>(item => RibItemProperties.WaterReducerOutputPressure(item), (t1, t2) => (Math.Abs(t1.Value - t2.Value) < 0.001));
        _outputPressure = IoC.UnitDisplayValue(PipePressureQuantity.IdValue, _outputPressure, true);
        return _outputPressure;
      }
      set {
        // Stored in display units. Save converts it to internal units before writing.
        _outputPressure = value;
        Save();
        RaisePropertyChanged(nameof(OutputPressure));
      }
    }

    /// <summary>
    /// Not cached, so each read recomputes the drop on every reducer.
    /// </summary>
    public double? CalculatedDeltaPressure { get {
        return IoC.UnitDisplayValue(PipePressureQuantity.IdValue,ForAllReducers<double?>(reducer => RibItemProperties.CalculateWaterReducerDeltaP(reducer),(p1,p2)=>Math.Abs(p1.Value-p2.Value) < 0.001), true);
      }
    }

    public double? CalculatedR { get {
        // Resistance is compared with the tighter tolerance of 0.00001.
        return IoC.UnitDisplayValue(PipeHydraulicRQuantity.IdValue, ForAllReducers<double?>(reducer => RibItemProperties.WaterReducerResistance(reducer), (r1, r2) => Math.Abs(r1.Value - r2.Value) < 0.00001), true);
      }
    }

    public string PressureUnit {
      get { return IoC.UnitStr(PipePressureQuantity.IdValue); }
    }

    public int PressureDigitsAfterComma {
      get { return IoC.DigitsAfterComma(PipePressureQuantity.IdValue); }
    }

    public string RUnit {
      get { return IoC.UnitStr(PipeHydraulicRQuantity.IdValue); }
    }

    public int RDigitsAfterComma {
      get { return IoC.DigitsAfterComma(PipeHydraulicRQuantity.IdValue); }
    }

    /// <summary>
    /// Returns the first reducer's value when every reducer matches it. Otherwise, or when the list
    /// is empty, it returns default(T), which is null for double?.
    /// </summary>
    private T ForAllReducers<T>(Func<IRibItem, T> propertyValue, Func<T, T, bool> equality) {
      if(_waterReducers.Count == 0) return default(T); ;
      var firstValue = propertyValue(_waterReducers[0]);
      var allIs = _waterReducers.All(f => equality(propertyValue(f), firstValue));
      return allIs ? firstValue : default(T);
    }

    private void Save() {
      foreach (var reducer in _waterReducers) {
        // A null pressure writes nothing, but each reducer is still re-rendered.
        if(_outputPressure != null) {
          RibItemProperties.SetWaterReducerOutputPressure(reducer, IoC.UnitInternalValue(PipePressureQuantity.IdValue, _outputPressure, true).Value);
        }
        reducer.Render(false);
      }
    }

    private void RefreshAll() {
      RaisePropertyChanged(nameof(OutputPressure));
      RaisePropertyChanged(nameof(CalculatedDeltaPressure));
      RaisePropertyChanged(nameof(CalculatedR));
    }
  }
}
