/*
 * Draws a translucent red circle on a water reducer that is closed. Render draws nothing unless
 * the closed-reducers display mode is on and IsClosed finds that the item's template has the water
 * reducer property and the item's open flag is not set.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Media;
using BRASAREX.PipeProperties;
using IoC = BRASAREX.WelmeRen.Common.IoC;
using BRASAREX.AirflowProperties;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Шаблон отображения закрытых редукторов
	/// </summary>
	internal class ClosedWaterReducerTemplate : RibItemPreRenderTemplateBase
	{
		#region Public Members

		/// <summary>
		/// Sets this template's place among the item pre-render templates. PumpDirectionsTemplate
		/// uses 2.
		/// </summary>
		public sealed override double OrderIndex { get { return 1; } }

		#endregion


        #region Private members

		/// <summary>
		/// Проверяет закрытость редуктора.
		/// </summary>
		/// <param name="reducer">Редуктор.</param>
		/// <returns>Возвращает true, если редуктор закрыт (последнее состояние не открыт) и false в противном случае.</returns>
		private static bool IsClosed(IRibItem reducer)
		{
            if (reducer == null) throw new ArgumentNullException("reducer");
			// Items whose template lacks the reducer property count as not closed, so other
			// equipment is never circled.
			return reducer.Template.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty) &&!RibItemProperties.WaterReducerIsOpen(reducer);
		}

        #endregion


        #region Protected Members

		public sealed override void Render(IRibItem ribItem, DrawingContext ctx)
		{
			if (ribItem == null) throw new ArgumentNullException("ribItem");
			if (ctx == null) throw new ArgumentNullException("ctx");
			if (!Scene.HasDisplayModeEnabled(DisplayClosedWaterReducersMode.ModeId))
				return;
			if (!IsClosed(ribItem))
				return;

			// The circle has radius 25 on both axes and is centred on the item's local origin. No
			// outline pen is passed, so only the fill is drawn.
			ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerRed, 0.3), null, new Point(0, 0), 25, 25);
		}

        #endregion
    }
}
