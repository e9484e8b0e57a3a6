/*
 * View model of a two-stage import form. When the provider has its own settings UI, the form opens
 * on that extra stage and Next moves to the main stage; otherwise it opens on the main stage. On
 * the main stage the user edits per-layer minimum elevations, the screen scale factor and a length
 * unit, and Next runs Import. Import writes these choices back to the options and the layers,
 * builds an ImportSchemaTask, raises SchemaImportStarted and then hands the provider to the task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Модель формы импорта: настройки источника (если есть), затем слои схемы по высотным отметкам,
    /// экранный масштаб и единица длины; импорт выполняет ImportSchemaTask.
    /// </summary>
    internal class ImportFormVM : NotifyObject
    {
        private readonly ICadSchemaProvider _provider;
        private ImportFormStages _stage;
        private double _scaleFactor;
        private UnitOfLengthVM _unitOfLength;

        public ImportFormVM(ICadSchemaProvider provider)
        {
            _provider = provider ?? throw new ArgumentNullException(nameof(provider));
            _stage = provider.SettingsUI != null ? ImportFormStages.ExtraSettings : ImportFormStages.MainSettings;
            _scaleFactor = CadOptions.Default.ScaleFactor;
            UnitsOfLength = IoC.QuantityService.Units
                .Where(u => u.QuantityId == RibLengthQuantity.IdValue)
                .Select(u => new UnitOfLengthVM(u))
                .ToList();
            // The unit saved in the options is preselected. If it is not among the length units,
            // the first one is used; with no length units at all the selection is null and Import
            // leaves the task's unit unset.
            _unitOfLength = UnitsOfLength.FirstOrDefault(u => u.Id == CadOptions.Default.UnitOfLengthId) ?? UnitsOfLength.FirstOrDefault();
            // Each scene layer is wrapped together with a copy of its minimum elevation, and edits
            // stay in the wrappers until Import applies them.
            Layers = IoC.Scene.Layers.Select(l => new LayerVM(l)).ToList();
            // "Далее" на последнем этапе запускает импорт.
            NextCommand = new RelayCommand(o =>
            {
                if (Stage == ImportFormStages.ExtraSettings)
                    Stage = ImportFormStages.MainSettings;
                else
                    Import();
            });
            // Back is offered only on the main stage, and only when the provider has extra
            // settings to return to.
            BackCommand = new RelayCommand(o => Stage == ImportFormStages.MainSettings && _provider.SettingsUI != null, o => Stage = ImportFormStages.ExtraSettings);
        }

        public event EventHandler SchemaImportStarted;

        public string OperationName => _provider.OperationName;
        public FrameworkElement SettingsUI => _provider.SettingsUI;

        public ImportFormStages Stage
        {
            get => _stage;
            set => SetProperty(ref _stage, value);
        }

        public IList<LayerVM> Layers { get; }
        public IList<UnitOfLengthVM> UnitsOfLength { get; }

        public UnitOfLengthVM UnitOfLength
        {
            get => _unitOfLength;
            set => SetProperty(ref _unitOfLength, value);
        }

        public double ScaleFactor
        {
            get => _scaleFactor;
            set => SetProperty(ref _scaleFactor, value);
        }

        public ICommand NextCommand { get; }
        public ICommand BackCommand { get; }

        private void Import()
        {
            // The scale factor is saved in the options first, and the task then reads it back from
            // there.
            CadOptions.Default.ScaleFactor = ScaleFactor;
            var task = new ImportSchemaTask { ScaleFactor = CadOptions.Default.ScaleFactor, LayerSelector = new LayerSelector() };
            if (UnitOfLength != null)
            {
                CadOptions.Default.UnitOfLengthId = UnitOfLength.Id;
                task.UnitOfLength = UnitOfLength.Unit;
            }

            // Each layer's edited minimum elevation is applied to the layer itself and also
            // registered with the task's layer selector under the layer id.
            foreach (var layer in Layers)
            {
                layer.Layer.SetMinElevation(layer.MinElevation);
                task.LayerSelector.SetLayerMinElevation(layer.Layer.Id, layer.MinElevation);
            }

            // Listeners are notified before the provider is handed to the task.
            SchemaImportStarted?.Invoke(this, EventArgs.Empty);
            task.Import(_provider);
        }

        /// <summary>
        /// Слой схемы и его минимальная высотная отметка.
        /// </summary>
        internal class LayerVM : NotifyObject
        {
            private double _minElevation;

            public LayerVM(ILayer layer)
            {
                Layer = layer;
                _minElevation = layer.MinElevation();
            }

            public ILayer Layer { get; }
            public string Name => Layer.DisplayName;

            public double MinElevation
            {
                get => _minElevation;
                set => SetProperty(ref _minElevation, value);
            }
        }
    }
}
