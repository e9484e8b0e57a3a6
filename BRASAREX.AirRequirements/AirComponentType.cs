/*
 * Defines two fixed air component types, a blind seal and the fallback for unrecognised types,
 * plus the abstract base every air component derives from. The two types return constant ids, a
 * localized name, a packaged icon, a calculation order and a calculation method. The base class
 * adds no logic; it only makes each IAirComponent member abstract.
 */
using System;
using System.Windows.Media;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    #region Types

    /// <summary>
    /// Глухая перемычка
    /// </summary>
    internal class Seal : IAirComponentType
    {
        /// <summary>
        /// Fixed identifier that stored components use to refer to this type, so it must not
        /// change.
        /// </summary>
        public static readonly Guid IdValue = new Guid("9D674D9F-3284-4F03-9ABD-BC48A3CDD988");

        public Guid Id => IdValue;
        /// <summary>
        /// The name is picked on every read, so it follows the language setting at the moment it is
        /// asked for.
        /// </summary>
        public string Name => IoC.LanguageIsEnglish ? "Seal" : "Глухая перемычка";
        public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/seal.png", UriKind.RelativeOrAbsolute);
        /// <summary>
        /// Lower indices come first in calculation order: the unknown type at 0 precedes this seal
        /// at 4.
        /// </summary>
        public double CalculationOrderIndex => 4;
        /// <summary>
        /// Both types in this file share the summation method.
        /// </summary>
        public AirCalculations CalculationMethod => AirCalculations.Summation;
    }

    #endregion

    /// <summary>
    /// Тип компонента "неизвестный", возвращается для неизвестных типов компонентов
    /// </summary>
    internal class UnknownComponentType : IAirComponentType
    {
        public static readonly Guid IdValue = new Guid("09FAC35C-B479-4cb1-A53B-7D4056BC9908");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Unknown component" : "Неизвестный компонент";
        public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/green.png", UriKind.RelativeOrAbsolute);
        public double CalculationOrderIndex => 0;   // Всегда в самом верху
        public AirCalculations CalculationMethod => AirCalculations.Summation;

    }

    /// <summary>
    /// Gives no default behaviour; each derived component must supply identity, type, placement,
    /// display, custom fields and parent section itself.
    /// </summary>
    public abstract class ComponentBase : IAirComponent
    {

        public abstract Guid Id { get; set; }
        public abstract Guid TypeId { get; }
        public abstract bool PlacedOnSchema { get; }
        public abstract string DisplayName { get; }
        public abstract ImageSource IconSource { get; }
        public abstract FieldCollection CustomFields { get; set; }
        public abstract MineSection ParentSection { get; }

    }

}
