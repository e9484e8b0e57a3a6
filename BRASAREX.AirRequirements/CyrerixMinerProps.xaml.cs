/*
 * Provides the properties panel for a continuous miner when the Cyrerix method is the active air
 * method. The visual-object IsApplicable first checks the method's list of suppressed sections. It
 * then wraps a rib item in a RibItemComponent and passes it to the component overload, which
 * requires both the miner type and the Cyrerix method. Either public Initialize fills the shared
 * _editedItems list, and the private Initialize binds a new CyrerixMinerPropsVM built from that
 * list. Save reads the nine text boxes into their values and returns null, and the two click
 * handlers fill the dust content and cross-area boxes from dictionaries.
 */
namespace BRASAREX.AirRequirements
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Windows;
   using System.Windows.Controls;
   using BRASAREX.WelmeRen.Common;

   /// <summary>
   /// Контрол свойств горного комбайна для методики расчета
   /// </summary>
   internal partial class CyrerixMinerProps : IAirComponentPropsSection
   {
      /// <summary>
      /// Идентификатор класса
      /// </summary>
      public static readonly Guid IdValue = 
                                  new Guid("7c3f56bf-3648-4d78-a2f9-1e14d13bcf35");

      /// <summary>
      /// Идентификатор объекта допустимых концентраций пыли
      /// </summary>
      public static readonly Guid DustContentDictionaryId =
                                  new Guid("07a4d239-3b16-4e67-9583-339f48661f01");

      /// <summary>
      /// Идентификатор объекта площади поперечного сечения
      /// </summary>
      public static readonly Guid CrossAreaDictionaryId = 
                                  new Guid("0d8a5364-7ed9-4964-bb51-3b1845edecee");

      /// <summary>
      /// Items being edited. Each public Initialize clears and refills this list before it goes to
      /// the view model, so a new call replaces the previous items instead of adding to them.
      /// </summary>
      private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

      /// <summary>
      /// Конструктор
      /// </summary>
      public CyrerixMinerProps()
      {
         InitializeComponent();
      }

      #region IAirComponentPropsSection Members

      /// <summary>
      /// Идентификатор
      /// </summary>
      public Guid Id
      {
         get { return IdValue; }
      }

      public double OrderIndex
      {
         get { return -1; }
      }

      /// <summary>
      /// Отображаемое имя
      /// </summary>
      public string DisplayName
      {
         get { return IoC.LanguageIsEnglish ? "Continuous Miner" : "Горный комбайн"; }
      }

      /// <summary>
      /// Идентификатор вкладки
      /// </summary>
      public Guid TabId
      {
         // A new Guid is built on each read, but it always has the same value, and Guid compares
         // by value, so comparisons against TabId still match.
         get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
      }

      public string TabDisplayName
      {
         // The tab title comes from the shared common text module, not from this section's own
         // CyrerixMinerPropsText.
         get { return IoC.Language.Text(CommonUITextModule.CommonId); }
      }

      public double TabOrderIndex
      {
         get { return 1.0; }
      }

      /// <summary>
      /// Пользовательский интерфейс
      /// </summary>
      public FrameworkElement UI
      {
         get { return this; }
      }

      /// <summary>
      /// Возвращает признак возможности работы со свойствами объекта на визуальной сцене
      /// </summary>
      public bool IsApplicable(IVisualObject visualObject)
      {
         // Пользователь может отменить предложенную привязку свойств
         var method = AirService.Default.Method();
         // This check runs before the type check, so a section the user has suppressed is hidden
         // even for a miner.
         if (method.SupressedPropsSectionIds.Contains(Id))
            return false;

         // Objects that are not rib items are rejected here without calling the component
         // overload.
         return visualObject is IRibItem item && IsApplicable(new RibItemComponent(item));
      }

      public bool IsApplicable(IAirComponent component)
      {
         if (component == null)
            throw new ArgumentNullException(nameof(component));

         // Both conditions must hold: a miner under any other method gives false, and so does a
         // non-miner under Cyrerix.
         return component.TypeId == Miner.IdValue &&
            AirService.Default.MethodId == CyrerixMethod.IdValue;
      }

      /// <summary>
      /// Выбранные для редактирования объекты
      /// </summary>
      public IEnumerable<RibItemComponent> SelectedComponents
      {
         get
         {
            // The filter uses the visual-object overload, so suppression also applies here, and a
            // suppressed section yields an empty sequence.
            var items = 
               IoC.Scene.SelectedObjects.Where<IVisualObject>(IsApplicable).OfType<IRibItem>();
            // The Select is lazy, so each enumeration wraps the rib items in new RibItemComponent
            // instances.
            return items.Select(i => new RibItemComponent(i));
         }
      }

      /// <summary>
      /// Регистрирует обработчики событий объекта
      /// </summary>
      public void RegisterEventHandlers()
      {
      }

      /// <summary>
      /// Инициализирует пользовательский интерфейс
      /// для данного объекта из раздела
      /// </summary>
      public void Initialize(IVisualObject visualObject)
      {
         if (visualObject == null)
            throw new ArgumentNullException(nameof(visualObject));

         // The argument is only null-checked. The edited items come from the current scene
         // selection, not from visualObject itself.
         _editedItems.Clear();
         _editedItems.AddRange(SelectedComponents);

         Initialize();
      }

      public void Initialize(IAirComponent component, Window ownerWindow)
      {
         if (component == null)
            throw new ArgumentNullException(nameof(component));

         _editedItems.Clear();
         _editedItems.Add(component);

         Initialize();
      }

      private void Initialize()
      {
         // With no items, the method returns early and the previous DataContext stays bound.
         if (!_editedItems.Any())
            return;

         DataContext = new CyrerixMinerPropsVM(_editedItems);
      }

      public ISceneCommand Save()
      {
         // Each box converts its typed text into its selected value. Without these calls, text
         // still being edited when the user saves would not reach the view model.
         _tbRelativeCH4Content.ReadSelectedValueFromText();
         _tbInitialCH4C.ReadSelectedValueFromText();
         _tbInputTemperature.ReadSelectedValueFromText();
         _tbDepth.ReadSelectedValueFromText();
         _tbDustCollectorCount.ReadSelectedValueFromText();
         _tbDustContent.ReadSelectedValueFromText();
         _tbMinerHeight.ReadSelectedValueFromText();
         _tbLongwallWidth.ReadSelectedValueFromText();
         _tbCrossArea.ReadSelectedValueFromText();

         return null;
      }

      public bool PanelIsVisible { get; set; }

      public bool IsResizable
      {
         get { return false; }
      }

      #endregion

      /// <summary>
      /// Выбор допустимой концентрации пыли из справочника
      /// </summary>
      private void DustContentClick(object sender, EventArgs e)
      {
         // DoubleValue returns a nullable value, and it has no value when the user picks nothing.
         // The module's license key and a dust-quantity formatter are passed with the dictionary
         // id.
         var value = ElementDictionaryForm.DoubleValue(
            IoC.LanguageIsEnglish ? "Max Dust Content" : "Допустимые концентрации пыли",
            DustContentDictionaryId,
            ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue),
            new QuantityDictionaryElementFormatter(DustContentQuantity.IdValue));
         // The box is configured only when a value was picked, so cancelling leaves the current
         // entry as it was.
         if (value.HasValue)
            UIControlHelpers.Configure(_tbDustContent, DustContentQuantity.IdValue, value);
      }

      /// <summary>
      /// Выбор площади поперечного сечения из справочника
      /// </summary>
      private void CrossAreaClick(object sender, EventArgs e)
      {
         // This follows the same pattern as the dust dialog, but it uses the cross-area dictionary
         // and the rib cross-area quantity for both formatting and configuration.
         var value = ElementDictionaryForm.DoubleValue(
            IoC.LanguageIsEnglish ? "Cross-Section Area" : "Площади поперечного сечения",
            CrossAreaDictionaryId,
            ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue),
            new QuantityDictionaryElementFormatter(RibCrossAreaQuantity.IdValue));
         if (value.HasValue)
            UIControlHelpers.Configure(_tbCrossArea, RibCrossAreaQuantity.IdValue, value);
      }
   }
}
