/*
 * Makes the layer at a given zero-based position in the layer panel the current one. Each instance
 * is bound to one position, fixed at construction. Its id is computed from that position and
 * IdValue. Positions 0 to 8 get default shortcuts of L followed by a digit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Задание текущим слоя с заданным порядковым номером
    /// </summary>
    internal class SetCurrentLayerShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("30aee207-2ae9-404a-8424-c5c8d83a0634");

        /// <summary>
        /// Negative indexes are rejected here. An index beyond the panel's layer count is accepted
        /// and only checked when the command runs.
        /// </summary>
        public SetCurrentLayerShellCommand(int layerOrderIndex)
        {
            if (layerOrderIndex < 0)
            {
                throw new ArgumentOutOfRangeException("layerOrderIndex");
            }

            LayerOrderIndex = layerOrderIndex;
        }

        public int LayerOrderIndex { get; private set; }

        /// <summary>
        /// The id is derived from LayerOrderIndex by Conversions.GuidFromInt rather than being
        /// IdValue itself, and the shortcut below uses this computed value.
        /// </summary>
        public override Guid Id => Conversions.GuidFromInt(LayerOrderIndex, IdValue);

        /// <summary>
        /// Users see a one-based number, so index 0 is shown as layer No. 1.
        /// </summary>
        public override string DisplayName =>
            string.Format(IoC.LanguageIsEnglish ? "Set layer No. {0} as the current one" : "Задание {0} слоя текущим", LayerOrderIndex + 1);

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(object args)
        {
            // An index at or beyond the current layer count does nothing and skips base Execute.
            if (LayerOrderIndex >= LayerPanelVM.Default.Layers.Count)
            {
                return;
            }

            // ElementAt picks the layer by its position in the panel's Layers collection.
            var layerVM = LayerPanelVM.Default.Layers.ElementAt(LayerOrderIndex);
            LayerPanelVM.Default.SelectLayer(layerVM);

            base.Execute(args);
        }

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            var result = new List<KeyboardShortcut>();
            var shortcut = new KeyboardShortcut
            {
                ShellCommandId = Id,
                FirstKey = Key.L
            };
            // Each index maps to the digit one higher, so index 2 gives L then 3. Indexes 9 and
            // above match no case and return an empty list.
            switch        (LayerOrderIndex)
            {
                case      0:
                    shortcut.SecondKey = Key.D1;
                    result.Add(shortcut);
                    break;
                case      1:
                    shortcut.SecondKey = Key.D2;
                    result.Add(shortcut);
                    break;
                case      2:
                    shortcut.SecondKey = Key.D3;
                    result.Add(shortcut);
                    break;
                case      3:
                    shortcut.SecondKey = Key.D4;
                    result.Add(shortcut);
                    break;
                case      4:
                    shortcut.SecondKey = Key.D5;
                    result.Add(shortcut);
                    break;
                case      5:
                    shortcut.SecondKey = Key.D6;
                    result.Add(shortcut);
                    break;
                case      6:
                    shortcut.SecondKey = Key.D7;
                    result.Add(shortcut);
                    break;
                case      7:
                    shortcut.SecondKey = Key.D8;
                    result.Add(shortcut);
                    break;
                case      8:
                    shortcut.SecondKey = Key.D9;
                    result.Add(shortcut);
                    break;
            }

            return result;
        }

        public override bool CanBeAutoRepeated => false;
    }
}
