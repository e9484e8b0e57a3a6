/*
 * Defines a fan input data display mode that fills airways with the colors of their airway types,
 * as a non-indicator mode under ribs. It also supplies a default two-key shortcut, D then T, that
 * targets this mode's id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;
using System.Windows.Input;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayRibTypeColorMode : FanInputDataCategoryDisplayMode
    {
        public override Guid Id
        {
            get { return ModeId; }
        }

        public override string DisplayName
        {
            get
            {
                // Every language other than English gets the Russian text.
                if (!IoC.LanguageIsEnglish)
                    return "Цвет типа выработки внутри";
                else
                    return "Airway type's color inside";
            }
        }

        public override string Description
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Внутренняя закраска выработок в цвета, ассоциированные с типами выработок.";
                else
                    return "Paints airways in the colors of their airway types.";
            }
        }

        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            // False marks this as a coloring mode, not an indicator.
            get { return false; }
        }

        /// <summary>
        /// An iterator that yields a single shortcut. ShellCommandId is set to ModeId, which ties
        /// the key pair to this mode.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = ModeId,
                FirstKey = Key.D,
                SecondKey = Key.T,
            };
        }

        #region Constants

		public static readonly Guid ModeId = new Guid("c4ba9c5f-a620-478e-84f8-d4ef2f862000");
        /// <summary>
        /// The same exclusive token value as DisplayPowerInputPerLColorMode and
        /// DisplayVentCostPerLColorMode, so these three coloring modes share it. Changing it here
        /// separates this mode from them.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");

        #endregion
    }
}
