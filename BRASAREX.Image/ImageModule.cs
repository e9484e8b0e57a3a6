/*
 * Registers the image feature with the Ninject kernel: display mode, node template, properties
 * panel, attachment handler and resize handler, while Load adds the UI text module separately. The
 * display name follows the current UI language.
 */
using System;
using BRASAREX.WelmeRen.Common;
using Ninject.Modules;

namespace BRASAREX.Image
{
	public class ImageModule : ModuleInfoBase
	{
		public readonly Guid IdValue = new Guid("82f9169e-2ff9-4f3f-87ae-a6b19b26d7c4");

		public override Guid Id
		{
			get { return IdValue; }
		}

		public override void Initialize()
		{
			Kernel.Bind<ISceneDisplayMode>().To<DisplayImageMode>();
			Kernel.Bind<INodeTemplate>().To<VisualImage>();
			// ToConstant makes every request get this one panel instance.
			Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new ImageProps());
			Kernel.Bind<IFileAttachmentHandler>().To<FileAttachmentHandler>().InSingletonScope();
			Kernel.Bind<IVisualObjectMovementHandler>().To<ImageResizeHandler>();
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Images" : "Изображения"; }
		}

		public override string GroupName
		{
			get { return IoC.Language.Text(CommonUITextModule.NodesId); }
		}

		public override void Load()
		{
			Kernel.Bind<IUITextModule>().To<ImagePropsText>();
		}

		#region Licensing

		public override string IsLicensedStr
		{
			get { return "EAAAAOtL/8JTi9Gb7SvDUgYgSblSn9qkGTCIJmviGz0770F1"; }
		}

		#endregion
	}
}
