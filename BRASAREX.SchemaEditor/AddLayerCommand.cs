using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Команда добавления нового слоя в слои схемы.
	/// </summary>
	/// <remarks>
	/// Реализует одноименный сценарий.
	/// </remarks>
	internal class AddLayerCommand : SceneCommandBase
	{
		/// <summary>
		/// Созданный слой.
		/// </summary>
		public ILayer CreatedLayer { get; private set; }

		/// <summary>
		/// Созданный уровень слоя.
		/// </summary>
		public ILayerLevel CreatedLayerLevel { get; private set; }

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish 
			? "Adding a new layer"
			: "Добавление нового слоя";

		/// <inheritdoc />
		protected override bool ExecuteInternal()
		{
			// A fresh layer instance comes from the container each time, and the layer starts with
			// one level, which becomes current.
			ILayer layer = IoC.Default.Get<ILayer>();
			CreatedLayer = IoC.Scene.AddLayer(layer);
			CreatedLayerLevel = CreatedLayer.AddLevelBelow();
			CreatedLayer.CurrentLevel = CreatedLayerLevel;
			return true;
		}

		/// <inheritdoc />
		protected override void UndoInternal()
		{
			// Removing the layer also discards the level it was given on execute.
			if (CreatedLayer == null)
				return;
			IoC.Scene.RemoveLayer(CreatedLayer);
		}
	}
}
