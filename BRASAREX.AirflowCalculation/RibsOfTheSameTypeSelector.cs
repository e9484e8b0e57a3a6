using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Выделить выработки с тем же типом, что и указанная.
    /// </summary>
    internal class RibsOfTheSameTypeSelector : ISimilarObjectsSelector
    {
        /// <summary>
        /// Имя модификатора.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Airways of the same type";
                }
                else
                {
                    return "Выработки одинакового типа";
                }
            }
        }

        /// <summary>
        /// Приоритет модификатора.
        /// </summary>
        public double Priority => 2.5;

        /// <summary>
        /// Проверка применимости модификатора для данного объекта.
        /// </summary>
        /// <param name="visualObject">Объект для изменения.</param>
        /// <returns>Возвращает true, если модификатор можно применить, иначе false.</returns>
        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRib;
        }

        /// <summary>
        /// Добавить все объекты, похожие на указанный.
        /// </summary>
        /// <param name="visualObject">Объект, схожие с которым необходимо выделить.</param>
        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            // Cast with as, not a direct cast, so a non-airway object passed without an
            // IsApplicable check ends the method quietly instead of throwing.
            var selectedRib = visualObject as IRib;

            if (selectedRib == null)
            {
                return;
            }

            // The type id is read once here, and every airway in the scene is compared with it,
            // including the selected airway itself, so it stays selected.
            var selectedRibTypeId = RibProperties.RibTypeId(selectedRib);
            // ToArray fixes the list before the postponed action runs, so the query is not
            // evaluated again later against a changed scene.
            var ribsOfTheSameType = IoC.Scene.Ribs()
                .Where(r => RibProperties.RibTypeId(r) == selectedRibTypeId).ToArray();

            // Selection-changed notifications are held back while the clearing and adding run, so
            // listeners see one change instead of an empty selection first.
            IoC.Scene.PostponeSelectedObjectChanged(() =>
            {
                string selectSimilarName;
                if (IoC.LanguageIsEnglish)
                {
                    selectSimilarName = "Selecting airways of the same type";
                }
                else
                {
                    selectSimilarName = "Выделение выработок одного типа";
                }

                // Clearing comes before adding inside one container, so a single undo step
                // restores the previous selection.
                new ContainerCommand(
                    selectSimilarName,
                    new ClearSelectionCommand(),
                    new AddSelectedObjectsCommand(ribsOfTheSameType))
                .Execute()
                .Register();
            });
        }
    }
}
