using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Вкладка "Вид": сохранённые участки схемы и видимость слоёв
	/// </summary>
	internal class RibbonViewTabVM : ViewModelBase
	{
		private static RibbonViewTabVM _default;
		public static RibbonViewTabVM Default
		{
			get { return _default ?? (_default = new RibbonViewTabVM()); }
		}

		/// <summary>
		/// Участки и слои открытой схемы показываются заново после каждой её загрузки
		/// </summary>
		private RibbonViewTabVM()
		{
			IoC.Scene.SceneReloaded += (o, e) =>
			{
				PopulateViewFrames();
				UpdateLayersVisibility();
			};
		}

		/// <summary>
		/// Участок схемы на ленте и команда его просмотра
		/// </summary>
		internal class ViewFrameItem
		{
			public IViewFrame ViewFrame { get; set; }
			public string Name => ViewFrame.Name;
			public ICommand Command { get; set; }
		}

		public List<ViewFrameItem> ViewFrames { get; private set; } = new List<ViewFrameItem>();

		/// <summary>
		/// Печать, фоновые изображения, изображения на схеме и индикаторы
		/// </summary>
		public IList<ShellCommandBase> ActionCommands { get; } = new ShellCommandBase[]
		{
			new PrintCurrentScreenCommand(), new PrintSelectedAreaCommand(), new AddBackgroundCommand(), new ClearSceneBackgroundCommand(), new EnableBackgroundEditMode(),
			new DisplayHideAllBackgroundsCommand(), new AddVisualImageCommand(), new TurnOffAllCommand(), new TurnOnAllDisabledIndicatorsCommand()
		};

		public IEnumerable<ILayer> Layers => IoC.Scene?.Layers ?? Enumerable.Empty<ILayer>();

		public void PopulateViewFrames()
		{
			ViewFrames = (IoC.Scene?.ViewFrames ?? Enumerable.Empty<IViewFrame>())
				.Select((f, i) => new ViewFrameItem { ViewFrame = f, Command = new OpenViewFrameCommand(i) }).ToList();
			RaisePropertyChanged(nameof(ViewFrames));
		}

		public void UpdateLayersVisibility()
		{
			RaisePropertyChanged(nameof(Layers));
		}
	}
}
