/*
 * Defines a display mode that colors airway borders by isolated subnet. When activated, it
 * recomputes the subnet index of every rib using the shared routine in
 * DisplaySubnetColorOnRibsMode. Because those indices describe the scene as it was at activation,
 * the mode switches itself off whenever the scene is reloaded. It also cannot be enabled on
 * startup.
 */
using System;
using System.ComponentModel;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Окраска границ выработок в цвет той подсети, к которой они относятся.
	/// </summary>
	internal class DisplaySubnetColorOnRibBordersMode : AirwaysDisplayMode
	{
		public DisplaySubnetColorOnRibBordersMode()
		{
			OnActivation += (o, e) =>
			{
				// The indices are written to the ribs at this moment, so changes made to the
				// network afterwards are not reflected until the mode is activated again.
				DisplaySubnetColorOnRibsMode.SetRibSubnetsIndices();
			};

			// The handler is attached to the global scene in the constructor, so it runs for this
			// instance whether or not the mode is active.
			IoC.Scene.SceneReloaded += (o, e) =>
			{
				IoC.Scene.DisableDisplayMode(ModeId);
			};
		}
		public override Guid Id { get { return ModeId; } }
		public override string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return @"Subnet's color on borders";
				}
				else
				{
					return @"Цвет подсети на границах";
				}
			}
		}
		public override string Description
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return @"Paints each isolated subnet of airways using a different color for borders.";
				}
				else
				{
					return @"Закраска границ выработок в цвет той подсети, к которой они относятся.";
				}
			}
		}
		public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibsId); } }
		public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
		public override bool CanBeEnabledOnStartup { get { return false; } }
		public override bool IsForIndicator { get { return false; } }

		public static readonly Guid ModeId = new Guid("7609004c-c6b4-4a77-b6d3-2155d36a3abb");

		/// <summary>
		/// This token has the same value as the one in DisplayMineSectionColorOnRibBordersMode.
		/// </summary>
		public static readonly Guid ModeExclusiveTokenId = new Guid("77e868c6-14eb-4938-a917-0a5b33554c5a");

	}
}
