using System;
using Ninject.Modules;
using BRASAREX.WelmeRen.Common;
using BRASAREX.Polygon.UI.Properties.Position_Coordinates;

namespace BRASAREX.Polygon
{
	///<summary>
	///Класс реализации модуля полигона.
	///</summary>
	public class ШтриховкаМодуль : ModuleInfoBase
	{
		///<summary>
		///Идентификатор полигона.
		///</summary>
		public readonly Guid IdValue = new Guid("bc4dab22-5e1c-4429-9b70-4e95f9d6590c");

		///<summary>
		///Идентификатор модуля полигона.
		///</summary>
		public override Guid Id => IdValue;

		///<summary>
		///Процедура инициализации модуля.
		///</summary>
		public override void Initialize()
		{
			// Registers the polygon template, display mode, fill brushes, property sections and
			// handlers with the container.
			Kernel.Bind<INodeTemplate>().To<Polygon>();
			Kernel.Bind<ISceneDisplayMode>().To<PolygonDisplayMode>();
			// Sections are bound as constants, so a single instance serves every selection.
			Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new PolygonBackgroundSection());
			Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new PolygonBorderSection());
			// Brushes are singletons; rendering looks them up by Id on each draw.
			Kernel.Bind<ISceneBrush>().To<DotFillBrush>().InSingletonScope();
			Kernel.Bind<ISceneBrush>().To<FullHatchBrush>().InSingletonScope();
			Kernel.Bind<ISceneBrush>().To<LeftHatchBrush>().InSingletonScope();
			Kernel.Bind<ISceneBrush>().To<RightHatchBrush>().InSingletonScope();
			Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new PolygonCoordinatesView());
			// Movement and delete handlers get a fresh instance per request.
			Kernel.Bind<IVisualObjectMovementHandler>().To<PolygonMovementHandler>().InTransientScope();
			Kernel.Bind<IVisualObjectDeleteHandler>().To<PolygonInnerNodeDeleteHandler>().InTransientScope();
		}

		///<summary>
		///Имя полигона.
		///</summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? "Polygons" : "Полигоны";

		///<summary>
		///Имя группы, к которой относится полигон.
		///</summary>
		public override string GroupName => IoC.Language.Text(CommonUITextModule.NodesId);

		///<summary>
		///Ключ доступа к полигону.
		///</summary>
		public override string IsLicensedStr => "EAAAAHDHwNMD+voFXB8Cf6Bd+wD840Ar3HI5XjA10LT5iGum";

		///<summary>
		///Загружает текстовые сообщения.
		///</summary>
		public override void Load()
		{
			// Caption providers are registered here rather than in Initialize.
			Kernel.Bind<IUITextModule>().To<BRASAREX.Polygon.UI.Properties.Position_Coordinates.PolygonCoordinatesText>();
			Kernel.Bind<IUITextModule>().To<PolygonBackgroundSectionText>();
			Kernel.Bind<IUITextModule>().To<PolygonBorderSectionText>();
		}
	}
}
