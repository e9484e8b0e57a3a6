/*
 * Lowers fan pressures step by step while adjusting bulkhead resistances so each controlled
 * bulkhead keeps its minimum flow, recalculating the airflow network after every change. Run first
 * pins fans at full pressure and bulkheads at zero resistance. With fans it then greedily keeps
 * the fan reduction that saves most power; with no fans it only balances bulkheads. Trial changes
 * are undone from snapshots of rib flows and bulkhead resistances, and the best trial is replayed
 * from a second snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	internal class MultiFanAirControlMethod
	{
		private readonly List<IRib> _ribs = new List<IRib>();
		private readonly List<IRibItem> _fans = new List<IRibItem>();
		private readonly List<IRibItem> _bulkheads = new List<IRibItem>();

		private readonly Dictionary<Guid, double> _savedQs = new Dictionary<Guid, double>();
		private readonly Dictionary<Guid, double> _savedOptimalQs = new Dictionary<Guid, double>();
		private readonly Dictionary<Guid, double> _savedBulkheadRs = new Dictionary<Guid, double>();
		private readonly Dictionary<Guid, double> _savedBulkheadOptimalRs = new Dictionary<Guid, double>();

		public const double InitialPressureDelta = 0.1;
		public const double MinPressureDelta = 0.0001;
		public const double BulkheadRFactor = 1.3;
		public const double MinBulkheadR = 0.01;
		public const double MinFanPower = 0.01;

		/// <summary>
		/// Flow surplus over the bulkhead's minimum; a negative value means the minimum is not met.
		/// </summary>
		public Func<IRibItem, double> BulkheadQChecker { get; set; } = bulkhead =>
			bulkhead.Rib.Q - bulkhead.BulkheadMinQ();

		public double BulkheadMaxR { get; set; } = 100.0;

		public int BulkheadMaxIterationCount { get; set; }

		public string ErrorMessage { get; private set; }

		public double MaxFanPressure =>
			!_fans.Any() ? 0 : _fans.Max(f => FanProperties.CalculateFanPressure(f));
		
		public int ActualIterationCount { get; private set; }

		public bool Run(IList<IRibItem> fans, IList<IRibItem> bulkheads)
		{
			if (fans == null) throw new ArgumentNullException(nameof(fans));
			if (bulkheads == null) throw new ArgumentNullException(nameof(bulkheads));

			_fans.AddRange(fans);
			_bulkheads.AddRange(bulkheads);
			// With no bulkheads there is nothing to check, so the run reports failure.
			if (_bulkheads.Count == 0) return false;

			// Order matters: fans start at full pressure, bulkheads start at user-defined zero
			// resistance, and flows must be computed before any search begins.
			SaveRibList();
			SetFanMaxPressures();
			SetBulkheadInitialRs();

			if (!CalculateQs()) return false;

			if (_fans.Any())
			{
				if (!ModifyFans()) return false;
			}
			else ModifyBulkheadRs();

			return MinQsAreSatified();
		}

		/// <summary>
		/// Step sizes are fractions of full pressure: 0.1, then 0.05, and so on down to about
		/// 0.0002, which makes ten passes. Each pass trials every adjustable fan and keeps the
		/// largest power drop, until no fan improves or all fans are at their limit.
		/// </summary>
		private bool ModifyFans()
		{
			var pressureDelta = InitialPressureDelta;
			var limitReachedFans = new HashSet<IRibItem>();

			for (; pressureDelta >= MinPressureDelta; pressureDelta /= 2)
			{
				limitReachedFans.Clear();
				while (limitReachedFans.Count < _fans.Count)
				{
					IRibItem bestFan = null;
					double bestFanPowerReduction = 0;

					for (var i = 0; i < _fans.Count; i++)
					{
						var fan = _fans[i];
						ActualIterationCount++; 
						if (limitReachedFans.Contains(fan)) continue;

						var initialFanPower = FanProperties.CalculateFanPower(fan);
						if (initialFanPower < MinFanPower)
						{
							limitReachedFans.Add(fan);
							continue;
						}

						SaveQsAndBulkheads();
						SetFanPressure(fan, -pressureDelta);
						if (!CalculateQs()) return false;

						// If the bulkheads cannot restore the minimum flows at the lower pressure,
						// the fan is put back and not tried again in this pass.
						if (!ModifyBulkheadRs())
						{
							SetFanPressure(fan, pressureDelta);
							RestoreQsAndBulkheads();
							limitReachedFans.Add(fan);
							continue;
						}

						var newFanPower = FanProperties.CalculateFanPower(fan);

						if (initialFanPower - newFanPower > bestFanPowerReduction)
						{
							bestFan = fan;
							bestFanPowerReduction = initialFanPower - newFanPower;
							SaveOptimalQsAndBulkheads();
						}

						// Each trial is undone, so the next fan starts from the same state.
						SetFanPressure(fan, pressureDelta);
						RestoreQsAndBulkheads();
					}

					if (bestFan == null) break;

					// Replays the winning reduction and restores the flows and resistances saved
					// for it, so no extra airflow calculation is needed.
					SetFanPressure(bestFan, -pressureDelta);
					RestoreOptimalQsAndBulkheads();
				}
			}

			return true;
		}

		/// <summary>
		/// Snapshots are keyed by Id, so Ids must be unique within the rib and bulkhead lists,
		/// because Dictionary.Add throws on a repeat.
		/// </summary>
		private void SaveQsAndBulkheads()
		{
			_savedQs.Clear();
			for (var i = 0; i < _ribs.Count; i++) _savedQs.Add(_ribs[i].Id, _ribs[i].Q);

			_savedBulkheadRs.Clear();
			for (var i = 0; i < _bulkheads.Count; i++)
				_savedBulkheadRs.Add(_bulkheads[i].Id, _bulkheads[i].CalculateBulkheadR());
		}

		private void SaveOptimalQsAndBulkheads()
		{
			_savedOptimalQs.Clear();
			for (var i = 0; i < _ribs.Count; i++) _savedOptimalQs.Add(_ribs[i].Id, _ribs[i].Q);

			_savedBulkheadOptimalRs.Clear();
			for (var i = 0; i < _bulkheads.Count; i++)
				_savedBulkheadOptimalRs.Add(_bulkheads[i].Id, _bulkheads[i].CalculateBulkheadR());
		}

		private void RestoreQsAndBulkheads()
		{
			for (var i = 0; i < _ribs.Count; i++)
			{
				var rib = _ribs[i];
				if (_savedQs.ContainsKey(rib.Id))
					rib.Q = _savedQs[rib.Id];
			}

			for (var i = 0; i < _bulkheads.Count; i++)
			{
				var bulkhead = _bulkheads[i];
				if (_savedBulkheadRs.ContainsKey(bulkhead.Id))
					bulkhead.SetBulkheadUserDefinedR(_savedBulkheadRs[bulkhead.Id]);
			}
		}

		private void RestoreOptimalQsAndBulkheads()
		{
			for (var i = 0; i < _ribs.Count; i++)
			{
				var rib = _ribs[i];
				if (_savedOptimalQs.ContainsKey(rib.Id))
					rib.Q = _savedOptimalQs[rib.Id];
			}

			for (var i = 0; i < _bulkheads.Count; i++)
			{
				var bulkhead = _bulkheads[i];
				if (_savedBulkheadOptimalRs.ContainsKey(bulkhead.Id))
					bulkhead.SetBulkheadUserDefinedR(_savedBulkheadOptimalRs[bulkhead.Id]);
			}
		}

		/// <summary>
		/// With the separate thread turned off, the outcome is read right after Run returns. It
		/// stays false unless the callback reports success, and a failure copies the calculation's
		/// error message.
		/// </summary>
		private bool CalculateQs()
		{
			var task = new AirflowCalculationTask
				{SeparateCalculationThread = false, SilentModeIsOn = true};

			var qsAreRecalculated = false;
			task.Run(success =>
			{
				qsAreRecalculated = success;
				if (!success) ErrorMessage = task.ErrorMessage;
			});

			return qsAreRecalculated;
		}

		/// <summary>
		/// Stops at the first bulkhead below its minimum and stores that deficit; for example, a
		/// checker value of -3.5 gives ResultError 3.5. The value stays 0 when every bulkhead
		/// passes.
		/// </summary>
		private bool MinQsAreSatified()
		{
			ResultError = 0;

			for (var i = 0; i < _bulkheads.Count; i++)
				if (BulkheadQChecker(_bulkheads[i]) < 0)
				{
					ResultError = Math.Abs(BulkheadQChecker(_bulkheads[i]));
					return false;
				}

			return true;
		}

		public double ResultError { get; private set; }

		/// <summary>
		/// Raises resistance when the bulkhead has a surplus and lowers it when it falls short.
		/// With BulkheadMaxR 100 and prevR 1, a surplus gives 1 × (1.3 + 0.01 + 0.01) = 1.32, and a
		/// deficit gives 1 / 1.31 ≈ 0.763. A zero resistance with a surplus becomes 0.01. Returns
		/// false when the value is unchanged, for example when it is already at the cap.
		/// </summary>
		private bool ModifyBulkheadR(IRibItem bulkhead)
		{
			var prevR = bulkhead.CalculateBulkheadR();
			var newR = prevR;
            
            if (BulkheadQChecker(bulkhead) >= 0)
			{
				if (newR > 0)
				    newR *= BulkheadRFactor + newR/BulkheadMaxR + MinBulkheadR;
                else
                    newR = MinBulkheadR;
                
				if (newR > BulkheadMaxR) newR = BulkheadMaxR;
			}
			else
			{
			    newR /= BulkheadRFactor + newR/BulkheadMaxR;
				if (newR < 0) newR = 0;
			}

			bulkhead.SetBulkheadUserDefinedR(newR);
			bulkhead.SetRCalculationType(AirRCalculationTypes.UserDefined);
			return newR != prevR;
		}

		/// <summary>
		/// Repeats the adjust-then-recalculate step until every minimum holds, no resistance
		/// changes, or the limit is passed. With a limit of 20, at most 21 rounds run before the
		/// final check.
		/// </summary>
		private bool ModifyBulkheadRs()
		{
			var iterationNumber = 1;

			while (!MinQsAreSatified())
			{
				var anyRIsModified = false;
				for (var i = 0; i < _bulkheads.Count; i++)
					anyRIsModified |= ModifyBulkheadR(_bulkheads[i]);

				if (!anyRIsModified) break;
				if (!CalculateQs()) return false;
				if (iterationNumber > BulkheadMaxIterationCount) return MinQsAreSatified();
				iterationNumber++;
			}

			return MinQsAreSatified();
		}

		private void SaveRibList() => TaskBase.DoActionOnUiThread(() => _ribs.AddRange(IoC.Scene.Ribs()));

		private void SetFanMaxPressures()
		{
			for (var i = 0; i < _fans.Count; i++) SetFanPressure(_fans[i], 1);
		}

		private void SetBulkheadInitialRs()
		{
			for (var i = 0; i < _bulkheads.Count; i++)
			{
				var bulkhead = _bulkheads[i];

				bulkhead.SetRCalculationType(AirRCalculationTypes.UserDefined);
				bulkhead.SetBulkheadUserDefinedR(0);
			}
		}

		/// <summary>
		/// portionDelta is a fraction of maximum speed or pressure, and the result is clamped to
		/// the range 0 to max. A speed of 800 with a max of 1000 and a delta of -0.1 becomes 700,
		/// and a delta of 1 gives the maximum.
		/// </summary>
		private void SetFanPressure(IRibItem fan, double portionDelta)
		{
			if (fan.FanType() == FanTypes.PressureCurve)
			{
				var maxSpeed = fan.FanTemplate().MaxSpeed;
				var fanSpeed = fan.FanSpeed();
				fan.SetFanSpeed(maxSpeed * Math.Min(1, Math.Max(0, fanSpeed/maxSpeed + portionDelta)));
			}
			else
			{
				var maxPressure = RibItemProps.FanMaxPressure(fan);
				var fanFixedPressure = fan.FanFixedPressure();
				fan.SetFanFixedPressure(maxPressure *
				                        Math.Min(1, Math.Max(0, fanFixedPressure/maxPressure + portionDelta)));
			}
		}
	}
}
