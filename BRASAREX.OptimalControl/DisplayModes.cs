using System;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;
using BRASAREX.AirflowProperties;

namespace BRASAREX.OptimalControl
{
    #region Base classes

    /// <summary>
    /// The base class for all optimal control-related display modes.
    /// </summary>
    internal abstract class OptimalControlCategoryDisplayMode : VentilationGroupDisplayMode
    {
        /// <summary>
        /// All subclasses return this same GUID, which groups them under one category in the scene.
        /// </summary>
        public override Guid CategoryId
        {
            get { return new Guid("2fc6baae-8d0b-4e5f-9b3b-1a3a93f9f0fb"); }
        }

        public override string CategoryName
        {
            get { return !IoC.LanguageIsEnglish ? "Оптимальное управление" : "Optimal Control"; }
        }

        /// <summary>
        /// The index sets where the category sits among the other display mode categories.
        /// </summary>
        public override double CategoryIndex
        {
            get { return 8; }
        }

        public override ImageSource LargeCategoryIcon
        {
            // The pack URI points at the OptimalControl assembly, so renaming that assembly or
            // moving the image breaks the icon.
            get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/optimal_control_32.xaml"); }
        }

        public override ImageSource SmallCategoryIcon
        {
            get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/optimal_control_16.xaml"); }
        }
    }

    #endregion

    /// <summary>
    /// The display mode used when we have to highlight objects that participate in optimal control.
    /// </summary>
    internal class DisplayObjectsUsedForControlMode : OptimalControlCategoryDisplayMode
    {
        /// <summary>
        /// Gets the unique identifier of the display mode.
        /// </summary>
        public static readonly Guid ModeId = new Guid("9e5e0170-5014-47aa-91c3-e05cbd0b5515");
        /// <summary>
        /// This GUID is what ControlledObjectsTemplate checks before it draws the green highlight.
        /// </summary>
        public override Guid Id
        {
            get { return ModeId; }
        }

        /// <summary>
        /// Gets the name of the display mode.
        /// </summary>
        public override string DisplayName
        {
            // Any non-English language falls back to the Russian text.
            get { return !IoC.LanguageIsEnglish ? "Участие в управлении" : "Participation"; }
        }

        /// <summary>
        /// Gets the description of the display mode.
        /// </summary>
        public override string Description
        {
            get { return !IoC.LanguageIsEnglish ? "Подсветка зеленой аурой тех объектов, чьи параметры будут участвовать в оптимальном управлении." : "Highlights those objects that participate in optimal control."; }
        }

        /// <summary>
        /// Gets the name of the subcategory for the display mode.
        /// </summary>
        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibItemsId); }
        }

        /// <summary>
        /// Each mode declares its own exclusive token, and the shell uses that token to decide
        /// which modes exclude each other.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("778e9cb1-94e8-4022-9dda-4b688ad4915f");

        /// <summary>
        /// Gets the token ID.
        /// </summary>
        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        /// <summary>
        /// Gets a value indicating whether the display mode is for item indicator.
        /// </summary>
        public override bool IsForIndicator
        {
            // False marks this as a highlight mode, not one that drives indicators.
            get { return false; }
        }
    }

    /// <summary>
    /// The display mode used when we have to highlight opened bulkheads.
    /// </summary>
    internal class DisplayOpenedBulkheadsMode : OptimalControlCategoryDisplayMode
    {
        /// <summary>
        /// Gets the unique identifier of the display mode.
        /// </summary>
        public static readonly Guid ModeId = new Guid("b673b764-b843-454b-a437-be44ca313a75");
        /// <summary>
        /// OpenedBulkheadsTemplate looks for this GUID before drawing blue highlights.
        /// </summary>
        public override Guid Id
        {
            get { return ModeId; }
        }

        /// <summary>
        /// Gets the name of the display mode.
        /// </summary>
        public override string DisplayName
        {
            get { return !IoC.LanguageIsEnglish ? "Открытые перемычки" : "Opened bulkheads"; }
        }

        /// <summary>
        /// Gets the description of the display mode.
        /// </summary>
        public override string Description
        {
            // The template treats resistance below OpenedBulkheadsTemplate.MinNonZeroR (0.01) as
            // zero, so near-zero bulkheads are highlighted as well.
            get { return !IoC.LanguageIsEnglish ? "Подсветка синей аурой тех перемычек, которые имеют нулевое аэродинамическое сопротивление." : "Highlights bulkheads with zero aerodynamic resistance."; }
        }

        /// <summary>
        /// Gets the name of the subcategory for the display mode.
        /// </summary>
        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibItemsId); }
        }

        public static readonly Guid ModeExclusiveTokenId = new Guid("437dcc70-d07b-4f59-b2c5-c526b276d31f");

        /// <summary>
        /// Gets the token ID.
        /// </summary>
        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        /// <summary>
        /// Gets a value indicating whether the display mode is for item indicator.
        /// </summary>
        public override bool IsForIndicator
        {
            get { return false; }
        }
    }

    /// <summary>
    /// The display mode used when we have to display min permissible quantities for bulkheads.
    /// </summary>
    internal class DisplayBulkheadMinQsMode : OptimalControlCategoryDisplayMode
    {
        /// <summary>
        /// The handler is attached in the constructor, so every instance of the mode enables
        /// BulkheadModeId when it is activated.
        /// </summary>
        public DisplayBulkheadMinQsMode()
        {
            // Enable indicator display when this mode is activated
            OnActivation += (o, e) => IoC.Scene.EnableDisplayMode(BulkheadModeId);
        }

        /// <summary>
        /// Gets the unique identifier of the display mode.
        /// </summary>
        public static readonly Guid ModeId = new Guid("d4701e97-bfc3-4334-8486-8a92fbe63105");
        /// <summary>
        /// BulkheadMinQIndicator.IsDisplayed checks this GUID to show Qmin on every controlled
        /// bulkhead.
        /// </summary>
        public override Guid Id
        {
            get { return ModeId; }
        }

        /// <summary>
        /// Gets the name of the display mode.
        /// </summary>
        public override string DisplayName
        {
            get { return !IoC.LanguageIsEnglish ? "Минимальные расходы на перемычках" : "Min quantities for bulkheads"; }
        }

        /// <summary>
        /// Gets the description of the display mode.
        /// </summary>
        public override string Description
        {
            get { return !IoC.LanguageIsEnglish ? "Отображение минимально допустимых расходов на перемычках, которые учитываются в оптимальном управлении." : "Displays minimum air quantities for bulkheads that participate in optimal control."; }
        }

        /// <summary>
        /// Gets the name of the subcategory for the display mode.
        /// </summary>
        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId); }
        }

        /// <summary>
        /// ModeExclusiveTokenId is declared further down in the class; static fields are
        /// initialised before any instance exists, so this getter never sees an empty GUID.
        /// </summary>
        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        /// <summary>
        /// Gets a value indicating whether the display mode is for item indicator.
        /// </summary>
        public override bool IsForIndicator
        {
            // True places this mode among the indicator modes, matching its RibItemIndicatorsId
            // subcategory.
            get { return true; }
        }

        public static readonly Guid ModeExclusiveTokenId = new Guid("97f861a2-cea6-4d1f-b5c3-ad603a107d0b");
        /// <summary>
        /// This is the ID of a separate display mode, and activating this mode also switches it on.
        /// </summary>
        public static readonly Guid BulkheadModeId = new Guid("db656f0b-153b-4bda-b5d3-43d8640f3a69");

    }

    /// <summary>
    /// The display mode used when we have to display maximum fan pressures.
    /// </summary>
    internal class DisplayFanMaxPressureMode : OptimalControlCategoryDisplayMode
    {
        /// <summary>
        /// Gets the unique identifier of the display mode.
        /// </summary>
        public static readonly Guid ModeId = new Guid("32b02761-9e51-4afd-b0b6-55d4fd91774a");
        /// <summary>
        /// FanMaxPressureIndicator.IsDisplayed checks this GUID to show Hmax on every fan.
        /// </summary>
        public override Guid Id
        {
            get { return ModeId; }
        }

        /// <summary>
        /// Gets the name of the display mode.
        /// </summary>
        public override string DisplayName
        {
            get { return !IoC.LanguageIsEnglish ? "Максимальные напоры вентиляторов" : "Max fan pressures"; }
        }

        /// <summary>
        /// Gets the description of the display mode.
        /// </summary>
        public override string Description
        {
            get { return !IoC.LanguageIsEnglish ? "Отображение максимальных допустимых напоров вентиляторов, которые участвуют в оптимальном управлении." : "Displays the maximum pressures of the fans that participate in optimal control."; }
        }

        /// <summary>
        /// Gets the name of the subcategory for the display mode.
        /// </summary>
        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId); }
        }

        public static readonly Guid ModeExclusiveTokenId = new Guid("f4292767-901f-441e-8dae-38dd9e44344c");
        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        /// <summary>
        /// Gets a value indicating whether the display mode is for item indicator.
        /// </summary>
        public override bool IsForIndicator
        {
            // Shares the indicator subcategory with the bulkhead Qmin mode.
            get { return true; }
        }
    }
}
