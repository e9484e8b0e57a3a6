using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Источник тепла или газа, действующий по расписанию.
	/// </summary>
	abstract class HeatSourceWithSchedule
	{
		#region Fields
		readonly HeatSourceSchedule[] _schedules;
		#endregion

		#region Constructor & Destructor

		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="schedules">Расписание, с которым предпринимается попытка изменить данные(вектор температур).
		/// Изменения выполнятся только при том условии, что текущий момент времени удовлетворяет условию расписания. Если расписание состоит из нескольких промежутков,
		/// то достаточно удовлетворения только одному из этих условий.</param>
		protected HeatSourceWithSchedule(IEnumerable<HeatSourceSchedule> schedules)
		{
			if (schedules == null)
				throw new ArgumentNullException("schedules");

             _schedules = schedules.ToArray<HeatSourceSchedule>();
		}
		#endregion


		#region Methods
		public void ModifyRibData(HeatedRib rib, double currentTime, double deltaT, bool lastIteration)
		{
			int count = _schedules.Length;
			// Изменения выполняются, если текущее время удовлетворяет хотя бы одному расписанию.
			for (int i = 0; i < count; i++)
			{
				HeatSourceSchedule schedule = _schedules[i];
				double? startTime = schedule.StartTime;
				double? endTime = schedule.EndTime;

				// A missing start or end leaves that side open; both ends count as inside.
				if (startTime != null && currentTime < startTime)
					continue;
				if (endTime != null && currentTime > endTime)
					continue;
				
				ModifyDataInternal(rib, currentTime, deltaT);
				// Stops at the first match, so overlapping schedules still apply the source only
				// once per step.
				break;
			}
		}
		public abstract void ModifyDataInternal(HeatedRib rib, double currentTime, double deltaT);
		#endregion
	}
}
