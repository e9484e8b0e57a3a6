/*
 * Adds a menu entry under the "AddSchema" parent menu that adds an operating part from a JSON
 * file. Its label follows the English/Russian language switch, and its order index of 1.5 sets its
 * place among sibling entries.
 */
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class AddOperatingPartInPositionsMenuItem : MenuItemBase
    {
        #region Overrides

        public override string Name => "AddOperatingPartInPositions";

        public override string ParentMenuName => "AddSchema";

        /// <summary>
        /// Название элемента меню
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ?
            "Add an operating part from JSON-file" :
            "Добавить оперативную часть из JSON-файла";

        public override double OrderIndex => 1.5;

        /// <summary>
        /// Иконка элемента меню
        /// </summary>
        public override ImageSource Icon =>
            UIHelpers.LoadDrawing(
                "pack://application:,,,/BRASAREX;component/Images/add_operating_part_16.xaml");

        /// <summary>
        /// Действие, выполняемое при использовании команды
        /// </summary>
        public override void Execute()
        {
            // The command receives a null parameter, so it must not need one, and base.Execute
            // runs only after the command returns.
            new AddOperatingPartInPositionsCommand().Execute(null);
            base.Execute();
        }

        #endregion
    }
}
