/*
 * Before a rib is drawn, recolours its inner pen with the colour of its pipe template when the
 * pipe-type colour display mode is on.
 */
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Рисует ветвь цветом, соответствующим ее типу.
	/// </summary>
	internal class PipeTypeColorTemplate : RibPreRenderTemplateBase
	{
        #region Public Methods

		public sealed override double OrderIndex { get { return 2; } }

		public override void Render(IRib rib, DrawingContext ctx)
		{
			if (IoC.Scene.HasDisplayModeEnabled(DisplayPipeTypeColorInsideMode.ModeId))
			{
				// Рисуем цветом, соответствующим типу трубы
				var pipeTemplate = RibProperties.PipeTemplate(rib);
				// Ribs with no template or no water pipe keep their current inner pen.
				if ((pipeTemplate != null) && (RibProperties.HasWaterPipe(rib)))
				{
					// Builds a pen from the current inner pen with the template colour's brush and
					// stores it back on the rib, so the rib's later drawing uses this colour.
					rib.InnerPen = RenderCache.Pen(rib.InnerPen, RenderCache.SolidColorBrush(pipeTemplate.Color));
				}
			}
		}

        #endregion
    }
}
