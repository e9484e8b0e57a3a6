using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Команда добавления нового уровня в слой.
	/// </summary>
	/// <remarks>
	/// Реализует одноименный сценарий.
	/// </remarks>
	internal class AddLayerLevelCommand : SceneCommandBase
	{
		/// <summary>
		/// Слой добавления уровня.
		/// </summary>
		public ILayer Layer { get; private set; }

		/// <summary>
		/// Созданный уровень.
		/// </summary>
		public ILayerLevel CreatedLevel { get; private set; }

		/// <summary> Создать уровень снизу от текущего. </summary>
		public bool CreateLevelBelow { get; private set; }

		/// <summary>
		/// The new level goes below the current one by default.
		/// </summary>
		public AddLayerLevelCommand(ILayer layer, bool createLevelBelow = true)
		{
			if (layer == null)
				throw new ArgumentNullException(nameof(layer));

			Layer = layer;
			CreateLevelBelow = createLevelBelow;
		}

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish 
			? "Adding a new layer level"
			: "Добавление нового уровня";

		/// <inheritdoc />
		protected override bool ExecuteInternal()
		{
			if (CreateLevelBelow)
				CreatedLevel = Layer.AddLevelBelow();
			else
				CreatedLevel = Layer.AddLevelAbove();
			// The created level becomes current so that objects drawn next land on it.
			Layer.CurrentLevel = CreatedLevel;
			return true;
		}

		/// <inheritdoc />
		protected override void UndoInternal()
		{
			// Undo removes only the level created by this command; the previous current level is
			// not restored.
			Layer.RemoveLevel(CreatedLevel);
		}
	}
}
