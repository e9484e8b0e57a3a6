using System.Collections.ObjectModel;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Модель представления панели слоёв: слои схемы в её порядке (верхний первым).
	/// </summary>
	class LayerPanelVM : ViewModelBase
	{
		static LayerPanelVM _default;

		readonly ObservableCollection<LayerVM> _layers = new ObservableCollection<LayerVM>();

		public static LayerPanelVM Default => _default ?? (_default = new LayerPanelVM());

		LayerPanelVM()
		{
			IoC.Scene.LayerListChanged += (o, e) => Refresh();
			Refresh();
		}

		/// <summary>
		/// Слои схемы.
		/// </summary>
		public ReadOnlyObservableCollection<LayerVM> Layers => new ReadOnlyObservableCollection<LayerVM>(_layers);

		/// <summary>
		/// Делает слой текущим.
		/// </summary>
		public void SelectLayer(LayerVM layerVM)
		{
			IoC.Scene.CurrentLayer = layerVM.Layer;
			Refresh();
		}

		/// <summary>
		/// Перестраивает список слоёв по схеме.
		/// </summary>
		internal void Refresh()
		{
			_layers.Clear();
			foreach (var layer in IoC.Scene.Layers.ToList())
				_layers.Add(new LayerVM(layer));
		}
	}
}
