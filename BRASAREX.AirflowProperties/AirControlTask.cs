/*
 * Gathers the fans and bulkheads marked as under control from the scene on the UI thread, then
 * chooses how a bulkhead's flow surplus is measured. It runs the multi-fan control method on the
 * calculation thread and hands its success flag back on the UI thread. The result figures are read
 * afterwards from the same method instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	public class AirControlTask: TaskBase
	{
		private IList<IRibItem> Fans()
		{
			var fans = new List<IRibItem>();
			fans.AddRange(
				IoC.Scene.RibItems().Where(i =>
					i.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty)).Where(i => i.IsUnderControl()));
			return fans;
		}

		/// <summary>
		/// &amp;&amp; binds tighter than ||, so the rule is (bulkhead and not seal) or automatic
		/// door: a sealed bulkhead qualifies only if it is also an automatic door.
		/// </summary>
		public static bool BulkheadCanBeUsedForControl(IRibItem ribItem)
		{
			if (ribItem == null) throw new ArgumentNullException(nameof(ribItem));

			var template = ribItem.Template;
			return template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty) &&
			       !template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty) ||
			       template.HasPropertyEnabled(RibItemTemplateBase.IsAutomaticDoorProperty);
		}

		private IList<IRibItem> Bulkheads()
		{
			var bulkheads = new List<IRibItem>();
			bulkheads.AddRange(IoC.Scene.RibItems().Where(BulkheadCanBeUsedForControl).Where(i => i.IsUnderControl()));
			return bulkheads;
		}

		/// <summary>
		/// Limits are copied from the defaults when the task is constructed, so later changes to
		/// the defaults only affect tasks created afterwards.
		/// </summary>
		private readonly MultiFanAirControlMethod _method =
			new MultiFanAirControlMethod
				{BulkheadMaxR = AirControlProperties.Default.BulkheadMaxResistance,
					BulkheadMaxIterationCount = AirControlProperties.Default.BulkheadMaxIterationCount};

		public double MaxFanPressure => _method.MaxFanPressure;

		public double MaxError => _method.ResultError;

		public int ActualIterationCount => _method.ActualIterationCount;

		public double ResultError => _method.ResultError;

		public string ErrorMessage => _method.ErrorMessage;

		public MinQSources MinQSource { get; set; } = AirControlProperties.Default.MinQSource;

		public void Run(Action<bool> afterAction = null)
		{
			IList<IRibItem> fans = null, bulkheads = null;
			DoActionOnUiThread(() => { fans = Fans(); bulkheads = Bulkheads();});
			// For mine sections the surplus is measured per section. Otherwise the default checker
			// of a fresh method instance is used, which compares the rib's flow with the
			// bulkhead's own minimum.
			if (MinQSource == MinQSources.MineSections)
				_method.BulkheadQChecker = bulkhead => QDeltaForMineSection(bulkhead);
			else
				_method.BulkheadQChecker = new MultiFanAirControlMethod().BulkheadQChecker;

			DoActionOnCalculationThread(() => {
				var result = _method.Run(fans, bulkheads);
				DoActionOnUiThread(() => afterAction?.Invoke(result));
			});
		}

		/// <summary>
		/// Called from the calculation thread, so each call marshals to the UI thread. It returns
		/// input flow minus the cached minimum, or 0 (counted as satisfied) when the rib has no
		/// painting section.
		/// </summary>
		private double QDeltaForMineSection(IRibItem bulkhead)
		{
			var qDelta = 0.0;
			DoActionOnUiThread(() =>
			{
				var section = IoC.MineSections.PaintingSection(bulkhead.Rib.Id);
				if (section == null) return;

				var minQ = MineSectionProps.CachedMinQ(section);
				var inputQ = MineSectionProps.CalculateInputQ(section);
				qDelta = inputQ - minQ;
			});
			return qDelta;
		}
	}
}
