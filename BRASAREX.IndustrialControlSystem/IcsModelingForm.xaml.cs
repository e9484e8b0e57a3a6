/*
 * Runs the control system modeling for the entered number of iterations and lists the final value
 * for each door and fan. The calculation runs in IcsCalculationForm as a modal dialog. When it
 * finishes, that form's Task holds a value series per item, and only the last value of each series
 * is shown.
 */
namespace BRASAREX.IndustrialControlSystem
{
    using System.Linq;
    using System.Windows;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Форма моделирования САУП: число итераций, запуск расчёта и итоговые углы дверей и обороты вентиляторов.
    /// </summary>
    internal partial class IcsModelingForm
    {
        public IcsModelingForm()
        {
            InitializeComponent();
        }

        private void BtCalculateClick(object sender, RoutedEventArgs e)
        {
            int iterationCount;
            // Non-numeric or negative counts do nothing, while zero is accepted.
            if (!int.TryParse(_tbIterationCount.Text, out iterationCount) || iterationCount < 0) return;

            var form = new IcsCalculationForm(iterationCount) { Owner = this };
            form.ShowDialog();
            // A null Task after the dialog closes leaves the previous results in place.
            if (form.Task == null) return;

            // Последнее значение в списке - итоговое.
            _lbResults.Items.Clear();
            foreach (var door in form.Task.DoorAngles.Where(p => p.Value.Count > 0))
                _lbResults.Items.Add($"{ItemName(door.Key)}: угол {door.Value.Last():0.#}°");
            foreach (var fan in form.Task.VentSpeeds.Where(p => p.Value.Count > 0))
                _lbResults.Items.Add($"{ItemName(fan.Key)}: обороты {fan.Value.Last():0.#}");
        }

        private static string ItemName(System.Guid ribItemId)
        {
            var item = IoC.Scene.RibItems().FirstOrDefault(i => i.Id == ribItemId);
            // Falls back to the id text when the scene has no item with that id.
            return item?.DisplayName ?? ribItemId.ToString();
        }
    }
}
